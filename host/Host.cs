/*
 * Runs the game without a window, driven by text commands. The constructor resets the engine,
 * sends its output to the given writer and registers each scene from Scenes.All. Each scene
 * builder is wrapped so that public engine-typed fields left null on the objects it creates are
 * given new objects. Start loads the first scene. Run turns each command into fed pointer input,
 * GUI clicks, messages or reflected calls, then steps the engine by fixed 1/30 s frames. Screen
 * prints what can be seen, and Main echoes and runs standard input lines until input ends or a
 * quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Stubs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
	/// Runs the game as the engine would: scenes by name, fixed frames, and the user's commands.
	public class Host
	{
		/// <summary>
		/// One fixed step of 1/30 s. Wait converts seconds into these frames, and a tap or drag
		/// lasts a set number of them, so changing it changes how much game time each command
		/// takes.
		/// </summary>
		public const float Frame = 1f / 30f;
		public const string FirstScene = "Splash";
		readonly TextWriter output;

		public Host(TextWriter output)
		{
			this.output = output;
			// The engine is reset before its output and scene list are replaced. Clearing the list
			// means only the wrapped scenes from Scenes.All are registered.
			Engine.Reset();
			Engine.Output = line => output.WriteLine(line);
			Engine.Scenes.Clear();
			foreach (KeyValuePair<string, Action> scene in Scenes.All())
				Engine.Scenes.Add(new KeyValuePair<string, Action>(scene.Key, Builder(scene.Value)));
		}

		/// The builder, then every public engine-type field that it left unset gets a new object named after the field.
		static Action Builder(Action build)
		{
			return () =>
			{
				// Objects alive before the build are remembered so that only those the builder
				// creates get filled. Objects already kept from an earlier scene are left as they
				// are.
				var before = new HashSet<GameObject>(Engine.Live());
				build();
				foreach (GameObject g in Engine.Live().Where(g => !before.Contains(g)))
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						Fill(mb);
			};
		}

		public static void Fill(MonoBehaviour mb)
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// A field is filled only if it is still null and its declared type is in the
				// UnityEngine namespace, so whatever the builder wired is kept. Fields of other
				// types, such as strings and numbers, are skipped.
				if (f.GetValue(mb) != null || f.FieldType.Namespace != "UnityEngine")
					continue;
				// Make returns null for a type it cannot build, and the field then stays null.
				object made = Make(f.FieldType, f.Name, mb.gameObject);
				if (made != null)
					f.SetValue(mb, made);
			}
		}

		static object Make(Type type, string name, GameObject owner)
		{
			// A GameObject field gets a new child of the owner named after the field: a null field
			// "arrow" on "Wheel" becomes a child "arrow" under Wheel.
			if (type == typeof(GameObject))
				return Child(owner, name).gameObject;
			// A placeholder from Resources takes precedence over every generic case below.
			Object placeholder = Resources.Placeholder(type, name);
			if (placeholder != null)
				return placeholder;
			if (type == typeof(GUIStyle))
				return new GUIStyle { name = name };
			if (type == typeof(Material) || type == typeof(GUISkin) || type == typeof(TextAsset))
			{
				var o = (Object)Activator.CreateInstance(type);
				o.name = name;
				return o;
			}
			// An array field gets an empty array of its element type, so loops over it run zero
			// times.
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// Each component gets its own child object. For Transform, the child's own
				// transform is returned instead of adding a second one.
				Transform t = Child(owner, name);
				if (type == typeof(Transform))
					return t;
				// A MeshRenderer is added first so the text has a Renderer, which Screen needs to
				// list it and ScreenOf uses for its position.
				if (type == typeof(TextMesh))
					t.gameObject.AddComponent<MeshRenderer>();
				return t.gameObject.AddComponent(type);
			}
			// Renderer itself is abstract, so it misses the case above and is made here as a
			// MeshRenderer on a child.
			if (type == typeof(Renderer))
				return Child(owner, name).gameObject.AddComponent<MeshRenderer>();
			return null;
		}

		static Transform Child(GameObject owner, string name)
		{
			var g = new GameObject(name);
			// With worldPositionStays false, the child's local origin sits on the owner, so it
			// appears at the owner's position.
			g.transform.SetParent(owner.transform, false);
			return g.transform;
		}

		public void Start() { Engine.Load(FirstScene); }

		public void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
				Engine.Step(Frame);
		}

		/// <summary>
		/// Rounds up to whole frames, with 1e-4 absorbing float error. "wait 1" gives 30.0000… −
		/// 0.0001, which rounds up to 30 frames, not 31. "wait 0.05" gives 1.5, which rounds up to
		/// 2 frames.
		/// </summary>
		public void Wait(float seconds) { Step((int)Math.Ceiling(seconds / Frame - 1e-4)); }

		/// The named object, active, preferring one the pointer can reach.
		public static GameObject Named(string name)
		{
			// An object with a Renderer sorts before one without (true before false), because
			// ScreenOf aims at the renderer's bounds. Ties keep Live's order, since the sort is
			// stable.
			return Engine.Live().Where(g => g.name == name && g.activeInHierarchy)
				.OrderByDescending(g => g.GetComponent<Renderer>() != null).FirstOrDefault();
		}

		public static Vector3 ScreenOf(GameObject g)
		{
			Renderer r = g.GetComponent<Renderer>();
			Vector3 world = r != null ? r.bounds.center : g.transform.position;
			Vector3 s = Camera.main.WorldToScreenPoint(world);
			// Depth is dropped so the result is a flat screen point, the form Input.Feed receives
			// everywhere in this file.
			return new Vector3(s.x, s.y, 0);
		}

		/// Runs one command line; false for quit.
		public bool Run(string line)
		{
			// Empty entries are removed so repeated spaces do not make empty words, and a blank
			// line does nothing but continue.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			switch (words[0])
			{
				case "quit":
					return false;
				case "wait":
					// Parsing uses the invariant culture so "0.5" reads the same whatever the
					// machine's locale.
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "screen":
					Screen();
					break;
				case "tap":
					// The remaining words are joined again so names with spaces work: "tap Play
					// Now" looks for "Play Now".
					Tap(string.Join(" ", words.Skip(1)));
					break;
				case "drag":
					Drag(words[1], words[2]);
					break;
				case "click":
					GUI.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					// One frame is stepped so the click is seen by the GUI before the next
					// command.
					Step(1);
					break;
				case "send":
					Send(words[1], words[2], words.Skip(3).ToArray());
					Step(1);
					break;
				default:
					output.WriteLine("unknown command: " + words[0] + " (tap NAME, drag NAME TARGET, click X Y, send NAME METHOD [ARGS], wait SECONDS, screen, quit)");
					break;
			}
			return true;
		}

		public void Tap(string name)
		{
			GameObject g = Named(name);
			if (g == null)
			{
				output.WriteLine("no active object named " + name);
				return;
			}
			Vector3 at = ScreenOf(g);
			// A tap is a press on one frame and a release at the same point on the next: two
			// frames in all.
			Input.Feed(at, true);
			Step(1);
			Input.Feed(at, false);
			Step(1);
		}

		/// Press on NAME, move over ten frames to TARGET (an object's name or a world point "x,y"), release.
		public void Drag(string name, string target)
		{
			GameObject g = Named(name);
			if (g == null)
			{
				output.WriteLine("no active object named " + name);
				return;
			}
			Vector3 from = ScreenOf(g), to;
			Input.Feed(from, true);
			Step(1);
			// The target is looked up once the press has landed, as pressing can make it (a picked tile's markers).
			string[] xy = target.Split(',');
			if (xy.Length == 2)
				to = Camera.main.WorldToScreenPoint(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0));
			else if (Named(target) != null)
				to = ScreenOf(Named(target));
			else
			{
				output.WriteLine("no active object named " + target);
				// When no target is found, the press is released where it began so no pointer
				// stays held down.
				Input.Feed(from, false);
				Step(1);
				return;
			}
			to.z = 0;
			// Ten moves at tenths of the way, the last one on the target. From (100, 100) to (300,
			// 100) the moves are 120, 140 … 300. Counting the press and release, a drag takes 12
			// frames.
			for (int i = 1; i <= 10; i++)
			{
				Input.Feed(from + (to - from) * (i / 10f), true);
				Step(1);
			}
			Input.Feed(to, false);
			Step(1);
		}

		/// The engine's SendMessage, as a page's script calls into the game; several arguments go to a method that takes them all.
		public void Send(string name, string method, string[] args)
		{
			// Unlike Named, this takes the first object with the name whether it is active or not.
			GameObject g = Engine.Live().FirstOrDefault(o => o.name == name);
			if (g == null)
			{
				output.WriteLine("no object named " + name);
				return;
			}
			// With zero or one argument, SendMessage is used, and its argument is passed as a
			// string, or null when there is none.
			if (args.Length <= 1)
			{
				g.SendMessage(method, args.Length == 0 ? null : args[0]);
				return;
			}
			foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
			{
				// Non-public methods are searched too. The first component with a method of that
				// name and exact parameter count is called.
				MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null && m.GetParameters().Length == args.Length)
				{
					// Each string argument is converted to its parameter's type with the invariant
					// culture: "send Wheel SetPrize 3 0.5" on (int, float) passes 3 and 0.5f.
					m.Invoke(mb, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
					return;
				}
			}
			output.WriteLine("no method " + method + " with " + args.Length + " arguments on " + name);
		}

		/// The loaded scene, every visible object with its text, sprite and screen position, and the last frame's GUI controls.
		public void Screen()
		{
			output.WriteLine("== scene " + Engine.LoadedLevelName + " at " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s");
			foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy))
			{
				Renderer r = g.GetComponent<Renderer>();
				if (r == null || !r.enabled)
					continue;
				var sprite = r as SpriteRenderer;
				TextMesh text = g.GetComponent<TextMesh>();
				// An object is listed only if it shows a sprite with alpha above zero or a
				// non-empty text.
				if ((sprite == null || sprite.sprite == null || sprite.color.a <= 0) && (text == null || string.IsNullOrEmpty(text.text)))
					continue;
				Vector3 at = ScreenOf(g);
				// Text takes precedence over sprite. Newlines are escaped so each object stays on
				// one output line.
				string what = text != null ? "text \"" + text.text.Replace("\n", "\\n") + "\"" : "sprite " + sprite.sprite.name;
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1} at ({2:F0}, {3:F0})", g.name, what, at.x, at.y));
			}
			foreach (GUI.Control c in GUI.LastFrame)
				output.WriteLine("  gui " + c);
		}

		public static void Main(string[] args)
		{
			var host = new Host(Console.Out);
			// Called before Start, so it is in place when the first scene loads.
			LocalWeb.ServeMapped();
			host.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Each command is echoed before it runs, so the output interleaves commands with
				// their results.
				Console.WriteLine("> " + line.Trim());
				if (!host.Run(line))
					break;
			}
		}
	}
}
