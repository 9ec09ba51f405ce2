using UnityEngine;

/// <summary>
/// Spawned by PlayerTrackingFunctions.CheckIfCanLoadM when a scene change is asked for while the
/// save file is still being written ("CanLoadScenes" is not 1). It covers the screen with its
/// filter, waits until the file saver sets "CanLoadScenes" to 1, then loads "LaggedToLoadScene".
/// </summary>
public class LaggedSceneLoaderScr : MonoBehaviour {

	public enum FiltertModes {Black}
	public enum Staters {Waiting, Loading}

	public Staters CurrState;
	public FiltertModes FiltMode;
	public Texture2D Filter;
	public int GuiDepth;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//Pooled, so each spawn starts here; the mode was stored on SaveObjtsFabsScr just before the spawn
	void OnEnable () {
		FiltMode = Trackingtong.FilterModeGetterM();
		CurrState = Staters.Waiting;
	}

	void Update () {
		switch (CurrState)
		{
		case Staters.Waiting:
			if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
			{
				CurrState = Staters.Loading;
				Application.LoadLevel(PlayerPrefs.GetString("LaggedToLoadScene"));
			}
			break;
		case Staters.Loading:
			break;
		}
	}

	//The caller had already faded to its filter, so it is drawn opaque from the first frame
	void OnGUI () {
		GUI.depth = GuiDepth;
		switch (FiltMode)
		{
		case FiltertModes.Black:
			GUI.color = Color.black;
			break;
		}
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
	}
}
