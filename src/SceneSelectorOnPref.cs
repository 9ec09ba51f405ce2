using UnityEngine;

public class SceneSelectorOnPref : MonoBehaviour {
    public string PrefToCheck;
    public string PrefOnScene;
    public string PrefOffScene;

/// <summary>
/// Any stored value other than 0 or 1 leaves NextScene as set in the inspector.
/// </summary>
void Start () {
	if (PlayerPrefs.GetInt(PrefToCheck) == 1) { // In this example, PrefToCheck would be something like the tutorial psb
		GetComponent<BoxSceneSwitcher>().NextScene = PrefOnScene;
	}

	if (PlayerPrefs.GetInt(PrefToCheck) == 0) { // This is just the reverse of the first, but these could be more complicated if needed...
		GetComponent<BoxSceneSwitcher>().NextScene = PrefOffScene;
	}
}

void Update () {
	
}
}
