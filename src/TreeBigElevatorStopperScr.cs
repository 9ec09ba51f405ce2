using UnityEngine;

public class TreeBigElevatorStopperScr : MonoBehaviour {
	//what it does: This controls the deactivating of the elevator, when it and the player ride up!
	public GameObject BigElevatorObjt;
	public float TopY;

	// Update is called once per frame
	void Update () {
		// Checked every frame; once at or above TopY the elevator is locked in place with all
		// positions frozen, and this object disables itself so the stop runs once.
		if(BigElevatorObjt.transform.position.y >= TopY)
		{
			BigElevatorObjt.GetComponent<PlatformScript>().enabled = false;
			BigElevatorObjt.GetComponent<MovingPlatformScript>().Active = false;
			BigElevatorObjt.GetComponent<Collider>().enabled = true;
			BigElevatorObjt.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation
			| RigidbodyConstraints.FreezePositionX| RigidbodyConstraints.FreezePositionY| RigidbodyConstraints.FreezePositionZ;
			// Velocity is zeroed after freezing so no leftover motion carries over.
			BigElevatorObjt.GetComponent<Rigidbody>().velocity = Vector3.zero;
			BigElevatorObjt.GetComponent<AudioSource>().Stop();
			gameObject.SetActive(false);
		}
	}
}
