/*
 * Plays a combat-start banner: a randomly chosen word, split into top and bottom halves, slides in
 * from opposite sides, holds at the centre, then slides out. Letterbox bars move in and out in
 * step with the words. OnEnable picks the word, places the rects and starts SlidingIn, or disables
 * the component when a saved flag is set and the touched enemy is a PartyGhost. Update advances
 * the state machine and then the bars, and OnGUI draws everything through a scaled GUI matrix.
 * Values serves every method as a shared list of timers and tuning numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CombatStarterEffectScr : MonoBehaviour {
	public enum Staters {Starting, SlidingIn, Holding, SlidingOut, Done}
	private Matrix4x4 Matrixt;
	Color GuiColor = Color.white;
	public int GuiDepther;
	public List<Textures2DListBuilder> WordsArray = new List<Textures2DListBuilder>();
	/// <summary>
	/// Read by index: 0 phase end time, 1 phase start, 2 current time, 3 slide-in length, 4 base x
	/// step per frame, 5 peak extra step, 6 current extra step, 7 frame interval, 8 next frame
	/// time, 9 horizontal start offset, 10 vertical offset of the halves, 11 hold length, 12
	/// slide-out length, 14 bar rest offset, 15 bar hidden offset, 16 bar tile count.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	int SelectedWord = 0;
	int CurrTexture = 0;
	
	public Rect LettersCenterRect;
	public Rect TopHalfLettersRect;
	public Rect LowerHalfLettersRect;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public Texture2D LetterBox1;
	public Texture2D LetterBox2;
	public Rect UpperLetterBoxRect;
	public Rect LowerLetterBoxRect;
	
	public Staters CurrState;
	bool Doner;
	/// <summary>
	/// Runs on every enable, so each enable replays the banner from the start with a fresh word.
	/// </summary>
	void OnEnable(){
		bool ShouldKill = false;
		if(PlayerPrefs.GetInt("T.BurDefeated") == 1){
			if(Trackingtong.PlayerFindingMethod3()){
				Explore_Movement Exploration = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
				if(Exploration.TouchedEnemy != null){
					if(Exploration.TouchedEnemy.GetComponent<EnemyHealthPointsScript>()){
						if(Exploration.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost){
							ShouldKill = true;
						}
					}
				}
			}
		}
		
		
		if(ShouldKill){
			base.enabled = false;
			return;
		}
		
		Doner = false;
		CurrState = Staters.Starting;
		SelectedWord = Trackingtong.RandomizerMethod(WordsArray.Count, 0, WordsArray.Count * 1000, 0);
		CurrTexture = 0;
		// The top half starts left of and above the centre, and the bottom half right of and below
		// it. With centre x 300 and Values[9] 600, the top half starts at -300 and the bottom half
		// at 900.
		TopHalfLettersRect = new Rect(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.y - Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
		LowerHalfLettersRect = new Rect(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.y + Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
	
		UpperLetterBoxRect = new Rect(0, 0 - Values[15].ParamValue, UpperLetterBoxRect.width, UpperLetterBoxRect.height);
		// 768 is the layout height used with Matrixt, so the lower bar starts Values[15] below the
		// bottom edge, just as the upper bar starts Values[15] above the top.
		LowerLetterBoxRect = new Rect(0, 768 + Values[15].ParamValue, LowerLetterBoxRect.width, -UpperLetterBoxRect.height);
		
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// The slide-in end time is set here, Values[3] seconds after now.
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		CurrState = Staters.SlidingIn;

	}
	
	void Update () {

		// Current time is stored first so every state method this frame compares against the same
		// value.
		Values[2].ParamValue = Time.time;

		switch(CurrState){
		case Staters.SlidingIn:
			SlidingInM();
			break;
		case Staters.Holding:
			
			CheckIfAnimatedTextM();
			HoldingM();
			break;
		case Staters.SlidingOut:
			SlidingOutM();
			break;
		}
	
		// Called after the state step, so the bars follow the word positions moved this frame.
		LetterBoxingM();
	}
	
	void OnGUI(){
		GUI.color = GuiColor;
		GUI.depth = GuiDepther;
		
		// Rebuilt each GUI call so a change in screen size is picked up.
		Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
		GUI.matrix = Matrixt;
		
		GUI.DrawTexture(TopHalfLettersRect, WordsArray[SelectedWord].UpperTextures[CurrTexture]);
		GUI.DrawTexture(LowerHalfLettersRect, WordsArray[SelectedWord].LowerTextures[CurrTexture]);
		
		LetterBoxersDrawM();
	}
	
	
	void LetterBoxersDrawM(){
		// Each bar texture is tiled across the screen NumberOfRuns times, each copy shifted right
		// by one rect width.
		int NumberOfRuns = Mathf.RoundToInt(Values[16].ParamValue);
		for(int i = 0; i < NumberOfRuns; i++){
			GUI.DrawTexture(new Rect(UpperLetterBoxRect.x + (UpperLetterBoxRect.width * i), UpperLetterBoxRect.y, UpperLetterBoxRect.width, UpperLetterBoxRect.height), LetterBox1);
			GUI.DrawTexture(new Rect(LowerLetterBoxRect.x + (LowerLetterBoxRect.width * i), LowerLetterBoxRect.y, LowerLetterBoxRect.width, LowerLetterBoxRect.height), LetterBox2);
		}
	}
	
	void LetterBoxingM(){
		switch(CurrState){
		case Staters.SlidingIn:
			MakeLetterBoxersM(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.x);
			break;
		case Staters.Holding:
			break;
		case Staters.SlidingOut:
			MakeLetterBoxersM(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.x);
			break;
		}
	}

	void MakeLetterBoxersM(float From, float To){
		// Bar progress follows the top half's x. For example, From -300, To 300 and x 0 give 0.5,
		// putting the upper bar halfway between hidden and rest. When sliding out, From is the far
		// right and To is the centre, so progress runs from 1 back to 0 and the bars retract.
		float Lerper = Mathf.InverseLerp(From, To, TopHalfLettersRect.x);
		UpperLetterBoxRect = new Rect(UpperLetterBoxRect.x,
			Mathf.Lerp(0 - Values[15].ParamValue, Values[14].ParamValue, Lerper), 
			UpperLetterBoxRect.width,
			UpperLetterBoxRect.height);
		
		
		LowerLetterBoxRect = new Rect(LowerLetterBoxRect.x,
			Mathf.Lerp(768 + Values[15].ParamValue, 768 - Values[14].ParamValue, Lerper), 
			LowerLetterBoxRect.width,
			LowerLetterBoxRect.height);
	}
	
	void SlidingOutM(){
		if(Values[2].ParamValue <= Values[0].ParamValue){
			// Progress rises from 0 to 1, so the words speed up to 1.2 × Values[5] of extra step;
			// after the end time, Values[6] keeps its last value.
			float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			Values[6].ParamValue = Values[5].ParamValue * 1.2f * Lerper;
		}
		
		RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
		RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));
		
		// Finished once the top half is Values[9] past the centre; disabling stops both Update and
		// OnGUI, so the banner disappears.
		if(TopHalfLettersRect.x >= LettersCenterRect.x + Values[9].ParamValue){
			CurrState = Staters.Done;
			base.enabled = false;
		}
	}
	
	void HoldingM(){
		if(Values[2].ParamValue > Values[0].ParamValue){
			Values[1].ParamValue = Values[2].ParamValue;
			// The slide-out end time is set Values[12] seconds from now.
			Values[0].ParamValue = Values[1].ParamValue + Values[12].ParamValue;
			CurrState = Staters.SlidingOut;
		}
	}
	
	void SlidingInM(){
		if(Values[2].ParamValue <= Values[0].ParamValue){
			// The bounds are reversed compared with sliding out, so progress falls from 1 to 0 and
			// the extra step eases from Values[5] down to zero, slowing the words as they arrive.
			float Lerper = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Values[2].ParamValue);
			Values[6].ParamValue = Values[5].ParamValue * Lerper;
		}
		
		RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
		RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));
		
		if(TopHalfLettersRect.x >= LettersCenterRect.x){
			// Both halves are snapped exactly to the centre to cancel the last step's overshoot,
			// and the hold lasts Values[11] seconds.
			RectXMakerM(ref TopHalfLettersRect, LettersCenterRect.x);
			RectXMakerM(ref LowerHalfLettersRect, LettersCenterRect.x);
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[11].ParamValue;
			CurrState = Staters.Holding;
		}
		
	}
	
	void CheckIfAnimatedTextM(){
		// Only words with several frames animate. A frame advances every Values[7] seconds, and
		// after the last frame it returns to 0 and Doner stops the cycle, so with 3 frames the
		// sequence is 0, 1, 2, 0 once per enable.
		if(WordsArray[SelectedWord].UpperTextures.Length > 1 && !Doner){
			if(Values[2].ParamValue > Values[8].ParamValue){
				if(CurrTexture >= WordsArray[SelectedWord].UpperTextures.Length - 1){
					CurrTexture = 0;
					Doner = true;
				}
				else{
					CurrTexture += 1;
				}
				
				Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
			}
		}
	}
	
	/// <summary>
	/// Moves a rect along x by the given pixels.
	/// </summary>
	void RectXAdderM(ref Rect Recter, float Adder){
		Recter = new Rect(Recter.x + Adder, Recter.y, Recter.width, Recter.height);
	}
	
	/// <summary>
	/// Puts a rect's x at the given place.
	/// </summary>
	void RectXMakerM(ref Rect Recter, float Xer){
		Recter = new Rect(Xer, Recter.y, Recter.width, Recter.height);
	}
}
