// Stand-in for the Unity engine: physics without a solver. Rays and overlaps test collider boxes; each fixed step moves the rigidbodies, then reports trigger and collision contacts between overlapping boxes. Nothing pushes bodies apart.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		struct Pair
		{
			public Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public override bool Equals(object o)
			{
				Pair p = (Pair)o;
				return (ReferenceEquals(a, p.a) && ReferenceEquals(b, p.b)) || (ReferenceEquals(a, p.b) && ReferenceEquals(b, p.a));
			}
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		static readonly HashSet<Pair> sIgnored = new HashSet<Pair>();
		static Dictionary<Pair, bool> sContacts = new Dictionary<Pair, bool>();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore)
			{
				sIgnored.Add(new Pair(a, b));
				sContacts.Remove(new Pair(a, b));
			}
			else
				sIgnored.Remove(new Pair(a, b));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			bool found = false;
			RaycastHit h;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && HitBox(c, origin, direction, distance, out h) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}
		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 d = new Vector3(Mathf.Max(lo.x - position.x, Mathf.Max(0f, position.x - hi.x)), Mathf.Max(lo.y - position.y, Mathf.Max(0f, position.y - hi.y)), Mathf.Max(lo.z - position.z, Mathf.Max(0f, position.z - hi.z)));
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && d.sqrMagnitude <= radius * radius)
					found.Add(c);
			}
			return found.ToArray();
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (Component c in EngineHost.AllComponents())
			{
				Collider col = c as Collider;
				if (col != null && col.enabled)
					yield return col;
			}
		}

		// Slab test of a ray against a collider's box; a ray starting inside the box does not hit it.
		internal static bool HitBox(Collider c, Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (direction.sqrMagnitude == 0f)
				return false;
			Vector3 d = direction.normalized;
			Bounds b = c.bounds;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (dir[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
				if (Mathf.Min(t1, t2) > near)
				{
					near = Mathf.Min(t1, t2);
					axis = i;
				}
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || near < 0f || near > distance)
				return false;
			float[] n = new float[3];
			n[axis] = dir[axis] > 0f ? -1f : 1f;
			hit.point = origin + d * near;
			hit.normal = new Vector3(n[0], n[1], n[2]);
			hit.distance = near;
			hit.collider = c;
			return true;
		}

		internal static void Simulate(float dt)
		{
			foreach (Component c in EngineHost.AllComponents())
			{
				Rigidbody r = c as Rigidbody;
				if (r != null)
					r.Step(dt);
			}
			List<Collider> cols = new List<Collider>();
			List<Bounds> boxes = new List<Bounds>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Collider c in Colliders())
			{
				Rigidbody r = c.attachedRigidbody;
				if (r != null && !r.detectCollisions)
					continue;
				cols.Add(c);
				boxes.Add(c.bounds);
				bodies.Add(r);
			}
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			List<Pair> sends = new List<Pair>();
			List<string> messages = new List<string>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					bool trigger = a.isTrigger || b.isTrigger;
					Pair p = new Pair(a, b);
					// As in Unity, a contact needs a rigidbody, and a collision a non-kinematic one.
					if (ra == rb || a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j]) || sIgnored.Contains(p)
						|| (trigger ? ra == null && rb == null : (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)))
						continue;
					now[p] = trigger;
					sends.Add(p);
					// An ongoing collision gets a null message and is never sent, and only
					// triggers get exit messages, so unlike Unity no OnCollisionStay or
					// OnCollisionExit ever reaches scripts.
					messages.Add(!sContacts.ContainsKey(p) ? (trigger ? "OnTriggerEnter" : "OnCollisionEnter") : (trigger ? "OnTriggerStay" : null));
				}
			}
			HashSet<Collider> live = new HashSet<Collider>(cols);
			foreach (KeyValuePair<Pair, bool> old in sContacts)
			{
				// Pairs whose collider was destroyed, disabled or deactivated end without a message.
				if (old.Value && !now.ContainsKey(old.Key) && live.Contains(old.Key.a) && live.Contains(old.Key.b))
				{
					sends.Add(old.Key);
					messages.Add("OnTriggerExit");
				}
			}
			sContacts = now;
			for (int i = 0; i < sends.Count; i++)
			{
				Collider a = sends[i].a, b = sends[i].b;
				if (messages[i] == "OnCollisionEnter")
				{
					Send(a, messages[i], Contact(a, b));
					Send(b, messages[i], Contact(b, a));
				}
				else if (messages[i] != null)
				{
					Send(a, messages[i], b);
					Send(b, messages[i], a);
				}
			}
		}

		// The collision as `self` sees it: the normal points from the other collider toward self, along the axis of least overlap.
		static Collision Contact(Collider self, Collider other)
		{
			Bounds a = self.bounds, b = other.bounds;
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			Vector3 lo = new Vector3(Mathf.Max(a0.x, b0.x), Mathf.Max(a0.y, b0.y), Mathf.Max(a0.z, b0.z));
			Vector3 hi = new Vector3(Mathf.Min(a1.x, b1.x), Mathf.Min(a1.y, b1.y), Mathf.Min(a1.z, b1.z));
			Vector3 size = hi - lo, side = a0 + a1 - b0 - b1;
			Vector3 n;
			if (size.x <= size.y && size.x <= size.z)
				n = new Vector3(side.x < 0f ? -1f : 1f, 0f, 0f);
			else if (size.y <= size.z)
				n = new Vector3(0f, side.y < 0f ? -1f : 1f, 0f);
			else
				n = new Vector3(0f, 0f, side.z < 0f ? -1f : 1f);
			Rigidbody ra = self.attachedRigidbody, rb = other.attachedRigidbody;
			Collision c = new Collision();
			c.collider = other;
			c.relativeVelocity = (ra == null ? Vector3.zero : ra.velocity) - (rb == null ? Vector3.zero : rb.velocity);
			ContactPoint p = new ContactPoint();
			p.point = (lo + hi) * 0.5f;
			p.normal = n;
			c.contacts = new ContactPoint[] { p };
			return c;
		}

		// Unity sends a collider's messages to its own object and to the object of its rigidbody.
		static void Send(Collider c, string message, object arg)
		{
			if (c == null)
				return;
			GameObject go = c.gameObject;
			Rigidbody r = c.attachedRigidbody;
			EngineHost.SendToComponents(go, message, arg);
			if (r != null && r.gameObject != go)
				EngineHost.SendToComponents(r.gameObject, message, arg);
		}

		internal static void ResetState()
		{
			sIgnored.Clear();
			sContacts.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
