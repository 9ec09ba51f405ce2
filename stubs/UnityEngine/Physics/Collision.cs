// Stand-in for Unity's Collision and ContactPoint: what OnCollisionEnter/Stay/Exit receive about the other side.
namespace UnityEngine
{
	public struct ContactPoint
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;

		public Vector3 point => m_Point;

		/// <summary>Points from the other collider towards the one receiving the message.</summary>
		public Vector3 normal => m_Normal;
	}

	public class Collision
	{
		readonly Collider m_Collider;
		readonly Rigidbody m_Body;
		readonly ContactPoint[] m_Contacts;

		internal Collision(Collider other, params ContactPoint[] contacts)
		{
			m_Collider = other;
			m_Body = other.AttachedBody;
			m_Contacts = contacts;
		}

		public Collider collider => m_Collider;

		/// <summary>The other side's Rigidbody object when it has one, else its collider's.</summary>
		public GameObject gameObject => m_Body != null ? m_Body.gameObject : m_Collider.gameObject;

		public Transform transform => gameObject.transform;

		public ContactPoint[] contacts => m_Contacts;
	}
}
