/*
 * Hides a target object until a saved PlayerPrefs flag unlocks it, then reveals it with a
 * fade-and-flash effect. Start makes this sprite transparent and enters FindingObjt. Update then
 * polls for the target by name: if the flag is still 0 it hides the target and waits in Inactive,
 * and if the flag is already set it deactivates itself. A caller then runs MakeBootM, which copies
 * the target's parent, scale, sprite collection and position, picks a keyboard or controller
 * sprite, and starts FadingIn. The sprite fades in, a full-screen flash holds for a set time, the
 * target reappears with particles, and this object fades out, saves the flag as 1 and disables
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatObjtAblerScr : MonoBehaviour {
	public enum Staters{FadingIn,Flashing,FadingOut,Inactive,FindingObjt,Done}
	public string AblingPref;
	
	public string TargetObjName;
	public GameObject TargetObjt;
	tk2dSprite Spritter;
	
	public string KeyboardSprite;
	public string ControllerSprite;

	/// <summary>
	/// Read by index: 0 flash end time, 1 flash start, 2 current time, 3 fade-in step per frame, 4
	/// flash length in seconds, 5 fade-out step per frame, so the list needs at least six entries.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public Texture2D WhiteFilter;
	public CombatLimitersManagerScr Manager;
	public Color StarsColor;
	
	public Staters CurrState;

	public int Specc;
	public bool UseSpec = false;
	
	void Start(){
		Spritter = GetComponent<tk2dSprite>();
		Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0f);
		
		CurrState = Staters.FindingObjt;
	}
	
	void Update(){
		switch(CurrState){
		case Staters.FindingObjt:
			FindingObjtM();
			break;
		case Staters.Inactive:
			break;
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.Flashing:
			FlashingM();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		}
	}
	
	void OnGUI(){
		// Only drawn while Flashing, and FadingIn leaves alpha at exactly 1, so the white overlay
		// covers the screen at full opacity for the whole flash.
		if(CurrState == Staters.Flashing){
			GUI.color = Spritter.color;
			GUI.depth = 4;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), WhiteFilter);
		}
	}

		
	void TestPressM(){
	}
	
	void FadingOutM(){
		Color Temp = Spritter.color;
		// Alpha drops by a fixed amount each frame; once it is zero or below, the unlock is saved
		// and the object shuts itself off.
		if(Temp.a > 0f){
			Temp.a -= Values[5].ParamValue;
			Spritter.color = Temp;
		}
		else{
			// Saving 1 here is what makes FindingObjtM deactivate this object at once on later
			// scene loads.
			PlayerPrefs.SetInt(AblingPref, 1);
			CurrState = Staters.Done;
			base.gameObject.SetActive(false);
		}
	}
	
	void FlashingM(){
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue > Values[0].ParamValue){
			TargetObjt.SetActive(true);
			if(UseSpec){
				Manager.ActivateParticlerM(transform.position, StarsColor, Specc);
			}else{
				Manager.ActivateParticlerM(transform.position, StarsColor);
			}
			CurrState = Staters.FadingOut;
		}
	}
	
	void FadingInM(){
		Color Temp = Spritter.color;
		
		// Below 0.975 the alpha keeps rising; on the frame it crosses, it is forced to 1. With a
		// 0.1 step: 0, 0.1, … 0.9, 1.0, and 1.0 fails the test, so the alpha is snapped to 1.
		if(Temp.a < 0.975f){
			Temp.a += Values[3].ParamValue;
			Spritter.color = Temp;
		}
		else{
			
			Temp.a = 1f;
			Spritter.color = Temp;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// The flash ends Values[4] seconds after it starts; for example, Time.time 10 and
			// Values[4] 0.5 give an end time of 10.5.
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.Flashing;
		}
	}
	
	void FindingObjtM(){
		if(TargetObjt == null){
			// Retried every frame until an active object with that name exists; the state only
			// changes once it is found.
			if(GameObject.Find(TargetObjName)){
				TargetObjt = GameObject.Find(TargetObjName);
			}
		}
		else if(PlayerPrefs.GetInt(AblingPref) == 0){
			TargetObjt.SetActive(false);
			CurrState = Staters.Inactive;
		}
		else{
			base.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Needs TargetObjt already found and Spritter set by Start; this overload also records Spec so
	/// the particle call gets the extra argument.
	/// </summary>
	public void MakeBootM(int Spec){
		Specc = Spec;
		UseSpec = true;
		
		transform.parent = TargetObjt.transform.parent;
		transform.localScale = TargetObjt.transform.localScale;
		
		tk2dSprite Temp = TargetObjt.GetComponent<tk2dSprite>();
		
		Spritter.Collection = Temp.Collection;
		Spritter.scale = Temp.scale;

		// If the input type matches neither case, the sprite is left as it was.
		switch(GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			Spritter.SetSprite(KeyboardSprite);
			break;
		case Explore_Movement.InputType.PcController:
			Spritter.SetSprite(ControllerSprite);
			break;
		}
		
		Vector3 Tvect = TargetObjt.transform.position;
		// The tiny z offset keeps this sprite from sharing the target's exact depth, so the two
		// don't fight to draw.
		transform.position = new Vector3(Tvect.x, Tvect.y, Tvect.z - 0.0001f);
		
		CurrState = Staters.FadingIn;
	}
	
	public void MakeBootM(){
		transform.parent = TargetObjt.transform.parent;
		transform.localScale = TargetObjt.transform.localScale;
		
		tk2dSprite Temp = TargetObjt.GetComponent<tk2dSprite>();
		
		Spritter.Collection = Temp.Collection;
		Spritter.scale = Temp.scale;

		switch(GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			Spritter.SetSprite(KeyboardSprite);
			break;
		case Explore_Movement.InputType.PcController:
			Spritter.SetSprite(ControllerSprite);
			break;
		}
		
		Vector3 Tvect = TargetObjt.transform.position;
		transform.position = new Vector3(Tvect.x, Tvect.y, Tvect.z - 0.0001f);
		
		CurrState = Staters.FadingIn;
	}
}
