using UnityEngine;

/// <summary>
/// Locks the z position to its starting value, undoing any z change made during the frame.
/// </summary>
public class ZKeeperScript : MonoBehaviour 
{
	float ZZZZ;
	// Use this for initialization
	void Start () 
	{
		ZZZZ = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, ZZZZ);
	}
}
