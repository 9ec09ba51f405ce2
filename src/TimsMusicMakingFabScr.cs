/*
 * Follows the player and, once a conversation with the two characters starts, sets the scene type
 * to Muted and plays two character music sources instead, restoring the saved scene type at the
 * end. Update moves the object onto the player and dispatches on MusicMode to a routine driven by
 * CurrState. In Booting it waits for a music box and the right conditions; in IniFading it raises
 * VolLerper from the music box's volume; TimsTalking and AfterHolding hold; FinalLeaving lowers
 * VolLerper and then disables the component. MusicState sets the crossfade weights between the two
 * sources, following TimsScr.AtCurrOver or which names are speaking.
 */
using UnityEngine;

public class TimsMusicMakingFabScr : MonoBehaviour {
	public enum Staters
	{
		Booting,IniFading,TimsTalking,AfterHolding,FinalLeaving,TempFadingIn,TempFadingOut
	}

	public enum FunctTypes
	{
		Ambient,JustConvo
	}

	public enum MusicStates
	{
		TimOver,TimboltOver,TimToTimbolt,TimboltToTim,None
	}

	public enum MusicWorkModes
	{
		KeepsOnPlaying,MutesAfterNumber,MutesAfterTims,SoundsOnlyWithTims,NoMusic
	}
	public Transform PlayerS;
	public TheTimsAnimsScr TimsScr;
	public bool EvenIfMuted;
	public MusicBoxScript MuscBoxer;
	public MusicBoxScript.SceneTypes SceneHolder;
	public AudioSource TimSource;
	public AudioSource TimboltSource;
	public float MaxVoler;
	public float VolLerper;
	public float LerpSpeed;
	[Range(0.0f,1.0f)]
	public float TimVolerLerp;
	[Range(0.0f,1.0f)]
	public float TimboltVolerLerp;
	/// <summary>
	/// The dialog index past which DoneTalkAfterNumberM ends the scene; BootItM sets it per
	/// MusicMode.
	/// </summary>
	int EndDialogNumber;
	public int SoundUntilDialogNumber;
	public bool Unparenter;
	public FunctTypes UseType;
	public Staters CurrState;
	public MusicStates MusicState;
	public MusicWorkModes MusicMode;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable () {
		VolLerper = 0.0f;
		if(PlayerS == null) {
			// Read only when PlayerS is unassigned: a saved MusicVolume of 10 gives a MaxVoler of
			// 1.0.
			MaxVoler = 1.0f * PlayerPrefs.GetFloat("MusicVolume") * 0.1f;
			PlayerS = Trackingtong.PlayerFindingMethod3().transform;
		}
		if(Unparenter) {
			transform.parent = null;
		}
		CurrState = Staters.Booting;
	}
	
	void Update () {
		UberM();	
	}

	void UberM() {
		if(transform.position != PlayerS.position) {
			transform.position = PlayerS.position;
		}
		ModeMethodsUseM();
	}

	void ModeMethodsUseM() {
		// MutesAfterTims and MutesAfterNumber share one routine and differ only in the
		// EndDialogNumber that BootItM chooses.
		switch(MusicMode) {
			case MusicWorkModes.KeepsOnPlaying:
				KeepsOnPlayingUberM();
				break;
			case MusicWorkModes.MutesAfterTims:
				MutesAfterUberM();
				break;
			case MusicWorkModes.MutesAfterNumber:
				MutesAfterUberM();
				break;
			case MusicWorkModes.SoundsOnlyWithTims:
				SoundsOnlyWithTimsM();
				break;
			case MusicWorkModes.NoMusic:
				break;
		}
	}

	void NoMusicM() {
		switch(CurrState) {
			case Staters.Booting:
				DoneTalkAfterNumberM();
				break;
			case Staters.IniFading:
	
				break;
			case Staters.TimsTalking:
	
				break;
			case Staters.AfterHolding:
	
				break;
			case Staters.FinalLeaving:
				FinalFadingM();
				break;
		}
	}

	void SoundsOnlyWithTimsM() {
		switch(CurrState) {
			case Staters.Booting:
				BootingM();
				break;
			case Staters.IniFading:
				IniFadingM();
				JustTimsMusicControlM();
				break;
			case Staters.TimsTalking:
				TimTalkingM();
				JustTimsMusicControlM();
				break;
			case Staters.AfterHolding:
				JustTimsMusicControlM();
				break;
			case Staters.FinalLeaving:
				FinalFadingM();
				JustTimsMusicControlM();
				break;
		}
	}

	void MutesAfterUberM() {
		switch(CurrState) {
			case Staters.Booting:
				BootingM();
				break;
			case Staters.IniFading:
				IniFadingM();
				MusicControlM();
				break;
			case Staters.TimsTalking:
				DoneTalkAfterNumberM();
				MusicControlM();
				break;
			case Staters.AfterHolding:
				MusicControlM();
				break;
			case Staters.FinalLeaving:
				FinalFadingM();
				MusicControlM();
				break;
		}
	}

	public void EndItM() {
		Trackingtong.MakeSceneTypeM(SceneHolder);
		CurrState = Staters.FinalLeaving;
	}
	/// <summary>
	/// Ends when the dialog state is OffFront, or when either dialog has moved past
	/// EndDialogNumber.
	/// </summary>
	void DoneTalkAfterNumberM() {
		if(TimsScr.CurrOverState == DialogScript.CallOVerStates.OffFront) {
			Trackingtong.MakeSceneTypeM(SceneHolder);
			CurrState = Staters.FinalLeaving;	
		}
		else {
			if(CheckDialoggersForNumberM(TimsScr.Dialogger) || CheckDialoggersForNumberM(TimsScr.Dialogger2)) {
				Trackingtong.MakeSceneTypeM(SceneHolder);
				CurrState = Staters.FinalLeaving;
			}
		}
	}

	bool CheckDialoggersForNumberM(DialogScript Checker) {
		bool DoneChecker = false;
		if(Checker != null && Checker.enabled) {
			// The comparison is strict: with EndDialogNumber 3, dialog 3 still plays and the scene
			// ends on reaching 4.
			if(Checker.CurrentDialog > EndDialogNumber) {
				DoneChecker = true;
			}
		}
		return DoneChecker;
	}

	/// <summary>
	/// Returns true if any entry equals CurrName; an empty array gives false.
	/// </summary>
	bool NamerCheckerM(string[] NamesArr,string CurrName) {
		bool Checkur = false;
		if(NamesArr.Length > 0) {
			for (int i = 0; i < NamesArr.Length; i++) {
				if(NamesArr[i] == CurrName) {
					Checkur = true;
				}
			}
		}
		return Checkur;
	}

	void KeepsOnPlayingUberM() {
		switch(CurrState) {
			case Staters.Booting:
				BootingM();
				break;
			case Staters.IniFading:
				IniFadingM();
				MusicControlM();
				break;
			case Staters.TimsTalking:
				TimTalkingM();
				MusicControlM();
				break;
			case Staters.AfterHolding:
				MusicControlM();
				break;
			case Staters.FinalLeaving:
				FinalFadingM();
				MusicControlM();
				break;
		}
	}

	void FinalFadingM() {
		if(MuscBoxer.MuscVol < MaxVoler - 0.025f) {
			// VolLerper falls from 1 toward 0 as the music box volume rises back, and the
			// script disables itself once the box is within 0.025 of MaxVoler.
			VolLerper = Mathf.InverseLerp(MaxVoler,0.0f,MuscBoxer.MuscVol);	
			// Keeps the box's second source matched to the main source's volume and playback
			// position while the box volume rises.
			if(MuscBoxer.DualSoul != null) {
				MuscBoxer.DualSoul.volume = MuscBoxer.GetComponent<AudioSource>().volume;
				MuscBoxer.DualSoul.timeSamples = MuscBoxer.GetComponent<AudioSource>().timeSamples;
			}
		}
		else {
			VolLerper = 0.0f;
			enabled = false;
		}
	}

	/// <summary>
	/// Acts like EndItM, but also aligns the second source's playback position once.
	/// </summary>
	public void EndMeM() {
		Trackingtong.MakeSceneTypeM(SceneHolder);
		if(MuscBoxer.DualSoul != null) {
			MuscBoxer.DualSoul.timeSamples = MuscBoxer.GetComponent<AudioSource>().timeSamples;
		}
		CurrState = Staters.FinalLeaving;
	}

	void TimTalkingM() {
		if(TimsScr.CurrOverState == DialogScript.CallOVerStates.OffFront) {
			Trackingtong.MakeSceneTypeM(SceneHolder);
			CurrState = Staters.FinalLeaving;		
		}
	}

	void IniFadingM() {
		if(VolLerper < 0.975f) {

			// VolLerper rises toward 1 as the box volume drops: with MaxVoler 0.8 and a box volume
			// of 0.2 it is 0.75. Past 0.975 it snaps to 1 and UseType picks the next state.
			VolLerper = Mathf.InverseLerp(MaxVoler,0.0f,MuscBoxer.GetComponent<AudioSource>().volume);
			if(MuscBoxer.DualSoul != null) {
				MuscBoxer.DualSoul.volume = MuscBoxer.GetComponent<AudioSource>().volume;
			}
		}
		else {
			VolLerper = 1.0f;
			switch(UseType) {
				case FunctTypes.Ambient:
					CurrState = Staters.AfterHolding;		
					break;
				case FunctTypes.JustConvo:
					CurrState = Staters.TimsTalking;
					break;
			}
		}
	}

	void MusicControlM() {
		MusicStateMakingM();	
		VolLerpersM();
		MusicVolSettingM();
	}

	void JustTimsMusicControlM() {
		JustTimsMusicStateMakingM();	
		VolLerpersM();
		MusicVolSettingM();
	}

	void MusicVolSettingM() {
		// Both sources are restarted if they have stopped, so the crossfade is done only through
		// their volumes.
		if(!TimSource.isPlaying) {
			TimSource.Play();
		}
		if(!TimboltSource.isPlaying) {
			TimboltSource.Play();
		}
		// Example: MaxVoler 0.8, TimVolerLerp 0.6 and VolLerper 1 give a TimSource volume of 0.48.
		TimSource.volume = 	MaxVoler * TimVolerLerp * VolLerper;
		TimboltSource.volume = 	MaxVoler * TimboltVolerLerp * VolLerper;
	}

	void VolLerpersM() {
		switch(MusicState) {
			case MusicStates.TimOver:	
				TimVolerLerp = 1.0f;
				TimboltVolerLerp = 0.0f;
				break;
			case MusicStates.TimboltOver:
				TimVolerLerp = 0.0f;
				TimboltVolerLerp = 1.0f;
				break;
			case MusicStates.TimToTimbolt:
				// Each frame removes the fraction LerpSpeed*deltaTime, and the two weights always
				// sum to 1. Below 0.025 the state switches to TimboltOver, which then sets exactly
				// 0 and 1.
				if(TimVolerLerp > 0.025f) {
					TimVolerLerp = Mathf.Lerp(TimVolerLerp,0.0f,LerpSpeed * Time.deltaTime);
					TimboltVolerLerp = 1.0f - TimVolerLerp;
				}
				else {
					MusicState = MusicStates.TimboltOver;
				}
				break;
			case MusicStates.TimboltToTim:
				if(TimboltVolerLerp > 0.025f) {
					TimboltVolerLerp = Mathf.Lerp(TimboltVolerLerp,0.0f,LerpSpeed * Time.deltaTime);
					TimVolerLerp = 1.0f - TimboltVolerLerp;
				}
				else {
					MusicState = MusicStates.TimOver;
				}
				break;
			case MusicStates.None:
				// Both weights decay toward zero but stop changing once below 0.025, so they do
				// not reach exactly 0.
				if(TimboltVolerLerp > 0.025f) {
					TimboltVolerLerp = Mathf.Lerp(TimboltVolerLerp,0.0f,LerpSpeed * Time.deltaTime);
				}
				if(TimVolerLerp > 0.025f) {
					TimVolerLerp = Mathf.Lerp(TimVolerLerp,0.0f,LerpSpeed * Time.deltaTime);
				}
				break;
		}
	}

	void MusicStateMakingM() {
		switch(TimsScr.AtCurrOver) {
			case TheTimsAnimsScr.Personalities.TimOver:
				// A crossfade starts only if the music is not already at this character or moving
				// toward it, so repeated frames do not restart it.
				if(MusicState != MusicStates.TimOver && MusicState != MusicStates.TimboltToTim) {
					MusicState = MusicStates.TimboltToTim;
				}
				break;
			case TheTimsAnimsScr.Personalities.TimboldtOver:
				if(MusicState != MusicStates.TimboltOver && MusicState != MusicStates.TimToTimbolt) {
					MusicState = MusicStates.TimToTimbolt;
				}
				break;
		}
	}

	void JustTimsMusicStateMakingM() {
		bool Checker = false;
		// Checker becomes true when the current line of either enabled dialog is spoken by a
		// listed name; otherwise both weights fade out. CurrentDialog must be a valid index into
		// Dialogs.
		if(TimsScr.Dialogger.enabled) {
			if(NamerCheckerM(TimsScr.TimNames,TimsScr.Dialogger.Dialogs[TimsScr.Dialogger.CurrentDialog].Name) || NamerCheckerM(TimsScr.TimboldtNames,TimsScr.Dialogger.Dialogs[TimsScr.Dialogger.CurrentDialog].Name) ) {
				Checker = true;
			}
		}
		if(TimsScr.Dialogger2.enabled) {
			if(NamerCheckerM(TimsScr.TimNames,TimsScr.Dialogger2.Dialogs[TimsScr.Dialogger2.CurrentDialog].Name) || NamerCheckerM(TimsScr.TimboldtNames,TimsScr.Dialogger2.Dialogs[TimsScr.Dialogger2.CurrentDialog].Name) ) {
				Checker = true;
			}
		}
		if(!Checker) {
			if(MusicState != MusicStates.None) {
				MusicState = MusicStates.None;
			}
		}
		else {
			switch(TimsScr.AtCurrOver) {
				case TheTimsAnimsScr.Personalities.TimOver:
					if(MusicState != MusicStates.TimOver && MusicState != MusicStates.TimboltToTim) {
						MusicState = MusicStates.TimboltToTim;
					}
					break;
				case TheTimsAnimsScr.Personalities.TimboldtOver:
					if(MusicState != MusicStates.TimboltOver && MusicState != MusicStates.TimToTimbolt) {
						MusicState = MusicStates.TimToTimbolt;
					}
					break;
			}
		}
	}
	
	void BootingM() {
		if(MuscBoxer == null) {
			MuscBoxer = Trackingtong.MusicBoxFinder();
		}
		else {
			// Boots once the scene is neither Muted nor Starting and the player has talked once,
			// or when the scene is Muted and EvenIfMuted is set, without needing TalkedOnce.
			if(MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Muted && MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting && TimsScr.TalkedOnce) {
				BootItM();
			}
			else {
				if(MuscBoxer.SceneType == MusicBoxScript.SceneTypes.Muted && EvenIfMuted) {
					BootItM();
				}
			}
			
		}
			
	}

	void BootItM() {
		// Sets the starting weights directly to the current speaker; for any other AtCurrOver
		// value the previous weights stay.
		switch(TimsScr.AtCurrOver) {
				case TheTimsAnimsScr.Personalities.TimOver:
					TimVolerLerp = 1.0f;
					TimboltVolerLerp = 0.0f;
					break;
				case TheTimsAnimsScr.Personalities.TimboldtOver:
					TimVolerLerp = 0.0f;
					TimboltVolerLerp = 1.0f;
					break;
		}
		switch(MusicMode) {
			case MusicWorkModes.KeepsOnPlaying:
	
				break;
			case MusicWorkModes.MutesAfterTims:
				// EndDialogNumber becomes the index of the last line spoken by either character; a
				// match in Dialogger2 overrides one in Dialogger.
				EndDialogNumber = 0;
				CheckAfterTimsDialoggerM(TimsScr.Dialogger);
				CheckAfterTimsDialoggerM(TimsScr.Dialogger2);
				break;
			case MusicWorkModes.MutesAfterNumber:
				EndDialogNumber = SoundUntilDialogNumber;
				break;
			case MusicWorkModes.SoundsOnlyWithTims:
	
				break;
			case MusicWorkModes.NoMusic:
				EndDialogNumber = 0;
				break;
		}
		// The current scene type is saved before it is set to Muted, so the FinalLeaving paths can
		// restore it.
		SceneHolder = MuscBoxer.SceneType;
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		CurrState = Staters.IniFading;
	}

	bool CheckAfterTimsDialoggerM(DialogScript Checker) {
		bool DoneChecker = false;
		if(Checker != null && Checker.enabled) {
			for (int i = 0; i < Checker.Dialogs.Count; i++) {
				// Example: with named lines at indices 1 and 3 out of 0 to 5, EndDialogNumber ends
				// as 3.
				if(NamerCheckerM(TimsScr.TimNames,Checker.Dialogs[i].Name) || NamerCheckerM(TimsScr.TimboldtNames,Checker.Dialogs[i].Name)) {
					EndDialogNumber = i;
				}
			}
		}
		// The returned value stays false; the effect of the call is the change to EndDialogNumber.
		return DoneChecker;
	}

}
