using UnityEngine;
using System.Collections.Generic;

public class TreeDemoUnlockerScr : MonoBehaviour {
	//what it does: once you pass a certain scene, it will unlock certain prefs for the demo!
	public string PastScene;
	public List<PrefsBuilderScript> PrefsToCheck = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> PrefsToSet = new List<PrefsBuilderScript>();
	//0 prefs
	void Awake()
	{
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		// Unlocks only when the stored PastScene matches exactly and every pref in PrefsToCheck
		// passes.
		if(PlayerPrefs.GetString("PastScene") == PastScene)
		{
			if(Trackingtong.PrefListCheckerM(PrefsToCheck) == true)
			{
				//1 setting prefs
				Trackingtong.PrefListSetterM(PrefsToSet);
			}
		}
	}
}
