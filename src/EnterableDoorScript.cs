/*
 * Drives a door the player can use inside a trigger volume. It tracks whether the player is inside
 * and waits for the interact button while the player is exploring and grounded. Depending on
 * TypeOfDoor, a press then enters, checks for a key, or knocks and opens dialog. Entering switches
 * CurrDoorState to Transitioning, after which Update fades a full-screen Filter texture in through
 * OnGUI and, once it is opaque, records PastScene and asks the tracker to load LoadScene. Lock
 * state persists in PlayerPrefs under LockPref, which Start reads to pick the door's sprite and
 * type.
 */
using UnityEngine;
using System.Collections;

public class EnterableDoorScript : MonoBehaviour {

	public string LoadScene;
	public PrefsBuilderScript PrefOnUse;
	public bool SpecialScene;
	public string SpecialPastScene;
	public GameObject ActionIcon;
	private ActionIconChangerOnInput IconChangerScript;
	private bool PlayerHere = false;
	public GameObject PlayerS;
	public Explore_Movement Inputter;
	public string LockPref;
	public int KeyID;
	public bool UseSecondary;
	public int SecondaryKeyID;
	public GameObject HandledDoor;
	public string[] DoorSprites;
	public bool MakesOpenNoise;
	public AudioClip OpenNoise;
	public bool MakesCloseNoise;
	public AudioClip CloseNoise;

	public bool KnockSounds;
	public AudioClip KnockSound;

	public AudioClip UnlockingSound;

	public bool Transist;
	public GameObject[] TransistingObjects;

	public DoorStates CurrDoorState;
	public DoorTypes TypeOfDoor;
	public Texture2D Filter;
	/// <summary>
	/// Alpha of the fade overlay; Start zeroes it and TransitioningMethod raises it toward 1.
	/// </summary>
	private Color TemperColor = Color.white;
	public enum DoorStates
	{
		Idling,
		Talking,
		CheckingForKey,
		Transitioning
	}
	public enum DoorTypes
	{
		PressAndEnter,
		NeedsKey,
		PlotLocked,
		Locked,
		Transitioning
	}
	PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
	
		}
	}
	void Start()
	{
		TemperColor.a = 0;
		if(HandledDoor != null)
		{
			switch(TypeOfDoor)
			{
			case DoorTypes.PressAndEnter:
				if(DoorSprites[0] != string.Empty)
				{
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}
				break;
			case DoorTypes.NeedsKey:
				// PlayerPrefs.GetInt returns 0 for a missing key, so a door whose LockPref was
				// never written starts unlocked; only the value 1 keeps it locked and shows
				// DoorSprites[1].
				int CompareToLock = PlayerPrefs.GetInt(LockPref);
				if(CompareToLock == 1)
				{
					if(DoorSprites[1] != string.Empty)
					{
						HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[1]);
					}
				}
				else if(DoorSprites[0] != string.Empty)
				{
					// An unlocked key door becomes a plain press-and-enter door only when an open
					// sprite is set; with DoorSprites[0] empty it stays NeedsKey.
					TypeOfDoor = DoorTypes.PressAndEnter;
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}
				break;
			}
		}
		// PastScene equal to this door's destination means the player just came from the scene
		// behind this door, so the closing sound plays on arrival.
		if(MakesCloseNoise && PlayerPrefs.GetString("PastScene") == LoadScene)
		{
			Tracker.Testtem(GetComponent<AudioSource>(), CloseNoise);
		}
	}
	// Update is called once per frame
	void Update () {
		IconsSetterOnStateMethod();
		Tracker.ActionIconEnabler(ActionIcon, PlayerHere);
		// Both references are looked up lazily, and the door logic below waits until the player
		// object has been found, skipping the frame of that lookup.
		if((Inputter == null))
		{
			Inputter = Tracker.ExploreFiller(Inputter);
		}
		if(PlayerS == null)
		{
			PlayerS =  Tracker.PlayerFindingMethod(PlayerS);
		}
		else
		{
			// Only Idling and Transitioning do work here; Talking and CheckingForKey, and the
			// Transitioning and PlotLocked door types, take no input.
			switch(CurrDoorState)
			{
			case DoorStates.Idling:
				switch(TypeOfDoor)
				{
				case DoorTypes.PressAndEnter:
					TypePressAndEnterDoorMethod();
					break;
				case DoorTypes.NeedsKey:
					TypeNeedsKeyDoorMethod();
					break;
				case DoorTypes.Locked:
					TypeLockedPressM();
					break;
				}
				break;
			case DoorStates.Transitioning:
				TransitioningMethod();
				break;
			}
		}
	}
	void OnGUI()
	{
		if(CurrDoorState == DoorStates.Transitioning)
		{
			// The overlay is drawn only while transitioning, tinted by TemperColor so its alpha
			// sets how dark the screen gets.
			GUI.depth = 2;
			GUI.color = TemperColor;
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), Filter);
		}
	}

	void TypePressAndEnterDoorMethod()
	{
		// Presses count only while the player stands in the trigger, is exploring and is grounded;
		// both input types read the same button.
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			switch(Inputter.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressAndEntedPressedMethod();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressAndEntedPressedMethod();
				}
				break;
			}
		}
	}
	void TypeNeedsKeyDoorMethod()
	{
		// Same gate as the press-and-enter door, but a press runs the key check instead of
		// entering.
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			switch(Inputter.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressAndCheckForkeyMethod();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressAndCheckForkeyMethod();
				}
				break;
			}
		}
	}
	void TypeLockedPressM()
	{
		// A press on a locked door only knocks and opens dialog; nothing in this method unlocks
		// it.
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			switch(Inputter.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressLockedKeyM();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2"))
				{
					PressLockedKeyM();
				}
				break;
			}
		}
	}
	void PressLockedKeyM()
	{
		// Interacting takes the player out of Exploring, which also keeps this door's press
		// handlers from firing again on the next frame.
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right)
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}
		else
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		
		// Every audio source on the player is stopped and cleared so no looping player sound
		// carries on during the dialog.
		AudioSource[] SoundWurce = PlayerS.GetComponents<AudioSource>();
		for (int i = 0; i < SoundWurce.Length; i++)
		{
			SoundWurce[i].Stop();
			SoundWurce[i].clip = null;
			SoundWurce[i].loop = false;
		}
		CheckForKnockM();
		GetComponent<DialogScript>().CombatDialog = false;
		GetComponent<DialogScript>().enabled = true;
	}
	void PressAndCheckForkeyMethod()
	{
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right)
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}
		else
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		
		// The secondary key is tried only when the primary is missing and UseSecondary is set;
		// either one counts as a match.
		bool ConditionOne = PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(KeyID);
		if(ConditionOne == false && UseSecondary)
		{
			ConditionOne = PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(SecondaryKeyID);
		}
		bool ConditionTwo = true;
		// Without a key the door opens its dialog with CombatDialog off instead of unlocking.
		if(ConditionOne == false)
		{
			GetComponent<DialogScript>().CombatDialog = false;
			GetComponent<DialogScript>().enabled = true;
		}
		else if(ConditionOne == ConditionTwo)
		{
			// For the key IDs listed here the key stays in the inventory and LockPref is not
			// written, so only the unlocking sound plays; any other key is removed and LockPref is
			// set to 0, so Start treats the door as unlocked on later loads.
			if(KeyID != 61 && KeyID != 65 && KeyID != 66&& KeyID != 67 && KeyID != 68&& KeyID != 69&& KeyID != 70)
			{
				PlayerPrefs.SetInt(LockPref, 0);
				PlayerS.GetComponent<PlayerInventory>().RemoveItem(KeyID);
			}
			else
			{
				PlayerTrackingFunctions Trackongong = new PlayerTrackingFunctions();
				Trackongong.PlayOneShotOnSecondary(UnlockingSound);
			}
			StartCoroutine(LockedToOpenRutine());
		}
	}
	IEnumerator LockedToOpenRutine()
	{
		// The one-second wait comes before the door changes; the player stays in Interacting until
		// the end of this coroutine.
		yield return new WaitForSeconds(1);
		if(Transist)
		{
			// The Transitioning door type is not handled in Update, so this door takes no more
			// presses and the activated TransistingObjects take over; null entries are skipped.
			TypeOfDoor = DoorTypes.Transitioning;
			if(TransistingObjects.Length > 0)
			{
				for (int i = 0; i < TransistingObjects.Length; i++)
				{
					if(TransistingObjects[i] != null)
					{
						TransistingObjects[i].SetActive(true);
					}
				}
			}
		}
		else if(DoorSprites.Length > 0)
		{
			// With sprites set, the door becomes enterable only when DoorSprites[0] is non-empty;
			// with an empty sprite array it becomes enterable without a sprite change.
			if(DoorSprites[0] != string.Empty)
			{
				TypeOfDoor = DoorTypes.PressAndEnter;
				HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
			}
		}
		else
		{
			TypeOfDoor = DoorTypes.PressAndEnter;
		}
		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
	}
	void PressAndEntedPressedMethod()
	{
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		
		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Inputter.right)
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}
		else
		{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		// Temporary player prefs are saved before the transition starts, and the state change
		// hands every following frame to TransitioningMethod.
		PlayerTempprefSaver.PrefSaver();
		CurrDoorState = DoorStates.Transitioning;
		if(MakesOpenNoise)
		{
			Tracker.Testtem(GetComponent<AudioSource>(), OpenNoise);
		}
	}
	void TransitioningMethod()
	{
		bool ConditionOne = SpecialScene;
		bool ConditionTwo = true;

		Tracker.FinalLerpVolToZeroM(TemperColor.a);
		if(TemperColor.a < 1f)
		{
			// The fade grows by a fixed 0.04 per frame, not per second, so from 0 it takes about
			// 25 frames to reach full opacity.
			TemperColor.a += 0.04f;
		}
		else if(TemperColor.a >= 1f)
		{
			// SpecialScene stores SpecialPastScene instead of the current scene name; Start in the
			// next scene compares this value against each door's LoadScene.
			if(ConditionOne == false)
			{
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			}
			else if(ConditionOne == ConditionTwo)
			{
				PlayerPrefs.SetString("PastScene", SpecialPastScene);
			}
			// Pref names shorter than two characters are skipped, so a PrefOnUse with an empty
			// name writes nothing.
			if(PrefOnUse.PrefName.Length > 1)
			{
				PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
			}
			// When CheckIfCanLoadM returns false this component disables itself, which also stops
			// OnGUI; otherwise the block runs again next frame and rewrites the same prefs.
			if(Tracker.CheckIfCanLoadM(LoadScene, LaggedSceneLoaderScr.FiltertModes.Black) == false)
			{
				this.enabled = false;
			}
		}
	}
	void IconsSetterOnStateMethod()
	{
		if(TypeOfDoor == DoorTypes.Locked || TypeOfDoor == DoorTypes.NeedsKey || TypeOfDoor == DoorTypes.PlotLocked)
		{
		}
		else if(TypeOfDoor == DoorTypes.PressAndEnter)
		{
		}
	}

	void CheckForKnockM()
	{
		if(KnockSounds)
		{
			Tracker.PlayOneShotOnSecondary(KnockSound);
		}
	}
}
