// Stand-in for Unity's Bounds: an axis-aligned box (center and extents), as colliders report in world space.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } }

		public Vector3 size { get { return m_Extents * 2f; } }

		public Vector3 extents { get { return m_Extents; } }

		public Vector3 min { get { return m_Center - m_Extents; } }

		public Vector3 max { get { return m_Center + m_Extents; } }

		// Inside or on the faces.
		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x
				&& point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		// The boxes overlap or touch.
		public bool Intersects(Bounds bounds)
		{
			Vector3 lo = min, hi = max, olo = bounds.min, ohi = bounds.max;
			return lo.x <= ohi.x && hi.x >= olo.x
				&& lo.y <= ohi.y && hi.y >= olo.y
				&& lo.z <= ohi.z && hi.z >= olo.z;
		}

		// Distance along the ray to where it enters the box (0 when it starts inside); false when it misses.
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			distance = 0f;
			if (!Slab(o.x, d.x, lo.x, hi.x, ref tNear, ref tFar)
				|| !Slab(o.y, d.y, lo.y, hi.y, ref tNear, ref tFar)
				|| !Slab(o.z, d.z, lo.z, hi.z, ref tNear, ref tFar))
				return false;
			if (tNear > tFar || tFar < 0f)
				return false;
			distance = tNear < 0f ? 0f : tNear;
			return true;
		}

		// Narrows [tNear, tFar] to where the ray is between lo and hi on one axis.
		static bool Slab(float origin, float dir, float lo, float hi, ref float tNear, ref float tFar)
		{
			if (dir == 0f)
				return origin >= lo && origin <= hi;
			float t1 = (lo - origin) / dir, t2 = (hi - origin) / dir;
			if (t1 > t2)
			{
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			if (t1 > tNear)
				tNear = t1;
			if (t2 < tFar)
				tFar = t2;
			return true;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
