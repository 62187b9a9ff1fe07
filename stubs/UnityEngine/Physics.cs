// Plain stand-in for Unity's 2D physics: bodies with gravity, velocity and forces, axis-aligned box colliders that push
// a body out of other objects' solid colliders, trigger messages, and raycasts against the colliders of a layer mask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layers, layerName); }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;
		// A force acts over one physics step.
		public void AddForce(Vector2 force) { velocity += force * (Engine.step / mass); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is ignored in this stub: the box stays the scaled rectangle around its
				// centre, whereas Unity gives a rotated box the larger axis-aligned bounds that
				// enclose it.
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		static List<Collider2D> Colliders()
		{
			return Engine.Scene().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		static bool Overlap(Bounds a, Bounds b, float margin)
		{
			return a.min.x < b.max.x - margin && b.min.x < a.max.x - margin && a.min.y < b.max.y - margin && b.min.y < a.max.y - margin;
		}

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			List<Collider2D> solid = colliders.Where(c => !c.isTrigger).ToList();
			foreach (Rigidbody2D body in Engine.Scene().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
			{
				if (!body.isKinematic) body.velocity += gravity * (body.gravityScale * dt);
				body.transform.position += (Vector3)(body.velocity * dt);
				if (body.isKinematic) continue;
				// Solid contacts only push the body out in this stub, whereas Unity also sends
				// OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D and applies friction
				// and bounce.
				foreach (Collider2D own in body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
					foreach (Collider2D other in solid.Where(c => c.attachedRigidbody != body))
						PushOut(body, own.bounds, other.bounds);
			}
			Triggers(colliders);
		}

		// Moves the body out along the axis of least overlap, and stops its motion into the other collider.
		static void PushOut(Rigidbody2D body, Bounds a, Bounds b)
		{
			if (!Overlap(a, b, 1e-4f)) return;
			float left = a.max.x - b.min.x, right = b.max.x - a.min.x, down = a.max.y - b.min.y, up = b.max.y - a.min.y;
			float x = Math.Min(left, right), y = Math.Min(down, up);
			Vector2 v = body.velocity;
			if (x < y)
			{
				float push = left < right ? -left : right;
				body.transform.position += new Vector3(push, 0, 0);
				if (v.x * push < 0) v.x = 0;
			}
			else
			{
				float push = down < up ? -down : up;
				body.transform.position += new Vector3(0, push, 0);
				if (v.y * push < 0) v.y = 0;
			}
			body.velocity = v;
		}

		// Enter, Stay and Exit to both objects when two enabled colliders overlap, one is a trigger and one has a body.
		static void Triggers(List<Collider2D> colliders)
		{
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Bounds> bounds = colliders.Select(c => c.bounds).ToList();
			List<Rigidbody2D> bodies = colliders.Select(c => c.attachedRigidbody).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (!colliders[i].isTrigger && !colliders[j].isTrigger) continue;
					if (bodies[i] == bodies[j]) continue;
					if (Overlap(bounds[i], bounds[j], 0)) now.Add(Tuple.Create(colliders[i], colliders[j]));
				}
			foreach (Tuple<Collider2D, Collider2D> pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (Tuple<Collider2D, Collider2D> pair in touching.Where(p => !now.Contains(p)).ToList())
				Send(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Send(Tuple<Collider2D, Collider2D> pair, string message)
		{
			Collider2D a = pair.Item1, b = pair.Item2;
			if (!a || !b || !a.gameObject.live || !b.gameObject.live) return;
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
				Engine.Call(m, message, b);
			if (!a || !b || !a.gameObject.live || !b.gameObject.live) return;
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
				Engine.Call(m, message, a);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}

		// Nearest first; a ray that starts inside a collider hits it at distance 0.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			float m = direction.magnitude;
			if (m == 0) return new RaycastHit2D[0];
			Vector2 d = direction * (1 / m);
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds b = c.bounds;
				float near = 0, far = distance;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)) continue;
				hits.Add(new RaycastHit2D { collider = c, distance = near, point = origin + d * near });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
