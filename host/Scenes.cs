using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
	/// The scenes' builders: the objects, the game's scripts on them and the values a scene file would hold.
	public static partial class Scenes
	{
		public static IEnumerable<KeyValuePair<string, Action>> All()
		{
			yield return new KeyValuePair<string, Action>("Splash", Splash);
			yield return new KeyValuePair<string, Action>("login", Login);
			yield return new KeyValuePair<string, Action>("Login", Login);
			yield return new KeyValuePair<string, Action>("GameSelection", GameSelection);
			yield return new KeyValuePair<string, Action>("Loading", Loading);
			yield return new KeyValuePair<string, Action>("PlayNowGame", PlayNowGame);
		}

		// ---------- helpers for the builders ----------

		/// An object at a world position, under a parent if one is given.
		public static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
		{
			var g = new GameObject(name);
			if (parent != null)
				g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		/// An object showing a blank sprite of the given size in pixels (100 pixels a unit).
		public static GameObject SpriteObj(string name, float x, float y, float z, float width, float height, GameObject parent = null)
		{
			GameObject g = Obj(name, x, y, z, parent);
			g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
			return g;
		}

		/// An object showing a text.
		public static GameObject TextObj(string name, float x, float y, float z, string text, GameObject parent = null)
		{
			GameObject g = Obj(name, x, y, z, parent);
			g.AddComponent<MeshRenderer>();
			g.AddComponent<TextMesh>().text = text;
			return g;
		}

		/// An object named after the script and carrying it, unless one is there already (kept from an earlier scene).
		public static void Once<T>() where T : MonoBehaviour
		{
			if (GameObject.Find(typeof(T).Name) == null)
				Obj(typeof(T).Name, 0, 0).AddComponent<T>();
		}

		public static GameObject MainCamera()
		{
			GameObject cam = Obj("Main Camera", 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			return cam;
		}

		// ---------- the splash ----------

		/// The first scene: a white background, the logo with a text label below it, and a second logo.
		static void Splash()
		{
			MainCamera();
			var splash = Obj("SplashScreen", 0, 0).AddComponent<SplashScreen>();
			splash.whiteBackground = SpriteObj("whiteBackground", 0, 0, 5, 256, 256);
			splash.jdLogo = SpriteObj("logo", 0, 0.5f, 0, 256, 128);
			splash.oblerix = SpriteObj("secondLogo", 0, 0, 0, 256, 128);
			splash.textLabel = TextObj("textLabel", 0, -1, 0, "presents");
		}
	}
}
