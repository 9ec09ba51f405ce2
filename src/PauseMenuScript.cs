/*
 * Runs an in-game pause menu using Unity's immediate-mode GUI. Each frame, Update reads input for
 * the current PauseState and hands it to StateSwitcher, SureStateSwitcher, ControlsScreenM or
 * AtOptionsOverM, then lets QuitterM close the menu. OnGUI draws the same state in a 1024x768
 * layout scaled by matrix. The navigation methods share the LimitedStick latch, so one stick push
 * moves the selection one step. Settings are written to PlayerPrefs keys (SFXVolume, MusicVolume,
 * UsingVSync, ScreenFilterGamma, HeldRezzIndexer, DialogsLetterSpeed) and pushed to audio, screen
 * and overlay objects. Closing goes through PauseQuitM, which disables this component; OnDisable
 * then clears the drawn ids, and OnEnable restarts a short delay before the menu can be closed
 * again.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
	/// <summary>
	/// Singleton slot, set in Awake only by an instance whose Explore_Movement is not the hero; a
	/// later non-hero instance destroys its own game object.
	/// </summary>
	public static PauseMenuScript BigPause;
	/// <summary>
	/// Both flags are cleared when this instance claims BigPause; the music branch of
	/// OptionsControlMethod sets SwitchingSFX to true, and no shown code clears it after Awake.
	/// </summary>
	public bool SwitchingSFX;
	public bool SwitchingMusic;
	/// <summary>
	/// THEMES MODIFY
	/// </summary>
	public int GuiDepth;
	/// <summary>
	/// Serves as the menu cursor and as every option arrow; the arrows pass a negative width so the
	/// same texture is drawn mirrored for the left arrows.
	/// </summary>
	public Texture2D MaskCursor; 
	/// <summary>
	/// Cursor x per main entry: CursorX is for Resume, CursorX2 for Controls, CursorX4 for Options
	/// and CursorX3 for Quit, which is the mapping OnGUI uses.
	/// </summary>
	public int CursorX;
	public int CursorX2;
	public int CursorX3;
	public int CursorX4;
	/// <summary>
	/// The quit confirmation screen reuses CursorResumeY for its No row and CursorQuitY for its Yes
	/// row, both at CursorX.
	/// </summary>
	public int CursorResumeY;
	public int CursorControlsY;
	public int CursorOptionsY;
	public int CursorQuitY;
	
	/// <summary>
	/// Shared size for the cursor and all option arrows.
	/// </summary>
	public int CursorSizeX;
	public int CursorSizeY;
	
	/// <summary>
	/// Label anchors for the main list, passed as 1x1 rects; the confirmation screen reuses
	/// ResumeX/ResumeY (shifted 10 right) for No and ResumeX/QuitY for Yes.
	/// </summary>
	public int ResumeX;
	public int ResumeY;
	public int ControlsX;
	public int ControlsY;
	public int OptionsX;
	public int OptionsY;
	public int QuitX;
	public int QuitY;
	
	/// <summary>
	/// Options screen layout: OtherTitleRect/OtherValueRect hold the Brightness row and
	/// OtherTitleRect2/OtherValueRect2 hold the Resolution row.
	/// </summary>
	public Rect SfxTitleRect;
	public Rect SfxValueRect;
	public Rect MusicTitleRect;
	public Rect MusicValueRect;
	public Rect OtherTitleRect;
	public Rect OtherValueRect;
	public Rect OtherTitleRect2;
	public Rect OtherValueRect2;
	public Rect VSyncTitleRect;
	public Rect VSyncSquareRect;
	
	/// <summary>
	/// Arrow columns for the SFX, Music and Brightness rows; each row supplies its own y.
	/// </summary>
	public int LeftOptionArrowX;
	public int RightOptionArrowX;
	public int SfxArrowY;
	public int MusicArrowY;
	public int BrightnessArrowY;
	
	/// <summary>
	/// Separate arrow columns and row for the resolution selector.
	/// </summary>
	public int LeftOptionArrowX2;
	public int RightOptionArrowX2;
	public int ResArrowY;
	
	public GUIStyle LettersStyle;
	public Texture2D KeyInputText;
	public Texture2D ContInputText;
	/// <summary>
	/// Drawn at (x/2 - width/2, y/2 - height/2), so x and y give twice the centre point: x=1024 and
	/// width=400 put the left edge at 312, centring the image on 512.
	/// </summary>
	public Rect InputDrawRect;
	
	/// <summary>
	/// Chosen by QualitySettings.vSyncCount: unchecked when it is 0, checked otherwise.
	/// </summary>
	public Texture2D CheckBox;
	public Texture2D UnCheckBox;

	/// END THEMES MODIFY
	
	public enum OverPauseMenuStates
	{
		/// <summary>
		/// Selecting is the main list, Sure the quit confirmation, AtControls the input picture and
		/// AtOptions the settings page.
		/// </summary>
		Selecting,
		Sure,
		AtControls,
		AtOptions
	}
	
	/// <summary>
	/// Navigation order comes from Update's switch (Resume, Controls, Options, Quit, then back to
	/// Resume), not from these ordinals.
	/// </summary>
	public enum StartMenuOptions
	{
		Resume,
		Quit,
		Controls,
		Options
	}
	
	/// <summary>
	/// Answers on the quit confirmation screen.
	/// </summary>
	public enum SureMenuOptions
	{
		No,
		Yes
	}
	
	/// <summary>
	/// The options navigation in AtOptionsOverM cycles SFX, Music, TrueResSel and Vibration; the
	/// Vibration row is drawn and handled as the brightness control.
	/// </summary>
	public enum OptionsState
	{
		SFX, 
		Music,
		ResolutionSel,
		Vibration, 
		TextSpeed ,
		TrueResSel
	}
	
	/// <summary>
	/// Ids for DrawManagerScr.Drawer draw calls, 23 entries (indices 0 to 22); code addresses them
	/// by position, so inserting or reordering an entry shifts every index used below.
	/// </summary>
	int[] AllHashesArray = new int[] { Animator.StringToHash("LeftCursoHash"), 
		Animator.StringToHash("RightCursorHash"),
		Animator.StringToHash("OverOptionsStrings1"),
		Animator.StringToHash("OverOptionsStrings2"),
		Animator.StringToHash("OverOptionsStrings3"),
		Animator.StringToHash("OverOptionsStrings4"),
		Animator.StringToHash("ControlsImageHash"),
		Animator.StringToHash("KeyboardImageHash"),
		Animator.StringToHash("OptionsTitle1Hash"),
		Animator.StringToHash("OptionsTitle2Hash"),
		Animator.StringToHash("OptionsTitle3Hash"),
		Animator.StringToHash("OptionsTitle4Hash"),
		Animator.StringToHash("OptionsTitle5Hash"),
		Animator.StringToHash("OptionsSfxNumberHash"),
		Animator.StringToHash("OptionsVolumeNumberHash"),
		Animator.StringToHash("OptionsVSyncBoxHash"),
		Animator.StringToHash("OptionsRezzTestHash"),
		Animator.StringToHash("OptionsBrightnessBoxHash"),
		Animator.StringToHash("OptionsButtonsLegend1Hash"),
		Animator.StringToHash("OptionsButtonsLegend2Hash"),
		Animator.StringToHash("QuitTitleHash"),
		Animator.StringToHash("QuitText1Hash"),
		Animator.StringToHash("QuitText2Hash")
	};
	
	int ScrWid; int ScreHei;
	/// <summary>
	/// Maps the 1024x768 layout to the real screen: at 1920x1080 the scale is (1.875, 1.40625).
	/// </summary>
	Matrix4x4 matrix;
	
	/// <summary>
	/// Builds the first GUI matrix, caches Explore_Movement and registers the non-hero instance as
	/// BigPause.
	/// </summary>
	void Awake()
	{
		float coef;
		float largW = 0;

		largW = 1024;
		coef = 768;


		
		matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity, new Vector3(Screen.width/largW, Screen.height/ coef, 1f));
		
		// OnGUI assigns GUI.matrix again from the matrix field before every draw.
		GUI.matrix = matrix;

		// Every input and sound call below goes through Explorer.Trackingtong, so this component
		// needs an Explore_Movement on the same object.
		Explorer = GetComponent<Explore_Movement> ();

		// Hero instances skip registration entirely and are never destroyed here.
		if (!Explorer.IsHero)
			{
			if (BigPause == null)
			{
				BigPause = this;
				BigPause.SwitchingSFX=false;
				BigPause.SwitchingMusic=false;
			}
			else
			{
				// Keeps a single non-hero pause menu alive.
				Destroy(gameObject);
			}
		
	}
		
	}
	
	/// <summary>
	/// Starts at 1 but OnEnable always overwrites it with 20.
	/// </summary>
	float EscapeTimeValue = 1;
	
	/// <summary>
	/// Runs on each opening: blocks closing for 20 frames, starts the options page at SFX and turns
	/// the black backdrop on.
	/// </summary>
	void OnEnable()
	{
		EscapeTimeValue = 20;
		// Frame-number deadline: enabled at frame 500 gives 520, and QuitterM's strict comparison
		// accepts close input from frame 521.
		EscapeTimeHolder = Time.frameCount + EscapeTimeValue;
		SelectedOption = OptionsState.SFX;
		GetComponent<MenuBlackScreenScript> ().enabled = true;
	}
	
	public float EscapeTimeHolder;
	
	/// <summary>
	/// Legend images: the Keys pair is shown when no controller is connected, the Buttons pair when
	/// one is.
	/// </summary>
	public Texture2D OptionsKeys;
	public Texture2D OptionsKeysV;
	public Texture2D OptionsButtons;
	public Texture2D OptionsButtonsV;
	public Rect ButtonsRect;
	public Rect ButtonsRectV;

	public OverPauseMenuStates PauseState;
	public StartMenuOptions MenuSelection;
	public SureMenuOptions SureState;
	public OptionsState SelectedOption;

	/// <summary>
	/// Input side of the menu: keeps the overlay present, rescales the layout, sets the backdrop,
	/// runs the handler for the current state, then checks for closing.
	/// </summary>
	void Update ()
	{
		// Spawns the screen overlay prefab from Resources through ObjectPool; this repeats each
		// frame until ScreenBlackOvlFab.Mainer is set.
		if (ScreenBlackOvlFab.Mainer == null) {
			ObjectPool.Spawn(Resources.Load<Component>("Prefabs/Misc Prefabs/Screen Overlayer Fab"));
		}

		ScrWid = Screen.width; ScreHei = Screen.height;

		float coef;
		float largW = 0;
		
		largW = 1024;
		coef = 768;
		
		
		
		// Rebuilt every frame so a resolution change made from the options page reflows the layout
		// on the next OnGUI.
		matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity, new Vector3(Screen.width/largW, Screen.height/ coef, 1f));

		// The backdrop is turned off only while the brightness (Vibration) row is selected on the
		// options page; every other state keeps it on. The enabled checks write only when the
		// value changes.
		if (PauseState == OverPauseMenuStates.AtOptions)
		{
			if (SelectedOption == OptionsState.Vibration)
			{
				if (GetComponent<MenuBlackScreenScript> ().enabled) {
				GetComponent<MenuBlackScreenScript> ().enabled = false;

				}
			}
			else
			{
				if (GetComponent<MenuBlackScreenScript> ().enabled == false) {
				GetComponent<MenuBlackScreenScript> ().enabled = true;
				
				}
			}
		}
		else
		{
			
			if (GetComponent<MenuBlackScreenScript> ().enabled == false) {
				GetComponent<MenuBlackScreenScript> ().enabled = true;
			}
		}

		switch (PauseState) 
		{
		case OverPauseMenuStates.Selecting:
			switch (MenuSelection)
			{
			case StartMenuOptions.Resume:
				// Arguments are (up, down), so pushing down moves Resume to Controls to Options to
				// Quit and wraps back to Resume; up goes the other way.
				StateSwitcher(StartMenuOptions.Quit, StartMenuOptions.Controls);
				break;
			case StartMenuOptions.Controls:
				StateSwitcher(StartMenuOptions.Resume, StartMenuOptions.Options);
				break;
			case StartMenuOptions.Options:
				StateSwitcher(StartMenuOptions.Controls, StartMenuOptions.Quit);
				break;
			case StartMenuOptions.Quit:
				StateSwitcher(StartMenuOptions.Options, StartMenuOptions.Resume);
				break;
			}
			break;
		case OverPauseMenuStates.AtControls:
			ControlsScreenM();
			break;
		case OverPauseMenuStates.Sure:
			switch (SureState) {
			case SureMenuOptions.No:
				// Both arguments are equal, so any vertical push flips between No and Yes.
				SureStateSwitcher (SureMenuOptions.Yes, SureMenuOptions.Yes);
				break;
			case SureMenuOptions.Yes:
				SureStateSwitcher (SureMenuOptions.No, SureMenuOptions.No);
				break;
			}
			break;
		case OverPauseMenuStates.AtOptions:
			AtOptionsOverM();
			break;
			
		}
		// Runs after every state's handler, so Escape or the start button closes the menu from any
		// sub-screen once the delay has passed.
		QuitterM ();
		FailSafeM ();

		
	}
	
	
	/// <summary>
	/// Closes the menu on Escape when no controller is connected, or on "joystick button 7" when
	/// one is, but only after the frame deadline set in OnEnable. The two local bools are just
	/// false and true, so exactly one branch is tested.
	/// </summary>
	void QuitterM()
	{
		bool keyBoardor = false;
		bool contMethod = true;
		
		if (Time.frameCount > EscapeTimeHolder)
		{
			
			bool UsingController = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();
			
			if (UsingController == keyBoardor) {
				
				if (Input.GetKeyDown (KeyCode.Escape)) {
					PauseQuitM ();
				}
			} else if (UsingController == contMethod) {
				
				if (Input.GetButtonDown ("joystick button 7")) {
					PauseQuitM ();
				}
			}
		}
	}
	
	void FailSafeM()
	{
		
		
	}
	
	
	
	/// <summary>
	/// Draws the same screens as OnGUI through DrawManagerScr.Drawer, tagging each item with an
	/// AllHashesArray id, and does nothing if no Drawer exists. The option arrows, button legends
	/// and the confirmation screen are still drawn directly with GUI.
	/// </summary>
	void RafaGUI()
	{
		
		bool keyBoardor = false;
		bool contMethod = true;

		if (DrawManagerScr.Drawer != null) 
			
		{ 
			switch (PauseState)
			{
			case OverPauseMenuStates.Selecting :
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[2], GuiDepth, Color.white, new Rect (ResumeX, ResumeY, 1, 1), "Resume",LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[3], GuiDepth, Color.white, new Rect (ControlsX, ControlsY, 1, 1), "Controls",LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[4], GuiDepth, Color.white, new Rect (OptionsX, OptionsY, 1, 1), "Options",LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[5], GuiDepth, Color.white, new Rect (QuitX, QuitY, 1, 1), "Quit",LettersStyle);
				
				switch(MenuSelection)
				{	
				case StartMenuOptions.Resume :

					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect (CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				case StartMenuOptions.Controls :
					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect (CursorX2, CursorControlsY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				case StartMenuOptions.Options :
					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect (CursorX4, CursorOptionsY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				case StartMenuOptions.Quit :
					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect (CursorX3, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				}
				
				// Keeps ids 1 to 5 (cursor and the four labels) and clears all the others.
				RecycleAllHashesButM(new int[]{1,2,3,4,5 });
				break;
			case OverPauseMenuStates.AtControls :
				
				bool UsingController = GetComponent<Explore_Movement>().Trackingtong.CheckBoolIfControllerConnectedM();
				
				if(UsingController == keyBoardor)
				{
					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[7], GuiDepth, Color.white, new Rect(InputDrawRect.x/2 - InputDrawRect.width/2,
					                                   InputDrawRect.y/2 - InputDrawRect.height/2, InputDrawRect.width, InputDrawRect.height), KeyInputText);
					RecycleAllHashesButM(new int[]{ 7});
				}
				else if(UsingController == contMethod)
				{
					DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[7], GuiDepth, Color.white, new Rect(InputDrawRect.x/2 - InputDrawRect.width/2,
					                                   InputDrawRect.y/2 - InputDrawRect.height/2, InputDrawRect.width, InputDrawRect.height), ContInputText);
					RecycleAllHashesButM(new int[]{ 6});
				}
				break;
			case OverPauseMenuStates.AtOptions :
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[8], GuiDepth, Color.white, SfxTitleRect, "SFX Volume", LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[9], GuiDepth, Color.white, MusicTitleRect, "Music Volume", LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[10], GuiDepth, Color.white, OtherTitleRect2, "Resolution", LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[11], GuiDepth, Color.white, OtherTitleRect, "Brightness", LettersStyle);
				
				
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[12], GuiDepth, Color.white, SfxValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume")).ToString(), LettersStyle);
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[13], GuiDepth, Color.white, MusicValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume")).ToString(), LettersStyle);
				
				DrawManagerScr.Drawer.DrawTextM(AllHashesArray[14], GuiDepth, Color.white, VSyncTitleRect, "V-Sync", LettersStyle);

				
				
				Texture2D CheckBox2;
				
				if (QualitySettings.vSyncCount == 0) {
					CheckBox2 = UnCheckBox;
				} else {
					CheckBox2 = CheckBox;
				}

				DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[15], GuiDepth,Color.white, VSyncSquareRect, CheckBox2);

				
				if (Screen.fullScreen)
				{
					DrawManagerScr.Drawer.DrawTextM(AllHashesArray[15], GuiDepth, Color.white, OtherValueRect2, Screen.currentResolution.width.ToString() + " x " + Screen.currentResolution.height.ToString(), LettersStyle);
				}
				else
				{
					DrawManagerScr.Drawer.DrawTextM(AllHashesArray[15], GuiDepth, Color.white, new Rect(OtherValueRect2.x + WindowedOffsetX, OtherValueRect2.y, OtherValueRect2.width, OtherValueRect2.height), "Windowed", LettersStyle);
				}

				if (ScreenBlackOvlFab.Mainer != null) {
					DrawManagerScr.Drawer.DrawTextM (AllHashesArray [16], GuiDepth, Color.white,OtherValueRect, Mathf.Clamp(Mathf.Round ((ScreenBlackOvlFab.Mainer.MaxOpp - ScreenBlackOvlFab.Mainer.Spritter.color.a) * 20), 0, 10).ToString(), LettersStyle);
				}
		
				int ValueToShow = 0;
				
				int PosisToUse = 0;

				float GammaCheck = 0;
				
				bool UsingController2 = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();
				
				if(UsingController2 == keyBoardor)
				{
					GUI.DrawTexture(ButtonsRect, OptionsKeys);
					
					GUI.DrawTexture(ButtonsRectV, OptionsKeysV);
				}
				else if(UsingController2 == contMethod)
				{
					GUI.DrawTexture(ButtonsRect, OptionsButtons);
					
					GUI.DrawTexture(ButtonsRectV, OptionsButtonsV);
				}
				
				switch (SelectedOption) {
				case OptionsState.SFX:
					ValueToShow = Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume"));
					PosisToUse = SfxArrowY;
					break;
					
				case OptionsState.Music :
					ValueToShow = Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume"));
					PosisToUse = MusicArrowY;
					break;
				case OptionsState.TrueResSel:
					if (Screen.fullScreen)
					{
						Resolution[] Rez = Screen.resolutions;
						
						int HeldRezzIndexer = 0;
						
						if (Screen.width >= Rez[Rez.Length - 1].width && Screen.height >= Rez[Rez.Length - 1].height)
						{
							HeldRezzIndexer = Rez.Length -1;
						}
						else if (Screen.width <= Rez[0].width && Screen.height <= Rez[0].height)
						{
							HeldRezzIndexer = 0;
						}
						else
						{
							bool FoundIt = false;
							
							for (int i = 1; i < Rez.Length; i++)
							{
								if (Screen.width >= Rez[i].width)
								{
									if (Screen.height >= Rez[i].height )
									{
										HeldRezzIndexer = i;
										FoundIt = true;
									}
								}
							}
							if (FoundIt == false)
							{
								HeldRezzIndexer = 1;
							}
						}
						if (HeldRezzIndexer > 0)
						{
							
							// Negative width mirrors MaskCursor into a left-pointing arrow
							// extending left of LeftOptionArrowX2.
							GUI.DrawTexture(new Rect(LeftOptionArrowX2, ResArrowY, -CursorSizeX, CursorSizeY), MaskCursor);
						}
						if (HeldRezzIndexer < Rez.Length-1)
						{

							GUI.DrawTexture(new Rect(RightOptionArrowX2, ResArrowY, CursorSizeX, CursorSizeY), MaskCursor);
						}				
					}
					break;
				case OptionsState.Vibration :
					if (ScreenBlackOvlFab.Mainer != null) {
						GammaCheck = PlayerPrefs.GetFloat ("ScreenFilterGamma");
						GammaCheck = Mathf.Clamp (GammaCheck, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
						PosisToUse = BrightnessArrowY;
			
					}
					break;
				}
				
				if (SelectedOption == OptionsState.Vibration) {
					if (GammaCheck < 0.5f) {
						GUI.DrawTexture (new Rect (LeftOptionArrowX, PosisToUse, -CursorSizeX, CursorSizeY), MaskCursor);
					}
					if (GammaCheck > 0) {
						GUI.DrawTexture (new Rect (RightOptionArrowX, PosisToUse, CursorSizeX, CursorSizeY), MaskCursor);
					}
				} else if (SelectedOption != OptionsState.TrueResSel) {
					if (ValueToShow > 0) {
						GUI.DrawTexture (new Rect (LeftOptionArrowX, PosisToUse, -CursorSizeX, CursorSizeY), MaskCursor);
					}
					if (ValueToShow < 10) {
						GUI.DrawTexture (new Rect (RightOptionArrowX, PosisToUse, CursorSizeX, CursorSizeY), MaskCursor);
					}
				}
				break;
			case OverPauseMenuStates.Sure :
				GUI.Label(SureYouWantRect, "Quit to Main Menu?", LettersStyle);
				GUI.Label(new Rect(ResumeX + 10, ResumeY, 1,1), "No",LettersStyle);
				GUI.Label(new Rect(ResumeX, QuitY, 1,1), "Yes",LettersStyle);
				
				switch(SureState)
				{	
				case SureMenuOptions.No :
					GUI.DrawTexture(new Rect (CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				case SureMenuOptions.Yes :
					GUI.DrawTexture(new Rect (CursorX, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
					break;
				}
				break;
				
			}
		}
	}
	
	/// <summary>
	/// Clears every id in AllHashesArray from the Drawer; it expects DrawManagerScr.Drawer to be
	/// set.
	/// </summary>
	void RecycleAllHashesM()
	{
		for (int i = 0; i < AllHashesArray.Length; i++)
		{
			DrawManagerScr.Drawer.ClearSpecificFabM(AllHashesArray[i]);
		}
		
	}
	
	/// <summary>
	/// SafeIndexes are positions in AllHashesArray, not hash values. Each position not listed is
	/// cleared and each listed one is logged and kept: {1,2,3,4,5} clears 0 and 6 through 22.
	/// </summary>
	void RecycleAllHashesButM(int[] SafeIndexes)
	{
		bool CachePass = true;
		
		for (int i = 0; i < AllHashesArray.Length; i++)
		{
			CachePass = true;
			
			for (int j = 0; j < SafeIndexes.Length; j++)
			{
				if (i == SafeIndexes[j])
				{
					CachePass = false;
					
					Debug.Log("Don't recycle number " + i);
					
					break;
				}
			}
			if (CachePass)
			{
				DrawManagerScr.Drawer.ClearSpecificFabM(AllHashesArray[i]);
			}		
		}
	}
	
	/// <summary>
	/// PauseQuitM disables the component, so every close clears what the Drawer holds for this
	/// menu.
	/// </summary>
	void  OnDisable (){	
		RecycleAllHashesM();
	}
	
	/// <summary>
	/// Draw side of the menu: same states as Update, drawn at GuiDepth in the 1024x768 layout.
	/// </summary>
	void  OnGUI (){	
		
		bool uf = true;
		
		// In Unity's GUI, lower depth values are drawn on top of higher ones.
		GUI.depth = GuiDepth;
		
		GUI.matrix = matrix;
		
		switch (PauseState)
		{
		case OverPauseMenuStates.Selecting :
			GUI.Label(new Rect (ResumeX, ResumeY, 1, 1), "Resume", LettersStyle);
			GUI.Label(new Rect (ControlsX, ControlsY, 1, 1), "Controls", LettersStyle);
			GUI.Label(new Rect (OptionsX, OptionsY, 1, 1), "Options", LettersStyle);
			GUI.Label(new Rect (QuitX, QuitY, 1, 1), "Quit", LettersStyle);
			
			switch(MenuSelection)
			{	
			case StartMenuOptions.Resume :
				GUI.DrawTexture(new Rect (CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			case StartMenuOptions.Controls :
				GUI.DrawTexture(new Rect (CursorX2, CursorControlsY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			case StartMenuOptions.Options :
				GUI.DrawTexture(new Rect (CursorX4, CursorOptionsY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			case StartMenuOptions.Quit :
				GUI.DrawTexture(new Rect (CursorX3, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			}
			break;
		case OverPauseMenuStates.AtControls :
			
			
			// Keyboard image when no controller is connected, controller image otherwise; the two
			// comparisons cover both bool values.
			if(GetComponent<Explore_Movement>().Trackingtong.CheckBoolIfControllerConnectedM() == false)
			{
				GUI.DrawTexture(new Rect(InputDrawRect.x/2 - InputDrawRect.width/2,
				                         InputDrawRect.y/2 - InputDrawRect.height/2, InputDrawRect.width, InputDrawRect.height), KeyInputText);
			}
			else if(GetComponent<Explore_Movement>().Trackingtong.CheckBoolIfControllerConnectedM() == uf)
			{
				GUI.DrawTexture(new Rect(InputDrawRect.x/2 - InputDrawRect.width/2,
				                         InputDrawRect.y/2 - InputDrawRect.height/2, InputDrawRect.width, InputDrawRect.height), ContInputText);
			}
			break;
		case OverPauseMenuStates.AtOptions :
			GUI.Label(SfxTitleRect, "SFX Volume", LettersStyle);
			GUI.Label(MusicTitleRect, "Music Volume", LettersStyle);
			GUI.Label(OtherTitleRect2, "Resolution", LettersStyle);
			GUI.Label(OtherTitleRect, "Brightness", LettersStyle);
			
			// PlayerPrefs.GetFloat returns 0 for a missing key, so unset volumes show 0.
			GUI.Label(SfxValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume")).ToString(), LettersStyle);
			GUI.Label(MusicValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume")).ToString(), LettersStyle);
			
			GUI.Label(VSyncTitleRect, "V-Sync", LettersStyle);
			
			Texture2D CheckBox2;
			
			if (QualitySettings.vSyncCount == 0) {
				CheckBox2 = UnCheckBox;
			} else {
				CheckBox2 = CheckBox;
			}
			
			GUI.DrawTexture(VSyncSquareRect, CheckBox2);
			
			// Fullscreen shows Screen.currentResolution; windowed shows "Windowed" shifted right
			// by WindowedOffsetX.
			if (Screen.fullScreen)
			{
				GUI.Label(OtherValueRect2, Screen.currentResolution.width.ToString() + " x " + Screen.currentResolution.height.ToString(), LettersStyle);
			}
			else
			{
				GUI.Label(new Rect(OtherValueRect2.x + WindowedOffsetX, OtherValueRect2.y, OtherValueRect2.width, OtherValueRect2.height), "Windowed", LettersStyle);
			}
			
			if (ScreenBlackOvlFab.Mainer != null) {
				// Brightness readout: with MaxOpp 0.5 and overlay alpha 0.2, (0.5 - 0.2) * 20 = 6;
				// the result is rounded and clamped to 0..10.
				GUI.Label (OtherValueRect, Mathf.Clamp(Mathf.Round ((ScreenBlackOvlFab.Mainer.MaxOpp - ScreenBlackOvlFab.Mainer.Spritter.color.a) * 20), 0, 10).ToString(), LettersStyle);
			}
			
			int ValueToShow = 0;
			
			int PosisToUse = 0;
			
			float GammaCheck = 0;
			
			bool UsingController2 = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();
			
			if(UsingController2 == false)
			{
				GUI.DrawTexture(ButtonsRect, OptionsKeys);

				GUI.DrawTexture(ButtonsRectV, OptionsKeysV);
			}
			else if(UsingController2 == uf)
			{
				GUI.DrawTexture(ButtonsRect, OptionsButtons);
				
				GUI.DrawTexture(ButtonsRectV, OptionsButtonsV);
			}
			
			// Picks the value and arrow row for the selected option; TrueResSel draws its own
			// arrows inside its case, and Vibration sets a row only when the overlay exists.
			switch (SelectedOption) {
			case OptionsState.SFX:
				ValueToShow = Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume"));
				PosisToUse = SfxArrowY;
				break;
				
			case OptionsState.Music :
				ValueToShow = Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume"));
				PosisToUse = MusicArrowY;
				break;
			case OptionsState.TrueResSel:
				if (Screen.fullScreen)
				{
					// Finds the current mode's position, treating the first entry as the smallest
					// and the last as the largest; at least one entry is expected. With 800x600,
					// 1280x720, 1920x1080 and a 1280x720 screen, neither end test passes, the loop
					// keeps the last entry that fits both ways (1), and both arrows are shown.
					Resolution[] Rez = Screen.resolutions;
					
					int HeldRezzIndexer = 0;
					
					if (Screen.width >= Rez[Rez.Length - 1].width && Screen.height >= Rez[Rez.Length - 1].height)
					{
						HeldRezzIndexer = Rez.Length -1;
					}
					else if (Screen.width <= Rez[0].width && Screen.height <= Rez[0].height)
					{
						HeldRezzIndexer = 0;
					}
					else
					{
						bool FoundIt = false;
						
						for (int i = 1; i < Rez.Length; i++)
						{
							if (Screen.width >= Rez[i].width)
							{
								if (Screen.height >= Rez[i].height )
								{
									HeldRezzIndexer = i;
									FoundIt = true;
								}
							}
						}
						// Reached only when no entry from index 1 fits both dimensions; the index
						// then defaults to 1.
						if (FoundIt == false)
						{
							HeldRezzIndexer = 1;
						}
					}
					// Arrows hide at the ends of the list: no left arrow at index 0 and no right
					// arrow at the last index.
					if (HeldRezzIndexer > 0)
					{
						
						GUI.DrawTexture(new Rect(LeftOptionArrowX2, ResArrowY, -CursorSizeX, CursorSizeY), MaskCursor);
						
					}
					if (HeldRezzIndexer < Rez.Length-1)
					{
						
						GUI.DrawTexture(new Rect(RightOptionArrowX2, ResArrowY, CursorSizeX, CursorSizeY), MaskCursor);
					}				
				}
				break;
			case OptionsState.Vibration :
				if (ScreenBlackOvlFab.Mainer != null) {
					GammaCheck = PlayerPrefs.GetFloat ("ScreenFilterGamma");
					GammaCheck = Mathf.Clamp (GammaCheck, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
					PosisToUse = BrightnessArrowY;
					
				}
				break;
			}
			
			// The left arrow shows while gamma is below 0.5 and the right arrow while it is above
			// 0, after clamping to the overlay's MinOpp..MaxOpp.
			if (SelectedOption == OptionsState.Vibration) {
				if (GammaCheck < 0.5f) {
					GUI.DrawTexture (new Rect (LeftOptionArrowX, PosisToUse, -CursorSizeX, CursorSizeY), MaskCursor);
				}
				if (GammaCheck > 0) {

					GUI.DrawTexture (new Rect (RightOptionArrowX, PosisToUse, CursorSizeX, CursorSizeY), MaskCursor);
				}
			} else if (SelectedOption != OptionsState.TrueResSel) {
				// Volume arrows follow the 0..10 range enforced in OptionsControlMethod.
				if (ValueToShow > 0) {

					GUI.DrawTexture (new Rect (LeftOptionArrowX, PosisToUse, -CursorSizeX, CursorSizeY), MaskCursor);
				}
				if (ValueToShow < 10) {

					GUI.DrawTexture (new Rect (RightOptionArrowX, PosisToUse, CursorSizeX, CursorSizeY), MaskCursor);
				}
			}
			break;
		case OverPauseMenuStates.Sure :
			// No and Yes reuse the main list's coordinates, and the cursor reuses the Resume and
			// Quit rows.
			GUI.Label(SureYouWantRect, "Quit to Main Menu?", LettersStyle);
			GUI.Label(new Rect(ResumeX + 10, ResumeY, 1,1), "No", LettersStyle);
			GUI.Label(new Rect(ResumeX, QuitY, 1,1), "Yes", LettersStyle);
			
			switch(SureState)
			{	
			case SureMenuOptions.No :
				GUI.DrawTexture(new Rect (CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			case SureMenuOptions.Yes :
				GUI.DrawTexture(new Rect (CursorX, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Gives each options row its (down, up) neighbours: SFX, Music, TrueResSel and Vibration form
	/// a ring in that order going down.
	/// </summary>
	void  AtOptionsOverM (){	
		
		switch (SelectedOption)
		{
		case OptionsState.SFX :
			OptionsControlMethod(OptionsState.Music, OptionsState.Vibration);
			break;
		case OptionsState.Music :
			OptionsControlMethod(OptionsState.TrueResSel, OptionsState.SFX);
			break;
		case OptionsState.TrueResSel :
			OptionsControlMethod(OptionsState.Vibration, OptionsState.Music);
			break;
		case OptionsState.ResolutionSel :
			OptionsControlMethod(OptionsState.Vibration, OptionsState.TrueResSel);
			break;
		case OptionsState.Vibration :
			OptionsControlMethod(OptionsState.SFX, OptionsState.TrueResSel);
			break;
		case OptionsState.TextSpeed :
			OptionsControlMethod(OptionsState.SFX, OptionsState.Vibration);
			break;
		}
	}
	
	
	
	/// <summary>
	/// Runs one frame of options input: vertical moves, back, the fullscreen and V-Sync toggles,
	/// then the left/right action for the selected row. Positive "Y axis" selects Up and negative
	/// selects Down.
	/// </summary>
	void OptionsControlMethod (OptionsState Down, OptionsState Up) {
		
		bool WindowedCheck = true;
		
		bool TakenInputAct = false;
		
		float MusicVolumeReal = 0;
		
		// LimitedStick is released only when both axes are inside the ±0.5 dead zone, so holding a
		// direction moves once; the stick must return to centre before the next step.
		if (Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f &&
		    Input.GetAxis ("X axis") < 0.5f && Input.GetAxis ("X axis") > -0.5f) {
			LimitedStick = false;
		}
		
		if (Input.GetAxis ("Y axis") >= 0.5f && LimitedStick == false) {
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			SelectedOption = Up;
			
			LimitedStick = true;
		}
		if (Input.GetAxis ("Y axis") <= -0.5f && LimitedStick == false) {
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			SelectedOption = Down;
			
			LimitedStick = true;
		}
		
		// Returns to the main list with the row reset to SFX; the rest of this call still runs
		// this frame.
		if (Input.GetButtonDown ("joystick button 1")) {
			Explorer.Trackingtong.PlayOneShotOnSecondary(Back);
			SelectedOption = OptionsState.SFX;
			PauseState = OverPauseMenuStates.Selecting;
		}
		
		// F, or button 3 while Z is not held, toggles fullscreen. Going fullscreen applies the
		// last (largest) resolution entry; going windowed applies the second-to-last entry and the
		// last entry's refresh rate, so at least two entries are needed.
		if ((Input.GetKeyDown(KeyCode.F) || (Input.GetButtonDown ("joystick button 3") && !Input.GetKey (KeyCode.Z))) ) {
			Resolution[] Rez = Screen.resolutions;
			
			bool BoolityBool = Screen.fullScreen;
			
			if (BoolityBool == false)
			{
				Screen.fullScreen = true;
				Rez = Screen.resolutions;
				Screen.SetResolution(Rez[Rez.Length -1].width, Rez[Rez.Length -1].height, true, Rez[Rez.Length -1].refreshRate);
			}
			else if (BoolityBool == WindowedCheck)
			{
				Screen.fullScreen = false;
				Rez = Screen.resolutions;
				Screen.SetResolution(Rez[Rez.Length -2].width, Rez[Rez.Length -2].height, false, Rez[Rez.Length -1].refreshRate);
				
			}
			
		}
		// V, or button 2 while A is not held: 0 becomes 1 and any value from 1 to 4 becomes 0; the
		// result is stored as UsingVSync (1 or 0). Other values are left unchanged.
		if ((Input.GetKeyDown(KeyCode.V) || (Input.GetButtonDown ("joystick button 2") && !Input.GetKey (KeyCode.A))) ) {
			switch(QualitySettings.vSyncCount)
			{
			case 0 :
				QualitySettings.vSyncCount = 1;
				PlayerPrefs.SetInt("UsingVSync", 1);
				break;
			case 1 :
				QualitySettings.vSyncCount = 0;
				PlayerPrefs.SetInt("UsingVSync", 0);
				break;
			case 2 :
				QualitySettings.vSyncCount = 0;
				PlayerPrefs.SetInt("UsingVSync", 0);
				break;
			case 3 :
				QualitySettings.vSyncCount = 0;
				PlayerPrefs.SetInt("UsingVSync", 0);
				break;
			case 4 :
				QualitySettings.vSyncCount = 0;
				PlayerPrefs.SetInt("UsingVSync", 0);
				break;
			}
		}
		
		switch (SelectedOption)
		{
		// Steps SFXVolume by 1 within 0..10. The latch is set even at a limit, so holding the
		// stick never repeats. The new level is applied as 0.1 × value (7 becomes 0.7) only when
		// it changed.
		case OptionsState.SFX :
			if (Input.GetAxis ("X axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				if (PlayerPrefs.GetFloat ("SFXVolume") < 10) {
					Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
					PlayerPrefs.SetFloat ("SFXVolume", PlayerPrefs.GetFloat ("SFXVolume") + 1);
					TakenInputAct = true;
				}
			}
			if (Input.GetAxis ("X axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				if (PlayerPrefs.GetFloat ("SFXVolume") > 0) {
					Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
					PlayerPrefs.SetFloat ("SFXVolume", PlayerPrefs.GetFloat ("SFXVolume") - 1);
					TakenInputAct = true;
				}
			}
			if (TakenInputAct) {

				Explorer.Trackingtong.MakeAllSfxVolsM(0.1f * PlayerPrefs.GetFloat ("SFXVolume"));
			}

			break;
		// Same stepping for MusicVolume. A change is then pushed to every scanned GameObject with
		// a MusicVolumeSetter (its AudioSource volume) or a MusicBoxScript (TargetVolum and
		// MuscVol).
		case OptionsState.Music :
			if (Input.GetAxis ("X axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				if (PlayerPrefs.GetFloat ("MusicVolume") < 10) {
					Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
					PlayerPrefs.SetFloat ("MusicVolume", PlayerPrefs.GetFloat ("MusicVolume") + 1);
					TakenInputAct = true;
				}
			}
			if (Input.GetAxis ("X axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				if (PlayerPrefs.GetFloat ("MusicVolume") > 0) {
					Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
					PlayerPrefs.SetFloat ("MusicVolume", PlayerPrefs.GetFloat ("MusicVolume") - 1);
					TakenInputAct = true;
				}
			}
			if (TakenInputAct) {
				
				MusicVolumeReal =  0.1f * PlayerPrefs.GetFloat ("MusicVolume");
				
				System.Collections.Generic.List <GameObject> ObjToAlsoClamp= new System.Collections.Generic.List<GameObject>();
				
				AddObjtsToListM(ref ObjToAlsoClamp, GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
				
				AddObjtsToListM(ref ObjToAlsoClamp, GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
				
				if (ObjToAlsoClamp.Count > 0)
				{
					for (int i = 0; i < ObjToAlsoClamp.Count; i++)
					{
						if (ObjToAlsoClamp[i].GetComponent<MusicVolumeSetter>())
						{
							// Objects with a MusicVolumeSetter are expected to also carry an
							// AudioSource.
							ObjToAlsoClamp[i].GetComponent<AudioSource>().volume = MusicVolumeReal;
						}
						
						if (ObjToAlsoClamp[i].GetComponent<MusicBoxScript>())
						{
							ObjToAlsoClamp[i].GetComponent<MusicBoxScript>().TargetVolum = MusicVolumeReal;
							ObjToAlsoClamp[i].GetComponent<MusicBoxScript>().MuscVol = MusicVolumeReal;
						}
					}	
				}
				
				SwitchingSFX = true;
			}
			break;
		// Works only in fullscreen: recomputes the current index as OnGUI does, then moves one
		// entry per push. A push past either end plays Back and reapplies the same entry. Example:
		// index 1 of 3 pushed right becomes 2, and Rez[2] is applied. Sounds here play through
		// this object's AudioSource rather than Trackingtong.
		case OptionsState.TrueResSel:
			if (Screen.fullScreen)
			{
				Resolution[] Rez = Screen.resolutions;
				
				int HeldRezzIndexer = 0;
				
				if (Screen.width >= Rez[Rez.Length - 1].width && Screen.height >= Rez[Rez.Length - 1].height)
				{
					HeldRezzIndexer = Rez.Length -1;
				}
				else if (Screen.width <= Rez[0].width && Screen.height <= Rez[0].height)
				{
					HeldRezzIndexer = 0;
				}
				else
				{
					bool FoundIt = false;
					
					for (int i = 1; i < Rez.Length; i++)
					{
						if (Screen.width >= Rez[i].width)
						{
							if (Screen.height >= Rez[i].height )
							{
								HeldRezzIndexer = i;
								FoundIt = true;
							}
						}
					}
					if (FoundIt == false)
					{
						HeldRezzIndexer = 1;
					}
				}
				
				HeldRezzIndexer = Mathf.Clamp(HeldRezzIndexer, 0, Rez.Length-1);
				
				bool TakenInput = false;
				
				int CntNum = 0;
				
				if (Input.GetAxis ("X axis") > 0.5f && LimitedStick == false) {
					LimitedStick = true;
					TakenInput = true;
					if (HeldRezzIndexer + 1 < Rez.Length) {
						GetComponent<AudioSource>().PlayOneShot(Selectioner);
						CntNum ++;
					}
					else
					{
						GetComponent<AudioSource>().PlayOneShot(Back);
					}
				}

				if (Input.GetAxis ("X axis") < -0.5f && LimitedStick == false) {
					LimitedStick = true;
					
					TakenInput = true;
					if (HeldRezzIndexer > 0) {
						GetComponent<AudioSource>().PlayOneShot(Selectioner);
						CntNum --;
					}
					else
					{
						GetComponent<AudioSource>().PlayOneShot(Back);
					}
					
				}
				
				if (TakenInput)
				{
					HeldRezzIndexer += CntNum;
					
					HeldRezzIndexer = Mathf.Clamp(HeldRezzIndexer, 0, Rez.Length-1);
					
					// Apply the stepped resolution in fullscreen. Screen.SetResolution takes effect only
					// at the end of the frame, so its result cannot be checked here.
					Screen.SetResolution(
						Rez[HeldRezzIndexer].width,
						Rez[HeldRezzIndexer].height, true, 
						Rez[HeldRezzIndexer].refreshRate);
					
					// The stored index is the target index, whether or not the call changed the
					// resolution.
					PlayerPrefs.SetInt("HeldRezzIndexer", HeldRezzIndexer);
					
					TakenInput = false;
					
				}
			}
			break;
		case OptionsState.ResolutionSel :
			
			break;
		// Continuous, not latched: each frame with nonzero X lowers gamma by X × ModSpeed ×
		// deltaTime, so pushing right darkens the value and left raises it. With X=1, ModSpeed 0.5
		// and deltaTime 0.02 it falls 0.01 per frame, then is clamped to MinOpp..MaxOpp, stored
		// and applied with RefreshFilterM.
		case OptionsState.Vibration :
			if (Input.GetAxis ("X axis") != 0) {
				if (ScreenBlackOvlFab.Mainer != null) {
					float GammaGeter = PlayerPrefs.GetFloat ("ScreenFilterGamma");
					
					GammaGeter -= Input.GetAxis ("X axis") * ScreenBlackOvlFab.Mainer.ModSpeed * Time.deltaTime;
					
					GammaGeter = Mathf.Clamp (GammaGeter, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
					
					PlayerPrefs.SetFloat ("ScreenFilterGamma", GammaGeter);
					
					ScreenBlackOvlFab.Mainer.RefreshFilterM();
					
				} else {
					// Without an overlay the input only spawns one; the change starts on a later
					// frame.
					ObjectPool.Spawn(Resources.Load<Component>("Prefabs/Misc Prefabs/Screen Overlayer Fab"));
				}

			}
			break;
		// Toggles DialogsLetterSpeed: at 1, a left push sets 0; at any other value, a right push
		// sets 1.
		case OptionsState.TextSpeed :
			int CheckInt = PlayerPrefs.GetInt("DialogsLetterSpeed");
			
			if(CheckInt == 1)
			{
				if (Input.GetAxis ("X axis") <= -0.5f && LimitedStick == false) {
					LimitedStick = true;
					
					Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
					
					PlayerPrefs.SetInt("DialogsLetterSpeed", 0);
					
				}
			}
			else if (Input.GetAxis ("X axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
				PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
				
			}
			break;
		}
		
		
	}
	
	/// <summary>
	/// Buttons 2, 0 or 1 leave the controls picture and return to the main list.
	/// </summary>
	void ControlsScreenM()
	{
		if (Input.GetButtonDown ("joystick button 2") || Input.GetButtonDown ("joystick button 0") || Input.GetButtonDown ("joystick button 1")) {
			
			Explorer.Trackingtong.PlayOneShotOnSecondary(Back);
			
			PauseState = OverPauseMenuStates.Selecting;
		}
	}
	
	/// <summary>
	/// Shared by StateSwitcher, SureStateSwitcher and OptionsControlMethod, so a push held across a
	/// screen change still counts as used. The main list and confirmation screen release it on the
	/// Y axis alone.
	/// </summary>
	bool LimitedStick = false;
	
	/// <summary>
	/// Appends every element of Arrs to Objts; an empty array adds nothing.
	/// </summary>
	void AddObjtsToListM(ref System.Collections.Generic.List<GameObject> Objts, GameObject[] Arrs)
	{
		if (Arrs.Length >0 )
		{
			for(int i = 0; i < Arrs.Length; i++)
			{
				Objts.Add(Arrs[i]);
			}
		}
	}
	
	
	public int WindowedOffsetX;
	
	public Rect SureYouWantRect;
	
	/// <summary>
	/// Handles the main list: latched vertical moves, then buttons 2 or 0 act on the selection as
	/// it stands after this frame's move. Resume closes the menu; the other entries switch
	/// PauseState, which takes effect on the next Update.
	/// </summary>
	void StateSwitcher (StartMenuOptions UpState, StartMenuOptions DownState) {
		
		if (Input.GetAxis ("Y axis") < 0.5f && Input.GetAxis ("Y axis") > -0.5f) {
			LimitedStick = false;
		}
		
		if (Input.GetAxis ("Y axis") >= 0.5f && LimitedStick == false) {
			
			
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			MenuSelection = UpState;
			
			LimitedStick = true;
			
		}
		if (Input.GetAxis ("Y axis") <= -0.5f && LimitedStick == false) {
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			MenuSelection = DownState;
			
			LimitedStick = true;
			
		}
		
		if (Input.GetButtonDown ("joystick button 2") || Input.GetButtonDown ("joystick button 0")) {
			switch (MenuSelection)
			{
			case StartMenuOptions.Resume :
				PauseQuitM();
				break;
			case StartMenuOptions.Controls :
				
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
				
				PauseState = OverPauseMenuStates.AtControls;
				break;
			case StartMenuOptions.Options :
				
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
				
				PauseState = OverPauseMenuStates.AtOptions;
				break;
			case StartMenuOptions.Quit :
				
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
				
				PauseState = OverPauseMenuStates.Sure;
				break;
				
			}
			
			
		}
		
	}
	
	public AudioSource AuSource;
	
	/// <summary>
	/// Pause plays on closing, Accept on entering a sub-screen, Back on leaving, and Selectioner on
	/// each move or value step.
	/// </summary>
	public AudioClip Pause;
	public AudioClip Back;
	public AudioClip Accept;
	public AudioClip Selectioner;

	Explore_Movement Explorer;
	
	/// <summary>
	/// Plays the Pause clip, lets Explore_Movement finish its pause, restores its previous
	/// Over_State, and turns off the backdrop and this component. Disabling triggers OnDisable, but
	/// the calling Update still finishes this frame.
	/// </summary>
	void PauseQuitM()
	{
		Explorer.Trackingtong.PlayOneShotOnSecondary(Pause);
		GetComponent<Explore_Movement> ().MakeAfterPause ();
		GetComponent <Explore_Movement> ().Over_State = GetComponent <Explore_Movement> ().PrevState;
		GetComponent<MenuBlackScreenScript> ().enabled = false;
		enabled = false;
	}
	
	/// <summary>
	/// Same latch and confirm logic as StateSwitcher, applied to the No/Yes choice.
	/// </summary>
	void SureStateSwitcher (SureMenuOptions UpState, SureMenuOptions DownState) {
		
		
		if (Input.GetAxis ("Y axis") < 0.5f && Input.GetAxis ("Y axis") > -0.5f) {
			LimitedStick = false;
		}
		
		if (Input.GetAxis ("Y axis") >= 0.5f && LimitedStick == false) {
			
			
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			SureState = UpState;
			
			LimitedStick = true;
			
		}
		if (Input.GetAxis ("Y axis") <= -0.5f && LimitedStick == false) {
			
			Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
			
			SureState = DownState;
			
			LimitedStick = true;
			
		}
		
		if (Input.GetButtonDown ("joystick button 2") || Input.GetButtonDown ("joystick button 0")) {
			switch (SureState)
			{
			case SureMenuOptions.No :
				
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
				
				PauseState = OverPauseMenuStates.Selecting;
				break;
			// Reparents this object under the object returned by FindHandyManager, then asks to
			// load "Main Menu" with a black filter. The menu disables itself only when that
			// request returns false.
			case SureMenuOptions.Yes :
				
				Explorer.Trackingtong.PlayOneShotOnSecondary(Back);
				
				PlayerTrackingFunctions PTF = new PlayerTrackingFunctions();
				
				transform.parent = PTF.FindHandyManager().transform;
				
				if(!PTF.CheckIfCanLoadM("Main Menu", LaggedSceneLoaderScr.FiltertModes.Black))
				{
					enabled = false;
				}
				break;
				
			}
			
			
		}
		
	}
}
