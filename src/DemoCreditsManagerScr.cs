/*
 * Fades a "Continue" sprite on a credits screen. This manager stays Active until every entry in
 * ObjtsScr reports Done, then becomes Inactive. When exactly one of ManagerScr or ManagertScr is
 * set, the sprite fades toward opaque while that scene is WaitingCredits and this manager is
 * Active, and toward transparent otherwise. If both or neither are set, the alpha is left as it
 * is.
 */
using UnityEngine;

public class DemoCreditsManagerScr : MonoBehaviour {

	public enum Staters {Active, Inactive};

	public EndDemoScr ManagerScr;

	public CreditsSceneScr ManagertScr;

	public tk2dSprite Continue;

	public float LerpSpeed;

	public CreditsObjtsManagerScr[] ObjtsScr;

	public Staters CurrState;

	void Start() {
		CurrState = Staters.Active;
	}

	void Update() {


		// With an empty array the state stays Active.
		if (CurrState == Staters.Active && ObjtsScr.Length > 0) {
			bool HoldIt = true;
			for (int IndexDex = 0; IndexDex < ObjtsScr.Length; IndexDex ++) {
				if (ObjtsScr[IndexDex].CurrState != CreditsObjtsManagerScr.Staters.Done) {
					HoldIt = false;
					break;
				}
			}
			if (HoldIt)
				CurrState = Staters.Inactive;
		}
		if (ManagerScr != null && ManagertScr == null) {
			if (ManagerScr.CurrState == EndDemoScr.States.WaitingCredits) {
				if (CurrState == Staters.Active) {
					LerpContinueAlphaTo(1);	
				} else {
					LerpContinueAlphaTo(0);	
				}
				
			} else {
				LerpContinueAlphaTo(0);
			}
		} else if (ManagerScr == null && ManagertScr != null) {
			if (ManagertScr.CurrState == CreditsSceneScr.States.WaitingCredits) {
				if (CurrState == Staters.Active) {
					LerpContinueAlphaTo(1);	
				} else {
					LerpContinueAlphaTo(0);	
				}
			} else {
				LerpContinueAlphaTo(0);
			}
		}
	}

	/// <summary>
	/// Moves alpha a LerpSpeed fraction of the remaining gap each frame. Example: with 0.1 from 0
	/// toward 1, alpha goes 0.1, then 0.19, and so on. The rate depends on frame rate.
	/// </summary>
	void LerpContinueAlphaTo(float ToMake) {
		Color CurColor = Continue.color;
		CurColor.a = Mathf.Lerp(CurColor.a, ToMake, LerpSpeed);
		Continue.color = CurColor;
	}

	/// <summary>
	/// Switches every entry not yet Done or Fading to Fading; entries already in those states are
	/// left alone.
	/// </summary>
	public void KillThemM() {
		if (ObjtsScr.Length > 0) {
			for (int IndexDex = 0; IndexDex < ObjtsScr.Length; IndexDex ++) {
				if (ObjtsScr[IndexDex].CurrState != CreditsObjtsManagerScr.Staters.Done && ObjtsScr[IndexDex].CurrState != CreditsObjtsManagerScr.Staters.Fading) {
					ObjtsScr[IndexDex].CurrState = CreditsObjtsManagerScr.Staters.Fading;
				}
			}
		}
	}
}
