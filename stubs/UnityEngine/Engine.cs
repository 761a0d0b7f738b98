// Stand-in for the engine's runtime (the player loop): life cycle, messages, Invoke, coroutines, Destroy, scene loading, mouse events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
	public static class Engine
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly MainScheduler scheduler = new MainScheduler();
		static bool loading;
		static string pendingLevel;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static GameObject pressed, hovered;

		/// Scene builders by name, in build order (the order gives Application.loadedLevel).
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static string LoadedLevelName = "";
		public static int LoadedLevel = -1;
		/// Where printed lines go (Debug.Log, audio, URLs, vibration).
		public static Action<string> Output = Console.WriteLine;
		/// Exceptions that scripts threw; the engine logs them and goes on, as the real one does.
		public static readonly List<Exception> Errors = new List<Exception>();

		sealed class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal sealed class Routine
		{
			public MonoBehaviour owner; public Coroutine handle = new Coroutine();
			public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float resumeAt; public int resumeFrame;
		}

		public static void Print(string line) { Output(line); }

		/// Everything goes: objects, timers, routines, pending loads, input, time.
		public static void Reset()
		{
			foreach (GameObject g in all.ToList())
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			all.Clear(); destroyQueue.Clear(); timedDestroys.Clear(); invokes.Clear(); routines.Clear(); pendingOps.Clear(); Errors.Clear();
			pendingLevel = null; LoadedLevelName = ""; LoadedLevel = -1; pressed = hovered = null;
			LocalWeb.Route();
			Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reload();
			UnityEngine.Random.Reseed(Settings.Seed);
		}

		public static List<GameObject> Live() { return all.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject g) { all.Add(g); }

		// ---------- messages ----------

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition && (x.GetParameters().Length == args || (args == 1 && x.GetParameters().Length == 0)))
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}

		internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, 0) != null; }

		/// Calls a script's method by name; an exception is logged and the frame goes on.
		internal static object Invoke(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Call(MonoBehaviour mb, string name, object[] args)
		{
			if (Find(mb.GetType(), name, args.Length) == null)
				return false;
			object result = Invoke(mb, name, args);
			if (result is IEnumerator)
				StartCoroutine(mb, (IEnumerator)result);
			return true;
		}

		static void Call(MonoBehaviour mb, string name) { Call(mb, name, new object[0]); }

		// ---------- life cycle ----------

		static IEnumerable<MonoBehaviour> Behaviours(GameObject g, bool deep)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				yield return mb;
			if (deep)
				foreach (Transform c in g.transform.children.ToList())
					foreach (MonoBehaviour mb in Behaviours(c.gameObject, true))
						yield return mb;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled_ && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Call(mb, "OnEnable");
		}

		internal static void Added(Component c)
		{
			if (!loading && c is MonoBehaviour)
				Wake((MonoBehaviour)c);
		}

		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (loading)
				return;
			foreach (MonoBehaviour mb in Behaviours(g, true).ToList())
			{
				if (active)
					Wake(mb);
				else if (mb.awoken && !mb.destroyed)
				{
					if (mb.enabled_)
						Call(mb, "OnDisable");
					StopCoroutines(mb, r => true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (loading || mb == null || !mb.gameObject.activeInHierarchy)
				return;
			if (mb.enabled_)
				Wake(mb);
			else if (mb.awoken)
				Call(mb, "OnDisable");
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject g = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (g != null)
				g.transform.root.gameObject.kept = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null))
				return;
			if (t > 0)
				timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			var g = obj as GameObject;
			if (g != null)
			{
				foreach (Transform c in g.transform.children.ToList())
					DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToList())
					DestroyComponent(c, g.activeInHierarchy);
				if (g.transform.parent_ != null)
					g.transform.parent_.children.Remove(g.transform);
				g.destroyed = true;
				all.Remove(g);
			}
			else if (obj is Component)
			{
				var c = (Component)obj;
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		/// <summary>
		/// A destroyed script gets OnDisable here but never OnDestroy, unlike Unity, which calls
		/// OnDestroy on each awoken behaviour it destroys.
		/// </summary>
		static void DestroyComponent(Component c, bool active)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (active && mb.enabled_)
					Call(mb, "OnDisable");
				StopCoroutines(mb, r => true);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			bool was = loading;
			loading = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			loading = was;
			if (!loading && copy.activeInHierarchy)
				foreach (MonoBehaviour mb in Behaviours(copy, true).ToList())
					Wake(mb);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			var c = new GameObject(g.name + (parent == null ? "(Clone)" : "")) { tag = g.tag, activeSelf_ = g.activeSelf_ };
			map[g] = c;
			map[g.transform] = c.transform;
			if (parent != null)
			{
				c.transform.SetParent(parent, false);
				c.transform.localPosition = g.transform.localPosition;
				c.transform.localRotation = g.transform.localRotation;
				c.transform.localScale = g.transform.localScale;
			}
			else
			{
				// The clone has no parent, even when the original has one; it keeps the original's world position and rotation.
				c.transform.localPosition = g.transform.position;
				c.transform.localRotation = g.transform.rotation;
				c.transform.localScale = g.transform.localScale;
			}
			foreach (Component comp in g.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(comp.GetType(), true);
				n.gameObject = c;
				c.components.Add(n);
				map[comp] = n;
			}
			foreach (Transform child in g.transform.children.ToList())
				CopyTree(child.gameObject, c.transform, map);
			return c;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool engineType = from.GetType().Namespace == "UnityEngine";
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null)
				return null;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			if (v is Material)
				return ((Material)v).Copy();
			var array = v as Array;
			if (array != null && array.Rank == 1)
			{
				var copy = Array.CreateInstance(v.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			var list = v as IList;
			if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}

		// ---------- Invoke ----------

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			if (Find(mb.GetType(), method, 0) == null)
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
			else
				invokes.Add(new Invocation { owner = mb, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = mb };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Routine, bool> which)
		{
			foreach (Routine r in routines.Where(r => r.owner == mb).ToList())
				if (which(r))
				{
					routines.Remove(r);
					r.handle.done = true;
				}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Errors.Add(e);
					Debug.LogException(e);
					more = false;
					r.stack.Clear();
					break;
				}
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				object w = top.Current;
				if (w is IEnumerator)
				{
					r.stack.Push((IEnumerator)w);
					continue;
				}
				r.wait = w;
				r.resumeFrame = Time.frameCount + 1;
				r.resumeAt = w is WaitForSeconds ? Time.time + ((WaitForSeconds)w).seconds : 0;
				return;
			}
			routines.Remove(r);
			r.handle.done = true;
		}

		static bool Ready(Routine r)
		{
			object w = r.wait;
			if (Time.frameCount < r.resumeFrame)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= r.resumeAt;
			if (w is WWW)
				((WWW)w).Settle();
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			// Any other yielded value resumes in the next frame's coroutine pass, so a
			// WaitForEndOfFrame would wait a whole frame; Unity resumes it at the end of the same
			// frame.
			return true;
		}

		// ---------- scenes ----------

		internal static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>
		/// The whole load happens at the end of the frame that asked for it, with isDone set right
		/// after; Unity loads an async scene in the background across frames.
		/// </summary>
		internal static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { level = name };
			pendingOps.Add(op);
			return op;
		}

		/// Builds a scene: the builder's objects wake together once all exist, then OnLevelWasLoaded.
		public static bool Load(string name)
		{
			int index = Scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.kept))
				DestroyNow(g);
			pressed = hovered = null;
			var before = new HashSet<GameObject>(all);
			loading = true;
			try
			{
				Scenes[index].Value();
			}
			finally
			{
				loading = false;
			}
			LoadedLevelName = name;
			LoadedLevel = index;
			foreach (GameObject g in all.Where(g => !before.Contains(g)).ToList())
				foreach (MonoBehaviour mb in Behaviours(g, false).ToList())
					Wake(mb);
			foreach (GameObject g in Live().Where(g => g.activeInHierarchy))
				foreach (MonoBehaviour mb in Behaviours(g, false).ToList())
					if (!mb.destroyed)
						Call(mb, "OnLevelWasLoaded", new object[] { index });
			return true;
		}

		// ---------- the frame ----------

		/// One frame of game time dt: Start, physics, mouse messages, Update, Invoke, coroutines, OnGUI, then Destroy and scene loads.
		public static void Step(float dt)
		{
			var frame = new Task(() => Frame(dt));
			frame.Start(scheduler);
			scheduler.Drain();
		}

		static List<MonoBehaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled_ && !mb.destroyed).ToList();
		}

		static void Frame(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Running())
				if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			foreach (GameObject g in Live().Where(g => g.activeInHierarchy))
				foreach (Rigidbody body in g.GetComponents<Rigidbody>())
					body.Step(Time.deltaTime);
			// FixedUpdate runs exactly once per Step, whatever dt is; Unity runs it zero or more
			// times per frame, by its fixed timestep.
			Each("FixedUpdate");
			MouseEvents();
			// Only FixedUpdate, Update and OnGUI are sent each frame, so LateUpdate never runs
			// here; Unity calls LateUpdate after Update every frame.
			Each("Update");
			foreach (Invocation i in invokes.Where(i => Time.time >= i.due).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i))
					continue;
				if (i.repeat > 0)
					i.due += i.repeat;
				else
					invokes.Remove(i);
				if (!i.owner.destroyed)
					Invoke(i.owner, i.method, new object[0]);
			}
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && Ready(r))
				{
					if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
						routines.Remove(r);
					else
						Advance(r);
				}
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			foreach (KeyValuePair<float, Object> d in timedDestroys.Where(d => Time.time >= d.Key).ToList())
			{
				timedDestroys.Remove(d);
				DestroyNow(d.Value);
			}
			foreach (Object o in destroyQueue.ToList())
				DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			foreach (AsyncOperation op in pendingOps.ToList())
			{
				pendingOps.Remove(op);
				Load(op.level);
				op.isDone = true;
			}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && mb.enabled_ && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, method);
		}

		// ---------- mouse ----------

		/// The front-most active object under the pointer whose renderer bounds hold it and that takes mouse messages.
		public static GameObject Under(Vector3 screen)
		{
			Camera cam = Camera.main;
			if (cam == null)
				return null;
			Vector3 world = cam.ScreenToWorldPoint(screen);
			int order = 0;
			var ranked = new List<KeyValuePair<GameObject, int>>();
			foreach (GameObject g in Live())
			{
				order++;
				Renderer r = g.GetComponent<Renderer>();
				// The pointer is tested against renderer bounds and the nearest z wins, with later
				// objects winning ties; Unity picks the target by a physics raycast against
				// colliders.
				if (g.activeInHierarchy && r != null && r.enabled && Clickable(g) && r.bounds.Contains(world))
					ranked.Add(new KeyValuePair<GameObject, int>(g, order));
			}
			return ranked.OrderBy(p => p.Key.transform.position.z).ThenByDescending(p => p.Value).Select(p => p.Key).FirstOrDefault();
		}

		static bool Clickable(GameObject g)
		{
			// An object with no collider counts here if one of its scripts has a mouse handler;
			// Unity sends mouse messages only to objects that have a collider.
			return g.GetComponent<Collider>() != null || g.GetComponent<Collider2D>() != null ||
				g.components.OfType<MonoBehaviour>().Any(mb => Has(mb, "OnMouseDown") || Has(mb, "OnMouseUp") || Has(mb, "OnMouseUpAsButton") || Has(mb, "OnMouseDrag") || Has(mb, "OnMouseOver") || Has(mb, "OnMouseExit"));
		}

		static void Send(GameObject g, string method)
		{
			if (g != null && !g.destroyed)
				g.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
		}

		static void MouseEvents()
		{
			GameObject hit = Under(Input.mousePosition);
			// OnMouseEnter is never sent; when the pointer moves onto a new object, only the old
			// one hears OnMouseExit. Unity sends OnMouseEnter to the object the pointer moves
			// onto.
			if (hit != hovered)
			{
				Send(hovered, "OnMouseExit");
				hovered = hit;
			}
			else
				Send(hit, "OnMouseOver");
			if (Input.GetMouseButtonDown(0))
			{
				pressed = hit;
				Send(pressed, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
				Send(pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0))
			{
				GameObject p = pressed;
				pressed = null;
				Send(p, "OnMouseUp");
				if (p != null && p == hit)
					Send(p, "OnMouseUpAsButton");
			}
		}

		/// Runs each frame's scripts, and the task continuations they schedule, on the loop's one thread.
		sealed class MainScheduler : TaskScheduler
		{
			readonly Queue<Task> queue = new Queue<Task>();
			protected override void QueueTask(Task task) { lock (queue) queue.Enqueue(task); }
			protected override bool TryExecuteTaskInline(Task task, bool queued) { return false; }
			protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToList(); }
			public void Drain()
			{
				while (true)
				{
					Task t;
					lock (queue)
					{
						if (queue.Count == 0)
							return;
						t = queue.Dequeue();
					}
					TryExecuteTask(t);
					if (t.IsFaulted)
					{
						Errors.Add(t.Exception.InnerException);
						Debug.LogException(t.Exception.InnerException);
					}
				}
			}
		}
	}
}
