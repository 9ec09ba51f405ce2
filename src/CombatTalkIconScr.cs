/*
 * Shows a talk icon whose animation reflects the Combat X axis: the pressed clip plays while the
 * axis is above 0.5. After a release it switches to the talked clip, and it shows the untalked
 * clip if there has been no press since the last enable, which resets Pressed.
 */
using UnityEngine;

public class CombatTalkIconScr : MonoBehaviour {
	tk2dSpriteAnimator Minator;
	public string UntalkedAnim;
	public string TalkedAnim;
	public string PressedAnim;
	public bool Pressed = false;
	public enum AnimStaters{PlayingNew, PlayingOld, PlayPressed}
	public AnimStaters CurrAnimState = AnimStaters.PlayingNew;
	
	void OnEnable(){
		if (Minator == null){
			Minator = GetComponent<tk2dSpriteAnimator>();
		}
		
		Pressed = false;
	}
	
	void Update(){
		StatesMakerM();

		switch(CurrAnimState){
		case AnimStaters.PlayingNew:
			MakeMinatorPlayM(UntalkedAnim);
			break;
		case AnimStaters.PlayingOld:
			MakeMinatorPlayM(TalkedAnim);
			break;
		case AnimStaters.PlayPressed:
			MakeMinatorPlayM(PressedAnim);
			break;
		}
	}
	
	void StatesMakerM(){
		if(Input.GetAxis("Combat X") > 0.5f){
			if(Pressed == false){
				Pressed = true;
			}
			CurrAnimState = AnimStaters.PlayPressed;
		}else if(Pressed == true){
			CurrAnimState = AnimStaters.PlayingOld;
		}else{
			CurrAnimState = AnimStaters.PlayingNew;
		}
	}
	
	void MakeMinatorPlayM(string ToPlay){
		// Starts the clip only if it isn't already playing, so the same clip isn't restarted every
		// frame.
		if(Minator.IsPlaying(ToPlay) == false){
			Minator.Play(ToPlay);
		}
	}
}
