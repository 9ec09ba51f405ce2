using UnityEngine;

/// <summary>
/// The alpha the player's HUD pieces follow when they are not in control of their own: the potion
/// icon (ExplorePotionManagerScr, MimickingAlpha) and Mr Handy's gauge copy AlphaColor.a. CallHudM
/// brings the HUD up, holds it HoldTime seconds and fades it out again; a call while it is up starts
/// the hold again.
/// </summary>
public class HudAlphaManager : MonoBehaviour {

	public enum Staters {
		Hidden, FadingIn, Holding, FadingOut
	}
	public Staters CurrState;

	public Color AlphaColor = new Color(1f, 1f, 1f, 0f);
	/// <summary>
	/// Alpha per second; at 2 a full fade takes 0.5 s.
	/// </summary>
	public float FadeSpeed;
	public float HoldTime;
	float HoldTimeHolder;

	void Update () {
		switch (CurrState) {
		case Staters.FadingIn:
			AlphaColor.a += FadeSpeed * Time.deltaTime;
			if (AlphaColor.a >= 1f) {
				AlphaColor.a = 1f;
				HoldTimeHolder = Time.time + HoldTime;
				CurrState = Staters.Holding;
			}
			break;
		case Staters.Holding:
			if (Time.time > HoldTimeHolder) {
				CurrState = Staters.FadingOut;
			}
			break;
		case Staters.FadingOut:
			AlphaColor.a -= FadeSpeed * Time.deltaTime;
			if (AlphaColor.a <= 0f) {
				AlphaColor.a = 0f;
				CurrState = Staters.Hidden;
			}
			break;
		}
	}

	public void CallHudM () {
		if (CurrState == Staters.Holding) {
			HoldTimeHolder = Time.time + HoldTime;
		} else if (CurrState != Staters.FadingIn) {
			CurrState = Staters.FadingIn;
		}
	}
}
