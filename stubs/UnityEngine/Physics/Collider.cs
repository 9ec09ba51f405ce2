// Stand-in for Unity's Collider, BoxCollider, SphereCollider and CapsuleCollider: shapes that report an
// axis-aligned world box (spheres and capsules as the box around them) for the plain physics in Physics.cs.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_Enabled = true;

		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>Enabled, attached, and on an active GameObject: what the physics sees.</summary>
		internal bool Live => IsAlive && m_Enabled && gameObject.activeInHierarchy;

		/// <summary>The Rigidbody on this GameObject or the nearest parent that has one.</summary>
		internal Rigidbody AttachedBody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>The world box; an empty box at the origin while the collider or its GameObject is disabled.</summary>
		public Bounds bounds => Live ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero);

		internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Math.Clamp(position.x, lo.x, hi.x), Math.Clamp(position.y, lo.y, hi.y), Math.Clamp(position.z, lo.z, hi.z));
		}

		/// <summary>The box around a local box (center, size) once the transform has placed, turned and scaled it.</summary>
		internal Bounds BoxAround(Vector3 localCenter, Vector3 localSize)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 h = new Vector3(Math.Abs(localSize.x * s.x), Math.Abs(localSize.y * s.y), Math.Abs(localSize.z * s.z)) * 0.5f;
			Quaternion q = t.rotation;
			// each world extent adds up the turned half sizes along that axis
			Vector3 ax = q * new Vector3(h.x, 0f, 0f), ay = q * new Vector3(0f, h.y, 0f), az = q * new Vector3(0f, 0f, h.z);
			Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(t.TransformPoint(localCenter), ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds() => BoxAround(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis the capsule runs along: 0 X, 1 Y, 2 Z.</summary>
		public int direction = 1;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float ax = Math.Abs(s.x), ay = Math.Abs(s.y), az = Math.Abs(s.z);
			float along = direction == 0 ? ax : direction == 2 ? az : ay;
			float across = direction == 0 ? Math.Max(ay, az) : direction == 2 ? Math.Max(ax, ay) : Math.Max(ax, az);
			float r = radius * across;
			float half = Math.Max(height * along * 0.5f, r) - r;
			Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up);
			Vector3 ext = new Vector3(Math.Abs(axis.x) * half + r, Math.Abs(axis.y) * half + r, Math.Abs(axis.z) * half + r);
			return new Bounds(transform.TransformPoint(center), ext * 2f);
		}
	}
}
