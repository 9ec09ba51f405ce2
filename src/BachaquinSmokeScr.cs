/*
 * Each frame enables the left smoke object while the sprite is not flipped and the right one while
 * it is flipped, disabling the other through the ObjectCheck helpers.
 */
using UnityEngine;

public class BachaquinSmokeScr : MonoBehaviour {

	tk2dSprite Spritter;
	public GameObject SmokeL;
	public GameObject SmokeR;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () {
		Spritter = GetComponent<tk2dSprite> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!Spritter.FlipX) 
		{
			Trackingtong.ObjectCheckEnabler (SmokeL);
			Trackingtong.ObjectCheckDisabler (SmokeR);
		} 
		else 
		{
			Trackingtong.ObjectCheckEnabler (SmokeR);
			Trackingtong.ObjectCheckDisabler (SmokeL);
		}
	}
}
