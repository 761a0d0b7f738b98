// Stand-in for the engine's services (UnityEngine): time, input, screen, application, saved preferences, resources, log, web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Stubs;

namespace UnityEngine
{
	/// Game time, stepped by the host.
	public static class Time
	{
		public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
		public static int frameCount;
		internal static void Reset() { time = deltaTime = 0; timeScale = 1; frameCount = 0; }
		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			fixedDeltaTime = dt;
			time += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public float deltaTime;
	}

	/// The pointer, fed by the host: one mouse, no touches.
	public static class Input
	{
		static Vector3 position, last;
		static bool held, down, up;
		public static Vector3 mousePosition { get { return position; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// "Mouse X" and "Mouse Y": the pointer's move this frame, a tenth of a unit a pixel.
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X")
				return (position.x - last.x) * 0.1f;
			if (axis == "Mouse Y")
				return (position.y - last.y) * 0.1f;
			return 0;
		}

		/// The host moves the pointer and presses or releases the button before a frame.
		public static void Feed(Vector3 screen, bool button)
		{
			position = screen;
			if (button && !held)
				down = true;
			if (!button && held)
				up = true;
			held = button;
		}

		internal static void EndFrame() { down = up = false; last = position; }
		internal static void Reset() { position = last = Vector3.zero; held = down = up = false; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get { return Settings.ScreenWidth; } }
		public static int height { get { return Settings.ScreenHeight; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WebGLPlayer }

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool isDone;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Settings.Platform); } }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		/// The scene loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		public static void OpenURL(string url) { Engine.Print("[open url] " + url); }
		public static void ExternalCall(string function, params object[] args)
		{
			Engine.Print("[page call] " + function + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : Convert.ToString(a))) + ")");
		}
		public static void ExternalEval(string script) { Engine.Print("[page eval] " + script); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("[vibrate]"); }
	}

	/// Kept as JSON in the data folder's playerprefs.json.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string File { get { return Settings.DataFile("playerprefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					Reload();
				return values;
			}
		}

		public static void Reload()
		{
			values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int fallback)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : fallback;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float fallback)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : fallback;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string fallback)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : fallback;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// Text assets from the Resources folder beside the program (src/Resources); textures, sprites and audio are blank placeholders.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (System.IO.File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) };
			return Placeholder(type, Path.GetFileName(path));
		}

		/// A blank sprite, texture or audio clip with the name, 128 pixels square; null for another type.
		public static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Sprite))
				return new Sprite(name, 128, 128);
			if (type == typeof(Texture) || type == typeof(Texture2D))
				return new Texture2D(128, 128) { name = name };
			if (type == typeof(AudioClip))
				return new AudioClip { name = name };
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(Convert.ToString(message)); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void LogException(Exception e) { Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }
	}

	/// A real web request (http, or file:// read from disk): a host name mapped in Stubs.Settings.Hosts is asked over http on this machine, any other is offline (Stubs.LocalWeb).
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> request;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			request = Fetch(url);
		}

		/// Posts the form's fields (x-www-form-urlencoded) to the url's host.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			var uri = new Uri(url);
			request = Post(new Uri(LocalWeb.Address(uri.Host), uri.PathAndQuery), form);
		}

		static async Task<byte[]> Post(Uri uri, WWWForm form)
		{
			using (HttpResponseMessage response = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		static Task<byte[]> Fetch(string url)
		{
			var uri = new Uri(url);
			if (uri.IsFile)
				return System.IO.File.Exists(uri.LocalPath) ? Task.FromResult(System.IO.File.ReadAllBytes(uri.LocalPath)) : Task.FromException<byte[]>(new FileNotFoundException(uri.LocalPath));
			return client.GetByteArrayAsync(new Uri(LocalWeb.Address(uri.Host), uri.PathAndQuery));
		}

		/// Waits for the answer: a request takes no game time, so a run does not depend on the machine's speed.
		internal void Settle()
		{
			try
			{
				request.Wait();
			}
			catch (AggregateException)
			{
				// error tells what went wrong.
			}
		}
		public byte[] bytes { get { return request.IsCompletedSuccessfully ? request.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(8, 8) { name = url };
				t.LoadImage(bytes);
				return t;
			}
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public void Dispose() { }
	}

	/// The fields of a form that a WWW posts.
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}
}
