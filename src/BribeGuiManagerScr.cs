using UnityEngine;

/// <summary>
/// The player's bribe option on the combat HUD. StandByFadeIn (set when bribing is unlocked) fades the
/// bribe sprite in at FadeSpeed alpha per second; at full alpha it stands by (StandBy), which the second
/// tutorial waits for before pointing at it.
/// </summary>
public class BribeGuiManagerScr : MonoBehaviour {

	public enum Staters {
		StandBy, StandByFadeIn
	}
	public Staters CurrState;

	public tk2dSprite BribeSpritter;
	public float FadeSpeed;

	void Update () {
		if (CurrState == Staters.StandByFadeIn) {
			Color Colort = BribeSpritter.color;
			Colort.a += FadeSpeed * Time.deltaTime;
			if (Colort.a >= 1f) {
				Colort.a = 1f;
				CurrState = Staters.StandBy;
			}
			BribeSpritter.color = Colort;
		}
	}
}
