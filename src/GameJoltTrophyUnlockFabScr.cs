/*
 * Shows a trophy-unlock banner that slides in, holds, then slides out, driven by a state machine
 * stepped each frame. OnEnable resets to Booting; the first Update reads the trophy id from the
 * object tagged "Item Database", picks the matching name and icon, then eases the box from
 * PreAppearRect to HoldRect and later to LeavingRect with SmoothDamp. OnGUI draws the box, icon
 * and name relative to the box's current position, so all three move together.
 */
using UnityEngine;

public class GameJoltTrophyUnlockFabScr : MonoBehaviour {
	
	/// <summary>
	/// SmoothDamp velocity carried between frames; zeroed at boot and on each arrival so the next
	/// leg starts from rest.
	/// </summary>
	Vector2 RefSpeedHolder;
	
	public float TransistSpeed;
	float HoldTimeHolder;
	
	public float HoldTime;
	
	public Texture2D BgBox;
	public Rect BgBoxRect;
	public Vector2 PreAppearRect;
	public Vector2 HoldRect;
	public Vector2 LeavingRect;
	
	string FixedName;
	Texture2D FixedIcon;
	
	public Rect TrophyNameRect;
	public string[] TrophyNames;
	
	public Rect TrophyIconRect;
	public Texture2D[] TrophyIcons;
	
	public GUIStyle LettersStyle;
	
	public AudioClip UnlockSound;
	public AudioClip LeaveSound;
	
	PlayerTrackingFunctions trackingtong = new PlayerTrackingFunctions();
	Matrix4x4 Matrixt;
	
	public Staters CurrState;
	
	void OnEnable () {
		
		trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		
		CurrState = Staters.Booting;
		
	}
	
	void OnGUI () {
		
		GUI.matrix = Matrixt;
		
		GUI.DrawTexture( trackingtong.CenteredRectTurnerM(BgBoxRect) , BgBox );
		
		GUI.DrawTexture(trackingtong.CenteredRectTurnerM(trackingtong.RectsAdderM(BgBoxRect, TrophyIconRect)), FixedIcon);
		GUI.Label(trackingtong.CenteredRectTurnerM(trackingtong.RectsAdderM(BgBoxRect, TrophyNameRect)), FixedName , LettersStyle);
		
	}
	
	void Update () {
		
		UberM();
		
	}
	
	void UberM () {
		
		// Recomputed every frame so OnGUI follows screen size changes.
		trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		
		switch(CurrState) {
			
			case Staters.Booting :
			
			BootingM();
			
			break;
			
			case Staters.SlidingIn :
			
			if (RectTranslatingM(HoldRect)) {
				
				// Absolute deadline in Time.time seconds; e.g. arriving at 12.0 with HoldTime 3
				// leaves at the first frame after 15.0.
				HoldTimeHolder = Time.time + HoldTime;
				
				CurrState = Staters.Holding;
				
			}
			
			break;
			
			case Staters.Holding :
			
			if (Time.time > HoldTimeHolder) {
				
				trackingtong.PlayOneShotOnSecondary(LeaveSound);
				
				CurrState = Staters.SlidingOut;
				
			}
			
			break;
			
			case Staters.SlidingOut :
			
			// Arrival at LeavingRect changes nothing; the banner stays in SlidingOut.
			if (RectTranslatingM(LeavingRect)) {}
			
			break;
			
		}
		
	}
	
	void BootingM () {
		
		RefSpeedHolder = Vector2.zero;
		
		MakeBoxRectM(PreAppearRect);
		
		NumberersSpawnerScr DataBase = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		
		// TrophyNames and TrophyIcons are parallel arrays indexed by the same id, so both need an
		// entry at that index.
		FixedName = TrophyNames[DataBase.TrophyIdHolder];
		FixedIcon = TrophyIcons[DataBase.TrophyIdHolder];
		
		trackingtong.PlayOneShotOnSecondary(UnlockSound);
		
		CurrState = Staters.SlidingIn;
		
	}
	
	/// <summary>
	/// Moves the box one SmoothDamp step toward EndVect and returns true once both axes are within
	/// 1 unit, e.g. end (100,50) with the box at (100.6,49.5) is true; the box is left there, not
	/// snapped onto EndVect.
	/// </summary>
	bool RectTranslatingM (Vector2 EndVect) {
		
		bool Returned = false;
		
		Vector2 Holder = new Vector2(BgBoxRect.x, BgBoxRect.y);
		
		Holder = Vector2.SmoothDamp( Holder, EndVect, ref RefSpeedHolder, TransistSpeed);
		
		MakeBoxRectM(Holder);
		
		if ( Holder.x >= EndVect.x - 1 &&  Holder.x <= EndVect.x + 1 && Holder.y >= EndVect.y - 1 && Holder.y <= EndVect.y + 1) {
			
			RefSpeedHolder = Vector2.zero;
			
			Returned = true;
			
		}
		
		return Returned;
		
	}
	
	/// <summary>
	/// Only the position changes; width and height stay as set.
	/// </summary>
	void MakeBoxRectM (Vector2 ToMake) {
		
		BgBoxRect = new Rect( ToMake.x , ToMake.y , BgBoxRect.width , BgBoxRect.height );
		
	}
	
	public enum Staters {Booting, SlidingIn, Holding, SlidingOut}
	
}
