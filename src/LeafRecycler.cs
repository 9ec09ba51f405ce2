/*
 * Drops the object at a constant speed and returns it to the pool when it enters a Floor-tagged
 * collider.
 */
using UnityEngine;

public class LeafRecycler : MonoBehaviour {

	public int FractionOfG;
	private Vector3 MovementVector;

	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Floor")
		{
			ObjectPool.Recycle(this);
		}
	}

	void Start()
	{
		// With gravity at -9.81 and FractionOfG at 4, the speed is -2.45 units per second.
		MovementVector.y = Physics.gravity.y/FractionOfG;
		GetComponent<Rigidbody>().velocity = MovementVector;
	}

	void Update()
	{

	}

}
