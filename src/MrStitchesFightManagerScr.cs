/*
 * Runs a boss encounter as a state machine that OnTriggerEnter starts when the player walks in,
 * that Update advances once per frame through one handler per CurrFightState, and that OnGUI
 * covers with a full-screen Filter texture tinted by GuiColor during the fade states. Most
 * handlers wait for one condition: the dialog component disabling itself, Time.time passing the
 * deadline kept in Values[0].ParamValue, or another script reaching Done or Arrived. They then set
 * up the next step and change CurrFightState. States with no handler move on only when other
 * scripts call the public methods. The sequence ends by loading the "Castle Final Fight" level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MrStitchesFightManagerScr : MonoBehaviour {
	
	public UnityEngine.Object LoadScene;
	
	/// <summary>
	/// Its PrefName is set to PrefValue in PlayerPrefs when the player first triggers the
	/// encounter.
	/// </summary>
	public PrefsBuilderScript PrefOnStart;
	
	/// <summary>
	/// Enum order is not run order; each handler names its successor explicitly.
	/// </summary>
	public enum Staters {AwaitingPlayer, FirstTalking, StandingUpFadeIn, StandingUpFadeOut, StandingUpFadeHold, FightingPhase1, FirstPhaseDefeatDialog1,
		FirstPhaseDefeatCereza, FirstPhaseDefeatDialog2, FirstPhaseDefeatFade, FirstPhaseTransitioning, SecondPhaseDialogging1, LookingForCerezaPhase2, SecondPhaseDialogging2, SecondPhase, SecondPhaseCerezaWait, 
		SecondPhaseCerezaDialogging, SecondPhaseAwaitingBlowies, SecondPhaseBlowiesDialogging, SecondPhasePickingUp, SecondPhaseLeaving, LastMrShadowAppear, FinalFading, StandingTalking, AwaitingExplosionsTime, AwaitingBombs, 
			AwaitingFirstPhaseAttack, AfterBombsWaiting,}
	
	public GameObject EntranceDoor;
	
	public GameObject SatStitches;
	
	public GameObject MrStitches;
	
	private MrStitchesSackFigthScr MrFightScr;
	
	private tk2dSprite MrSpritter;
	private tk2dSpriteAnimator MrMinator;
	
	public GameObject MrShadow;
	
	private MrShadowManagerScr MrShadowManager;
	
	public GameObject DialogObjt;
	
	private DialogScript Dialogger;
	
	public GameObject DialogAnchor;
	
	public GameObject Phase1DefeatCereza;
	
	private FirstSackDefeatCerezaScr FirstCerezaScr;
	
	public Light SceneLight;
	
	public GameObject KnockedTorches;
	
	/// <summary>
	/// At the first-phase defeat every entry is deactivated, along with the grandparent of element
	/// 0, so that element needs two levels of parents.
	/// </summary>
	public GameObject[] Torches;
	
	public GameObject Phase2Cereza;
	
	public GameObject TheSack;
	
	public GameObject PlayerGhost;
	
	private StitchesGhostScr PlayerGhostScr;
	
	public GameObject CerezaGhost;
	
	private StitchesGhostScr CerezaGhostScr;
	
	/// <summary>
	/// Offset passed to MakeInterrogation when the closest shadow is revealed near the end.
	/// </summary>
	public Vector3 LastShadowSignOffset;
	
	public Texture2D Filter;
	
	/// <summary>
	/// Only the alpha changes during fades; Start sets it to 0 so the overlay is invisible until a
	/// fade state raises it.
	/// </summary>
	private Color GuiColor = Color.black;
	
	private GameObject PlayerS;
	
	private Explore_Movement Explorer;
	
	private Character_Follow CameraMan;
	
	/// <summary>
	/// Read at indices 0 to 9, so the list needs at least ten entries; each step copies one entry's
	/// Dialogs into Dialogger before enabling it.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	
	/// <summary>
	/// Index 0 is overwritten at runtime as a Time.time deadline; indices 2 to 11 are read as fade
	/// steps, delays, offsets and light intensity, so at least twelve entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	/// <summary>
	/// Indices 0 to 3 are played as one-shots; index 3's clip length also sets the final wait.
	/// </summary>
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	
	/// <summary>
	/// Keys that must all equal 1 in PlayerPrefs for the alternate dialogs; an empty array counts
	/// as all finished, because the check loop never runs and the flag stays true.
	/// </summary>
	public string[] MinionsPrefs;
	
	public AudioClip Phase1Song;
	public AudioClip Phase1Metro;
	public AudioClip Phase2Song;
	public AudioClip Phase2Metro;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public GameObject PreFightElizabethDialog;
	public GameObject Phase1ElizabethDialog;
	public GameObject Phase2ElizabethDialog;
	public GameObject SceneTitler;
	public GameObject TitlePhase1;
	public GameObject TitlePhase2;
	
	public GameObject CurrentProps;
	
	public GameObject OldProps;
	
	public Staters CurrFightState;
	
	/// <summary>
	/// Acts only in AwaitingPlayer and only for the player object; later entries do nothing.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		switch(CurrFightState)
		{
		case Staters.AwaitingPlayer: if(Detektor.gameObject == PlayerS)
				{
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					Explorer.right = false;
				
					Explorer.left = true;
				
					CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			
					CameraMan.OtherToFollow = DialogAnchor;
			
					// The camera follows this anchor, and placing it halfway between the seated
					// figure and the player frames both.
					DialogAnchor.transform.position = Vector3.Lerp(SatStitches.transform.position, PlayerS.transform.position, 0.5f);
			
					CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
					bool FinishedBearattackPref = true;
			
					for(int i = 0; i < MinionsPrefs.Length; i++)
					{
						if(PlayerPrefs.GetInt(MinionsPrefs[i], 0) != 1)
						{
							FinishedBearattackPref = false;
							break;
						}
					}
					
					if(!FinishedBearattackPref)
					{
						Dialogger.Dialogs = Dialogs[0].Dialogs;
					}
					
					else
					{
						Dialogger.Dialogs = Dialogs[7].Dialogs;
					}
					// Written before the dialog starts, so it is saved as soon as the encounter
					// begins.
					PlayerPrefs.SetInt(PrefOnStart.PrefName, PrefOnStart.PrefValue);
			
					// Enabling Dialogger starts the dialog; the handlers treat it turning disabled
					// again as the dialog being over.
					Dialogger.enabled = true;
			
					CurrFightState = Staters.FirstTalking;
				}
				break;
		}
	}
	
	// Use this for initialization
	void Start (){
		
		PreFightElizabethDialog.SetActive(true);
		Phase1ElizabethDialog.SetActive(false);
		Phase2ElizabethDialog.SetActive(false);
		
		FillSpritterAndMinatorM(MrStitches, ref MrSpritter, ref MrMinator);
		
		MrFightScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
		
		MrShadowManager = MrShadow.GetComponent<MrShadowManagerScr>();
		
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		FirstCerezaScr = Phase1DefeatCereza.GetComponent<FirstSackDefeatCerezaScr>();
		
		GuiColor.a = 0.0f;
		
		PlayerGhostScr = PlayerGhost.GetComponent<StitchesGhostScr>();
		
		CerezaGhostScr = CerezaGhost.GetComponent<StitchesGhostScr>();
		
	}
	
	// Update is called once per frame
	void Update (){
		UberM();
	}
	
	void OnGUI()
	{
		UberGuiM();
	}
	
	/// <summary>
	/// Draws only in the listed states; in AwaitingExplosionsTime alpha stays at the value
	/// FinalFadeM reached (at least 1), so the screen stays covered until the level loads.
	/// </summary>
	void UberGuiM()
	{
		switch(CurrFightState)
		{
		case Staters.StandingUpFadeIn:
		case Staters.StandingUpFadeHold:
		case Staters.StandingUpFadeOut:
		case Staters.FirstPhaseDefeatFade:
		case Staters.FirstPhaseTransitioning:
		case Staters.FinalFading:
		case Staters.AwaitingExplosionsTime:
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
			break;
		}
	}
	
	//Main Fight Switch
	void UberM()
	{
		// No state runs until Explorer exists, which takes at least two frames: one to find
		// PlayerS, the next to get its Explore_Movement. Returning early keeps every handler from
		// seeing a null Explorer.
		if(Explorer == null)
		{
	       	if(PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			
			else Explorer = PlayerS.GetComponent<Explore_Movement>();
			
			return;
		}
		
		// FightingPhase1, SecondPhase and SecondPhaseCerezaWait have no case and idle here until a
		// public method changes the state; LookingForCerezaPhase2 waits the same way for
		// Phase2CerezaFinderMaker.
		switch(CurrFightState)
		{
		case Staters.AwaitingPlayer: AwaitingPlayerM();
			break;
		case Staters.FirstTalking: FirstTalkM();
			break;
		case Staters.StandingUpFadeIn: FirstFadeInM();
			break;
		case Staters.StandingUpFadeHold: FirstFadeHoldM();
			break;
		case Staters.StandingUpFadeOut: FirstFadeOutM();
			break;
		case Staters.StandingTalking: StandingUpTalkingM();
			break;
		case Staters.AwaitingFirstPhaseAttack: AwaitingFirstAttackM();
			break;
		case Staters.FirstPhaseDefeatDialog1: Phase1DefeatedDialog1M();
			break;
		case Staters.FirstPhaseDefeatCereza: FirstCerezaWaitingM();
			break;
		case Staters.FirstPhaseDefeatDialog2: Phase1DefeatedDialog2M();
			break;
		case Staters.FirstPhaseDefeatFade: Phase1DefeatFadeM();
			break;
		case Staters.FirstPhaseTransitioning:Phase1TransitioningM(); 
			break;
		case Staters.SecondPhaseDialogging1: SecondPhaseDialogging1M();
			break;
		case Staters.LookingForCerezaPhase2:
			break;
		case Staters.SecondPhaseDialogging2: SecondPhaseDialogging2M();
			break;
		case Staters.SecondPhaseCerezaDialogging: FellCerezaDialoggingM();
			break;
		case Staters.SecondPhaseAwaitingBlowies: AwaitingGhostersM();
			break;
		case Staters.SecondPhaseBlowiesDialogging: GhostersTalkingM();
			break;
		case Staters.SecondPhasePickingUp: GhosterPickingUpM();
			break;
		case Staters.SecondPhaseLeaving: GhostLeavingM();
			break;
		case Staters.AwaitingBombs: AwaitingBombsM();
			break;
		case Staters.LastMrShadowAppear: LastMrShadowM();
			break;
		case Staters.AfterBombsWaiting: AfterBombsWaitingM();
			break;
		case Staters.FinalFading: FinalFadeM();
			break;
		// The deadline was set by FinalFadeM to the end of Sounds[3]'s clip.
		case Staters.AwaitingExplosionsTime: if(Time.time > Values[0].ParamValue) DoEndLoadM();
			break;
		}
	}
	
	/// <summary>
	/// Puts the player under this manager's transform, then loads the final level.
	/// </summary>
	void DoEndLoadM()
	{
		
		//This World is not for you anymore
		PlayerS.transform.parent = transform;
		
		Application.LoadLevel("Castle Final Fight");
		
		Trackingtong.CheckIfCanLoadM("Castle Final Fight");
		
	}
	
	/// <summary>
	/// Loops animation 14 until the player's fight state reaches Selecting, then opens dialog 1.
	/// </summary>
	void AwaitingFirstAttackM()
	{
		if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			
			DialogObjt.transform.position = PlayerS.transform.position;
							
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
							
			Dialogger.enabled = true;
							
			CurrFightState = Staters.FirstPhaseDefeatDialog1;
					
		}
			
		else MakeStitchesPlayAnimM(14);
	}
	
	/// <summary>
	/// Public entry point that ends FightingPhase1: restores camera clamping, follows the player,
	/// mutes the music and then waits in AwaitingFirstPhaseAttack.
	/// </summary>
	public void MakeFirstDefeatDialogM()
	{
		CameraMan.IgnoreClampers = false;
		Trackingtong.MakeFollowOther(PlayerS);
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		CurrFightState = Staters.AwaitingFirstPhaseAttack;
	}
	
	/// <summary>
	/// Starting the clip only when it is not already playing lets callers use this every frame
	/// without restarting the animation.
	/// </summary>
	void MakeStitchesPlayAnimM(int AnimID)
	{
		if(!MrMinator.IsPlaying(MrFightScr.Anims[AnimID].Text))
		{
			MrMinator.Play(MrFightScr.Anims[AnimID].Text);
		}
	}
	
	/// <summary>
	/// Set once the music is switched to muted; if it was already muted, the check simply repeats
	/// each frame without calling anything.
	/// </summary>
	bool Muted;
	void AwaitingPlayerM()
	{
		if(!Muted)
		{
			if(Trackingtong.MusicBoxFinder().SceneType != MusicBoxScript.SceneTypes.Muted)
			{
				Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
				Muted = true;
			}
		}
	}
	
	/// <summary>
	/// Alpha rises by Values[2] times 3 per frame. For example, with 0.01 it rises 0.03 per frame
	/// and reaches 1 after 34 frames (33 frames give 0.99). Then the end-of-fight sequence starts.
	/// </summary>
	void FinalFadeM()
	{
		if(GuiColor.a < 1.0f)
		{
			GuiColor.a += (Values[2].ParamValue * 3);
		}
		
		else
		{
			
			//So now we'll make a bombastic ambientation! BOOM!
			Trackingtong.RestoreThePlayerM();
			PlayerTempprefSaver.PrefSaver();
			Application.backgroundLoadingPriority = ThreadPriority.High;
			// The deadline becomes now plus the explosion clip's length, and the matching one-shot
			// starts on the same frame.
			Values[0].ParamValue = Time.time + Sounds[3].Clip.length;
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
			StartCoroutine(SoundHolder());
			CurrFightState = Staters.AwaitingExplosionsTime;
		}
	}
	
	bool Boomed;
	/// <summary>
	/// Loads the final level 14 seconds after FinalFadeM starts it, apart from the deadline check
	/// in UberM.
	/// </summary>
	IEnumerator SoundHolder()
	{
		yield return new WaitForSeconds(14);
		{
			Application.LoadLevel("Castle Final Fight");
			Trackingtong.CheckIfCanLoadM("Castle Final Fight");
		}
	}
	
	/// <summary>
	/// The deadline comes from LastMrShadowM (now plus Values[11]). GhostLeavingM left GuiColor
	/// white at alpha 1, so resetting alpha to 0 makes FinalFading fade in to white from
	/// transparent.
	/// </summary>
	void AfterBombsWaitingM()
	{
		MakeCerezaPlayLeavingAnimM();
		if(Time.time > Values[0].ParamValue)
		{
			GuiColor.a = 0;
			CurrFightState = Staters.FinalFading;
		}
	}
	
	void LastMrShadowM()
	{
		MakeCerezaPlayLeavingAnimM();
		if(Time.time > Values[0].ParamValue)
		{
			Values[0].ParamValue = Time.time + Values[11].ParamValue;
			CurrFightState = Staters.AfterBombsWaiting;
		}
	}
	
	/// <summary>
	/// Called every frame from several states; unlike MakeStitchesPlayAnimM it calls Play without
	/// an IsPlaying check, and it looks up both components on every call.
	/// </summary>
	void MakeCerezaPlayLeavingAnimM()
	{
		tk2dSpriteAnimator Saminator = Phase2Cereza.GetComponent<tk2dSpriteAnimator>();
		Saminator.Play(Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().Anims[2].Text);
	}
	
	/// <summary>
	/// After Values[8] seconds the bombs go off, and the next wait is Values[10].
	/// </summary>
	void AwaitingBombsM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			Application.backgroundLoadingPriority = ThreadPriority.High;
			Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().ExplodeThemFokas();
			Values[0].ParamValue = Time.time + Values[10].ParamValue;
			CurrFightState = Staters.LastMrShadowAppear;
		}
	}
	
	/// <summary>
	/// Until the deadline, GroundBelow is forced false every frame while the ghosts carry the
	/// player.
	/// </summary>
	void GhostLeavingM()
	{
		MakeCerezaPlayLeavingAnimM();
		
		if(Time.time > Values[0].ParamValue)
		{
			
			//Wakey wakey
			
			GuiColor = Color.white;
			
			// Uses the position saved when the ghost dialog ended, not the player's current one.
			GameObject Shadow = MrShadowManager.ActivateTheCloserOneOnCall(PlayerPosAtLeave);
			
			CameraMan.OtherToFollow = Shadow;
			
			Trackingtong.MakeInterrogation(Shadow, LastShadowSignOffset);
			
			Values[0].ParamValue = Time.time + Values[8].ParamValue;
			
			CurrFightState = Staters.AwaitingBombs;
		}
		
		else Explorer.GroundBelow = false;
	}
	
	//The GhostsStole the player, and he is suspended in the air, now they're taking a break next to Cereza.s
	void GhosterPickingUpM()
	{
		// The nested ifs require both ghosts to be Done before the pickup happens.
		if(PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		if(CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		{
			
			// The player's movement script and collider are switched off, and the camera now
			// follows DialogObjt instead of the player.
			Explorer.enabled = false;
			
			Explorer.GetComponent<Collider>().enabled = false;
			
			CameraMan.OtherToFollow = DialogObjt;
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			PlayerGhostScr.PickedUp = true;
			
			CerezaGhostScr.PickedUp = true;
			
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play(Explorer.Anims[26].Text);
			
			// Second offset stage for both ghosts; stage 1 was set when the ghost dialog ended.
			PlayerGhostScr.MakeOffset(2);
			CerezaGhostScr.MakeOffset(2);
			
			Values[0].ParamValue = Time.time + Values[7].ParamValue;
			
			CurrFightState = Staters.SecondPhaseLeaving;
		}
	}
	
	/// <summary>
	/// Saved in GhostersTalkingM and read by GhostLeavingM to pick the closest shadow.
	/// </summary>
	Vector3 PlayerPosAtLeave;
	void GhostersTalkingM()
	{
		if(!Dialogger.enabled)
		{
			
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
			PlayerPosAtLeave = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PlayerGhostScr.MakeOffset(1);
			CerezaGhostScr.MakeOffset(1);
			CurrFightState = Staters.SecondPhasePickingUp;
		}
	}
	
	//The spirit folks appear next to stitches and his girlfriend
	void AwaitingGhostersM()
	{
		// Both ghosts were activated by FellCerezaDialoggingM; the dialog waits until each reports
		// Done.
		if(PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		if(CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		{
			
			Dialogger.Dialogs = Dialogs[6].Dialogs;
							
			DialogObjt.transform.position = PlayerS.transform.position;
							
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
							
			Dialogger.enabled = true;
							
			CurrFightState = Staters.SecondPhaseBlowiesDialogging;
		}
	}
	
	void FellCerezaDialoggingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			Vector3 PlayerPos = PlayerS.transform.position;
			
			// The ghosts are placed mirrored, left of the player and right of Phase2Cereza by
			// Values[5], and both are raised by Values[6]. For example, with 2 and 1 and the
			// player at (10,0,0), PlayerGhost goes to (8,1,0).
			PlayerGhost.transform.position = new Vector3(PlayerPos.x - Values[5].ParamValue, PlayerPos.y + Values[6].ParamValue, PlayerPos.z);
			
			PlayerPos = Phase2Cereza.transform.position;
				
			CerezaGhost.transform.position = new Vector3(PlayerPos.x + Values[5].ParamValue, PlayerPos.y + Values[6].ParamValue, PlayerPos.z);
			
			PlayerGhost.SetActive(true);
			
			CerezaGhost.SetActive(true);
			
			CurrFightState = Staters.SecondPhaseAwaitingBlowies;
		}
	}
	
	/// <summary>
	/// Public; moves the fight from SecondPhaseCerezaWait or SecondPhase into dialog 5.
	/// </summary>
	public void MakeCerezaFellDialog()
	{
		Dialogger.Dialogs = Dialogs[5].Dialogs;
			
		DialogObjt.transform.position = PlayerS.transform.position;
				
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
		Dialogger.enabled = true;
		
		CurrFightState = Staters.SecondPhaseCerezaDialogging;	
	}
	
	//Used by StitchesSecondPhaseCerezaScr
	public void MakeSecondPhaseCerezaWait()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		
		// Stops the shadow stalking before the state parks in SecondPhaseCerezaWait, which has no
		// handler.
		MrShadowManager.EndTheStalkM();
		
		CurrFightState = Staters.SecondPhaseCerezaWait;
	}
	
	/// <summary>
	/// While dialog 4 runs, the player's own DialogScript is kept disabled and Interacting is
	/// re-applied each frame; afterwards the state parks in SecondPhase.
	/// </summary>
	void SecondPhaseDialogging2M()
	{
		if(!Dialogger.enabled)
		{
			CurrFightState = Staters.SecondPhase;	
		}
		
		else
		{
			if(PlayerS.GetComponent<DialogScript>().enabled)
			{
				PlayerS.GetComponent<DialogScript>().enabled = false;
			}
			
			if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
	}
	
	public void Phase2CerezaFinderMaker()
	{
		// Calls in any other state are ignored, so repeated calls cannot restart the dialog.
		if(CurrFightState == Staters.LookingForCerezaPhase2)
		{
			
			DialogObjt.transform.position = PlayerS.transform.position;
						
			Dialogger.Dialogs = Dialogs[4].Dialogs;
						
			Dialogger.enabled = true;
						
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			CurrFightState = Staters.SecondPhaseDialogging2;
		}
	}
	
	
	/// <summary>
	/// Once dialog 3 ends, this shows the phase-2 title, switches the dialog object to the phase-2
	/// one and activates MrShadow.
	/// </summary>
	void SecondPhaseDialogging1M()
	{
		if(!Dialogger.enabled)
		{
			TitlePhase2.SetActive(true);
			
			PreFightElizabethDialog.SetActive(false);
			
			Phase1ElizabethDialog.SetActive(false);
			
			Phase2ElizabethDialog.SetActive(true);
			
			MrShadow.SetActive(true);
		
			CurrFightState = Staters.LookingForCerezaPhase2;
		}
	}

	void Phase1TransitioningM()
	{
		float ThatNow = Time.time;
		
		if(ThatNow > Values[0].ParamValue)
		{
			Trackingtong.MakeTotalMusicBoxPlay2(Phase2Song, Phase2Metro, true, true, true);
			Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal);
			
			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs = Dialogs[3].Dialogs;
						
			Dialogger.enabled = true;
						
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	
			CurrFightState = Staters.SecondPhaseDialogging1;	
		}
	}
	
	/// <summary>
	/// Alpha rises by a quarter of Values[2] per frame while the camera shakes. Once it passes 0.5,
	/// the check on MrFightScr.CurrState makes the sound and the ThrowingUpEnd switch happen only
	/// once.
	/// </summary>
	void Phase1DefeatFadeM()
	{
		if(GuiColor.a < 1.0f)
		{
			GuiColor.a += (Values[2].ParamValue * 0.25f);
			Trackingtong.ShakeTheCamM2();
			if(GuiColor.a > 0.5f)
			if(MrFightScr.CurrState != MrStitchesSackFigthScr.Staters.ThrowingUpEnd)
			{
				Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
				MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.ThrowingUpEnd;
			}
		}
		
		else
		{
			// While the screen is fully covered, the room is rebuilt: props swapped, torches out,
			// light and fog darkened, MrStitches replaced by the sack, and the phase-2 Cereza
			// shown.
			CurrentProps.SetActive(false);
			OldProps.SetActive(true);

			Trackingtong.MakeFollowPlayer();
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
			SceneLight.intensity = Values[9].ParamValue;
			
			for(int i = 0; i < Torches.Length; i++)
			{
				Torches[i].SetActive(false);
			}
			
			Torches[0].transform.parent.transform.parent.gameObject.SetActive(false);
			
			KnockedTorches.SetActive(true);
			
			// Color.black already has alpha 1; fog and ambient light both become black.
			Color AmbientationColor = Color.black;
			AmbientationColor.a = 1.0f;
			RenderSettings.fogColor = AmbientationColor;
			RenderSettings.ambientLight = AmbientationColor;

			// Phase1TransitioningM waits Values[4] seconds from here before starting phase 2.
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(false);
			
			MakeTheSackAppearM();
			
			Phase1DefeatCereza.SetActive(false);
			
			Phase2Cereza.SetActive(true);
			
			CurrFightState = Staters.FirstPhaseTransitioning;
		}
	}
	
	/// <summary>
	/// Copies scale, sprite scale, flip and position from MrStitches. It runs after MrStitches is
	/// deactivated, and reading an inactive object's transform still works.
	/// </summary>
	void MakeTheSackAppearM()
	{
		tk2dSprite SackSpritter = TheSack.GetComponent<tk2dSprite>();
		
		TheSack.transform.localScale = MrStitches.transform.localScale;
		
		SackSpritter.scale = MrSpritter.scale;
		
		SackSpritter.FlipX = MrSpritter.FlipX;
		
		TheSack.transform.position = MrStitches.transform.position;
		
		TheSack.SetActive(true);
	}
	
	void Phase1DefeatedDialog2M()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			Explorer.InteractState = Explore_Movement.InteractingStates.Scared;
			
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.ThrowingUp;
			
			Explorer.TurnLightsM(true);
			
			CurrFightState = Staters.FirstPhaseDefeatFade;
		}
		
		else 
		{
			CameraMan.IgnoreClampers = false;
			
			// The animation follows the dialog index: 6 or more plays 14, 2 to 5 plays 19, and 0
			// or 1 leaves the animation as it is; an index of 4, for example, plays 19.
			if(Dialogger.CurrentDialog >= 6) MakeStitchesPlayAnimM(14);
			
			else if(Dialogger.CurrentDialog >= 2) MakeStitchesPlayAnimM(19);
		}
				
	}
	
	/// <summary>
	/// Waits for the first-defeat Cereza, activated in Phase1DefeatedDialog1M, to report Arrived.
	/// </summary>
	void FirstCerezaWaitingM()
	{
		if(FirstCerezaScr.CurrState == FirstSackDefeatCerezaScr.Staters.Arrived)
		{
			
			Dialogger.Dialogs = Dialogs[2].Dialogs;
							
			DialogObjt.transform.position = PlayerS.transform.position;
							
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
							
			Dialogger.enabled = true;
							
			CurrFightState = Staters.FirstPhaseDefeatDialog2;
		}
	}
	
	void Phase1DefeatedDialog1M()
	{
		if(!Dialogger.enabled)
		{
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					
			Phase1DefeatCereza.SetActive(true);
			
			CurrFightState = Staters.FirstPhaseDefeatCereza;
			
		}
		
		else
		{
			
			MakeStitchesPlayAnimM(14);
			
		}
	}
	
	/// <summary>
	/// After the standing dialog, control goes back to the player: the camera follows the player
	/// again, movement is set to Exploring, and the boss starts Retreating. The state then parks in
	/// FightingPhase1 until MakeFirstDefeatDialogM.
	/// </summary>
	void StandingUpTalkingM()
	{
		if(!Dialogger.enabled)
		{
			TitlePhase1.SetActive(true);
			
			PreFightElizabethDialog.SetActive(false);
			
			Phase1ElizabethDialog.SetActive(true);
			
			Phase2ElizabethDialog.SetActive(false);
			
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
			
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.Retreating;
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			CurrFightState = Staters.FightingPhase1;
		}
	}
	
	/// <summary>
	/// Alpha drops by Values[3] per frame and may go below 0 on the last step; the next branch runs
	/// once it is no longer positive.
	/// </summary>
	void FirstFadeOutM()
	{
		if(GuiColor.a > 0.0f)
		{
			GuiColor.a -= (Values[3].ParamValue);
		}
		
		else
		{
			
			Trackingtong.MakeTotalMusicBoxPlay2(Phase1Song, Phase1Metro, true, true, true);
			Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal);
			
			// The same all-keys-equal-1 check as on entry; when it passes, the trophy is unlocked
			// and dialog 9 is used instead of 8.
			bool FinishedBearAttack = true;
			
			for(int i = 0; i < MinionsPrefs.Length; i++)
			{
				if(PlayerPrefs.GetInt(MinionsPrefs[i], 0) != 1)
				{
					FinishedBearAttack = false;
					break;
				}
			}
			
			if(FinishedBearAttack)
			{
				Trackingtong.UnlockTrophyM(38);
				
				Dialogger.Dialogs = Dialogs[9].Dialogs;
			}
			
			else
			{
				Dialogger.Dialogs = Dialogs[8].Dialogs;
			}
			
			Dialogger.enabled = true;
			
			CurrFightState = Staters.StandingTalking;
		}
	}
	
	/// <summary>
	/// Holds the covered screen until the deadline FirstFadeInM set (Values[4] seconds), then plays
	/// the stand-up sound.
	/// </summary>
	void FirstFadeHoldM()
	{
		float ThatNow = Time.time;
		
		if(ThatNow > Values[0].ParamValue)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
			CurrFightState = Staters.StandingUpFadeOut;
		}
	}
	
	/// <summary>
	/// Alpha rises by Values[2] times 2.25 per frame. For example, with 0.02 it rises 0.045 per
	/// frame and needs 23 frames to reach 1. While the screen is covered, the seated figure is
	/// replaced by MrStitches and the anchor is re-centered between MrStitches and the player.
	/// </summary>
	void FirstFadeInM()
	{
		if(GuiColor.a < 1.0f)
		{
			GuiColor.a += (Values[2].ParamValue * 2.25f);
		}
		
		else
		{
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(true);
			
			DialogAnchor.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
			
			CurrFightState = Staters.StandingUpFadeHold;
		}
	}
	
	/// <summary>
	/// After the first dialog, the title is hidden, the first sound plays and the stand-up fade
	/// begins.
	/// </summary>
	void FirstTalkM()
	{
		if(!Dialogger.enabled)
		{
			SceneTitler.SetActive(false);
			
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			CurrFightState = Staters.StandingUpFadeIn;
		}
	}
	
	/// <summary>
	/// If Objt is null, both references keep their previous values.
	/// </summary>
	void FillSpritterAndMinatorM(GameObject Objt, ref tk2dSprite Spritte, ref tk2dSpriteAnimator Aminator)
	{
		if(Objt != null)
		{
			Spritte = Objt.GetComponent<tk2dSprite>();
			
			Aminator = Objt.GetComponent<tk2dSpriteAnimator>();
		}
	}
}
