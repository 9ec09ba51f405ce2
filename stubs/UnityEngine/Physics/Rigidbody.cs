// Stand-in for Unity's Rigidbody with ForceMode and RigidbodyConstraints: a body that Physics.Simulate moves by
// its velocity (gravity, drag and the forces added since the last step included) each fixed step.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		[NonSerialized] Vector3 m_Velocity;
		[NonSerialized] Vector3 m_AngularVelocity;
		// velocity and spin the added forces give at the next step
		[NonSerialized] Vector3 m_PendingVelocity;
		[NonSerialized] Vector3 m_PendingAngular;

		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		/// <summary>Kept and changed by AddTorque; the stand-in does not turn bodies.</summary>
		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set
			{
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode) => m_PendingVelocity += Change(force, mode);

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);

		public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);

		public void AddTorque(Vector3 torque, ForceMode mode) => m_PendingAngular += Change(torque, mode);

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
			=> AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			// pushes away from the blast (lowered by upwardsModifier), weaker with distance, nothing beyond the radius
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = transform.position - from;
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce(away.normalized * (explosionForce * falloff), mode);
		}

		/// <summary>The velocity change a force gives in one fixed step (a mass of 1, as no caller sets another).</summary>
		static Vector3 Change(Vector3 force, ForceMode mode)
			=> mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;

		bool Frozen(RigidbodyConstraints c) => (constraints & c) != 0;

		/// <summary>One step: forces, gravity, drag, the position constraints, then the move.</summary>
		internal void Integrate(float dt)
		{
			Vector3 v = m_Velocity + m_PendingVelocity;
			m_PendingVelocity = Vector3.zero;
			m_AngularVelocity += m_PendingAngular;
			m_PendingAngular = Vector3.zero;
			if (useGravity) v += Physics.gravity * dt;
			v *= Math.Clamp(1f - drag * dt, 0f, 1f);
			if (Frozen(RigidbodyConstraints.FreezePositionX)) v.x = 0f;
			if (Frozen(RigidbodyConstraints.FreezePositionY)) v.y = 0f;
			if (Frozen(RigidbodyConstraints.FreezePositionZ)) v.z = 0f;
			m_Velocity = v;
			if (v.x != 0f || v.y != 0f || v.z != 0f) transform.position += v * dt;
		}

		/// <summary>Whether the constraints let the body move along axis 0 X, 1 Y, 2 Z.</summary>
		internal bool Free(int axis)
			=> !Frozen(axis == 0 ? RigidbodyConstraints.FreezePositionX : axis == 1 ? RigidbodyConstraints.FreezePositionY : RigidbodyConstraints.FreezePositionZ);
	}
}
