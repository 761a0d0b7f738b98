// Stand-in for the push notification SDK: Init prints the app id.
using System;
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		Stubs.Engine.Print("[push] init " + appId);
	}
}
