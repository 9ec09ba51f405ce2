using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Ends fight scene around PuzzleFightManagerScr. The first visit is the mock fight: when the
/// fight manager has shown every attack it calls EndTheMockFightM, which sets the fight's
/// RealFightPref and plays Dialogs[0] on the fight's dialog object, the player held in Interacting
/// while it is open (DialogScript gives a player left Interacting back); when that talk closes the scene
/// is loaded again, and with the pref set the fight manager runs the real fight from its Start.
/// InitialPlat is the platform the scene starts with; DialogPlatsManagerScr treats grabbing it
/// first as the first grab.
/// </summary>
public class TheEndsFightManagerScr : MonoBehaviour {

	public enum Staters {MockFighting, MockEndTalking, RealFighting}
	public Staters CurrState;

	public PuzzleFightManagerScr FightScr;
	public GameObject InitialPlat;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	private DialogScript Dialogger;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){
		Dialogger = FightScr.DialogObjt.GetComponent<DialogScript>();
		if(PlayerPrefs.GetInt(FightScr.RealFightPref.PrefName) == FightScr.RealFightPref.PrefValue){CurrState = Staters.RealFighting;}
		else {CurrState = Staters.MockFighting;}
	}

	void Update(){
		switch(CurrState){
			case Staters.MockFighting: break;
			// While this talk is open the fight manager holds the boss's memory at zero.
			case Staters.MockEndTalking: if(!Dialogger.enabled){Application.LoadLevel(Application.loadedLevelName);} break;
			case Staters.RealFighting: break;
		}
	}

	public void EndTheMockFightM(){
		if(CurrState == Staters.MockFighting){
			PlayerPrefs.SetInt(FightScr.RealFightPref.PrefName, FightScr.RealFightPref.PrefValue);
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			Trackingtong.ExploreFiller(null).Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.MockEndTalking;
		}
	}
}
