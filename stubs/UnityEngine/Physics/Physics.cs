// Stand-in for Unity's Physics and RaycastHit, kept plain: queries test the colliders' world boxes, and each fixed
// step (Host calls Simulate) moves rigidbodies, pushes them out of static colliders (and of bodies kept to a rail) and
// sends the trigger and collision messages for the pairs that touch, on layers the collision matrix lets meet.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal Vector3 m_Normal;

		public Collider collider => m_Collider;

		public Vector3 point => m_Point;

		public Vector3 normal => m_Normal;

		/// <summary>The hit collider's Rigidbody transform when it has one, else the collider's.</summary>
		public Transform transform
		{
			get
			{
				if (m_Collider == null) return null;
				Rigidbody body = m_Collider.AttachedBody;
				return body != null ? body.transform : m_Collider.transform;
			}
		}
	}

	public static class Physics
	{
		/// <summary>Every layer but "Ignore Raycast" (2): what Raycast and Linecast test when given no mask.</summary>
		const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>Boxes this close count as touching, so a body resting on a floor keeps its contact.</summary>
		const float Touch = 0.001f;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static int defaultSolverIterations = 6;

		/// <summary>Pairs touching after the last step, by (lower collider id, higher collider id, trigger).</summary>
		static Dictionary<(int, int, bool), Pair> s_Pairs = new Dictionary<(int, int, bool), Pair>();

		class Pair
		{
			public Collider A, B;
			public bool Trigger;
			public ContactPoint ToA, ToB;
		}

		class Shape
		{
			public Collider Collider;
			public Rigidbody Body;
			public Bounds Box;
			public Vector3 Lo, Hi;

			public void Measure()
			{
				Box = Collider.WorldBounds();
				Lo = Box.min;
				Hi = Box.max;
			}
		}

		internal static void ResetState()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			defaultSolverIterations = 6;
			s_Pairs.Clear();
			s_IgnoredLayers.Clear();
		}

		/// <summary>The project's layer collision matrix: the pairs of layers whose colliders pass through each other.</summary>
		static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();

		internal static void IgnoreLayers(int a, int b) => s_IgnoredLayers.Add((Math.Min(a, b), Math.Max(a, b)));

		static bool Ignored(Shape s, Shape t)
		{
			int a = s.Collider.gameObject.layer, b = t.Collider.gameObject.layer;
			return s_IgnoredLayers.Contains((Math.Min(a, b), Math.Max(a, b)));
		}

		// ---- queries ----

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
			=> Cast(origin, direction, maxDistance, DefaultRaycastLayers, out hitInfo);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
			=> Cast(origin, direction, maxDistance, layerMask, out hitInfo);

		public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out _, DefaultRaycastLayers);

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => Linecast(start, end, out _, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Linecast(start, end, out hitInfo, DefaultRaycastLayers);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
			=> Cast(start, end - start, (end - start).magnitude, layerMask, out hitInfo);

		/// <summary>Colliders whose world box meets the sphere, on any layer, triggers too.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in LiveColliders())
			{
				Bounds b = c.WorldBounds();
				Vector3 lo = b.min, hi = b.max;
				Vector3 near = new Vector3(Math.Clamp(position.x, lo.x, hi.x), Math.Clamp(position.y, lo.y, hi.y), Math.Clamp(position.z, lo.z, hi.z));
				if ((near - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// The nearest collider box the ray enters within maxDistance on the mask's layers (triggers too). A box the
		/// ray starts inside is not hit, as a ray from inside a collider does not hit it.
		/// </summary>
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
		{
			hit = default;
			if (direction.sqrMagnitude == 0f) return false;
			var ray = new Ray(origin, direction);
			float best = float.MaxValue;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.WorldBounds();
				if (StrictlyInside(b, origin)) continue;
				if (!b.IntersectRay(ray, out float distance) || distance > maxDistance || distance >= best) continue;
				best = distance;
				hit.m_Collider = c;
				hit.m_Point = ray.GetPoint(distance);
				hit.m_Normal = EntryNormal(b, ray);
			}
			return hit.m_Collider != null;
		}

		static bool StrictlyInside(Bounds b, Vector3 p)
		{
			Vector3 lo = b.min, hi = b.max;
			return p.x > lo.x && p.x < hi.x && p.y > lo.y && p.y < hi.y && p.z > lo.z && p.z < hi.z;
		}

		/// <summary>The normal of the box face the ray enters through: the axis whose slab it enters last.</summary>
		static Vector3 EntryNormal(Bounds b, Ray ray)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			int axis = 0;
			float latest = float.MinValue;
			for (int k = 0; k < 3; k++)
			{
				float dk = Get(d, k);
				if (dk == 0f) continue;
				float t = ((dk > 0f ? Get(lo, k) : Get(hi, k)) - Get(o, k)) / dk;
				if (t > latest)
				{
					latest = t;
					axis = k;
				}
			}
			return Unit(axis, Get(d, axis) > 0f ? -1f : 1f);
		}

		// ---- the fixed step ----

		/// <summary>Every enabled collider on an active GameObject, in creation order.</summary>
		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					if (c is Collider col && col.Live) list.Add(col);
				}
			}
			return list;
		}

		static bool Dynamic(Rigidbody body) => body != null && !body.isKinematic;

		internal static void Simulate(float dt)
		{
			var shapes = new List<Shape>();
			foreach (Collider c in LiveColliders()) shapes.Add(new Shape { Collider = c, Body = c.AttachedBody });
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					if (c is Rigidbody body && body.IsAlive && !body.isKinematic) bodies.Add(body);
				}
			}
			foreach (Rigidbody body in bodies) body.Integrate(dt);
			foreach (Shape s in shapes) s.Measure();
			foreach (Rigidbody body in bodies) PushOut(body, shapes);
			foreach (Shape s in shapes)
			{
				if (Dynamic(s.Body)) s.Measure();
			}
			Contacts(shapes);
		}

		/// <summary>
		/// Moves the body's solid colliders out of the static solid ones (no Rigidbody, a kinematic one, or one kept to a rail), along the
		/// axis of least overlap unless its constraints hold it on that axis, and stops its velocity into the surface. The deepest overlap goes first, so a
		/// body sliding over two floor pieces does not catch on the seam between them.
		/// </summary>
		static void PushOut(Rigidbody body, List<Shape> shapes)
		{
			foreach (Shape mine in shapes)
			{
				if (mine.Collider.isTrigger || !ReferenceEquals(mine.Body, body)) continue;
				mine.Measure();
				var left = new List<Shape>();
				foreach (Shape s in shapes)
				{
					if (!s.Collider.isTrigger && (!Dynamic(s.Body) || Railed(s.Body)) && !ReferenceEquals(s.Body, body) && !Ignored(mine, s) && Penetrate(mine, s)) left.Add(s);
				}
				// each static once, deepest first, measured again after every push
				while (left.Count > 0)
				{
					Bounds a = mine.Collider.WorldBounds();
					Shape deepest = null;
					float most = 0f;
					foreach (Shape other in left)
					{
						Vector3 overlap = Overlap(a, other.Box);
						float volume = overlap.x * overlap.y * overlap.z;
						if (overlap.x > 0f && overlap.y > 0f && overlap.z > 0f && volume > most)
						{
							most = volume;
							deepest = other;
						}
					}
					if (deepest == null) break;
					left.Remove(deepest);
					Bounds b = deepest.Box;
					Vector3 o = Overlap(a, b);
					int axis = 0;
					for (int k = 1; k < 3; k++)
					{
						if (Get(o, k) < Get(o, axis)) axis = k;
					}
					// a constraint that holds the body on that axis keeps it where it is
					if (!body.Free(axis)) continue;
					float side = Get(a.center, axis) >= Get(b.center, axis) ? 1f : -1f;
					body.transform.position += Unit(axis, side * Get(o, axis));
					Vector3 v = body.velocity;
					if (Get(v, axis) * side < 0f) body.velocity = Set(v, axis, 0f);
				}
			}
		}

		/// <summary>A body without gravity its constraints keep to one axis or none (a moving platform on its rail): others are pushed out of it, as of a static one.</summary>
		static bool Railed(Rigidbody body) => !body.useGravity && (body.Free(0) ? 1 : 0) + (body.Free(1) ? 1 : 0) + (body.Free(2) ? 1 : 0) <= 1;

		static bool Penetrate(Shape s, Shape t)
			=> s.Hi.x > t.Lo.x && t.Hi.x > s.Lo.x && s.Hi.y > t.Lo.y && t.Hi.y > s.Lo.y && s.Hi.z > t.Lo.z && t.Hi.z > s.Lo.z;

		/// <summary>
		/// Finds the touching pairs with a Rigidbody on at least one side (a non-kinematic one for collisions) and sends
		/// Enter for new pairs, Stay for kept ones and Exit for those that ended while both colliders are still live (one
		/// deactivated, disabled or destroyed meanwhile gives no Exit).
		/// </summary>
		static void Contacts(List<Shape> shapes)
		{
			var now = new Dictionary<(int, int, bool), Pair>();
			// in order along x, so each shape only meets those that start before it ends
			var sorted = new List<Shape>(shapes);
			sorted.Sort((p, q) => p.Lo.x != q.Lo.x ? p.Lo.x.CompareTo(q.Lo.x) : p.Collider.m_Id.CompareTo(q.Collider.m_Id));
			for (int i = 0; i < sorted.Count; i++)
			{
				for (int j = i + 1; j < sorted.Count; j++)
				{
					Shape s = sorted[i], t = sorted[j];
					if (t.Lo.x > s.Hi.x + Touch) break;
					if (s.Hi.y < t.Lo.y - Touch || t.Hi.y < s.Lo.y - Touch || s.Hi.z < t.Lo.z - Touch || t.Hi.z < s.Lo.z - Touch) continue;
					if (ReferenceEquals(s.Body, t.Body) || Ignored(s, t)) continue;
					bool trigger = s.Collider.isTrigger || t.Collider.isTrigger;
					if (!trigger && !Dynamic(s.Body) && !Dynamic(t.Body)) continue;
					if (s.Collider.m_Id > t.Collider.m_Id) (s, t) = (t, s);
					var pair = new Pair { A = s.Collider, B = t.Collider, Trigger = trigger };
					if (!trigger)
					{
						pair.ToA = Contact(s.Box, t.Box);
						pair.ToB = Contact(t.Box, s.Box);
					}
					now[(s.Collider.m_Id, t.Collider.m_Id, trigger)] = pair;
				}
			}
			Dictionary<(int, int, bool), Pair> before = s_Pairs;
			s_Pairs = now;
			foreach (var entry in now)
			{
				SendBoth(entry.Value, before.ContainsKey(entry.Key) ? "Stay" : "Enter");
			}
			foreach (var entry in before)
			{
				if (!now.ContainsKey(entry.Key) && entry.Value.A.Live && entry.Value.B.Live) SendBoth(entry.Value, "Exit");
			}
		}

		/// <summary>OnTrigger{phase} or OnCollision{phase} to both sides, each about the other, while both colliders exist.</summary>
		static void SendBoth(Pair p, string phase)
		{
			if (p.Trigger)
			{
				if (p.A.IsAlive && p.B.IsAlive) Send(p.A, "OnTrigger" + phase, p.B);
				if (p.A.IsAlive && p.B.IsAlive) Send(p.B, "OnTrigger" + phase, p.A);
			}
			else
			{
				// the Collision given at Exit has no contact points
				bool exit = phase == "Exit";
				if (p.A.IsAlive && p.B.IsAlive) Send(p.A, "OnCollision" + phase, exit ? new Collision(p.B) : new Collision(p.B, p.ToA));
				if (p.A.IsAlive && p.B.IsAlive) Send(p.B, "OnCollision" + phase, exit ? new Collision(p.A) : new Collision(p.A, p.ToB));
			}
		}

		/// <summary>
		/// The contact for the collider with box a touching box b: on the axis of least overlap it lies on the face
		/// between them (the top of the lower box, and so on), elsewhere in the middle of the overlap; the normal
		/// points from b towards a.
		/// </summary>
		static ContactPoint Contact(Bounds a, Bounds b)
		{
			Vector3 o = Overlap(a, b);
			int axis = 0;
			for (int k = 1; k < 3; k++)
			{
				if (Get(o, k) < Get(o, axis)) axis = k;
			}
			Vector3 lo = Max(a.min, b.min), hi = Min(a.max, b.max);
			Vector3 point = (lo + hi) * 0.5f;
			bool aAbove = Get(a.center, axis) >= Get(b.center, axis);
			point = Set(point, axis, aAbove ? Get(b.max, axis) : Get(a.max, axis));
			return new ContactPoint { m_Point = point, m_Normal = Unit(axis, aAbove ? 1f : -1f) };
		}

		/// <summary>Calls the message on every MonoBehaviour (enabled or not) of the collider's GameObject, and of its Rigidbody's when that is another.</summary>
		static void Send(Collider self, string message, object arg)
		{
			GameObject go = self.gameObject;
			Deliver(go, message, arg);
			Rigidbody body = self.AttachedBody;
			if (body != null && body.gameObject != go) Deliver(body.gameObject, message, arg);
		}

		static void Deliver(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.IsAlive) Messages.Call(mb, message, arg);
			}
		}

		// ---- box and axis helpers ----

		/// <summary>How far the boxes overlap on each axis (negative: the gap between them).</summary>
		static Vector3 Overlap(Bounds a, Bounds b) => Min(a.max, b.max) - Max(a.min, b.min);

		static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));

		static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

		static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

		static Vector3 Set(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value;
			else if (axis == 1) v.y = value;
			else v.z = value;
			return v;
		}

		static Vector3 Unit(int axis, float length) => Set(Vector3.zero, axis, length);
	}
}
