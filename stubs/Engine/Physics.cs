// Stand-in for the game engine's camera, colliders, taps, sprites, animator and canvas (UnityEngine, UnityEngine.UI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>One world unit is one screen pixel: every mapping is the identity.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Host.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1000f), Vector3.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(100, 100, 1);
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(100, 100);
		public override Bounds bounds { get { return new Bounds(transform.position + offset, size); } }
	}

	public static class Physics
	{
		/// <summary>Finds the nearest enabled collider whose bounds hold the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { collider = Under<Collider>(ray.origin, c => c.bounds) };
			return hit.collider != null;
		}

		internal static T Under<T>(Vector3 p, Func<T, Bounds> bounds) where T : Behaviour
		{
			return Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>())
				.Where(c => c.enabled && bounds(c).Contains(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Physics.Under<Collider2D>(point, c => c.bounds);
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	/// <summary>
	/// Plays nothing but says so; a state can carry an animation event that the host sets, which
	/// calls a method on this object's scripts once the state has played for its delay.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, KeyValuePair<float, string>> events = new Dictionary<string, KeyValuePair<float, string>>();

		public void AddEvent(string state, float delay, string method)
		{
			events[state] = new KeyValuePair<float, string>(delay, method);
		}

		public void Play(string state)
		{
			Console.WriteLine("[anim] " + name + " " + state);
			KeyValuePair<float, string> ev;
			if (events.TryGetValue(state, out ev)) Host.Run(Fire(ev.Key, ev.Value));
		}

		IEnumerator Fire(float delay, string method)
		{
			yield return new WaitForSeconds(delay);
			if (!this || !gameObject.activeInHierarchy) yield break;
			foreach (var b in gameObject.GetComponents<MonoBehaviour>()) b.Send(method);
		}
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases() { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class ScrollRect : Behaviour { }
}
