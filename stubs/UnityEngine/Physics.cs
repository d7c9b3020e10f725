// A stand-in for the Unity engine: Rigidbody2D, the box colliders and their triggers, Physics2D and Camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Mass 1 and no gravity: each frame the object moves by velocity times deltaTime.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public void AddForce (Vector2 force) => velocity = new Vector2 (velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);

		public void WakeUp ()
		{
		}
	}

	public class Collider2D : Component
	{
		public Vector2 offset;

		internal virtual Vector2 Size => new Vector2 ();

		internal Rigidbody2D body {
			get {
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D> () is Rigidbody2D rb)
						return rb;
				return null;
			}
		}

		internal Vector2 center => new Vector2 (transform.position.x + offset.x, transform.position.y + offset.y);

		/// <summary>Whether this box and another of that size and center overlap (or, with edge, touch).</summary>
		internal bool Overlaps (Vector2 otherCenter, Vector2 otherSize, bool edge)
		{
			float x = (Size.x + otherSize.x) / 2 - System.Math.Abs (center.x - otherCenter.x);
			float y = (Size.y + otherSize.y) / 2 - System.Math.Abs (center.y - otherCenter.y);
			return edge ? x >= 0 && y >= 0 : x > 0 && y > 0;
		}
	}

	/// <summary>An axis-aligned box of that size around the object's x and y, moved by the offset.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal override Vector2 Size => size;
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>The collider whose box holds the point, the lowest z first.</summary>
		public static Collider2D OverlapPoint (Vector2 point) =>
			Object.FindObjectsOfType<Collider2D> ().Where (c => c.Overlaps (point, new Vector2 (), true))
				.OrderBy (c => c.transform.position.z).FirstOrDefault ();

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D to two colliders, one of them on a body, whose boxes
		/// begin to overlap, and OnTriggerExit2D when they stop or one is gone or hidden. As in Unity, an object
		/// made in this frame's Update takes part from the next frame on, after its scripts' Start.
		/// </summary>
		internal static void Step ()
		{
			foreach (var rb in Object.FindObjectsOfType<Rigidbody2D> ()) {
				var p = rb.transform.position;
				rb.transform.position = new Vector3 (p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime, p.z);
			}
			var colliders = Object.FindObjectsOfType<Collider2D> ().Where (c => c.gameObject.frame < Time.frames).Select (c => (collider: c, body: c.body)).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			foreach (var a in colliders.Where (a => a.body != null))
				foreach (var b in colliders.Where (b => b.body != a.body && (b.body == null || a.collider.id < b.collider.id)))
					if (a.collider.Overlaps (b.collider.center, b.collider.Size, false))
						now.Add (a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider));
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ())
				Send (pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ())
				Send (pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Send ((Collider2D a, Collider2D b) pair, string message)
		{
			Tell (pair.a, pair.b, message);
			Tell (pair.b, pair.a, message);
		}

		/// <summary>To the collider's object and, where it differs, to its body's object.</summary>
		static void Tell (Collider2D collider, Collider2D other, string message)
		{
			collider.gameObject.SendMessage (message, other);
			var body = collider.body;
			if (body != null && body.gameObject != collider.gameObject)
				body.gameObject.SendMessage (message, other);
		}
	}

	/// <summary>Screen units are world units around the camera.</summary>
	public class Camera : Component
	{
		public static Camera main => Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			var p = transform.position;
			return new Vector3 (position.x + p.x, position.y + p.y, position.z + p.z);
		}
	}
}
