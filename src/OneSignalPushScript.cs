using UnityEngine;
using System.Collections.Generic;

public class OneSignalPushScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//OneSignal [Unity Push Notifications]
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}

	/// <summary>
	/// Passed to OneSignal.Init as the notification callback; receives message text, extra data and
	/// whether the app was active.
	/// </summary>
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
