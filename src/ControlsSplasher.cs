/*
 * Runs a splash screen: a black full-screen filter fades away while the sprites fade in, then
 * everything holds for WaitTime. Next, a white filter fades in as the sprites fade out, and the
 * "Main Menu" scene loads.
 */
using UnityEngine;
using System.Collections;

public class ControlsSplasher : MonoBehaviour {
	public enum Staters{UNfading, Waiting, Fading, Done}
	public Texture2D Filter;
	Color Colorer = Color.white;
	public float FadeSpeed;
	public tk2dSprite[] Spritters;
	public float WaitTime;
	
	public Staters CurrState;
	
	void Start () {
		Colorer = Color.black;
		Colorer.a = 1;
		CurrState = Staters.UNfading;
		foreach(tk2dSprite Temper in Spritters){
			Temper.color = new Color(255f, 255f, 255f, 0);
		}
	}
	
	void Update () {
		UberM();
	}
	
	void OnGUI(){
		GUI.depth = 0;
		GUI.color = Colorer;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
	}
	
	void UberM(){
		switch(CurrState){
		case Staters.UNfading:
			if(Colorer.a > 0){
				FaderM(0f);
			}else{
				// The coroutine moves the state to Fading after the wait; the Waiting state does
				// nothing until then.
				StartCoroutine(WaiterTimer());
				CurrState = Staters.Waiting;
			}
			break;
		case Staters.Waiting:
			break;
		case Staters.Fading:
			if(Colorer.a < 1){
				FaderM(1f);
			}else{
				Application.LoadLevel("Main Menu");
				CurrState = Staters.Done;
			}
			break;
		}
	}
	
	IEnumerator WaiterTimer(){
		yield return new WaitForSeconds(WaitTime);
		// Switches the filter to white at alpha 0, so the exit fades to white rather than black.
		Colorer = Color.white;
		Colorer.a = 0;
		CurrState = Staters.Fading;
	}
	
	void FaderM(float TargetM){
		// Moves the filter alpha one FadeSpeed step per frame toward the target and each sprite's
		// alpha one step the opposite way.
		if(Colorer.a > TargetM){
			Colorer.a -= FadeSpeed;
			
			foreach(tk2dSprite Temper in Spritters){
				Temper.color = new Color(255f, 255f, 255f, Temper.color.a + FadeSpeed);
			}
		}
		
		else if(Colorer.a < TargetM){
			Colorer.a += FadeSpeed;
			
			foreach(tk2dSprite Temper in Spritters){
				Temper.color = new Color(255f, 255f, 255f, Temper.color.a - FadeSpeed);
			}
		}
	}
}
