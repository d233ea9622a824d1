// Stand-in for the game engine (UnityEngine): plain physics (colliders, rigidbodies, overlap messages, raycasts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A shape for overlap tests. World bounds come from the transform's position and scale; rotation is ignored.
	public class Collider : Component
	{
		bool m_Enabled = true;
		bool m_IsTrigger;
		[NonSerialized] internal int physicsId;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// The Rigidbody on this object or on its nearest ancestor.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		internal int Id
		{
			get
			{
				if (physicsId == 0) {
					physicsId = ++Physics.nextId;
				}
				return physicsId;
			}
		}

		// Scale of the transform in the world: the local scales multiplied up the parents.
		internal Vector3 WorldScale()
		{
			Vector3 s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) {
				s = Vector3.Scale(s, t.localScale);
			}
			return s;
		}

		internal static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}

		internal virtual Vector3 WorldCenter()
		{
			return transform.position;
		}

		internal virtual void WorldBox(out Vector3 min, out Vector3 max)
		{
			min = transform.position;
			max = min;
		}

		internal virtual Vector3 ClosestPointTo(Vector3 p)
		{
			Vector3 min, max;
			WorldBox(out min, out max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		internal virtual bool OverlapsSphere(Vector3 c, float r)
		{
			return (ClosestPointTo(c) - c).sqrMagnitude <= r * r;
		}

		// Nearest entry distance of a ray (direction normalized); a ray starting inside does not hit, as in the engine.
		internal virtual bool RayHit(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 min, max;
			WorldBox(out min, out max);
			distance = 0f;
			normal = Vector3.zero;
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
				float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1E-12f) {
					if (o < lo || o > hi) {
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				if (t1 > t2) {
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				if (t1 > tmin) {
					tmin = t1;
					axis = i;
				}
				if (t2 < tmax) {
					tmax = t2;
				}
				if (tmin > tmax) {
					return false;
				}
			}
			if (tmin < 0f || axis < 0) {
				return false;
			}
			distance = tmin;
			float dir = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
			float sign = dir > 0f ? -1f : 1f;
			normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 WorldCenter()
		{
			return transform.position + Vector3.Scale(center, WorldScale());
		}

		internal override void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = WorldScale();
			Vector3 c = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Abs(Vector3.Scale(size, scale)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 WorldCenter()
		{
			return transform.position + Vector3.Scale(center, WorldScale());
		}

		// The radius times the largest absolute scale, as in the engine.
		internal float WorldRadius()
		{
			Vector3 s = Abs(WorldScale());
			return Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
		}

		internal override void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = WorldCenter();
			float r = WorldRadius();
			Vector3 half = new Vector3(r, r, r);
			min = c - half;
			max = c + half;
		}

		internal override Vector3 ClosestPointTo(Vector3 p)
		{
			Vector3 c = WorldCenter();
			float r = WorldRadius();
			Vector3 d = p - c;
			if (d.sqrMagnitude <= r * r) {
				return p;
			}
			return c + d.normalized * r;
		}

		internal override bool OverlapsSphere(Vector3 c, float r)
		{
			float sum = WorldRadius() + r;
			return (WorldCenter() - c).sqrMagnitude <= sum * sum;
		}

		internal override bool RayHit(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 c = WorldCenter();
			float r = WorldRadius();
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float cc = Vector3.Dot(oc, oc) - r * r;
			if (cc <= 0f) {
				return false;
			}
			float disc = b * b - cc;
			if (disc < 0f) {
				return false;
			}
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0f) {
				return false;
			}
			distance = t;
			normal = (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}

	// A body that makes its colliders take part in overlap messages. No forces are simulated.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		[NonSerialized] internal bool hasMove;
		[NonSerialized] internal Vector3 pendingMove;
		[NonSerialized] internal bool hasLast;
		[NonSerialized] internal Vector3 lastPosition;
		[NonSerialized] internal Vector3 m_Velocity;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		// Moves the transform at the next physics step.
		public void MovePosition(Vector3 position)
		{
			pendingMove = position;
			hasMove = true;
		}
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point;
		internal Collider m_OtherCollider;

		public Vector3 point { get { return m_Point; } }
		public Collider otherCollider { get { return m_OtherCollider; } }
	}

	// What OnCollisionEnter receives: the other side's collider, its object, the relative velocity and one contact.
	public class Collision
	{
		internal GameObject m_GameObject;
		internal Collider m_Collider;
		internal Vector3 m_RelativeVelocity;
		internal ContactPoint[] m_Contacts;

		public GameObject gameObject { get { return m_GameObject; } }
		public Collider collider { get { return m_Collider; } }
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
	}

	public static class Physics
	{
		internal static int nextId;

		sealed class Contact
		{
			public Collider a;
			public Collider b;
			public bool trigger;
		}

		// Pairs now overlapping, by the two colliders' ids.
		static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static readonly HashSet<long> ignored = new HashSet<long>();

		static long Key(Collider a, Collider b)
		{
			int i = a.Id;
			int j = b.Id;
			if (i > j) {
				int s = i;
				i = j;
				j = s;
			}
			return ((long)i << 32) | (uint)j;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) {
				return;
			}
			long key = Key(collider1, collider2);
			if (ignore) {
				ignored.Add(key);
				contacts.Remove(key);
			} else {
				ignored.Remove(key);
			}
		}

		// Enabled colliders on active scene objects.
		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Host.SceneComponents<Collider>()) {
				if (c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) {
					list.Add(c);
				}
			}
			return list;
		}

		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sa = a as SphereCollider;
			SphereCollider sb = b as SphereCollider;
			if (sb != null) {
				return a.OverlapsSphere(sb.WorldCenter(), sb.WorldRadius());
			}
			if (sa != null) {
				return b.OverlapsSphere(sa.WorldCenter(), sa.WorldRadius());
			}
			Vector3 a0, a1, b0, b1;
			a.WorldBox(out a0, out a1);
			b.WorldBox(out b0, out b1);
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float best = maxDistance;
			foreach (Collider c in LiveColliders()) {
				float d;
				Vector3 n;
				if (c.RayHit(ray, out d, out n) && d <= best) {
					if (found && d == best) {
						continue;
					}
					best = d;
					hitInfo = new RaycastHit(c, ray.GetPoint(d), n, d);
					found = true;
				}
			}
			return found;
		}

		// Every enabled collider on an active scene object that touches the sphere (triggers included).
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders()) {
				if (c.OverlapsSphere(position, radius)) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		// One physics step: pending MovePosition, body velocities, then the overlap messages.
		internal static void Step()
		{
			float step = Time.fixedDeltaTime;
			foreach (Rigidbody body in Host.SceneComponents<Rigidbody>()) {
				if (ReferenceEquals(body, null)) {
					continue;
				}
				if (body.gameObject == null || !body.gameObject.activeInHierarchy) {
					body.hasMove = false;
					continue;
				}
				if (body.hasMove) {
					body.hasMove = false;
					body.transform.position = body.pendingMove;
				}
				Vector3 p = body.transform.position;
				body.m_Velocity = body.hasLast && step > 0f ? (p - body.lastPosition) / step : Vector3.zero;
				body.lastPosition = p;
				body.hasLast = true;
			}

			List<Collider> live = LiveColliders();
			HashSet<Collider> liveSet = new HashSet<Collider>(live, ReferenceComparer.Instance);
			Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>(ReferenceComparer.Instance);
			foreach (Collider c in live) {
				bodies[c] = c.attachedRigidbody;
			}

			List<Action> messages = new List<Action>();

			// Pairs that were overlapping: dropped silently when a side is gone, exit when they part.
			List<long> keys = new List<long>(contacts.Keys);
			foreach (long key in keys) {
				Contact contact = contacts[key];
				if (!liveSet.Contains(contact.a) || !liveSet.Contains(contact.b) || ignored.Contains(key)) {
					contacts.Remove(key);
					continue;
				}
				Rigidbody ra = bodies[contact.a];
				Rigidbody rb = bodies[contact.b];
				if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) {
					contacts.Remove(key);
					continue;
				}
				if (!Overlap(contact.a, contact.b)) {
					contacts.Remove(key);
					// Only trigger pairs get an exit message; a parting collision pair sends
					// nothing, unlike Unity, which sends OnCollisionExit. No Stay messages are
					// sent for any pair.
					if (contact.trigger) {
						Collider a = contact.a;
						Collider b = contact.b;
						messages.Add(() => Send(a, ra, "OnTriggerExit", b));
						messages.Add(() => Send(b, rb, "OnTriggerExit", a));
					}
				}
			}

			// Pairs that start to overlap.
			for (int i = 0; i < live.Count; i++) {
				Collider a = live[i];
				Rigidbody ra = bodies[a];
				for (int j = i + 1; j < live.Count; j++) {
					Collider b = live[j];
					Rigidbody rb = bodies[b];
					if (ra == null && rb == null) {
						continue;
					}
					if (ra != null && ReferenceEquals(ra, rb)) {
						continue;
					}
					long key = Key(a, b);
					if (contacts.ContainsKey(key) || ignored.Contains(key)) {
						continue;
					}
					if (!Overlap(a, b)) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					contacts[key] = new Contact { a = a, b = b, trigger = trigger };
					if (trigger) {
						messages.Add(() => Send(a, ra, "OnTriggerEnter", b));
						messages.Add(() => Send(b, rb, "OnTriggerEnter", a));
					} else {
						Vector3 va = ra != null ? ra.m_Velocity : Vector3.zero;
						Vector3 vb = rb != null ? rb.m_Velocity : Vector3.zero;
						Vector3 ca = a.WorldCenter();
						Vector3 cb = b.WorldCenter();
						// The contact point is the midpoint of the two centers, not a point on the
						// surfaces as in Unity.
						Vector3 point = (ca + cb) * 0.5f;
						Collision toA = MakeCollision(a, b, rb, va - vb, point, (ca - cb).normalized);
						Collision toB = MakeCollision(b, a, ra, vb - va, point, (cb - ca).normalized);
						messages.Add(() => Send(a, ra, "OnCollisionEnter", toA));
						messages.Add(() => Send(b, rb, "OnCollisionEnter", toB));
					}
				}
			}

			foreach (Action message in messages) {
				message();
			}
		}

		/// <summary>
		/// self and normal are not stored: the one ContactPoint has no normal, unlike Unity's,
		/// which carries one.
		/// </summary>
		static Collision MakeCollision(Collider self, Collider other, Rigidbody otherBody, Vector3 relativeVelocity, Vector3 point, Vector3 normal)
		{
			Collision collision = new Collision();
			collision.m_Collider = other;
			// As in the engine: the other body's object when it has one, else the other collider's object.
			collision.m_GameObject = otherBody != null ? otherBody.gameObject : other.gameObject;
			collision.m_RelativeVelocity = relativeVelocity;
			ContactPoint contact = new ContactPoint();
			contact.m_Point = point;
			contact.m_OtherCollider = other;
			collision.m_Contacts = new ContactPoint[] { contact };
			return collision;
		}

		// To the collider's object, and to its rigidbody's object when that is another object.
		static void Send(Collider self, Rigidbody body, string message, object argument)
		{
			GameObject go = self.gameObject;
			if (go != null && go.activeInHierarchy) {
				go.SendMessageAll(message, argument);
			}
			if (body != null) {
				GameObject bodyObject = body.gameObject;
				if (bodyObject != null && !ReferenceEquals(bodyObject, go) && bodyObject.activeInHierarchy) {
					bodyObject.SendMessageAll(message, argument);
				}
			}
		}

		sealed class ReferenceComparer : IEqualityComparer<Collider>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals(Collider a, Collider b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Collider c) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(c); }
		}
	}
}
