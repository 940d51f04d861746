// Stand-in for UnityEngine's 2D physics (Unity is not on this machine): Physics2D, Rigidbody2D, Collider2D,
// BoxCollider2D, CircleCollider2D, PolygonCollider2D and Collision2D. Each frame every dynamic body on an active
// object falls with gravity and moves by its velocity; a body coming down onto a collider without a dynamic body of
// its own lands on its top. When a body's collider starts to touch another collider, both objects get
// OnCollisionEnter2D(Collision2D) (nothing if either is a trigger: no script has OnTriggerEnter2D). Collider shapes
// are boxes (axis-aligned around the object's transformed shape); rotation of the bodies is not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		internal Vector2 force;

		// The force acts over the next physics step (on a mass of 1).
		public void AddForce(Vector2 force) { this.force += force; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		// The world box around the collider's shape.
		public Bounds bounds { get { return Box(Corners()); } }

		internal virtual Vector2[] Corners()
		{
			return new Vector2[] { Vector2.zero };
		}

		Bounds Box(Vector2[] local)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue), hi = new Vector3(float.MinValue, float.MinValue);
			foreach (Vector2 p in local)
			{
				Vector3 w = transform.TransformPoint(p);
				lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y));
				hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y));
			}
			Vector3 size = hi - lo;
			return new Bounds(lo + size * 0.5f + new Vector3(0, 0, transform.position.z), size);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Vector2[] Corners()
		{
			Vector2 h = size * 0.5f;
			return new Vector2[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Vector2[] Corners()
		{
			return new Vector2[] { new Vector2(-radius, -radius), new Vector2(radius, -radius), new Vector2(radius, radius), new Vector2(-radius, radius) };
		}
	}

	// Its outline is a unit square (nothing sets the points).
	public class PolygonCollider2D : Collider2D
	{
		internal override Vector2[] Corners()
		{
			return new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		}
	}

	// What a collider met: the other object and its collider.
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		// Gap allowed between touching boxes (a landed body rests exactly on the top).
		const float Skin = 0.01f;
		static HashSet<long> touching = new HashSet<long>();

		// The first enabled collider on an active object whose box holds the point.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (Collider2D c in Colliders())
			{
				Bounds b = c.bounds;
				if (point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y) return c;
			}
			return null;
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is Collider2D collider && collider.enabled) found.Add(collider);
			return found;
		}

		static bool Dynamic(GameObject go)
		{
			Rigidbody2D body = go.GetComponent<Rigidbody2D>();
			return body != null && !body.isKinematic;
		}

		static bool Touch(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x + Skin && b.min.x <= a.max.x + Skin && a.min.y <= b.max.y + Skin && b.min.y <= a.max.y + Skin;
		}

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			List<Collider2D> colliders = Colliders();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is Rigidbody2D body && !body.isKinematic) bodies.Add(body);

			foreach (Rigidbody2D body in bodies) Move(body, colliders, dt);

			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody2D body in bodies)
				foreach (Collider2D a in body.GetComponents<Collider2D>())
				{
					if (!colliders.Contains(a)) continue;
					foreach (Collider2D b in colliders)
					{
						if (b.gameObject == a.gameObject || !Touch(a.bounds, b.bounds)) continue;
						int i = a.GetInstanceID(), j = b.GetInstanceID();
						long key = i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
						if (!now.Add(key) || touching.Contains(key)) continue;
						Enter(a, b);
					}
				}
			touching = now;
		}

		static void Move(Rigidbody2D body, List<Collider2D> colliders, float dt)
		{
			List<Collider2D> own = new List<Collider2D>();
			foreach (Collider2D c in body.GetComponents<Collider2D>())
				if (c.enabled && !c.isTrigger) own.Add(c);
			List<float> before = new List<float>();
			foreach (Collider2D c in own) before.Add(c.bounds.min.y);

			body.velocity += (gravity + body.force) * dt;
			body.force = Vector2.zero;
			body.transform.position += (Vector3)(body.velocity * dt);
			if (body.velocity.y > 0) return;

			for (int k = 0; k < own.Count; k++)
				foreach (Collider2D other in colliders)
				{
					if (other.isTrigger || other.gameObject == body.gameObject || Dynamic(other.gameObject)) continue;
					Bounds mine = own[k].bounds, below = other.bounds;
					bool overX = mine.min.x <= below.max.x && below.min.x <= mine.max.x;
					if (!overX || before[k] < below.max.y - Skin || mine.min.y >= below.max.y) continue;
					body.transform.position += new Vector3(0, below.max.y - mine.min.y, 0);
					body.velocity = new Vector2(body.velocity.x, 0);
				}
		}

		static void Enter(Collider2D a, Collider2D b)
		{
			if (a.isTrigger || b.isTrigger) return;
			Messaging.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b }, true);
			Messaging.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a }, true);
		}
	}
}
