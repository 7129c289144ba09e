// Stand-in for Unity's 2D physics (UnityEngine), plainly: bodies integrate forces, gravity and
// drag; axis-aligned overlaps raise trigger and collision enter messages, but for pairs of layers
// set to ignore each other; a body is pushed out of a collider that has no Rigidbody2D along the
// shorter overlap, up onto it (when falling) or to the side. No other physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1, drag, angularDrag = 0.05f, gravityScale = 1;
		public RigidbodyInterpolation2D interpolation;
		Vector2 force;
		bool sleeping;

		public void AddForce(Vector2 f) { force += f; sleeping = false; }
		public void Sleep() { sleeping = true; velocity = Vector2.zero; }
		public void WakeUp() { sleeping = false; }

		internal void Step(float dt)
		{
			if (!sleeping)
			{
				velocity += (force / mass + new Vector2(0, -9.81f * gravityScale)) * dt;
				velocity = velocity * (1f / (1f + drag * dt));
				transform.position += (Vector3)(velocity * dt);
			}
			force = Vector2.zero;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public abstract Bounds bounds { get; }
		public abstract bool OverlapPoint(Vector2 point);
		internal Rigidbody2D body { get { Rigidbody2D r = GetComponentInParent<Rigidbody2D>(); return r != null && r.gameObject.activeInHierarchy ? r : null; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The box stays axis-aligned whatever the transform's rotation, while Unity's box
				// turns with it.
				return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
		public override bool OverlapPoint(Vector2 p)
		{
			Bounds b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * System.Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds { get { float d = 2 * worldRadius; return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, 0)); } }
		public override bool OverlapPoint(Vector2 p)
		{
			Vector2 d = p - (Vector2)bounds.center;
			return d.x * d.x + d.y * d.y <= worldRadius * worldRadius;
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add((layer1, layer2));
			ignoredLayers.Add((layer2, layer1));
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled); }

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Bounds p = a.bounds, q = b.bounds;
			const float e = 0.001f;
			// Contacts are tested on axis-aligned bounds, so circles act as squares, and a gap of
			// up to 0.001 still counts as touching; Unity tests the true shapes.
			return !ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) &&
				p.min.x <= q.max.x + e && q.min.x <= p.max.x + e && p.min.y <= q.max.y + e && q.min.y <= p.max.y + e;
		}

		internal static void Step()
		{
			foreach (Rigidbody2D r in Host.objects.SelectMany(g => g.components).OfType<Rigidbody2D>().Where(Live).ToList())
				r.Step(Time.fixedDeltaTime);
			List<Collider2D> colliders = Host.objects.SelectMany(g => g.components).OfType<Collider2D>().Where(Live).ToList();
			Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.body);
			// Only bodies are pushed out of colliders that have no Rigidbody2D; two colliders that
			// both have bodies pass through each other here and just get the enter messages,
			// unlike Unity, which separates them.
			foreach (Collider2D c in colliders.Where(c => !c.isTrigger && bodies[c] != null))
				foreach (Collider2D ground in colliders.Where(g => !g.isTrigger && bodies[g] == null))
					if (Overlap(c, ground))
					{
						Bounds p = c.bounds, q = ground.bounds;
						float up = q.max.y - p.min.y, side = p.center.x < q.center.x ? q.min.x - p.max.x : q.max.x - p.min.x;
						if (Mathf.Abs(side) < up)
						{
							bodies[c].transform.position += new Vector3(side, 0, 0);
							bodies[c].velocity = new Vector2(0, bodies[c].velocity.y);
						}
						else if (bodies[c].velocity.y <= 0)
						{
							bodies[c].transform.position += new Vector3(0, up, 0);
							bodies[c].velocity = new Vector2(bodies[c].velocity.x, 0);
						}
					}
			// Contacts are only forgotten here; no Exit or Stay message is ever sent, though Unity
			// sends both for triggers and collisions.
			contacts.RemoveWhere(p => !Live(p.Item1) || !Live(p.Item2) || !Overlap(p.Item1, p.Item2));
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodies[a], rb = bodies[b];
					if ((ra != null || rb != null) && ra != rb && Overlap(a, b) && contacts.Add((a, b)))
						entered.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in entered)
				if (Live(a) && Live(b))
				{
					Enter(a, b);
					Enter(b, a);
				}
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			Rigidbody2D body = other.body;
			object message = trigger ? (object)other : new Collision2D { gameObject = body != null ? body.gameObject : other.gameObject };
			string name = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
			Deliver(self.gameObject, name, message);
			Rigidbody2D own = self.body;
			if (own != null && own.gameObject != self.gameObject) Deliver(own.gameObject, name, message);
		}

		static void Deliver(GameObject go, string name, object message)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, name, message, true);
		}
	}
}
