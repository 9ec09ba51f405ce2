/*
 * Points the attached BoxSceneSwitcher at the current scene at Start, so it leads back to this
 * scene, then disables this component.
 */
using UnityEngine;

public class SceneBoundsResetterFabScr : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent <BoxSceneSwitcher>().NextScene = Application.loadedLevelName;
		enabled = false;
	}
}
