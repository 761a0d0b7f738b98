// Stand-in for the engine's built-in components and assets (UnityEngine): renderers, text, sprites, textures, camera, audio, particles, physics.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	/// <summary>
	/// Only sizes, colors and timings are kept here; nothing is drawn, heard or simulated the way
	/// the engine does it.
	/// </summary>
	public class Texture : Object
	{
		public int width = 128, height = 128;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "texture"; }
		/// Reads the size from a PNG header; the pixels are not kept.
		public bool LoadImage(byte[] data)
		{
			// JPG data gives false here, while Unity's LoadImage also decodes JPG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100;
		/// A blank placeholder of the given size in pixels.
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			texture = new Texture2D((int)width, (int)height) { name = name };
			rect = new Rect(0, 0, width, height);
			pivot = new Vector2(width / 2, height / 2);
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite(texture == null ? "sprite" : texture.name, rect.width, rect.height) { texture = texture, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}
		/// <summary>
		/// Centered at zero whatever the pivot, unlike Unity, which offsets a sprite's bounds by
		/// its pivot.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f)); } }
	}

	public sealed class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		bool enabled_ = true;
		internal Material material_;
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public Material material { get { return material_ ?? (material_ = new Material { name = name }); } set { material_ = value; } }

		/// Size of the unscaled shape in world units: a sprite's, a text's, or a unit quad.
		internal virtual Vector3 LocalSize()
		{
			TextMesh text = GetComponent<TextMesh>();
			if (text != null)
				return text.Size();
			return new Vector3(1, 1, 0);
		}

		internal virtual Vector3 LocalCenter() { return Vector3.zero; }

		/// The world box of the shape after scale and rotation.
		public Bounds bounds
		{
			get
			{
				Vector3 s = LocalSize(), c = LocalCenter();
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				for (int i = 0; i < 4; i++)
				{
					var corner = new Vector3(c.x + ((i & 1) == 0 ? -0.5f : 0.5f) * s.x, c.y + ((i & 2) == 0 ? -0.5f : 0.5f) * s.y, 0);
					Vector3 w = transform.TransformPoint(corner);
					minX = Math.Min(minX, w.x); maxX = Math.Max(maxX, w.x);
					minY = Math.Min(minY, w.y); maxY = Math.Max(maxY, w.y);
				}
				Vector3 z = transform.position;
				return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, z.z), new Vector3(maxX - minX, maxY - minY, s.z * Math.Abs(transform.lossyScale.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override Vector3 LocalSize() { return sprite == null ? Vector3.zero : sprite.bounds.size; }
		internal override Vector3 LocalCenter()
		{
			if (sprite == null)
				return Vector3.zero;
			return new Vector3((sprite.rect.width / 2 - sprite.pivot.x) / sprite.pixelsPerUnit, (sprite.rect.height / 2 - sprite.pivot.y) / sprite.pixelsPerUnit, 0);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public float characterSize = 1;
		public Color color = Color.white;

		/// A character is about half a line wide; a line is a tenth of a unit at size 1, font size 13.
		internal Vector3 Size()
		{
			string[] lines = (text ?? "").Split('\n');
			float line = 0.1f * characterSize * (fontSize == 0 ? 13 : fontSize) / 13f;
			return new Vector3(lines.Max(l => l.Length) * line * 0.5f, lines.Length * line, 0);
		}
	}

	/// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// Played clips are printed as lines the user can read.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float endTime;

		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }
		public void Play()
		{
			playing = true;
			endTime = Time.time + (clip == null ? 0 : clip.length);
			Engine.Print("[audio] " + name + " plays " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}
		public void Stop()
		{
			if (playing)
				Engine.Print("[audio] " + name + " stops");
			playing = false;
		}
		/// <summary>
		/// The same as Stop here, while Unity's Pause keeps the playback position for UnPause.
		/// </summary>
		public void Pause() { Stop(); }
		/// <summary>
		/// Only prints; Unity also plays the clip from a temporary object at the position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Print("[audio] " + (clip == null ? "(no clip)" : clip.name));
		}
	}

	/// Plays for a fixed span of game time.
	public class ParticleSystem : Component
	{
		public float duration = 2;
		float endTime = float.MinValue;
		public bool isPlaying { get { return Time.time < endTime; } }
		public void Play() { endTime = Time.time + duration; }
	}

	/// Integrated once a frame with drag; a body slower than the sleep threshold comes to rest exactly.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		internal const float SleepSpeed = 0.005f;

		public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }

		/// <summary>
		/// No gravity is applied, though Unity's Rigidbody uses it by default, and the rest test is
		/// on speed, where Unity's 0.005 sleep threshold is on mass-normalized kinetic energy.
		/// </summary>
		internal void Step(float dt)
		{
			transform.position += velocity * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			if (velocity.magnitude < SleepSpeed)
				velocity = Vector3.zero;
		}
	}

	public class Rigidbody2D : Component { }

	public class Collider : Component { }
	public class Collider2D : Component { }
	public class HingeJoint2D : Component { }

	public class Collision2D { }

	public static class Physics2D
	{
		public static int velocityIterations = 8, positionIterations = 3;
	}
}
