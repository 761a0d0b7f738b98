// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI): answers the host's clicks and lists what it drew each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle { name = "button" }, window = new GUIStyle { name = "window" };
	}

	/// Screen coordinates with y down from the top, as the GUI's are.
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// A control drawn in a frame: its kind, its rectangle on the screen, its text or style.
		public sealed class Control
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + " \"" + text + "\" at " + rect; }
		}

		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static List<Control> drawing = new List<Control>();
		static Vector2? click;
		public static GUISkin skin = new GUISkin();
		/// The controls of the last frame.
		public static List<Control> LastFrame = new List<Control>();

		/// The host's click at a screen point, answered by the next frame's controls.
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		internal static void Reset() { offsets.Clear(); drawing = new List<Control>(); LastFrame = new List<Control>(); click = null; skin = new GUISkin(); }
		internal static void BeginFrame() { offsets.Clear(); offsets.Push(Vector2.zero); drawing = new List<Control>(); }
		internal static void EndFrame() { LastFrame = drawing; click = null; }

		static Rect Place(Rect r)
		{
			Vector2 o = offsets.Count == 0 ? Vector2.zero : offsets.Peek();
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static Rect Draw(string kind, Rect r, string text)
		{
			Rect placed = Place(r);
			drawing.Add(new Control { kind = kind, rect = placed, text = text });
			return placed;
		}

		static bool Hit(Rect placed)
		{
			if (click == null || !placed.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		static string Describe(string text, GUIStyle style) { return string.IsNullOrEmpty(text) && style != null ? style.name : text; }

		public static bool Button(Rect r, string text) { return Button(r, text, skin.button); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Hit(Draw("button", r, Describe(text, style))); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Hit(Draw("button", r, image == null ? style.name : image.name)); }
		public static void Label(Rect r, string text) { Draw("label", r, text); }
		public static void Label(Rect r, string text, GUIStyle style) { Draw("label", r, text); }
		public static void DrawTexture(Rect r, Texture image) { Draw("texture", r, image == null ? "" : image.name); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }

		/// A click on the bar sets the value by where it falls between the two ends.
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
		{
			Rect placed = Draw("slider", r, string.Format("{0} [{1}..{2}]", value, left, right));
			Vector2? at = click;
			if (Hit(placed))
				value = left + (right - left) * Mathf.Clamp01((at.Value.x - placed.x) / placed.width);
			return value;
		}

		public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle style)
		{
			Rect placed = Draw("window", r, title);
			offsets.Push(new Vector2(placed.x, placed.y));
			func(id);
			offsets.Pop();
			return r;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, string title) { return Window(id, r, func, title, skin.window); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV)
		{
			Rect placed = Draw("scrollview", position, "");
			offsets.Push(new Vector2(placed.x - scroll.x, placed.y - scroll.y));
			return scroll;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) { return BeginScrollView(position, scroll, view, false, false); }
		public static void EndScrollView()
		{
			if (offsets.Count > 1)
				offsets.Pop();
		}
	}
}
