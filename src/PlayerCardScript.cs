/*
 * Shows a player status card over a full-screen filter texture while CanDrawCard is set. The card
 * holds the name, level, power, experience still needed and save location. Each frame the card is
 * open, Update handles the close input and copies fresh values from sibling components. TaltezoGUI
 * then submits every element to DrawManagerScr.Drawer under a fixed hash key. After the card
 * closes, it clears those keys once, using the Shown flag. QuitM closes the card and returns the
 * player to Exploring, and LimitesButt holds off closing until a button has been released.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCardScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// All five components are looked up on this same GameObject, and Update and QuitM use them
		// without null checks, so each must be present.
		Explorer = GetComponent<Explore_Movement>();
		Exper = GetComponent<PlayerExperienceTracker>();
		ManPurse = GetComponent<PlayerPurseScript>();
		Screener = GetComponent<MenuBlackScreenScript>();
		Inventorier = GetComponent<PlayerInventory>();
	}

	/// <summary>
	/// Public switch that other scripts set. While true, the card is drawn and its close input is
	/// read each frame.
	/// </summary>
	public		bool CanDrawCard = false;

	private		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Update is called once per frame
	void Update () {
		// Input and value refresh run only while the card is open. TaltezoGUI runs every frame so
		// that it can notice the card closing and clear what it drew.
		if (CanDrawCard)
		{
			QuitterM();
			UpdateValsM();
		}
		TaltezoGUI();
	}

	private		Explore_Movement Explorer;
	private		int PowarEeeeh;

	private		PlayerExperienceTracker Exper;
	private		int ExperEeeeh;
	private		int LevelEeeeh;

	private		PlayerPurseScript ManPurse;
	private		int MoneyEeeeh;

	private		PlayerInventory Inventorier;

	private		MenuBlackScreenScript Screener;

	public		List<StringsBuilder> ScenePossibilities = new List<StringsBuilder>();

	public		List<IconAndRectBuild> Texters = new List<IconAndRectBuild>();

	private		void UpdateValsM()
	{
		PowarEeeeh = Explorer.PlayerPower;
		// Stores the experience still missing rather than the total: with RequiredEXP 100 and
		// LevelEXP 40 the card shows 60.
		ExperEeeeh = Exper.RequiredEXP - Exper.LevelEXP;
		LevelEeeeh = Exper.PlayerLevel;
	}
	
	private void CardDrawingM()
	{
		GUI.matrix = Matrix4x4.identity;
		GUI.DrawTexture(new Rect(0, 0, (float)Screen.width, (float)Screen.height), Filter);
		GUI.matrix = Matrixt;
		// Texters is read by fixed index and needs at least six entries: 0 card texture, 1 name, 2
		// level, 3 power, 4 experience, 5 save location.
		GUI.DrawTexture(Texters[0].Recter, Texters[0].Texturer);
		
		TestString = GamePlayerPrefList.Database.RunningLists.StringsList[0].Text;
		// The name label moves left by NameLettersOffset for every letter after the first: a
		// 5-letter name with offset 1.0 starts 4 units left of Texters[1].
		GUI.Label(new Rect(Texters[1].Recter.x - (NameLettersOffset * (TestString.Length - 1)), Texters[1].Recter.y, Texters[1].Recter.width, Texters[1].Recter.height), TestString, Style1);
		GUI.Label(Texters[2].Recter, LevelEeeeh.ToString(), Style1);
		GUI.Label(Texters[3].Recter, PowarEeeeh.ToString(), Style1);
		GUI.Label(Texters[4].Recter, ExperEeeeh.ToString(), Style1);
		SaveLocaterM();
		GUI.Label(Texters[5].Recter, SaveLocation, Style2);
	}
	
	private			string SaveLocation;
	
	/// <summary>
	/// Matches the location string in StringsList[1] against each ScenePossibilities Title and
	/// shows that entry's Text. The loop does not stop at a hit, so with duplicate titles the last
	/// one wins. With no match it falls back to "Haven't Saved".
	/// </summary>
	private void SaveLocaterM()
	{
		string CurrentLocation = GamePlayerPrefList.Database.RunningLists.StringsList[1].Text;
		bool Sepcificict = false;
		
		for (int a=0;a<ScenePossibilities.Count;a++)
		{
			if (CurrentLocation == ScenePossibilities[a].Title)
			{
				SaveLocation = ScenePossibilities[a].Text;
				Sepcificict = true;
			}
		}
		if (Sepcificict == false)
		{
			SaveLocation = "Haven't Saved";
		}
	}
	
	private void CheckMenuBoxM()
	{
		bool BabyDontHurtMe = true;
		bool Distractor = CanDrawCard;
		
		if (Distractor == false)
		{
			if (Inventorier.CanDrawInv == false)
			{
				if (Screener.enabled == true)
				{
					Screener.enabled = false;
				}
			}
		}
		else if (Distractor == BabyDontHurtMe)
		{
			if (Screener.enabled == false)
			{
				Screener.enabled = true;
			}
		}
	}
	
	public bool LimitesButt = false;
	
	/// <summary>
	/// When LimitesButt is false, a fresh press of joystick buttons 0 to 2 or Escape closes the
	/// card, and both input types check that same set. When it is true nothing closes the card. The
	/// flag clears on the frame button 0 or 1 is released (or button 2 under mouse and keyboard),
	/// and only later presses count.
	/// </summary>
	void QuitterM()
	{
		if (LimitesButt == false)
		{
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetButtonDown("joystick button 0") || Input.GetButtonDown("joystick button 1") || 
				    Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Escape))
				{
					QuitM();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (Input.GetButtonDown("joystick button 0") || Input.GetButtonDown("joystick button 1") || 
				    Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("joystick button 2"))
				{
					QuitM();
				}
				break;
			}
		}
		else
		{
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetButtonUp("joystick button 0") || Input.GetButtonUp("joystick button 1") || 
				    Input.GetButtonUp("joystick button 2"))
				{
					LimitesButt = false;
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (Input.GetButtonUp("joystick button 0") || Input.GetButtonUp("joystick button 1"))
				{
					LimitesButt = false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Clearing CanDrawCard makes the next TaltezoGUI call remove the drawn elements, because Shown
	/// is still true.
	/// </summary>
	void QuitM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CanDrawCard = false;
		Screener.enabled = false;
	}

	public	float NameLettersOffset = 1.0f;

	public	int GuiDepther = 4;

	public 	Texture2D Filter;

	/// <summary>
	/// Each hash is the key DrawManagerScr uses for one drawn element, so the same element is
	/// replaced each frame and can be cleared on its own.
	/// </summary>
	private	int TestStringHash = Animator.StringToHash("PlayerCardScriptTestStringHash");
	private	int LevelEeeehHash = Animator.StringToHash("PlayerCardScriptLevelEeeehHash");
	private	int PowarEeeehHash = Animator.StringToHash("PlayerCardScriptPowarEeeehHash");
	private	int ExperEeeehHash = Animator.StringToHash("PlayerCardScriptExperEeeehHash");
	private	int SaveLocationHash = Animator.StringToHash("PlayerCardScriptSaveLocationHash");
	private int TexturerHash = Animator.StringToHash("GuiCharacterElements2TexturerHash");
	private int FilterHash = Animator.StringToHash("GuiCharacterElements2FilterHash");

	void TaltezoGUI()
	{
		// Nothing is drawn or cleared while no Drawer exists. In that case Shown keeps its value
		// and the clear is put off until a Drawer appears.
		if (DrawManagerScr.Drawer != null)
		{
			if (CanDrawCard)
			{
				TaltezoCardDrawingM();
				Shown = true;
			}
			else if (Shown)
			{
				ClearTheseSpecificsM();
				Shown = false;
			}
		}
	}

	void TaltezoCardDrawingM()
	{
		// The filter rectangle spans four times the screen width and height from the origin, drawn
		// at the same depth as the rest of the card.
		DrawManagerScr.Drawer.DrawTextureM(FilterHash, GuiDepther, Color.white, new Rect(0, 0, Screen.width * 4, Screen.height * 4), Filter);
		DrawManagerScr.Drawer.DrawTextureM(TexturerHash, GuiDepther, Color.white, Texters[0].Recter, Texters[0].Texturer);

		Color PrepColor = Color.black;
		// StringsList[0] supplies the name shown on the card. The left shift is worked out from
		// its length, as in CardDrawingM.
		TestString = GamePlayerPrefList.Database.RunningLists.StringsList[0].Text;
		DrawManagerScr.Drawer.DrawTextM(TestStringHash, GuiDepther, PrepColor, new Rect(Texters[1].Recter.x - (NameLettersOffset * (TestString.Length - 1)), Texters[1].Recter.y, Texters[1].Recter.width, Texters[1].Recter.height), TestString, Style1);
		DrawManagerScr.Drawer.DrawTextM(LevelEeeehHash, GuiDepther, PrepColor, Texters[2].Recter, LevelEeeeh.ToString(), Style1);
		DrawManagerScr.Drawer.DrawTextM(PowarEeeehHash, GuiDepther, PrepColor, Texters[3].Recter, PowarEeeeh.ToString(), Style1);
		DrawManagerScr.Drawer.DrawTextM(ExperEeeehHash, GuiDepther, PrepColor, Texters[4].Recter, ExperEeeeh.ToString(), Style1);
		// Refreshes SaveLocation before it is drawn, so the card always shows the current saved
		// location.
		SaveLocaterM();
		DrawManagerScr.Drawer.DrawTextM(SaveLocationHash, GuiDepther, PrepColor, Texters[5].Recter, SaveLocation, Style2);
	}
	
	private			bool Shown = false;

	/// <summary>
	/// Clears the same seven keys that TaltezoCardDrawingM submits. Any element added there needs a
	/// matching clear here, or it stays on screen after the card closes.
	/// </summary>
	void ClearTheseSpecificsM()
	{
		DrawManagerScr.Drawer.ClearSpecificFabM(TestStringHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(LevelEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(PowarEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(ExperEeeehHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(SaveLocationHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(TexturerHash);
		DrawManagerScr.Drawer.ClearSpecificFabM(FilterHash);
	}
	
	private		Matrix4x4 Matrixt;
	
	public		GUIStyle Style1;
	public		GUIStyle Style2;

	public		string TestString;
}
