using UnityEngine;

/// <summary>
/// A trigger box that takes the player to NextScene (set in the inspector, or by
/// SceneSelectorOnPref and SceneBoundsResetterFabScr on the same object), leaving the way the doors
/// do: temp prefs saved, this scene as the past scene, loaded through the save-aware loader.
/// </summary>
public class BoxSceneSwitcher : MonoBehaviour {

	public string NextScene;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider HeIsHere) {
		if (HeIsHere.gameObject.tag == "Player")
		{
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black);
		}
	}
}
