// Stand-in for the analytics SDK's tracker component: events are recorded and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static readonly List<string> Events = new List<string>();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string line = eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value;
		Events.Add(line);
		Stubs.Engine.Print("[analytics] " + line);
	}
}
