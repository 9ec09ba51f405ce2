/*
 * Runs a one-time scene: on Start it deactivates itself if the cutscene pref already holds its
 * value, and otherwise it steps through states as the two dialogs turn on and off. When the first
 * dialog starts, the player faces left. When it ends, the player is set to Interacting and TheTims
 * moves at Values[0] per second until it is Values[1] past the player's x. The second dialog is
 * then loaded from AfterTimDialog and enabled; when it closes, every PrefOnDone pref is written,
 * TheTims is hidden and the state stays Done.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimsReturningManagerScr : MonoBehaviour {
	public enum Staters {
		AwaitingDialog,FirstTalking,TimGoing,SecondTalking,Done
	}

	public PrefsBuilderScript CutscenePref;
	public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();
	public DialogScript Dialogger;
	public DialogScript Dialogger2;
	public GameObject TheTims;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public DialogPrefChooserScript AfterTimDialog;
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a PrefValue of 0 skips the scene on a
		// fresh save.
		if(PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue) {
			gameObject.SetActive(false);
		}
		else {
			CurrState = Staters.AwaitingDialog;
		}
	}

	void Update () {
		UberM();
	}

	void UberM() {
		switch(CurrState) {	
			case Staters.AwaitingDialog:
				AwaitingDialogM();
				break;
			case Staters.FirstTalking:
				FirstTalkingM();
				break;
			case Staters.TimGoing:
				TimGoingM();
				break;
			case Staters.SecondTalking:
				SecondTalkingM();
				break;
			case Staters.Done:

				break;
		}
	}

	void SecondTalkingM() {
		if(!Dialogger2.enabled) {
			if(PrefOnDone.Count > 0) {
				foreach (PrefsBuilderScript CurrPref in PrefOnDone) {
					PlayerPrefs.SetInt(CurrPref.PrefName,CurrPref.PrefValue);
				}
			}
			TheTims.SetActive(false);
			CurrState = Staters.Done;
		}
	}

	void TimGoingM() {
		Trackingtong.ObjectCheckEnabler(TheTims);
		// Translate uses TheTims' local space by default, so the movement follows its own right
		// axis.
		TheTims.transform.Translate(Vector3.right * Values[0].ParamValue * Time.deltaTime);
		// Keeps the player facing TheTims: the player faces left while TheTims is at or left of
		// the player's x.
		if(TheTims.transform.position.x <= PlayerS.transform.position.x) {
			Explorer.left = true;
			Explorer.right = false;
		}
		else {
			Explorer.left = false;
			Explorer.right = true;
		}
		if(TheTims.transform.position.x >= PlayerS.transform.position.x + Values[1].ParamValue) {
			TheTims.SetActive(true);
			Dialogger2.Dialogs = AfterTimDialog.Dialogs;
			Dialogger2.enabled = true;
			CurrState = Staters.SecondTalking;
		}
	}

	void FirstTalkingM() {
		if(!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			Trackingtong.ObjectCheckEnabler(TheTims);
			CurrState = Staters.TimGoing;
		}
	}

	void AwaitingDialogM() {
		if(Dialogger.enabled) {
			// PlayerS and Explorer are assigned only here, so the later states depend on passing
			// through AwaitingDialog first.
			PlayerS = Trackingtong.PlayerFindingMethod3();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			Explorer.left = true;
			Explorer.right = false;
			CurrState = Staters.FirstTalking;
		}
	}

}
