// Stand-in for Unity's 2D physics, seen from above (no gravity): bodies pushed by forces and
// damped by drag, elastic bumps between circles and against bodiless boxes, and the collision
// and trigger messages that the game's scripts receive. Just this much, and no more.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each Step moves every active body by its summed force, drag and spin, then tests each solid
	/// circle that has a body against every enabled collider: solids are pushed apart and bounced,
	/// and trigger overlaps are only recorded. Messages are queued during the sweep and sent after
	/// the touching and overlapping sets are replaced, so a handler that moves or disables an
	/// object cannot disturb the pass.
	/// </summary>
	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float drag;
		Vector2 force;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			this.force += force;
		}

		internal void Integrate(float dt)
		{
			velocity += force / mass * dt;
			velocity *= 1f / (1f + drag * dt);
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
			transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Rigidbody2D body { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear()
		{
			touching.Clear();
			overlapping.Clear();
		}

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = EngineHost.Objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			foreach (Rigidbody2D rb in EngineHost.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
				rb.Integrate(dt);

			var nowTouching = new HashSet<(Collider2D, Collider2D)>();
			var nowOverlapping = new HashSet<(Collider2D, Collider2D)>();
			var messages = new List<Action>();
			List<CircleCollider2D> circles = colliders.OfType<CircleCollider2D>().Where(c => !c.isTrigger && c.body != null).ToList();
			foreach (CircleCollider2D a in circles)
			{
				foreach (Collider2D b in colliders)
				{
					if (b == a || b.gameObject == a.gameObject || (b.body != null && circles.IndexOf(b as CircleCollider2D) < circles.IndexOf(a) && !b.isTrigger))
						continue;
					Vector2 normal, point;
					float depth;
					if (!Overlap(a, b, out normal, out point, out depth))
						continue;
					var pair = (a, b);
					if (b.isTrigger)
					{
						nowOverlapping.Add(pair);
						if (!overlapping.Contains(pair))
							messages.Add(() => Trigger("OnTriggerEnter2D", a, b));
						continue;
					}
					Resolve(a, b, normal, depth);
					nowTouching.Add(pair);
					if (!touching.Contains(pair))
					{
						// Only OnCollisionEnter2D is sent; Unity also sends OnCollisionStay2D and
						// OnCollisionExit2D for solid contacts, and OnTriggerStay2D for triggers.
						messages.Add(() => Collide(a, b, point));
						messages.Add(() => Collide(b, a, point));
					}
				}
			}
			foreach (var pair in overlapping)
				if (!nowOverlapping.Contains(pair) && Live(pair.Item1) && Live(pair.Item2))
					messages.Add(() => Trigger("OnTriggerExit2D", pair.Item1, pair.Item2));
			touching = nowTouching;
			overlapping = nowOverlapping;
			foreach (Action message in messages)
				message();
		}

		static bool Live(Collider2D c) { return c != null && c.gameObject.activeInHierarchy && c.enabled; }

		static void Trigger(string message, Collider2D body, Collider2D trigger)
		{
			if (!Live(body) || !Live(trigger))
				return;
			body.gameObject.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
			trigger.gameObject.SendMessage(message, body, SendMessageOptions.DontRequireReceiver);
		}

		static void Collide(Collider2D self, Collider2D other, Vector2 point)
		{
			if (!Live(self) || !Live(other))
				return;
			var collision = new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { point = point } } };
			self.gameObject.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.DontRequireReceiver);
		}

		// normal points from a towards b.
		static bool Overlap(CircleCollider2D a, Collider2D b, out Vector2 normal, out Vector2 point, out float depth)
		{
			Vector2 ca = a.transform.position;
			normal = point = Vector2.zero;
			depth = 0;
			if (b is CircleCollider2D cb)
			{
				Vector2 d = (Vector2)b.transform.position - ca;
				float dist = d.magnitude;
				depth = a.radius + cb.radius - dist;
				if (depth <= 0)
					return false;
				normal = dist > 1e-5f ? d / dist : new Vector2(1, 0);
				point = ca + normal * a.radius;
				return true;
			}
			BoxCollider2D box = (BoxCollider2D)b;
			Quaternion rot = b.transform.rotation;
			Vector2 local = Quaternion.Inverse(rot) * ((Vector3)ca - b.transform.position);
			float hx = box.size.x / 2, hy = box.size.y / 2;
			Vector2 closest = new Vector2(Math.Max(-hx, Math.Min(hx, local.x)), Math.Max(-hy, Math.Min(hy, local.y)));
			Vector2 off = local - closest;
			float len = off.magnitude;
			if (len >= a.radius)
				return false;
			Vector2 localNormal;
			if (len > 1e-5f)
			{
				localNormal = -off / len;
				depth = a.radius - len;
			}
			else
			{
				// The centre is inside the box: leave by the nearest side.
				float dx = hx - Math.Abs(local.x), dy = hy - Math.Abs(local.y);
				localNormal = dx < dy ? new Vector2(-Math.Sign(local.x), 0) : new Vector2(0, -Math.Sign(local.y));
				depth = a.radius + Math.Min(dx, dy);
			}
			normal = rot * (Vector3)localNormal;
			point = (Vector2)b.transform.position + (Vector2)(rot * (Vector3)closest);
			return true;
		}

		static void Resolve(Collider2D a, Collider2D b, Vector2 normal, float depth)
		{
			Rigidbody2D ra = a.body, rb = b.body;
			float ia = 1f / ra.mass, ib = rb == null ? 0f : 1f / rb.mass;
			a.transform.position -= (Vector3)(normal * (depth * ia / (ia + ib)));
			if (rb != null)
				b.transform.position += (Vector3)(normal * (depth * ib / (ia + ib)));
			float approach = Vector2.Dot((rb == null ? Vector2.zero : rb.velocity) - ra.velocity, normal);
			if (approach >= 0)
				return;
			// Elastic: the relative speed along the normal is reversed.
			float impulse = -2f * approach / (ia + ib);
			ra.velocity -= normal * (impulse * ia);
			if (rb != null)
				rb.velocity += normal * (impulse * ib);
		}
	}
}
