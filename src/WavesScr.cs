/*
 * Grows a pooled wave's height scale from 0 to 1 by Speed per frame, then shrinks it 10% faster
 * and recycles it.
 */
using UnityEngine;

public class WavesScr : MonoBehaviour 
{

	public enum Staters
	{
		Rising,
		Falling
	}
	public Staters CurrState = Staters.Rising;
	public float Speed;
	void OnEnable () 
	{
		transform.localScale = new Vector3(1,0,1);
		CurrState = Staters.Rising;
	}
	
	void Update ()
	{
		switch (CurrState)
		{
			case Staters.Rising:
			// The last rise step can pass 1, and x and z stay at 1. Example: Speed 0.3 gives
			// heights 0, 0.3, 0.6, 0.9, 1.2.
			if (transform.localScale.y<1)
			{
				transform.localScale = new Vector3(1,transform.localScale.y+Speed,1);
			}
			else
			{
				CurrState = Staters.Falling;
			}
			break;
			case Staters.Falling:
			if (transform.localScale.y >0)
			{
				transform.localScale = new Vector3(1,transform.localScale.y - (Speed*1.1f),1);
			}
			else
			{
				ObjectPool.Recycle(transform);
			}
			break;
		}
	}
}
