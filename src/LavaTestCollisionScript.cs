/*
 * Pushes rigidbodies hit by this object's particles away from the emitter, with an impulse equal
 * to the particle start speed applied at their collider's nearest bounds point.
 */
using UnityEngine;

public class LavaTestCollisionScript : MonoBehaviour {

	void OnParticleCollision(GameObject Other)
	{
		Rigidbody body = Other.GetComponent<Rigidbody>();
		if (body)
		{
			Vector3 direction = Other.transform.position - transform.position;
			direction = direction.normalized;
			body.AddForceAtPosition(direction*GetComponent<ParticleSystem>().startSpeed, 
                Other.GetComponent<Collider>().ClosestPointOnBounds(transform.position), ForceMode.Impulse);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
