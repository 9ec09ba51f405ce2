using UnityEngine;

/// <summary>
/// Holds a group of fading water whirls (WaterJetScr children) and switches them together for
/// TBurWaterOverWhirlsScr. MakeActiveM fades them in (FadingIn, then Active once every whirl is
/// full); MakeInactiveM fades them out (FadingOut, then Inactive once every whirl is faded).
/// </summary>
public class TBurWaterWhirlsAnchorScr : MonoBehaviour {

	public enum Staters {Inactive, FadingIn, Active, FadingOut}
	public Staters CurrState;
	private WaterJetScr[] Whirls;

	void Awake(){
		// Filled in Awake because TBurWaterOverWhirlsScr calls MakeInactiveM from its Start.
		Whirls = GetComponentsInChildren<WaterJetScr>();
	}

	void Update(){
		switch(CurrState){
			case Staters.Inactive: break;
			case Staters.FadingIn: if(AllWhirlsAtM(WaterJetScr.FadeStaters.Full)){CurrState = Staters.Active;} break;
			case Staters.Active: break;
			case Staters.FadingOut: if(AllWhirlsAtM(WaterJetScr.FadeStaters.Faded)){CurrState = Staters.Inactive;} break;
		}
	}

	/// <summary>
	/// Called every frame while the whirl is chosen, so it does nothing once fading in or active.
	/// </summary>
	public void MakeActiveM(){
		if(CurrState == Staters.Inactive || CurrState == Staters.FadingOut){
			for(int i = 0; i < Whirls.Length; i++){Whirls[i].MakeActive();}
			CurrState = Staters.FadingIn;
		}
	}

	public void MakeInactiveM(){
		if(CurrState == Staters.Active || CurrState == Staters.FadingIn){
			for(int i = 0; i < Whirls.Length; i++){Whirls[i].MakeInactive();}
			CurrState = Staters.FadingOut;
		}
	}

	bool AllWhirlsAtM(WaterJetScr.FadeStaters Stater){
		bool AllAt = true;
		for(int i = 0; i < Whirls.Length; i++){if(Whirls[i].FadeState != Stater){AllAt = false; break;}}
		return AllAt;
	}
}
