/*
 * Spawns a pooled wave spawner where the player touches this wall, turned 90° around Y from the
 * player's heading and tipped 90° around X. WaitTime sets the gap between spawns.
 */
using UnityEngine;

public class WavesWallerScr : MonoBehaviour 
{
	public Component WavesSpawner;
	public float WaitTime;
	float TimeHolder;
	bool PlayerHere = false;

	void OnCollisionEnter (Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// SpawnM runs before PlayerHere is set, so the entering contact itself can spawn.
			SpawnM(Detektor.contacts[0].point,Detektor.gameObject.transform.rotation.eulerAngles.y);
			PlayerHere = true;
		}
	}
	void OnCollisionExit (Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	void SpawnM(Vector3 Pooser, float Rott)
	{
		if (Time.time>TimeHolder && !PlayerHere)
		{
			ObjectPool.Spawn<Component>(WavesSpawner,Pooser,Quaternion.Euler(90,Rott+90,0));
			TimeHolder = Time.time+WaitTime;
		}
	}
	// Use this for initialization
	void Start () 
	{
		ObjectPool.CreatePool<Component>(WavesSpawner);
	}
	

}
