using UnityEngine;

/// <summary>
/// The music box type a scene starts with when the player came from PastSceneOption (the
/// "PastScene" pref).
/// </summary>
[System.Serializable]
public class PastSceneMusicTypesBuilder {

	public string PastSceneOption;
	public MusicBoxScript.SceneTypes Typer;
}
