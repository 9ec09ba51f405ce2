/*
 * Turns a lava platform into a loose physics body at start. Its platform scripts are switched off,
 * its box collider is resized from CollOffset and CollSizer, and it is moved to TargetZ. It then
 * falls under gravity, free only in x and y position and y rotation.
 */
using UnityEngine;

public class LavaPlatDisabler : MonoBehaviour
{
	public Vector3 CollOffset;
	public Vector3 CollSizer;
	public float TargetZ;

	void Start()
	{
		GetComponent<MovingPlatformScript>().enabled = false;
		GetComponent<PlatformScript>().enabled = false;

		GetComponent<BoxCollider>().enabled = true;
		transform.tag = "Untagged";
		GetComponent<BoxCollider>().center = new Vector3(CollOffset.x, CollOffset.y, CollOffset.z);       
        GetComponent<BoxCollider>().size = new Vector3(CollSizer.x, CollSizer.y, CollSizer.z);

        transform.position = new Vector3(transform.position.x, transform.position.y, TargetZ);

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll
												& ~RigidbodyConstraints.FreezePositionX
												& ~RigidbodyConstraints.FreezePositionY
												& ~RigidbodyConstraints.FreezeRotationY;

        GetComponent<Rigidbody>().useGravity = true;
	}

}
