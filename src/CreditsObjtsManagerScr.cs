/*
 * Moves a credits block upward and controls the shared alpha of its text meshes and sprites. It
 * rises at Speed until its y passes TargetY, then either stops (Stays) or keeps rising while
 * fading (Fades). A fading block deactivates itself once the alpha nears zero. Every frame
 * OverAlpha is written into each text and sprite colour, leaving their RGB untouched.
 */
using UnityEngine;

public class CreditsObjtsManagerScr : MonoBehaviour {

	public enum Staters { Rising, Fading, Done }
	public Staters CurrState;
	public enum EndModes { Fades, Stays }
	public EndModes EndMode;

	public float OverAlpha;
	public float AlphaLerpSpeed;
	public float AlphaZeroOffset;
	public float Speed;
	public float TargetY;
	public TextMesh[] Texters;
	public tk2dSprite[] Spritters;

	// Use this for initialization
	void Start () {

		// Start forces full opacity, so a block begins visible whatever the inspector value.
		OverAlpha = 1;
		SetTextersColorM ();
		SetSprittersColorM ();
	}
	
	// Update is called once per frame
	void Update () {
		switch (CurrState) {
			case Staters.Rising:
				RisingM ();
				break;
			case Staters.Fading:
				FadingM (0);
				break;
		}
			
		SetTextersColorM ();
		SetSprittersColorM ();
	}

	void FadingM( float TargetAlpha ){
		this.transform.Translate(this.transform.up * Speed * Time.deltaTime);
		if (OverAlpha >= TargetAlpha - AlphaZeroOffset && OverAlpha <= TargetAlpha + AlphaZeroOffset) {
			CurrState = Staters.Done;
			this.gameObject.SetActive(false);
		}
		else {
			// Lerps by a fixed fraction per frame: with AlphaLerpSpeed 0.1 the alpha goes 1, 0.9,
			// 0.81 and so on, until it lies within AlphaZeroOffset of the target.
			OverAlpha = Mathf.Lerp(OverAlpha, TargetAlpha, AlphaLerpSpeed);
		}
	}

	void RisingM(){
		this.transform.Translate(this.transform.up * Speed * Time.deltaTime);
		if (this.transform.position.y > TargetY) {
			switch (EndMode) {
				case EndModes.Fades:
					CurrState = Staters.Fading;
					break;
				case EndModes.Stays:
					CurrState = Staters.Done;
					break;	
			}
		}
	}

	void SetSprittersColorM(){
		if (Spritters.Length > 0) {
			Color mycolor = new Color ();
			for (int i = 0; i < Spritters.Length; i++) {
				mycolor = Spritters [i].color;
				mycolor.a = OverAlpha;
				Spritters [i].color = mycolor;
			}
		}
	}

	void SetTextersColorM(){
		if (Texters.Length > 0) {
			Color mycolor = new Color ();
			for (int i = 0; i < Texters.Length; i++) {
				mycolor = Texters [i].color;
				mycolor.a = OverAlpha;
				Texters [i].color = mycolor;
			}
		}
	}
}
