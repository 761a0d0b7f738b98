// Stand-in for the iTween tweening library: a tween component eased over game time that calls its callbacks by name and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInQuint, easeOutQuint, easeOutExpo, easeInElastic, easeOutElastic }

	string kind;
	Hashtable args;
	float duration, elapsed;
	EaseType ease;
	bool begun;
	object from, to;

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.destroyed)
				Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only "time" and "easetype" shape the run, and the ease must be the enum, since a string
		// name fails the cast; iTween also takes the name and honours "delay", "looptype",
		// "islocal" and "onstart", which this stub ignores.
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, "move", new Hashtable { { "x", position.x }, { "y", position.y }, { "z", position.z }, { "time", time } });
	}
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, "rotate", new Hashtable { { "x", rotation.x }, { "y", rotation.y }, { "z", rotation.z }, { "time", time } });
	}
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, "color", new Hashtable { { "a", alpha }, { "time", time } });
	}
	/// Tweens from "from" to "to" (float, Vector3 or Color) and hands each value to "onupdate".
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			Destroy(t);
	}

	Vector3 Target(Vector3 current)
	{
		return new Vector3(Get("x", current.x), Get("y", current.y), Get("z", current.z));
	}

	float Get(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	Color CurrentColor()
	{
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		if (s != null)
			return s.color;
		TextMesh text = GetComponent<TextMesh>();
		if (text != null)
			return text.color;
		Renderer r = GetComponent<Renderer>();
		return r != null ? r.material.color : Color.white;
	}

	/// <summary>
	/// Only this object's own renderer or text is tinted, unlike iTween's ColorTo and FadeTo, which
	/// also reach the children unless "includechildren" is false.
	/// </summary>
	void SetColor(Color c)
	{
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		TextMesh text = GetComponent<TextMesh>();
		Renderer r = GetComponent<Renderer>();
		if (s != null)
			s.color = c;
		else if (text != null)
			text.color = c;
		else if (r != null)
			r.material.color = c;
	}

	void Begin()
	{
		begun = true;
		switch (kind)
		{
			case "move": from = transform.position; to = Target(transform.position); break;
			case "scale": from = transform.localScale; to = Target(transform.localScale); break;
			case "rotate":
				Vector3 a = transform.eulerAngles, b = Target(a);
				from = a;
				to = new Vector3(a.x + Shortest(a.x, b.x), a.y + Shortest(a.y, b.y), a.z + Shortest(a.z, b.z));
				break;
			case "color":
				Color c = CurrentColor();
				from = c;
				to = new Color(Get("r", c.r), Get("g", c.g), Get("b", c.b), Get("a", c.a));
				break;
			default: from = args["from"]; to = args["to"]; break;
		}
	}

	static float Shortest(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	object Lerp(float t)
	{
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from, b = (Vector3)to;
			return a + (b - a) * t;
		}
		if (from is Color)
		{
			Color a = (Color)from, b = (Color)to;
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		float x = Convert.ToSingle(from), y = Convert.ToSingle(to);
		return x + (y - x) * t;
	}

	void Apply(object value)
	{
		switch (kind)
		{
			case "move": transform.position = (Vector3)value; break;
			case "scale": transform.localScale = (Vector3)value; break;
			case "rotate": transform.eulerAngles = (Vector3)value; break;
			case "color": SetColor((Color)value); break;
		}
		if (args.ContainsKey("onupdate"))
			Callback("onupdate", kind == "value" ? value : null);
	}

	/// <summary>
	/// "oncompleteparams" and "onupdateparams" are never sent; the callback gets null, or the
	/// current value for a value tween, unlike iTween, which passes those params.
	/// </summary>
	void Callback(string key, object value)
	{
		GameObject target = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (target != null)
			target.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (!begun)
			Begin();
		elapsed += Time.deltaTime;
		bool done = elapsed >= duration;
		Apply(Lerp(done ? 1f : Ease(ease, elapsed / duration)));
		if (done)
		{
			Destroy(this);
			if (args.ContainsKey("oncomplete"))
				Callback("oncomplete", null);
		}
	}

	/// The share of the way covered at the share t of the time.
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeOutQuint: return 1 - (float)Math.Pow(1 - t, 5);
			case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInElastic: return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
			case EaseType.easeOutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			default: return t;
		}
	}
}
