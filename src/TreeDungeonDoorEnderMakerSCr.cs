using UnityEngine;

public class TreeDungeonDoorEnderMakerSCr : MonoBehaviour {
	//what it does: evaluates which ender the player should activate and sets it!
	public PrefsBuilderScript CutscenePref;
	public DungeonDoorManager DoorScr;
	// Use this for initialization
	void Start () {
		// The demo flag wins over the cutscene pref and also changes the next scene.
		if(PlayerPrefs.GetInt("GameIsDemo") == 1)
		{
			DoorScr.EnderType = DungeonDoorManager.OverEnders.Cutscene;
			DoorScr.NextScene = "Demo Tree Text Scene";
		}
		else if(PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue)//1 unlock cutscene
		{
			DoorScr.EnderType = DungeonDoorManager.OverEnders.Cutscene;
		}
		else
		{
			DoorScr.EnderType = DungeonDoorManager.OverEnders.Normal;
		}
		// Only Start does any work; disabling just stops further frame calls.
		enabled = false;
	}
}
