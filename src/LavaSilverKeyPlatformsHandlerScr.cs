/*
 * Every frame, turns off each child PlatformScript and turns on the BoxCollider at the same index,
 * pairing the two arrays by position as GetComponentsInChildren returns them.
 */
using UnityEngine;

public class LavaSilverKeyPlatformsHandlerScr : MonoBehaviour
{
	public PlatformScript[] PlatsScrs;
	public BoxCollider[] Boxers;
	// Use this for initialization
	void Start () 
	{
		PlatsScrs = GetComponentsInChildren<PlatformScript> ();
		Boxers = GetComponentsInChildren<BoxCollider> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PlatsScrs.Length > 0) 
		{
			for (int i = 0; i < PlatsScrs.Length; i++) 
			{
				if (PlatsScrs [i].enabled) 
				{
					PlatsScrs [i].enabled = false;
				}
				if (!Boxers [i].enabled) 
				{
					Boxers [i].enabled = true;
				}
			}
		}
	}
}
