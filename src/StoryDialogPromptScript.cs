/*
 * Starts a story dialog when the player reaches this trigger, and cleans up after it ends. A
 * Contact prompt starts as soon as an exploring player touches it; if MustBeGrounded is set, the
 * player must also be grounded. An OptionalTrigger prompt turns on a reminder and waits for an
 * interact input while the player stays inside. ActivateM saves the camera's distance and height
 * into Values, enables the DialogScript on this object and turns off the collider. When that
 * DialogScript turns off again, Update writes the configured prefs, toggles the object lists,
 * restores the camera and recycles this component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
public class StoryDialogPromptScript : MonoBehaviour {



	public enum Typerst
{ 
		Contact = 0,
		OptionalTrigger =1
}
	public enum Addits
	{ 
		None = 0,
		MustBeGrounded = 1
	}
	/// <summary>
	/// [0] and [1] hold the camera's OtherDistance and HeighForOther from before the dialog; they
	/// are restored when it ends. At least two entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Written once when the dialog ends, and only if SetsPref is set. Int and Float values are
	/// parsed with the invariant culture, so a decimal point is expected and unparsable text
	/// throws.
	/// </summary>
	public List<PrefTestSetterBuilder> Preffers = new List<PrefTestSetterBuilder>(); 

	public string  DialogPref;
	public Typerst PrompType;
	public Addits AdditReqs ;
	/// <summary>
	/// Set by ActivateM; once true, all trigger handling stops.
	/// </summary>
	bool Used;
	bool PlayerHere;
	public bool NoCameraMoving;
	public PrefsBuilderScript DialogEnderPref;



	public bool EnablesAtStart;
	public GameObject[] EnableAtStartObjects;
	public bool Enables;
	public GameObject[] EnableObjects;
	public  bool Disables;
	public GameObject[] DisableObjects;
	public bool SetsPref;



	/// <summary>
	/// True from the time the dialog starts until cleanup; Update's cleanup block runs only while
	/// it is true.
	/// </summary>
	bool startteddialog;


	Explore_Movement  Player;
	Character_Follow  CameraMan ;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter( Collider Toucher){

		// Trigger events are ignored until Update has found the player.
		if (Player!=null)
		 {
			if (Toucher.gameObject.tag == "Player"  ) {
				if (!Used) {
					switch (PrompType) {
					case Typerst.OptionalTrigger:
						PlayerHere = true;
					    Player.LizaRetained = true;
						Trackingtong.ActivateLizaReminder ();
						break;
					case Typerst.Contact:
					if (Player.Over_State == Explore_Movement.Player_States.Exploring) {
					switch (AdditReqs) {
					case  Addits.None:
					ActivateM ();
					break;
					case  Addits.MustBeGrounded:
					if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) {
					ActivateM ();
										}
										break;
									}
								}
						break;
					}
				}
			}
		}
	}



	/// <summary>
	/// Repeats the enter logic so a player who is already inside, or who starts exploring or lands
	/// later, still triggers it. For OptionalTrigger, PlayerHere stops the reminder from restarting
	/// every frame.
	/// </summary>
	void OnTriggerStay( Collider Toucher){
		if (Player!=null)
		{
			if (Toucher.gameObject.tag == "Player"   ) {

				if (!Used) {
					switch (PrompType) {
					case Typerst.OptionalTrigger:
						if (!PlayerHere) {
							PlayerHere = true;
							Player.LizaRetained = true;
							Trackingtong.ActivateLizaReminder ();
						}
						break;
					case Typerst.Contact:
					if (Player.Over_State == Explore_Movement.Player_States.Exploring) {
					switch (AdditReqs) {
					case  Addits.None:
					ActivateM ();
					break;
					case  Addits.MustBeGrounded:
					if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) {
					ActivateM ();
										}
										break;
									}
								}
						break;
					}
				}
			}
		}
	}


	void OnTriggerExit( Collider Toucher){
		if (Player!=null)
		{
			if (Toucher.gameObject.tag == "Player"    ) {
				if (!Used) {
					switch (PrompType) {
					case Typerst.OptionalTrigger:
						PlayerHere = false;
						Player.LizaRetained = false;
						Trackingtong.DeactivateLizaReminder ();
						break;
					}
				}
			}
		}



	}
	/// <summary>
	/// The camera values are saved into Values before they are overwritten. Turning off the
	/// collider ends further trigger calls.
	/// </summary>
	void ActivateM(){

		Values[0].ParamValue=CameraMan.OtherDistance;
		Values[1].ParamValue =CameraMan.HeighForOther;
		if (!NoCameraMoving) {
		CameraMan.MakeHeighHolder2(CameraMan.Heigh_for_Explore);
		CameraMan.OtherDistance =CameraMan.Explore_Distance;
		CameraMan.OtherToFollow =Player.gameObject;
		}
		CameraMan.CurrentStates =Character_Follow.CameraStates.FollowingOther;
		Player.Over_State = Explore_Movement.Player_States.Interacting;
		Player.Exp_State = Explore_Movement.Exploring_States.Grounded;
		GetComponent<DialogScript> ().enabled = true;
		Used = true;
		// Start hides the object whenever DialogPref is 0, so this write keeps the prompt from
		// reappearing on a later load.
		PlayerPrefs.SetInt(DialogPref,0);
		startteddialog = false;
		GetComponent<Collider>().enabled=false;
		if (EnablesAtStart){
			for(int i=0;i<EnableAtStartObjects.Length;i++){
				EnableAtStartObjects [i].SetActive (true);

			}

		}
	}
	// Use this for initialization

	void Start () {
		// A Contact prompt is hidden when DialogPref is 0. An OptionalTrigger prompt is also
		// hidden when DialogEnderPref already holds its value.
		Used = false;
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow> ();
		switch (PrompType) {
		case Typerst.Contact:
			if (PlayerPrefs.GetInt (DialogPref) == 0) {
				gameObject.SetActive (false);
			}
			break;
		case Typerst.OptionalTrigger:
			if (PlayerPrefs.GetInt (DialogPref) == 0 || PlayerPrefs.GetInt (DialogEnderPref.PrefName) == DialogEnderPref.PrefValue) {
				gameObject.SetActive (false);
			}
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		switch (PrompType) {
		case Typerst.Contact:
			// For Contact, the dialog counts as started on the first frame its DialogScript is
			// enabled.
			if (!startteddialog ) {
				if (GetComponent <DialogScript> ().enabled) {
					startteddialog = true;
				}
			}
			break;
		case Typerst.OptionalTrigger:
				if (PlayerHere && Trackingtong.CheckInteractConditions (Player)) {
			switch(Player.CurrentInput){
				case Explore_Movement.InputType.MouseAndKey:
					if (Input.GetButtonDown ("joystick button 3")  && !Input.GetKey (KeyCode.W) && !Input.GetKey (KeyCode.Y)) {
					
							
						ActivateM ();
						startteddialog = true;
						Trackingtong.DeactivateLizaReminder ();
						}
				break;
				case Explore_Movement.InputType.PcController:
					// Controller input needs the LT axis above 0.75 and only fires while no dialog
					// is running.
					if (Input.GetAxis("LT axis")>.75f) {
						if(GetComponent<DialogScript>().enabled==false ){
						ActivateM ();
						startteddialog = true;
						Trackingtong.DeactivateLizaReminder ();
						}
						}
				break;
				}
			}
			break;
		}

		// Cleanup runs on the first frame after a started dialog has disabled its DialogScript.
		if (startteddialog) {
			if (!GetComponent<DialogScript> ().enabled) {
				if (SetsPref &&Preffers.Count>0) {
					for (int i = 0; i < Preffers.Count; i++) {
						switch (Preffers [i].Typer) {
						case PrefTestSetterBuilder.Typers.Int:
							PlayerPrefs.SetInt (Preffers [i].Pref, int.Parse(Preffers [i].Value, CultureInfo.InvariantCulture));
							break;
						case PrefTestSetterBuilder.Typers.Float:
							PlayerPrefs.SetFloat (Preffers [i].Pref, float.Parse(Preffers [i].Value, CultureInfo.InvariantCulture));
							break;
						case PrefTestSetterBuilder.Typers.String:
							PlayerPrefs.SetString (Preffers [i].Pref, Preffers [i].Value);
							break;
						}
					}
				}

				if (Enables) {
					if (EnableObjects.Length > 0) {
						for (int i = 0; i < EnableObjects.Length; i++) {
							EnableObjects [i].SetActive (true);
						}
					}
				}
				if (Disables) {
					if (DisableObjects.Length > 0) {
						for (int i = 0; i < DisableObjects.Length; i++) {
							DisableObjects [i].SetActive (false);
						}
					}
				}
					if (PrompType == Typerst.OptionalTrigger) {
					Player.LizaRetained = false;
					}
					CameraMan.MakeHeighHolder2 (Values [1].ParamValue);
					CameraMan.OtherDistance = Values [0].ParamValue;
					CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
					CameraMan.OtherToFollow = null;
					// Hands this component to the pool, which ends the prompt's work.
					ObjectPool.Recycle(this );
				}


			}
		// Searches for the player by object name every frame until it is found.
		if (Player==null) {
			Player=GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		}
		}
	}
