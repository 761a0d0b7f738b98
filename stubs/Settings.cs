// Stand-in settings: what the engine, the device and the SDK stand-ins would take from the real machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace Stubs
{
	/// Read from environment variables, each with a default (the README lists them).
	public static class Settings
	{
		static string Env(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		/// GAME_PLATFORM: a RuntimePlatform name (IPhonePlayer, Android, WindowsEditor, WebGLPlayer, ...).
		public static string Platform = Env("GAME_PLATFORM", "IPhonePlayer");
		/// GAME_SCREEN: WIDTHxHEIGHT in pixels.
		public static int ScreenWidth = int.Parse(Env("GAME_SCREEN", "1024x768").Split('x')[0]);
		public static int ScreenHeight = int.Parse(Env("GAME_SCREEN", "1024x768").Split('x')[1]);
		/// GAME_SEED: the seed of UnityEngine.Random.
		public static int Seed = int.Parse(Env("GAME_SEED", "1"));
		/// GAME_DATA: the folder of the PlayerPrefs file and the Parse store.
		public static string DataFolder = Env("GAME_DATA", Path.Combine(Environment.CurrentDirectory, "data"));
		/// GAME_HOSTS: "name=host:port,..." sends a web request for a host name the code names to this machine; any other host is offline (LocalWeb).
		public static Dictionary<string, string> Hosts = ParseHosts(Env("GAME_HOSTS", ""));
		/// GAME_SERVER_PORT: the port of the game server's stand-in on this machine, which the web service hands out.
		public static int GameServerPort = int.Parse(Env("GAME_SERVER_PORT", "9339"));
		/// GAME_FB_USER: the Facebook stand-in's one user, "id,first name,last name".
		public static string FacebookUser = Env("GAME_FB_USER", "100001,Alex,Rivera");
		/// GAME_FB_FRIENDS: that user's friends, "id:first last;id:first last".
		public static string FacebookFriends = Env("GAME_FB_FRIENDS", "100002:Sam Lee;100003:Kim Park");

		static Dictionary<string, string> ParseHosts(string text)
		{
			var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				if (kv.Length == 2)
					map[kv[0].Trim()] = kv[1].Trim();
			}
			return map;
		}

		/// The file the stand-ins keep their data in, under DataFolder (created on demand).
		public static string DataFile(string name)
		{
			Directory.CreateDirectory(DataFolder);
			return Path.Combine(DataFolder, name);
		}
	}
}
