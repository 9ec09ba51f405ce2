/*
 * Runs a tree elevator console as a four-state machine: Update advances the current state and
 * OnGUI draws the screen for it. When the player stands in the trigger and presses joystick button
 * 2 while grounded, one of two things happens. If the PlayerPrefs unlock flags are met, a
 * three-floor selection panel opens. If not, a bouncing "Not Working." notice appears. Choosing
 * another floor fades in a filter, records the current scene as PastScene and passes the mapped
 * scene name to Trackingtong for loading. Start reads PastScene back on arrival to decide whether
 * to play the closing sound, and the player stays paused with its three HUD components off while a
 * panel is open.
 */
using UnityEngine;

public class TreeElevatorUseScript : MonoBehaviour {
	
	//SENTENTIAL
	
	public enum ElevatorStates{
		Idle,
		Selecting,
		Moving,
		OutOfOrder
	}
	
	/// <summary>
	/// Each floor stands for one scene: Base is "Forest Scene 4", Undeground is "Forest Scene 7"
	/// and Top is "Forest Scene 9". Start and FloorSelection both hold this mapping, so the two
	/// must be changed together.
	/// </summary>
	public enum TreeElevatorFloors{
		Top,
		Base,
		Undeground
	}

    /// <summary>
    /// Stays null until the spawned character exists; PlayerFindingMethod keeps searching for it
    /// each frame until then.
    /// </summary>
    private GameObject PlayerS; //Target to find the player

	private Explore_Movement PlayerState;

	/// <summary>
	/// Set by the trigger callbacks; it gates both the Idle input check and the action icon.
	/// </summary>
	private bool PlayerHere = false;
	
	/// <summary>
	/// Decided once in Start from PlayerPrefs; while false, a press opens the OutOfOrder notice
	/// instead of the floor panel.
	/// </summary>
	private bool Enabled = false;

	/// <summary>
	/// Assigned only when a floor other than CurrFloor is confirmed, then read by
	/// MovingElevatorMethod.
	/// </summary>
	private string NextScene;
	
	//GUI STUFF
	
	private Color GuiColor = Color.white; 
	
	public Texture Filter;
	
	public Texture2D BG,
					SelecFloorIcon,
					CurrFloorIcon,
					NonSelectedIcon;
				
	/// <summary>
	/// These rects are authored in a 1024x768 reference space and scaled to the real screen by
	/// matrix.
	/// </summary>
	public Rect PanelRect,
			TopButtonRect,
			BaseButtonRect,
			UnderButtonRect,
			OutOfOrderRect,
			TextRect;

	
	//CORPUS

	public ElevatorStates CurrElevState = ElevatorStates.Idle;

	public TreeElevatorFloors CurrFloor;

	/// <summary>
	/// The highlighted floor in the panel; it starts equal to CurrFloor.
	/// </summary>
	private TreeElevatorFloors SelecFloor;

    public GameObject ActionIcon; //For Action
	
	public int GuiDepther; 
	
	private int ScrWid,
				ScreHei;
	
	private Matrix4x4 matrix;

	public GUISkin GuiSkinner;
	
	public AudioClip TintonSound,
					DoorSound,
					ButtonSound,
					NoGoSound,
					SwitchSound;
	
	public AnimationCurve BounceCurve;
	public float BounceTime,
				BounceOffset;
	
	/// <summary>
	/// Time window for the current notice animation; MaxBounceT is always StartBounceT +
	/// BounceTime.
	/// </summary>
	private float StartBounceT,
				MaxBounceT;
	
	/// <summary>
	/// Phase flags for the notice: neither set means sliding in, only Bounced means resting, and
	/// both set means sliding out.
	/// </summary>
	private bool Bounced,
				Debounced;
	
	private float TargetBoxY,
					TargetLetersY;
	
	/// <summary>
	/// Set when the notice opens, so the press that opened it must be released before another press
	/// counts.
	/// </summary>
	private bool LimitedAccept;

    /// <summary>
    /// Holds after one floor step until the Y axis returns inside the ±0.5 dead zone, so each push
    /// moves exactly one floor.
    /// </summary>
    private bool LimitedStick;


PlayerTrackingFunctions TrackerFunctions = new PlayerTrackingFunctions();

PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

////Audio Variatibles

public AudioClip ConsoleOpenSound;

public AudioClip ConsoleCloseSound;

public AudioClip SelectionSwitchSound;

public AudioClip ButtonPressSound;

public AudioClip OpeningSound;

public AudioClip ClosingSound;
	
	//FUNCTIONS

	 void OnTriggerEnter  (Collider Detektor){
	    if( (PlayerS != null) && (Detektor.gameObject == PlayerS) )
		{
		    PlayerHere = true;
		}
	}
	
	/// <summary>
	/// OnTriggerEnter ignores the player if PlayerS was still null at that moment; Stay sets the
	/// flag once the player has been found.
	/// </summary>
	void OnTriggerStay   (Collider Detektor){
	    if( (PlayerS != null) && (Detektor.gameObject == PlayerS) )
		{
			if(PlayerHere == false)
			{
			    PlayerHere = true;
			}
	    }
	}
	
	void OnTriggerExit   (Collider Detektor){
	    if( (PlayerS != null) && (Detektor.gameObject == PlayerS) )
		{
		    PlayerHere = false;
		}
	}

    void Start()
    {
		// A scene outside these three keeps the CurrFloor value set in the inspector.
		switch(Application.loadedLevelName)
		{
			case "Forest Scene 4":
				CurrFloor = TreeElevatorFloors.Base;
			break;

			case "Forest Scene 7":
				CurrFloor = TreeElevatorFloors.Undeground;
			break;

			case "Forest Scene 9":
				CurrFloor = TreeElevatorFloors.Top;
			break;
		}

		SelecFloor = CurrFloor;

		PlayerHere = false;
		
		IfAudioMethod(TintonSound);

		//SCRIPT ENBLING ELEMENTS

		if(PlayerPrefs.GetInt("FloodedForestTree") == 0)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so the elevator unlocks only when
			// DefeatedMothQueen has been saved as 1 and FloodedForestTree is 0 or absent.
			if(PlayerPrefs.GetInt("DefeatedMothQueen") == 1)
			{
				Enabled = true;

				string CompString = PlayerPrefs.GetString("PastScene");

				// ClosingSound plays only when PastScene is one of the other two elevator scenes,
				// meaning a ride has just ended here; MovingElevatorMethod writes PastScene.
				switch(CurrFloor)
				{
					case TreeElevatorFloors.Base:
						if( (CompString == "Forest Scene 7" ) || (CompString == "Forest Scene 9"))
						{
							Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);
						}
					break;

					case TreeElevatorFloors.Undeground:
						if( (CompString == "Forest Scene 4") || (CompString == "Forest Scene 9") )
						{
							Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);
						}
					break;

					case TreeElevatorFloors.Top:
						if( (CompString == "Forest Scene 7") || (CompString == "Forest Scene 4") )
						{
							Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);
						}
					break;
				}
			}
		}
		
		TargetBoxY = OutOfOrderRect.y;
		TargetLetersY = TextRect.y;
    }

    void Update()
    {
		ScrWid = Screen.width;
		
		ScreHei = Screen.height;
		
		float targetHeight = 768f;
		float targetWidth = 1024;

		// Scales the 1024x768 reference space to the screen; at 1920x1080 the factors are 1.875
		// and 1.40625.
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width/targetWidth, Screen.height/targetHeight, 1f)); 

        // Runs before the state dispatch so PlayerState is cached before IdleElevatorFunction
        // reads it.
        PlayerFindingMethod();

		switch(CurrElevState)
		{
			case ElevatorStates.Idle:
				IdleElevatorFunction();
			break;
			
			case ElevatorStates.Selecting:
				FloorSelectingMethod();
			break;
			
			case ElevatorStates.Moving:
				MovingElevatorMethod();
			break;
			
			case ElevatorStates.OutOfOrder:
				OutOfOrderMethod();
			break;
		}
    }
	
	void OnGUI(){
		
		GUI.matrix = matrix;
		GUI.depth = GuiDepther;
		GUI.color = GuiColor;
		
		switch(CurrElevState)
		{
			case ElevatorStates.Idle:
				//nothing here
			break;
			
			case ElevatorStates.Selecting:
				GuiPanelDrawMethod();
			break;
			
			case ElevatorStates.Moving:
				MovingGuiDrawMethod();
			break;
			
			case ElevatorStates.OutOfOrder:
				OutOfOderDrawMethod();
			break;
		}
	}

    void PlayerFindingMethod()
    {
        //secment checks to see if he exists

        if (PlayerS == null)
        {
            PlayerS = GameObject.Find("Main Character(Clone)");
        }

        //segment accesses the the player state if it is not null

        if (PlayerS != null)
        {
            if (PlayerState == null)
            {
				PlayerState = PlayerS.GetComponent<Explore_Movement>();
            }

			TrackerFunctions.ActionIconEnabler(ActionIcon, PlayerHere);
        }
    }
	
	void IdleElevatorFunction(){

		//PLAYER DETCTION
		
		if(PlayerHere)
		{
			// PlayerState is safe to read here because PlayerHere can only become true after
			// PlayerS matched, and PlayerFindingMethod then cached PlayerState this frame.
			if(PlayerState.Over_State == Explore_Movement.Player_States.Exploring)
			{
				if(PlayerState.Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					if(Input.GetButtonDown("joystick button 2"))
					{
						if(Enabled)
						{
							Trackingtong.PlayOneShotOnSecondary(ConsoleOpenSound);

							PlayerState.Over_State = Explore_Movement.Player_States.Paused;

							//DISABLING GUI
							PlayerS.GetComponent<GuiCharacterElements>().enabled = false;

							PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;

							PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;

							CurrElevState = ElevatorStates.Selecting;
						}

						if(!Enabled)
						{
							// Enabled does not change between these two checks, so only one branch
							// runs per press.
							LimitedAccept = true;
							
							PlayerState.Over_State = Explore_Movement.Player_States.Paused;
							
							Bounced = false;
							
							Debounced = false;
							
							// Starts the slide-in phase of the notice.
							StartBounceT = Time.time;
							
							MaxBounceT = StartBounceT + BounceTime;
							
							CurrElevState = ElevatorStates.OutOfOrder;
						}
					}
				}
			}
		}
	}
	
	void OutOfOrderMethod(){
		
		if(Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0"))
		{
			LimitedAccept = false;
		}
		
		if(Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
		{
			if(!LimitedAccept)
			{
				// A dismissing press counts only after the slide-in has finished, and only once;
				// it restarts the timer for the slide-out.
				if(Bounced)
				{
					if(!Debounced)
					{
						StartBounceT = Time.time;
						
						MaxBounceT = StartBounceT + BounceTime;
						
						Debounced = true;
					}
				}
			}
		}
	}
	
	void OutOfOderDrawMethod(){
		
		// Slide-in: the offset follows BounceCurve over normalized time from 0 to 1, scaled by
		// BounceOffset, until MaxBounceT passes.
		if(!Bounced)
		{
			if(!Debounced)
			{
				if(Time.time <= MaxBounceT)
				{
					float LeYDis = BounceOffset * BounceCurve.Evaluate(Mathf.InverseLerp(StartBounceT, MaxBounceT, Time.time));

					GUI.Box ( new Rect(OutOfOrderRect.x, OutOfOrderRect.y + LeYDis, OutOfOrderRect.width, OutOfOrderRect.height), "", GuiSkinner.GetStyle("Notify"));

					GUI.Label ( new Rect(TextRect.x, TextRect.y + LeYDis, TextRect.width, TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
				}
				else
				{
					Bounced = true;
				}
			}
		}
		
		else
		{
			// Resting phase: the notice is drawn at its unshifted rects until a press sets
			// Debounced.
			if(Bounced)
			{
				if(!Debounced)
				{
					GUI.Box (OutOfOrderRect, "", GuiSkinner.GetStyle("Notify"));

					GUI.Label ( TextRect, "Not Working.", GuiSkinner.GetStyle("Notify"));
				}
			}
		}
		
		if(Bounced)
		{
			if(Debounced)
			{
				if(Time.time <= MaxBounceT)
				{
					// Slide-out is linear; with BounceTime 0.5 and BounceOffset 100, the notice is
					// 50 units down at 0.25 s.
					float LeYDis = BounceOffset * Mathf.InverseLerp(StartBounceT, MaxBounceT, Time.time);

					GUI.Box ( new Rect(OutOfOrderRect.x, OutOfOrderRect.y + LeYDis, OutOfOrderRect.width, OutOfOrderRect.height), "", GuiSkinner.GetStyle("Notify"));

					GUI.Label ( new Rect(TextRect.x, TextRect.y + LeYDis, TextRect.width, TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
				}
				else
				{
					//RESUMING
					PlayerState.Over_State = Explore_Movement.Player_States.Exploring;

					// Once the slide-out ends, the player regains control, the HUD components
					// return and the elevator waits in Idle again.
					CurrElevState = ElevatorStates.Idle;

					// GUI INFO
					PlayerS.GetComponent<GuiCharacterElements>().enabled = true;

					PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;

					PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
				}
			}
		}
	}
	
	void GuiPanelDrawMethod(){
		
		// The oversized rect covers the whole 1024x768 reference screen, so the filter dims
		// everything behind the panel.
		GUI.DrawTexture ( new Rect(0f, 0f, 4000f, 4000f), Filter );
		
		GUI.DrawTexture ( PanelRect, BG);
		
		// The selected floor always gets SelecFloorIcon, the current floor gets CurrFloorIcon
		// unless it is selected, and the remaining floor gets NonSelectedIcon.
		switch(CurrFloor)
		{
			case TreeElevatorFloors.Base:
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
				GUI.DrawTexture ( BaseButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( TopButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( UnderButtonRect, NonSelectedIcon);
					break;
						
					case TreeElevatorFloors.Top:
				GUI.DrawTexture ( BaseButtonRect, CurrFloorIcon);
						
				GUI.DrawTexture ( TopButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( UnderButtonRect, NonSelectedIcon);
					break;
						
					case TreeElevatorFloors.Undeground:
				GUI.DrawTexture ( BaseButtonRect, CurrFloorIcon);
						
				GUI.DrawTexture ( TopButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
				
			case TreeElevatorFloors.Undeground:
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
				GUI.DrawTexture ( BaseButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( TopButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( UnderButtonRect, CurrFloorIcon);
					break;
						
					case TreeElevatorFloors.Top:
				GUI.DrawTexture ( BaseButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( TopButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( UnderButtonRect, CurrFloorIcon);
					break;
						
					case TreeElevatorFloors.Undeground:
				GUI.DrawTexture ( BaseButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( TopButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
				
			case TreeElevatorFloors.Top:
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
				GUI.DrawTexture ( BaseButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( TopButtonRect, CurrFloorIcon);
						
				GUI.DrawTexture ( UnderButtonRect, NonSelectedIcon);
					break;
						
					case TreeElevatorFloors.Top:
				GUI.DrawTexture ( BaseButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( TopButtonRect, SelecFloorIcon);
						
				GUI.DrawTexture ( UnderButtonRect, NonSelectedIcon);
					break;
						
					case TreeElevatorFloors.Undeground:
				GUI.DrawTexture ( BaseButtonRect, NonSelectedIcon);
						
				GUI.DrawTexture ( TopButtonRect, CurrFloorIcon);
						
				GUI.DrawTexture ( UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
		}
	}
	
	void FloorSelectingMethod(){
		
		// Up cycles Base to Top to Undeground and back to Base; Down runs the same cycle in
		// reverse.
		switch(SelecFloor)
		{
			case TreeElevatorFloors.Base:
				FloorSwitcher(TreeElevatorFloors.Top, TreeElevatorFloors.Undeground);
			break;
			
			case TreeElevatorFloors.Top:
				FloorSwitcher(TreeElevatorFloors.Undeground, TreeElevatorFloors.Base);
			break;
			
			case TreeElevatorFloors.Undeground:
				FloorSwitcher(TreeElevatorFloors.Base, TreeElevatorFloors.Top);
			break;
		}
		
		FloorSelection();
	}
	
	void FloorSelection(){
		// Button 1 cancels the panel, plays the close sound, unpauses the player and restores the
		// HUD without changing floors.
		if(Input.GetButtonDown("joystick button 1"))
		{
			Trackingtong.PlayOneShotOnSecondary(ConsoleCloseSound);

			PlayerState.Over_State = Explore_Movement.Player_States.Exploring;

			PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
				
			PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
				
	 		PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
				
			CurrElevState = ElevatorStates.Idle;
		}
		
		if(Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
		{
			Trackingtong.PlayOneShotOnSecondary(ButtonPressSound);
			
			// Confirming the current floor only plays the press sound and leaves the panel open.
			if(SelecFloor != CurrFloor)
			{
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
						NextScene = "Forest Scene 4";
					break;

					case TreeElevatorFloors.Top:
						NextScene = "Forest Scene 9";
					break;

					case TreeElevatorFloors.Undeground:
						NextScene = "Forest Scene 7";
					break;
				}

				// Alpha restarts at 0 so the Moving state can fade the filter in from transparent.
				GuiColor.a = 0f;
				
				CurrElevState = ElevatorStates.Moving;
			}
		}
	}
	
	void FloorSwitcher(TreeElevatorFloors Up, TreeElevatorFloors Down){
		// Both handled input types read the same Y axis. For example, a value of 0.8 steps Up
		// once, and nothing more happens until the axis falls back within ±0.5. Any other input
		// type leaves the selection unchanged.
		switch(PlayerState.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if( (Input.GetAxis("Y axis") <= .5f) && (Input.GetAxis("Y axis") >= -.5f) )
				{
					LimitedStick = false;
				}
				if(Input.GetAxis("Y axis") < -.5f)
				{
					if(!LimitedStick)
					{
						LimitedStick = true;

						SelecFloor = Down;

						Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
					}
				}
				if(Input.GetAxis("Y axis") > .5f)
				{
					if(!LimitedStick)
					{
						LimitedStick = true;

						SelecFloor = Up;

						Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
					}
				}
			break;
				
			case Explore_Movement.InputType.PcController:
				if( (Input.GetAxis("Y axis") <= .5f) && (Input.GetAxis("Y axis") >= -.5f) )
				{
					LimitedStick = false;
				}
				if(Input.GetAxis("Y axis") < -.5f)
				{
					if(!LimitedStick)
					{
						LimitedStick = true;
	
						SelecFloor = Down;

						Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
					}
				}
				if(Input.GetAxis("Y axis") > .5f)
				{
					if(!LimitedStick)
					{
						LimitedStick = true;
	
						SelecFloor = Up;

						Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
					}
				}
			break;
		}
	}
	
	void MovingElevatorMethod(){

		TrackerFunctions.FinalLerpVolToZeroM(GuiColor.a);
		
		if(GuiColor.a < 1f)
		{
			// At 0.04 per frame, the fade takes about 25 frames to reach full alpha.
			GuiColor.a += .04f;
		}
		
		if(GuiColor.a >= 1f)
		{
			PlayerTempprefSaver.PrefSaver();

			// The next scene's Start compares this value to decide whether to play the closing
			// sound.
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);

			// When the load check returns false, the component disables itself, which stops Update
			// and OnGUI, so this save-and-load block does not repeat.
			if (!Trackingtong.CheckIfCanLoadM (NextScene, LaggedSceneLoaderScr.FiltertModes.Black)) {

				enabled = false;

			}
		}
	}
	
	void MovingGuiDrawMethod(){
		
		GUI.DrawTexture ( new Rect(0f, 0f, 4000f, 4000f), Filter );
	}
	
	/// <summary>
	/// Plays the clip as a one-shot only if both the clip and an AudioSource on this object exist;
	/// otherwise it does nothing.
	/// </summary>
	void IfAudioMethod(AudioClip Sound){
		
		if(Sound != null)
		{
			if(GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().PlayOneShot(Sound);
			}
		}
	}
}
