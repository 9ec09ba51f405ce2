using UnityEngine;

/// <summary>
/// Draws the race progress bar: one marker for the player and one for the other racer, each placed
/// along the bar by how far its x has gone from StartX to GoalX. GraveyardRaceManagerScr sets
/// PlayerS and OtherRacer, enables it (Booting), moves it to FadingIn once the race runs, and
/// disables it when the race ends.
/// </summary>
public class RaceSlidersDrawerScr : MonoBehaviour {

	public enum Staters {Booting, FadingIn, Showing}
	public Staters CurrState;

	public GameObject PlayerS, OtherRacer;
	public float StartX, GoalX;
	public IconAndRectBuild Bar, PlayerMarker, RacerMarker;
	public float FadeSpeed;
	public Color GuiColor = Color.white;
	private Matrix4x4 Matrixt;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable(){
		GuiColor.a = 0;
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		CurrState = Staters.Booting;
	}

	void Update(){
		switch(CurrState){
			case Staters.Booting: break;
			case Staters.FadingIn:
				if(GuiColor.a >= 1){GuiColor.a = 1; CurrState = Staters.Showing;}
				else {GuiColor.a += FadeSpeed * Time.deltaTime;}
			break;
			case Staters.Showing: break;
		}
	}

	void OnGUI(){
		if(CurrState != Staters.Booting){
			GUI.color = GuiColor;
			GUI.matrix = Matrixt;
			GUI.DrawTexture(Bar.Recter, Bar.Texturer);
			DrawMarkerM(PlayerMarker, PlayerS);
			DrawMarkerM(RacerMarker, OtherRacer);
		}
	}

	void DrawMarkerM(IconAndRectBuild Marker, GameObject Racer){
		// InverseLerp clamps, so a racer behind the start or past the goal stays at the bar's ends.
		float Progress = Mathf.InverseLerp(StartX, GoalX, Racer.transform.position.x);
		GUI.DrawTexture(new Rect(Bar.Recter.x + (Bar.Recter.width * Progress) - (Marker.Recter.width / 2f), Marker.Recter.y, Marker.Recter.width, Marker.Recter.height), Marker.Texturer);
	}
}
