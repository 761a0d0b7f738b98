// Stand-in for the push notification SDK: Init records its arguments and prints them.
using System;
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static string AppId;
	public static string GoogleProjectNumber;
	public static NotificationReceived Callback;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		AppId = appId;
		GoogleProjectNumber = googleProjectNumber;
		Callback = inNotificationDelegate;
		Stubs.Engine.Print("[push] init " + appId);
	}
}
