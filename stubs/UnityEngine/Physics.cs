// Stand-in for the Unity engine's 2D physics: bodies fall and move by their velocity, solid boxes
// hold them up, and touching pairs get the trigger and collision messages. Plain, not the engine's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Each Step pulls every live body down, moves it, pushes its solid colliders out of solid ones
	/// with no body and sends enter messages for pairs that newly touch.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;

		/// <summary>
		/// Mass is ignored here, while Unity's AddForce divides the force by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) {
			velocity.x += force.x * Host.frameTime;
			velocity.y += force.y * Host.frameTime;
		}
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal abstract Vector2 half { get; }
		internal Vector2 center => transform.position + Vector3.Scale(transform.lossyScale, offset);

		internal Rigidbody2D body {
			get {
				for (Transform t = transform; t is not null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
				return null;
			}
		}

		internal virtual float DistanceTo(Vector2 p) {
			Vector2 c = center, h = half;
			float dx = MathF.Max(MathF.Abs(p.x - c.x) - h.x, 0), dy = MathF.Max(MathF.Abs(p.y - c.y) - h.y, 0);
			return MathF.Sqrt(dx * dx + dy * dy);
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half => new Vector2(MathF.Abs(transform.lossyScale.x) * size.x / 2, MathF.Abs(transform.lossyScale.y) * size.y / 2);
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		float worldRadius => radius * MathF.Max(MathF.Abs(transform.lossyScale.x), MathF.Abs(transform.lossyScale.y));
		internal override Vector2 half => new Vector2(worldRadius, worldRadius);

		internal override float DistanceTo(Vector2 p) {
			Vector2 c = center;
			return MathF.Max(MathF.Sqrt((p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y)) - worldRadius, 0);
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public static class Physics2D {
		/// <summary>
		/// This is a float constant here, while Unity's Physics2D.gravity is a settable Vector2.
		/// </summary>
		public const float gravity = -9.81f;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Host.Live().SelectMany(o => o.Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Colliders().FirstOrDefault(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0 && c.DistanceTo(point) <= radius);

		internal static void Step(float dt) {
			List<Collider2D> all = Colliders();
			var bodyOf = all.ToDictionary(c => c, c => c.body);
			List<Collider2D> ground = all.Where(c => !c.isTrigger && bodyOf[c] is null).ToList();
			foreach (Rigidbody2D b in Host.Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b is not null)) {
				b.velocity.y += gravity * b.gravityScale * dt;
				b.transform.position = b.transform.position + new Vector3(b.velocity.x * dt, b.velocity.y * dt, 0);
				foreach (Collider2D c in all.Where(c => !c.isTrigger && bodyOf[c] == b))
					foreach (Collider2D g in ground) PushOut(b, c, g);
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			var begun = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], c = all[j];
					Rigidbody2D ba = bodyOf[a], bc = bodyOf[c];
					if ((ba is null && bc is null) || ReferenceEquals(ba, bc) || !Touch(a, c)) continue;
					now.Add((a, c));
					if (!touching.Contains((a, c))) begun.Add((a, c));
				}
			touching = now;

			// Only enter messages are sent here, while Unity also sends Stay and Exit messages.
			foreach ((Collider2D a, Collider2D c) in begun) {
				if (!a.gameObject.inScene || !c.gameObject.inScene) continue;
				if (a.isTrigger || c.isTrigger) {
					Host.SendToObject(a.gameObject, "OnTriggerEnter2D", c);
					Host.SendToObject(c.gameObject, "OnTriggerEnter2D", a);
				} else {
					Host.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject });
					Host.SendToObject(c.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}

		/// <summary>
		/// Circles are tested as their bounding boxes here, while Unity tests the true circle.
		/// </summary>
		static bool Touch(Collider2D a, Collider2D b) {
			Vector2 ca = a.center, cb = b.center, ha = a.half, hb = b.half;
			return MathF.Abs(ca.x - cb.x) <= ha.x + hb.x && MathF.Abs(ca.y - cb.y) <= ha.y + hb.y;
		}

		// The body is pushed out the shorter way and stops moving into the ground on that axis.
		static void PushOut(Rigidbody2D b, Collider2D c, Collider2D g) {
			Vector2 cc = c.center, cg = g.center, hc = c.half, hg = g.half;
			float ox = hc.x + hg.x - MathF.Abs(cc.x - cg.x), oy = hc.y + hg.y - MathF.Abs(cc.y - cg.y);
			if (ox <= 0 || oy <= 0) return;
			Vector3 p = b.transform.position;
			if (ox < oy) {
				float dir = cc.x < cg.x ? -1 : 1;
				p.x += dir * ox;
				if (b.velocity.x * dir < 0) b.velocity.x = 0;
			} else {
				float dir = cc.y < cg.y ? -1 : 1;
				p.y += dir * oy;
				if (b.velocity.y * dir < 0) b.velocity.y = 0;
			}
			b.transform.position = p;
		}
	}
}
