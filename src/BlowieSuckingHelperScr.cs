using UnityEngine;

/// <summary>
/// The Blowie's sucking effect objects: shown while this helper is enabled. Out of combat the
/// Blowie calls DeactivatorM every frame while the helper is disabled, which hides whatever of
/// them is still showing.
/// </summary>
public class BlowieSuckingHelperScr : MonoBehaviour
{
	public GameObject[] SuckObjts;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		Trackingtong.ObjectCheckEnabler(SuckObjts);
	}

	public void DeactivatorM()
	{
		Trackingtong.ObjectCheckDisabler(SuckObjts);
	}
}
