using UnityEngine;

/// <summary>
/// Shows a boss or area title on screen: each time it is enabled the title fades in, holds for
/// HoldTime seconds, fades out, and the script then disables itself. SceneTitleManagerScr enables
/// it and waits for it to turn off before it can show the title again.
/// </summary>
public class GeneralBossTitleGuiScr : MonoBehaviour {

	public enum Staters {FadingIn, Holding, FadingOut}
	public Staters CurrState;

	public IconAndRectBuild Title;
	public float FadeSpeed, HoldTime;
	public Color GuiColor = Color.white;
	private float MaxTime;
	private Matrix4x4 Matrixt;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable(){
		GuiColor.a = 0;
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		CurrState = Staters.FadingIn;
	}

	void Update(){
		switch(CurrState){
			case Staters.FadingIn:
				if(GuiColor.a >= 1){GuiColor.a = 1; MaxTime = Time.time + HoldTime; CurrState = Staters.Holding;}
				else {GuiColor.a += FadeSpeed * Time.deltaTime;}
			break;
			case Staters.Holding:
				if(Time.time > MaxTime){CurrState = Staters.FadingOut;}
			break;
			case Staters.FadingOut:
				// Turning itself off is what lets SceneTitleManagerScr re-arm.
				if(GuiColor.a <= 0){GuiColor.a = 0; enabled = false;}
				else {GuiColor.a -= FadeSpeed * Time.deltaTime;}
			break;
		}
	}

	void OnGUI(){
		GUI.color = GuiColor;
		GUI.matrix = Matrixt;
		GUI.DrawTexture(Title.Recter, Title.Texturer);
	}
}
