/*
 * Portal trigger that moves entering colliders to OtherEnd, which must also carry a Teleport,
 * keeping each collider's offset from the portal rotated into the exit's frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Teleport : MonoBehaviour
{
	public Transform OtherEnd;

	/// <summary>
	/// Colliders that just arrived through the paired portal. Skipping them on enter stops them
	/// bouncing straight back, and OnTriggerExit clears them.
	/// </summary>
	private HashSet<Collider> colliding = new HashSet<Collider>();

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!colliding.Contains(other))
		{
			Quaternion lhs = Quaternion.FromToRotation(base.transform.up, OtherEnd.up);
			// Maps this portal's down direction onto the exit's up, so an object entering against
			// this side leaves out of the exit's up side.
			Quaternion rhs = Quaternion.FromToRotation(-base.transform.up, OtherEnd.up);
			Vector3 position = OtherEnd.position + rhs * (other.transform.position - base.transform.position);
			if ((bool)other.GetComponent<Rigidbody>())
			{
				// A Rigidbody is replaced by a clone at the exit with its velocity rotated the
				// same way, and the clone's collider is used from here on.
				GameObject gameObject = UnityEngine.Object.Instantiate(other.gameObject, position, other.transform.localRotation) as GameObject;
				gameObject.GetComponent<Rigidbody>().velocity = rhs * other.GetComponent<Rigidbody>().velocity;
				gameObject.GetComponent<Rigidbody>().angularVelocity = other.GetComponent<Rigidbody>().angularVelocity;
				other.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(other.gameObject);
				other = gameObject.GetComponent<Collider>();
			}
			OtherEnd.GetComponent<Teleport>().colliding.Add(other);
			other.transform.position = position;
			Vector3 forward = other.transform.forward;
			if (!other.GetComponent<Rigidbody>())
			{
				other.transform.LookAt(other.transform.position + rhs * forward, OtherEnd.transform.forward);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		colliding.Remove(other);
	}
}
