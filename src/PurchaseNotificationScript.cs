/*
 * Fades the Notification text to transparent over seven seconds with iTween, then hides the whole
 * object.
 */
using UnityEngine;
using System.Collections;

public class PurchaseNotificationScript : MonoBehaviour {
	public TextMesh Notification;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void AnimateNotification()
	{

		Color c = Notification.color;
		Color zeroAlphaColor = new Color (c.r, c.g, c.b, 0);

		Hashtable animateNotification;

		animateNotification =new Hashtable();
		animateNotification.Add("from", c);
		animateNotification.Add("to", zeroAlphaColor);
		animateNotification.Add("time",7.0f);
		animateNotification.Add("easetype",iTween.EaseType.easeInQuint);		
		// iTween finds these callbacks by method name on the target object, so the strings must
		// match onupdateCallBack and onCompleteCallBack exactly.
		animateNotification.Add ("onupdate", "onupdateCallBack");
		animateNotification.Add ("onupdatetarget",gameObject);
		animateNotification.Add ("oncomplete", "onCompleteCallBack");
		animateNotification.Add ("oncompletetarget", gameObject);


		iTween.ValueTo (gameObject, animateNotification);
	}
	/// <summary>
	/// Receives each interpolated color, whose alpha runs from the starting value down to zero, and
	/// applies it to the text.
	/// </summary>
	void onupdateCallBack (Color colorUpdate){
		Notification.color = colorUpdate;
	}

	void onCompleteCallBack ()
	{
		
		gameObject.SetActive (false);
	}
}
