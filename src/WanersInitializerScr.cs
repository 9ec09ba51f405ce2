/*
 * Gives every listed waner one shared random offset between 0 and the first waner's WaneTime.
 */
using UnityEngine;

public class WanersInitializerScr : MonoBehaviour 
{

	public LightWanerScr[] SameWaners;
	void Awake () 
	{
		float OffSetter = Random.Range(0, SameWaners[0].WaneTime);
		for (int i = 0; i<SameWaners.Length;i++)
		{
			SameWaners[i].Offset = OffSetter;
		}

	}

}
