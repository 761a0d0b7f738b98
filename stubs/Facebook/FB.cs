// Stand-in for the Facebook SDK's FB class: one local user from settings, answering the Graph paths the code calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using Facebook.MiniJSON;

public static class FB
{
	/// A score posted through the Graph API, kept for the run: one per user.
	class Score
	{
		public string UserId;
		public string Name;
		public long Value;
	}

	/// A person from settings: the user or one of the friends.
	class Person
	{
		public string Id;
		public string First;
		public string Last;
		public string Name { get { return (First + " " + Last).Trim(); } }
	}

	static readonly object Gate = new object();
	static readonly List<string> Granted = new List<string>();
	static readonly List<Score> Scores = new List<Score>();
	static int lastId;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	/// The logged-in user's id; empty when logged out.
	public static string UserId { get; private set; } = "";
	/// The session's token; empty when logged out.
	public static string AccessToken { get; private set; } = "";
	/// <summary>
	/// This is a fixed id, whereas the SDK reads the app id from its Facebook settings.
	/// </summary>
	public static string AppId { get { return "1000000000000001"; } }

	/// <summary>
	/// Unlike the SDK's FB.Init, this marks the class initialised and calls onInitComplete at once.
	/// onHideUnity and authResponse are ignored, whereas the SDK calls onHideUnity when its own
	/// views take the screen.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void LogInWithReadPermissions(string scope, FacebookDelegate callback = null)
	{
		LogIn(scope, callback);
	}

	public static void LogInWithPublishPermissions(string scope, FacebookDelegate callback = null)
	{
		LogIn(scope, callback);
	}

	/// Logs the settings' user in (a new user starts with no permissions) and grants the
	/// comma-separated permissions asked for.
	static void LogIn(string scope, FacebookDelegate callback)
	{
		if (!IsInitialized)
		{
			Fail(callback, "FB.Init has not been called");
			return;
		}
		// No login dialog is shown. The settings' user is logged in and every permission in scope
		// is granted and none declined, whereas with the SDK the person can refuse or cancel.
		Person user = User();
		lock (Gate)
		{
			if (!IsLoggedIn || UserId != user.Id)
				Granted.Clear();
			foreach (string permission in (scope ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
				if (!Granted.Contains(permission))
					Granted.Add(permission);
		}
		UserId = user.Id;
		AccessToken = "local-token-" + user.Id;
		IsLoggedIn = true;
		Answer(callback, new Dictionary<string, object>
		{
			{ "user_id", UserId },
			{ "access_token", AccessToken },
			{ "granted_permissions", GrantedList() },
			{ "declined_permissions", new List<object>() }
		});
	}

	public static void LogOut()
	{
		IsLoggedIn = false;
		UserId = "";
		AccessToken = "";
		lock (Gate)
			Granted.Clear();
	}

	/// A Graph API call, answered from the settings' user and friends and the scores posted.
	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		if (!IsLoggedIn)
		{
			Fail(callback, "not logged in");
			return;
		}
		// No network request is made. Only the paths matched below get an answer, and every other
		// path or method fails with "unknown path" instead of going to the Graph API.
		string path = (query ?? "").Split('?')[0].Trim('/');
		string[] parts = path.Split('/');
		bool self = parts[0] == "me" || parts[0] == UserId;

		if (method == HttpMethod.GET && path == "me")
		{
			Person user = User();
			Answer(callback, new Dictionary<string, object>
			{
				{ "id", user.Id },
				{ "first_name", user.First },
				{ "last_name", user.Last },
				{ "name", user.Name }
			});
		}
		else if (method == HttpMethod.GET && parts.Length == 2 && parts[1] == "picture")
		{
			Answer(callback, new Dictionary<string, object> { { "data", Picture() } });
		}
		else if (method == HttpMethod.GET && parts.Length == 3 && parts[0] == "me" && parts[1] == "permissions")
		{
			bool granted;
			lock (Gate)
				granted = Granted.Contains(parts[2]);
			var entry = new Dictionary<string, object>
			{
				{ "permission", parts[2] },
				{ "status", granted ? "granted" : "declined" }
			};
			Answer(callback, new Dictionary<string, object> { { "data", new List<object> { entry } } });
		}
		else if (method == HttpMethod.POST && parts.Length == 2 && self && parts[1] == "scores")
		{
			string text;
			long value;
			if (formData == null || !formData.TryGetValue("score", out text) || !long.TryParse(text, out value))
			{
				Fail(callback, "a score parameter is required");
				return;
			}
			KeepScore(value);
			Answer(callback, new Dictionary<string, object> { { "success", true } });
		}
		else if (method == HttpMethod.GET && parts.Length == 2 && parts[0] == AppId && parts[1] == "scores")
		{
			Answer(callback, new Dictionary<string, object> { { "data", ScoreList() } });
		}
		else if (method == HttpMethod.GET && path == "me/invitable_friends")
		{
			var data = new List<object>();
			foreach (Person friend in Friends())
				data.Add(new Dictionary<string, object>
				{
					{ "id", friend.Id },
					{ "name", friend.Name },
					{ "picture", new Dictionary<string, object> { { "data", Picture() } } }
				});
			Answer(callback, new Dictionary<string, object> { { "data", data } });
		}
		else
		{
			Fail(callback, "unknown path");
		}
	}

	/// Prints the request and answers with a request id and the recipients.
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			Fail(callback, "not logged in");
			return;
		}
		// No request dialog opens. The recipients are exactly the non-empty ids in to, and
		// filters, excludeIds, maxRecipients and data are ignored.
		List<object> recipients = (to ?? new string[0]).Where(id => !string.IsNullOrEmpty(id)).Cast<object>().ToList();
		Stubs.Engine.Print("[FB] AppRequest \"" + title + "\" to " + string.Join(", ", recipients) + ": " + message);
		Answer(callback, new Dictionary<string, object>
		{
			{ "request", NextId() },
			{ "to", recipients }
		});
	}

	/// Prints the shared link and answers with a post id.
	public static void ShareLink(string contentURL, string contentTitle = "", string contentDescription = "", string photoURL = null, FacebookDelegate callback = null)
	{
		// Unlike the SDK's share dialog, nothing is posted, and it answers even when logged out,
		// with 0 as the owner part of the post id.
		Stubs.Engine.Print("[FB] ShareLink " + contentURL + " \"" + contentTitle + "\": " + contentDescription + " (picture " + photoURL + ")");
		Answer(callback, new Dictionary<string, object> { { "postId", (IsLoggedIn ? UserId : "0") + "_" + NextId() } });
	}

	static void Answer(FacebookDelegate callback, Dictionary<string, object> body)
	{
		if (callback != null)
			callback(new FBResult(Json.Serialize(body)));
	}

	static void Fail(FacebookDelegate callback, string message)
	{
		var error = new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } };
		if (callback != null)
			callback(new FBResult(Json.Serialize(error), message));
	}

	static string NextId()
	{
		lock (Gate)
			return (++lastId).ToString();
	}

	static List<object> GrantedList()
	{
		lock (Gate)
			return Granted.Cast<object>().ToList();
	}

	/// The blank placeholder picture, for every user.
	static Dictionary<string, object> Picture()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "stubs-data", "avatar.png");
		return new Dictionary<string, object> { { "url", new Uri(file).AbsoluteUri } };
	}

	static void KeepScore(long value)
	{
		Person user = User();
		lock (Gate)
		{
			Scores.RemoveAll(s => s.UserId == UserId);
			Scores.Add(new Score { UserId = UserId, Name = user.Id == UserId ? user.Name : UserId, Value = value });
		}
	}

	/// The kept scores of the user and the friends, highest first.
	static List<object> ScoreList()
	{
		var ids = new HashSet<string>(Friends().Select(f => f.Id)) { UserId };
		lock (Gate)
		{
			return Scores.Where(s => ids.Contains(s.UserId)).OrderByDescending(s => s.Value)
				.Select(s => (object)new Dictionary<string, object>
				{
					{ "user", new Dictionary<string, object> { { "id", s.UserId }, { "name", s.Name } } },
					{ "score", s.Value }
				}).ToList();
		}
	}

	/// The settings' user, "id,first,last", read at call time.
	static Person User()
	{
		string[] fields = (Stubs.Settings.FacebookUser ?? "").Split(',', 3, StringSplitOptions.TrimEntries);
		return new Person
		{
			Id = fields[0],
			First = fields.Length > 1 ? fields[1] : "",
			Last = fields.Length > 2 ? fields[2] : ""
		};
	}

	/// The settings' friends, "id:first last;...", read at call time.
	static List<Person> Friends()
	{
		var friends = new List<Person>();
		foreach (string entry in (Stubs.Settings.FacebookFriends ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			string[] idName = entry.Split(':', 2, StringSplitOptions.TrimEntries);
			string[] names = (idName.Length > 1 ? idName[1] : "").Split(' ', 2, StringSplitOptions.TrimEntries);
			friends.Add(new Person { Id = idName[0], First = names[0], Last = names.Length > 1 ? names[1] : "" });
		}
		return friends;
	}
}
