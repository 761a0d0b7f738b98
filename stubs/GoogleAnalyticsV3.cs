// Stand-in for the analytics SDK's tracker component: events are printed.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string line = eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value;
		Stubs.Engine.Print("[analytics] " + line);
	}
}
