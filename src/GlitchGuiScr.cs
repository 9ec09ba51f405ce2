/*
 * Shows an on-screen glitch gauge whose filled part tracks CurrGlitcher from the
 * PlayerTriPosHandler on the same object. Update computes the screen matrix and bar geometry, and
 * OnGUI draws with them, so nothing is drawn while Faded. A saved PlayerPrefs flag decides in
 * Start whether the gauge begins hidden or solid, and only a change of VisualState from outside
 * this class moves it out of Faded.
 */
using UnityEngine;


public class GlitchGuiScr : MonoBehaviour {
	PlayerTriPosHandler PosHandler;

	PlayerTrackingFunctions Trackerton=new PlayerTrackingFunctions();
	
	public Texture2D GuageBorder;
	public Texture2D Guage;
	public Rect GuageBorderRect;
	public Rect GuageRect;

	public float GuageMinX;
	public float GuageMaxX;
	float GuageRealX;
	float GaugeRealSize;

	public int GuiDepth;
	public Color GuiColor; float FadeTime=1.6f;
	Matrix4x4 Matrixty;

	public enum VisualStates{
		Faded,
		FadingIn,
		Solid
	}
	public VisualStates VisualState;
	
	float Modder;

	// Use this for initialization
	void Start () {
		PosHandler=GetComponent<PlayerTriPosHandler>();

		if (PlayerPrefs.GetInt("PlayerGlitchedOnce")==0){
			GuiColor.a=0;
			VisualState=VisualStates.Faded;
		}else{
			GuiColor.a=1;
			VisualState=VisualStates.Solid;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch (VisualState){
		case VisualStates.Faded:
			break;

		case VisualStates.FadingIn:
			FadingInM();
			DrawUpdateM();
			break;

		case VisualStates.Solid:
			DrawUpdateM();
			break;
		}

	}

	void FadingInM(){
		if (GuiColor.a>=1){
			GuiColor.a=1;
			PlayerPrefs.SetInt("PlayerGlitchedOnce",1);
			VisualState=VisualStates.Solid;
		}else{
			// Damping toward 1.05 rather than 1 lets alpha cross 1 in finite time, so the branch
			// above ends the fade and stores the flag.
			GuiColor.a=Mathf.SmoothDamp(GuiColor.a,1.05f,ref Modder,FadeTime);
		}
	}

	void DrawUpdateM(){
		Matrixty=Trackerton.ScreenMatrixAdjuster(Matrixty);

		// Below 1 the bar shrinks and slides: with width 200 and CurrGlitcher 0.25, the size is 50
		// and x sits a quarter of the way from GuageMinX to GuageMaxX.
		if (PosHandler.CurrGlitcher>=1){
			GaugeRealSize=GuageRect.width;
			GuageRealX=GuageRect.x;
		}else{
			float Inverter=Mathf.InverseLerp(0,1,PosHandler.CurrGlitcher);
			GaugeRealSize=GuageRect.width*PosHandler.CurrGlitcher/1;
			GuageRealX=Mathf.Lerp(GuageMinX,GuageMaxX,Inverter);
		}
	}

	void OnGUI(){
		switch (VisualState){
		case VisualStates.Faded:
			break;
		case VisualStates.FadingIn:
			DrawingM();
			break;
		case VisualStates.Solid:
			DrawingM();
			break;
		}
	}

	/// <summary>
	/// The gauge is drawn before its border so the border lies on top.
	/// </summary>
	void DrawingM(){
		GUI.depth=GuiDepth;
		GUI.color=GuiColor;
		GUI.matrix=Matrixty;
		GUI.DrawTexture(new Rect(GuageRealX,GuageRect.y,GaugeRealSize,GuageRect.height),Guage);
		GUI.DrawTexture(GuageBorderRect,GuageBorder);
	}
}
