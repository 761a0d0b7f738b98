using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logging and sign-in service reply helpers.
/// </summary>
public static class Util
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	/// <summary>
	/// Reads the image address out of a picture reply requested with redirect=false, which is
	/// {"data":{"url":"...","is_silhouette":false}}. Returns null when the reply holds none.
	/// </summary>
	public static string DeserializePictureURLString(string response)
	{
		Dictionary<string, object> reply = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
		if (reply == null)
		{
			return null;
		}
		object data;
		if (reply.TryGetValue("data", out data) && data is Dictionary<string, object>)
		{
			reply = (Dictionary<string, object>)data;
		}
		object url;
		if (reply.TryGetValue("url", out url))
		{
			return url as string;
		}
		return null;
	}
}
