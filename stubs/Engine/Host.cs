// Stand-in for the game engine's player loop (UnityEngine): the host driver, game clock, input and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The driver that the host program (example/, tests) calls: it loads scenes through registered
	/// builders, steps frames at a fixed game time and presses the mouse.
	/// </summary>
	public static class Host
	{
		public static float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static bool building;
		static string pendingScene;
		static MonoBehaviour runner;

		internal static string activeScene = "";

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Destroys everything, persistent objects too, and sets the clock to zero.</summary>
		public static void Reset()
		{
			// OnDestroy may create a singleton again, so kill until nothing is left alive.
			for (var live = objects.ToList(); live.Count > 0; live = objects.Where(o => !o.destroyed).ToList())
			{
				foreach (var go in live) Kill(go);
			}
			objects.Clear();
			coroutines.Clear();
			pendingAwake.Clear();
			pendingScene = null;
			activeScene = "";
			Time.time = 0;
			Time.frameCount = 0;
			Input.down = false;
		}

		/// <summary>Unloads the scene (OnDestroy), builds the named one, then sends Awake to all of it.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var go in objects.Where(o => !o.transform.root.gameObject.persistent).ToList()) Kill(go);
			activeScene = name;
			Console.WriteLine("[scene] " + name);
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Console.WriteLine("[scene] " + name + " has no code in this project");
				return;
			}
			building = true;
			try { build(); }
			finally { building = false; }
			AwakePending();
		}

		/// <summary>One frame: Start for new components, Update, then coroutines; a scene load waits for the frame's end.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach (var b in Behaviours().Where(b => !b.started && b.awoken && b.isActiveAndEnabled))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (var b in Behaviours().Where(b => b.started && b.isActiveAndEnabled)) b.Send("Update");
			foreach (var co in coroutines.ToList()) co.Resume();
			coroutines.RemoveAll(c => c.done);
			Input.down = false;
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Wait(float seconds)
		{
			float end = Time.time + seconds - FrameTime / 2;
			do { Step(); } while (Time.time < end);
		}

		public static void Click(Vector2 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.down = true;
			Step();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in Behaviours().Where(b => b.awoken)) b.Send("OnApplicationPause", paused);
		}

		/// <summary>Runs a coroutine on a host object that lives across scene loads.</summary>
		public static Coroutine Run(IEnumerator routine)
		{
			if (!runner)
			{
				var go = new GameObject("Host");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<MonoBehaviour>();
			}
			return runner.StartCoroutine(routine);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null) return;
			pendingAwake.Add(b);
			if (!building) AwakePending();
		}

		static void AwakePending()
		{
			foreach (var b in pendingAwake.ToList())
			{
				// An Awake that adds components awakes them itself: each is taken once.
				if (b.destroyed || !b.gameObject.activeInHierarchy || !pendingAwake.Remove(b)) continue;
				b.awoken = true;
				b.Send("Awake");
			}
		}

		internal static void Activated(GameObject go)
		{
			if (!building) AwakePending();
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (var co in coroutines.Where(c => c.owner != null && IsUnder(c.owner.transform, go.transform))) co.done = true;
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (t == root) return true;
			return false;
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform) DestroyObject(child.gameObject);
			Kill(go);
			objects.Remove(go);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var c in go.components.ToList()) Destroyed(c);
			go.destroyed = true;
		}

		internal static void Destroyed(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && b.awoken) b.Send("OnDestroy");
			if (b != null) StopCoroutines(b);
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			co.Resume();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool down;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it
	/// waits for. It resumes at most once a frame.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float until;
		object waitFor;
		int frame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			if (routine == null) done = true;
			else stack.Push(routine);
		}

		internal void Resume()
		{
			if (done || frame == Time.frameCount || Time.time < until) return;
			var co = waitFor as Coroutine;
			var op = waitFor as AsyncOperation;
			if ((co != null && !co.done) || (op != null && !op.isDone)) return;
			frame = Time.frameCount;
			waitFor = null;
			while (!done)
			{
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!moved)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				var w = y as WaitForSeconds;
				if (w != null) until = Time.time + w.seconds - Host.FrameTime / 2;
				else waitFor = y;
				return;
			}
		}
	}

	/// <summary>An operation a coroutine can wait for.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
