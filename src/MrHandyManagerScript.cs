using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the helper's active flag in PlayerPrefs under "ActiveMrHandy" (1 on, 0 off) so the on/off
/// choice carries across scenes and sessions.
/// </summary>
public class MrHandyManagerScript : MonoBehaviour {

	//====Publics====//

	public GameObject MrHandy; // MrHanydy obecjt//

	public MrHandyCharacterScript HandyManScript; // Script of the mrhandy //
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>(); // Audio clip containers//

	//====Find Mes====//
	private GameObject PlayerS;//Finds the player to follow//
	private Explore_Movement Explorer; //Just to know the player state 

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//Init//
	void Start() {

		// Overwrites any inspector value, so MrHandy must carry a MrHandyCharacterScript or every
		// later call fails.
		HandyManScript = MrHandy.GetComponent<MrHandyCharacterScript> ();

		//Uplads value of mr handy life time//
		HandyManScript.CandleLifeTime = PlayerPrefs.GetInt ("MrHandyLife");

		//Activates or not the mr Handy//
		if(PlayerPrefs.GetInt("ActiveMrHandy") == 1) {
			// SetActive is only called when the state really changes, avoiding a needless enable
			// or disable on scene start.
			if(!MrHandy.activeInHierarchy) {
				MrHandy.SetActive (true);
			}
		}else {
			if(MrHandy.activeInHierarchy) {
				MrHandy.SetActive (false);
			}
		}
	}

	//Tick//
	void Update() {
		// Only one lookup step runs per frame, so the toggle starts working two frames after the
		// player exists at the earliest.
		if(PlayerS == null) {
			PlayerS = GameObject.FindGameObjectWithTag ("Player");
		}else if(Explorer == null) {
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		}else {
			MrHandyOnAndOffMethod();
		}
	}

	//This one is basically a toggle for et mr handyc//
	private void MrHandyOnAndOffMethod() {
		bool b = true;

		// While carrying something the button is ignored, so a carry can't be cancelled by the
		// toggle.
		if(HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.CarryingOther) {
			bool a = MrHandy.activeInHierarchy;
			if(!a) {//Is false//
				// Runs before the button check so the hidden helper already sits on the player
				// when it is switched on.
				InactiveMrHandyFollow();
				//This will turn and activate the mr Handy//
				if(Input.GetButtonDown("joystick button 4") && Explorer.Over_State == Explore_Movement.Player_States.Exploring && PlayerPrefs.GetInt("CanUseMrHandy") == 1) {
					if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.Following) {
						HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
					}
					//This ones just reinitialize the var//
					HandyManScript.KillTheFireMethod ();
					// The lifetime is zeroed on both switch on and off, so the value loaded in
					// Start is discarded at the first toggle.
					HandyManScript.CandleLifeTime = 0;

					PlayerPrefs.SetInt ("ActiveMrHandy", 1);
					MrHandy.SetActive (true);

					// AuClips needs at least two entries: index 0 is the switch-on sound and index
					// 1 the switch-off sound.
					Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
				}

			}else if(a == b) { // Is true //
				//This only disable's the mr handy , after pressing the button//
				if(Input.GetButtonDown("joystick button 4") && Explorer.Over_State == Explore_Movement.Player_States.Exploring && PlayerPrefs.GetInt("CanUseMrHandy") == 1 && HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.Still) {
					//This ones just reinitialize the var//
					HandyManScript.CandleLifeTime = 0;
					HandyManScript.KillTheFireMethod();

					PlayerPrefs.SetInt ("ActiveMrHandy" , 0);
					MrHandy.SetActive (false);

					Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
				}
			}
		}
	}

	/*//Methods//*/
	public void ActivateHandyCarryM(GameObject ToCarry , Vector3 Offset) {
		HandyManScript.CarryObjt = ToCarry;
		HandyManScript.CarryOffset = Offset;
		// Setting CarryingOther locks out the button toggle until the helper's own script changes
		// the state.
		HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.CarryingOther;

		PlayerPrefs.SetInt ("ActiveMrHandy" , 1);

		MrHandy.SetActive(true);

		Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
	}
	public void ActivateHandyCarryM(GameObject ToCarry) {
		HandyManScript.CarryObjt = ToCarry;
		HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.CarryingOther;

		PlayerPrefs.SetInt("ActiveMrHandy" , 1);

		MrHandy.SetActive (true);

		Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
	}

	public void ActivateHandyM() {
		PlayerPrefs.SetInt("ActiveMrHandy",1);

		MrHandy.SetActive(true);

		Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
	}

	public void DeactivateHandyM() {
		HandyManScript.CandleLifeTime = 0;
		HandyManScript.KillTheFireMethod();
		PlayerPrefs.SetInt("ActiveMrHandy",0);

		MrHandy.SetActive(false);

		Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
	}

	//While Mr handy is inactive , it will folow anyway//
	private void InactiveMrHandyFollow () {
		if (!MrHandy.activeInHierarchy) {
			// Placed 0.2 units above the player so it appears there when enabled.
			MrHandy.transform.position = new Vector3(PlayerS.transform.position.x , PlayerS.transform.position.y + 0.2f , PlayerS.transform.position.z);
		}
	}
}
