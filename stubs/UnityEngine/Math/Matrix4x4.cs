// Stand-in for Unity's Matrix4x4: a 4x4 float matrix (mRowColumn) built by TRS, as the game sets GUI.matrix.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		// Scales by s, then rotates by q, then moves by pos.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;

			Matrix4x4 m = new Matrix4x4();
			m.m00 = (1f - 2f * (yy + zz)) * s.x;
			m.m01 = 2f * (xy - wz) * s.y;
			m.m02 = 2f * (xz + wy) * s.z;
			m.m03 = pos.x;
			m.m10 = 2f * (xy + wz) * s.x;
			m.m11 = (1f - 2f * (xx + zz)) * s.y;
			m.m12 = 2f * (yz - wx) * s.z;
			m.m13 = pos.y;
			m.m20 = 2f * (xz - wy) * s.x;
			m.m21 = 2f * (yz + wx) * s.y;
			m.m22 = (1f - 2f * (xx + yy)) * s.z;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		// Transforms a point by the affine part (the last row is taken as 0, 0, 0, 1).
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				m00 * point.x + m01 * point.y + m02 * point.z + m03,
				m10 * point.x + m11 * point.y + m12 * point.z + m13,
				m20 * point.x + m21 * point.y + m22 * point.z + m23);
		}

		static float ColumnDistanceSqr(float a0, float a1, float a2, float a3, float b0, float b1, float b2, float b3)
		{
			float d0 = a0 - b0, d1 = a1 - b1, d2 = a2 - b2, d3 = a3 - b3;
			return d0 * d0 + d1 * d1 + d2 * d2 + d3 * d3;
		}

		// Equal when every column is within 1e-5 of the other's.
		public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			const float eps = 9.99999944E-11f;
			return ColumnDistanceSqr(lhs.m00, lhs.m10, lhs.m20, lhs.m30, rhs.m00, rhs.m10, rhs.m20, rhs.m30) < eps
				&& ColumnDistanceSqr(lhs.m01, lhs.m11, lhs.m21, lhs.m31, rhs.m01, rhs.m11, rhs.m21, rhs.m31) < eps
				&& ColumnDistanceSqr(lhs.m02, lhs.m12, lhs.m22, lhs.m32, rhs.m02, rhs.m12, rhs.m22, rhs.m32) < eps
				&& ColumnDistanceSqr(lhs.m03, lhs.m13, lhs.m23, lhs.m33, rhs.m03, rhs.m13, rhs.m23, rhs.m33) < eps;
		}

		public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other)
		{
			if (!(other is Matrix4x4))
				return false;
			Matrix4x4 m = (Matrix4x4)other;
			return m00.Equals(m.m00) && m01.Equals(m.m01) && m02.Equals(m.m02) && m03.Equals(m.m03)
				&& m10.Equals(m.m10) && m11.Equals(m.m11) && m12.Equals(m.m12) && m13.Equals(m.m13)
				&& m20.Equals(m.m20) && m21.Equals(m.m21) && m22.Equals(m.m22) && m23.Equals(m.m23)
				&& m30.Equals(m.m30) && m31.Equals(m.m31) && m32.Equals(m.m32) && m33.Equals(m.m33);
		}

		public override int GetHashCode()
		{
			HashCode h = new HashCode();
			h.Add(m00); h.Add(m01); h.Add(m02); h.Add(m03);
			h.Add(m10); h.Add(m11); h.Add(m12); h.Add(m13);
			h.Add(m20); h.Add(m21); h.Add(m22); h.Add(m23);
			h.Add(m30); h.Add(m31); h.Add(m32); h.Add(m33);
			return h.ToHashCode();
		}
	}
}
