/*
 * Runs the credits scene as a state machine with a full-screen overlay drawn in OnGUI from Filter
 * tinted by GuiColorer. In Starting the overlay fades out by FloatVals[2] per frame, while a
 * coroutine waits FloatVals[0] seconds, sets the music box to Exploring and moves to
 * WaitingCredits. WaitingCredits waits for the demo credits manager to go Inactive and then enters
 * Done. In Fading the overlay fades back in, after which TheEndScene is loaded by name. States not
 * listed in UberM do nothing per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsSceneScr : MonoBehaviour {

	PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();
	public enum States { Starting, WaitingStitches, MovingStitches, Talking, WaitingCredits, Displaying, Done, Fading }
	public States CurrState;

	public Object TheEndScene;

	public List<AudioClipsBuilder> AuClips;

	public TextMesh[] OurNames;

	public Texture2D Filter;
	public Color GuiColorer;

	public DemoCreditsManagerScr DemoCreditsScr;

	public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();

	DialogScript Dialogger;

	float MaxTimer;

	bool Started;
	public bool Restict;

	// Use this for initialization
	void Start () {

		GuiColorer.a = 1;
		Dialogger = this.GetComponent<DialogScript>();
	}

	void Update(){
		UberM ();
	}

	void OnGUI(){
		GUI.depth = 0;
		GUI.color = GuiColorer;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
	}

	void UberM(){
		switch (CurrState) {
			case States.Starting:
				OtherFading();
				StartingM();
				break;
			case States.WaitingCredits:
				WaitingCreditsM ();
				break;
			case States.Fading:
				FadingM();
				break;
		}
	}

	void OtherFading(){
		if (GuiColorer.a > 0) {
			GuiColorer = MakeAlpha0M(GuiColorer);
		}
	}

	void FadingM(){
		if (GuiColorer.a < 1) {
			GuiColorer = MakeAlpha1M(GuiColorer);
		} else {
			SceneManager.LoadScene(TheEndScene.name);
		}
	}



	void DoneM(){
		if (Input.GetButtonDown("joystick button 0") && !Input.GetMouseButton(0)) {
		}
		else if (Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 7") || Input.GetKeyDown(KeyCode.Escape)) {
		}
	}



	Color MakeAlpha1M( Color Colorer){
		if (Colorer.a < 1) {
			// Alpha is not clamped, so it can overshoot: 0.95 plus a step of 0.1 gives 1.05, which
			// still ends FadingM's fade because it is no longer below 1.
			Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a + FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	Color MakeAlpha0M( Color Colorer){
		if (Colorer.a > 0) {
			Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a - FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	void WaitingCreditsM(){
		if (DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive) {
			GuiColorer = Color.white;
			GuiColorer.a = 0;
			CurrState = States.Done;
		}
	}

	void TalkingM(){
		if (Dialogger.enabled == false) {
			CurrState = States.WaitingCredits;
		}
	}

	void StartingM(){
		if (!Started) {
			// Started keeps the coroutine from being started again on every Starting frame.
			StartCoroutine(WaiterTimer());
			Started = true;
		}
	}

	IEnumerator WaiterTimer(){
		yield return new WaitForSeconds(FloatVals[0].ParamValue);
		GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Exploring; 
		CurrState = States.WaitingCredits;
	}

	void MakeOurNameAlpha( float TargetAlpha){
		// The last name's alpha is the reference for all names, so they all step together toward
		// TargetAlpha.
		if (OurNames[OurNames.Length - 1].color.a < TargetAlpha) {
			foreach (TextMesh OurName in OurNames) {
				OurName.color = MakeAlpha1M(OurName.color);
			}
		}
		else if (OurNames[OurNames.Length - 1].color.a > TargetAlpha) {
			foreach (TextMesh OurName in OurNames) {
				OurName.color = MakeAlpha0M(OurName.color);
			}
		}
	}
}
