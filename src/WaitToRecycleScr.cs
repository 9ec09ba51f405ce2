/*
 * Returns a pooled object to its pool RecycleTime seconds after each enable, and restarts any
 * attached ParticleSystem so a reused effect plays again.
 */
using UnityEngine;
using System.Collections;

public class WaitToRecycleScr : MonoBehaviour 
{
	public float RecycleTime;
	float MaxTimer;

	void OnEnable () 
	{
		if (GetComponent<ParticleSystem>())
		{
			GetComponent<ParticleSystem>().Play();	
		}
		MaxTimer = Time.time + RecycleTime;
	}


	void Update () 
	{
		if (Time.time > MaxTimer)
		{
			ObjectPool.Recycle (transform);
		}
	}

	IEnumerator WaiterToRecyclerR()
	{
		yield return new WaitForSeconds(RecycleTime);
		ObjectPool.Recycle (this);

	}
}
