/*
 * Gives an object one impulse of BaseVect times BaseSpeed and a spin about z when it starts, and
 * hides it when it hits something tagged Floor.
 */
using UnityEngine;

public class TBurGlassesScr : MonoBehaviour
{
	public float BaseTorque, BaseSpeed;
	public Vector3 BaseVect;

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor")
		{
			gameObject.SetActive (false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		GetComponent<Rigidbody>().AddForce (BaseVect * BaseSpeed, ForceMode.Impulse);
		GetComponent<Rigidbody>().AddTorque (Vector3.forward * BaseTorque, ForceMode.Impulse);
		// Disabling only stops Update; Unity still sends collision messages to disabled scripts,
		// so the floor check keeps working.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
