/*
 * Runs a portrait shrine where the player places four items (helmet, amulet, ring, hilt) one at a
 * time, and saves each placement in PlayerPrefs. Start picks the first mode from the saved prefs.
 * Update finds and caches the player, then runs one mode handler per frame, and OnGUI draws the
 * selection screen only in Offering mode. A placement goes Idle → Offering → AppearingMemento (a
 * white overlay fades in, the object appears, the overlay fades out) → Idle. Once all four objects
 * are active, Idle moves to Fading, which darkens the portrait to black and saves OverPref, then
 * to Faded, which starts the Transitioner and disables the script.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortraitManagerScript : MonoBehaviour 
{
	/// <summary>
	/// When the saved int under this builder's PrefName equals its PrefValue, Start shows the
	/// placed objects and switches the script, collider and icon off.
	/// </summary>
	public PrefsBuilderScript T_BurPref;

	public GameObject Transitioner;
	public GameObject AppearParticlerObjt;

	/// <summary>
	/// Cached only in the branch of Start that keeps the script running; the fade steps read it.
	/// </summary>
	tk2dSprite Portrait;
	/// <summary>
	/// Set to 1 when the fade to black completes; at 1, Start restores the black portrait and goes
	/// straight to Faded.
	/// </summary>
	public string OverPref;

	/// <summary>
	/// Each slot pairs an object that is active once its item is placed, a PlayerPrefs key set to 1
	/// on placement, its cached sprite, and a white overlay sprite whose alpha is animated during
	/// the appear effect.
	/// </summary>
	public GameObject HelmetObject;
	public string HelmetPref;
	tk2dSprite HelmetSpritter;
	public tk2dSprite HelmetWhite;

	public GameObject AmuletObject;
	public string AmuletPref;
	tk2dSprite AmuletSpritter;
	public tk2dSprite AmuletWhite;

	public GameObject RingObject;
	public string RingPref;
	tk2dSprite RingSpritter;
	public tk2dSprite RingWhite;

	public GameObject HiltObject;
	public string HiltPref;
	tk2dSprite HiltSpritter;
	public tk2dSprite HiltWhite;

	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

	public Texture2D[] Icons;

	public Rect[] IconsRects;

	/// <summary>
	/// Used as a timer: [0] end time, [1] start time, [2] current time, [3] progress 0..1 between
	/// them, [4] appear duration, [5] fade-out duration.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	bool PlayerHere;
	GameObject PlayerS;
	Explore_Movement Explorert;
	PlayerInventory InventP;

	public GameObject InteractingIcon;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Step per frame, not per second: each colour channel drops 0.02 per Update, so the fade takes
	/// about 50 frames and its length in seconds depends on frame rate.
	/// </summary>
	float FadeSpeed = 0.02f;

	public enum Modes
	{
		/// <summary>
		/// StarTing has no case in UberControlMethod; Start replaces it with Idle or Faded in the
		/// branch that sets it.
		/// </summary>
		Idle, Offering, Fading, Faded, StarTing, Talking, AppearingMemento
	}

	public Modes CurrMode;

	public enum OfferingSelection
	{
		None, Helmet, Amulet, Ring, Hilt
	}
	/// <summary>
	/// Set to 1 the first time the player opens the offering screen while holding any of items
	/// 37–40; once it is set, interacting opens the screen directly instead of the dialog.
	/// </summary>
	public string HadMementoPref;
	bool UsedOnce;

	public OfferingSelection CurrSelec;
	/// <summary>
	/// Keeps the slot being animated after CurrSelec is reset to None on placement.
	/// </summary>
	OfferingSelection EnablingSelect;
	DialogScript Dialogger;
	public Component WhiteFlashFab;

	public enum OfferingStates
	{
		Appearing, Unfading
	}

	public OfferingStates CurrOfferState;

	/// <summary>
	/// PlayerHere tracks whether a collider tagged "Player" is inside this trigger; Idle mode uses
	/// it to show the icon and allow interaction.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}
	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (!PlayerHere)
			{
				PlayerHere = true;
			}
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}


	void Start () 
	{
		// The white overlays start invisible; the appear effect later raises one of them from 0 to
		// 1.
		MakeSpritterAlphaColorM(HelmetWhite, 0.0f);
		MakeSpritterAlphaColorM(HiltWhite, 0.0f);
		MakeSpritterAlphaColorM(RingWhite, 0.0f);
		MakeSpritterAlphaColorM(AmuletWhite, 0.0f);

		// Finished state: placed objects are shown, interaction is switched off and Update no
		// longer runs.
		if (PlayerPrefs.GetInt(T_BurPref.PrefName) == T_BurPref.PrefValue)
		{
			if (PlayerPrefs.GetInt(HelmetPref) == 1)
			{
				HelmetObject.SetActive(true);
			}
			if (PlayerPrefs.GetInt(AmuletPref) == 1)
			{
				AmuletObject.SetActive(true);
			}
			if (PlayerPrefs.GetInt(RingPref) == 1)
			{
				RingObject.SetActive(true);
			}
			if (PlayerPrefs.GetInt(HiltPref) == 1)
			{
				HiltObject.SetActive(true);
			}
			CurrMode = Modes.Idle;
			GetComponent<Collider>().enabled = false;
			InteractingIcon.SetActive(false);
			this.enabled = false;
		}
		else
		{
			CurrMode = Modes.StarTing;
			Portrait = GetComponent<tk2dSprite>();
			HelmetSpritter = HelmetObject.GetComponent<tk2dSprite>();
			AmuletSpritter = AmuletObject.GetComponent<tk2dSprite>();
			RingSpritter = RingObject.GetComponent<tk2dSprite>();
			HiltSpritter = HiltObject.GetComponent<tk2dSprite>();
			Dialogger = GetComponent<DialogScript>();

			if (WhiteFlashFab != null)
			{
				// Pooled so MemAppearingM can Spawn a flash when an item appears.
				ObjectPool.CreatePool<Component>(WhiteFlashFab);
			}


			// All objects are hidden first; only the Idle branch below shows those whose prefs are
			// 1, so in the OverPref branch they stay hidden.
			HelmetObject.SetActive(false);
			AmuletObject.SetActive(false);
			RingObject.SetActive(false);
			HiltObject.SetActive(false);


			// The fade already finished: show the black portrait and go to Faded, whose handler
			// then disables the script.
			if (PlayerPrefs.GetInt(OverPref) == 1)
			{
				Transitioner.SetActive(true);
				if (GetComponent<BoxCollider>().enabled)
				{
					Trackingtong.ActionIconEnabler(InteractingIcon, false);
					GetComponent<BoxCollider>().enabled = false;
				}
				Portrait.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
				CurrMode = Modes.Faded;
			}
			else
			{
				CurrMode = Modes.Idle;
				Transitioner.SetActive(false);
				
				
				if (PlayerPrefs.GetInt(HelmetPref) == 1)
				{
					HelmetObject.SetActive(true);
				}
				if (PlayerPrefs.GetInt(AmuletPref) == 1)
				{
					AmuletObject.SetActive(true);
				}
				if (PlayerPrefs.GetInt(RingPref) == 1)
				{
					RingObject.SetActive(true);
				}
				if (PlayerPrefs.GetInt(HiltPref) == 1)
				{
					HiltObject.SetActive(true);
				}
				
				// UsedOnce makes SetForOfferingM skip the inventory check and the dialog.
				if 
					(
						PlayerPrefs.GetInt(HadMementoPref) == 1
						)
				{
					UsedOnce = true;
				}

			}



		}
		
	}

	/// <summary>
	/// Keeps the sprite's RGB and replaces only its alpha.
	/// </summary>
	void MakeSpritterAlphaColorM(tk2dSprite Pritter, float ToMake)
	{	Pritter.color = new Color (Pritter.color.r, Pritter.color.g, Pritter.color.b, ToMake);	}


	void Update () 
	{
		// Nothing runs until the player exists; a null InventP is the cue to cache the player's
		// components once.
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if (InventP == null)
			{
				Explorert = PlayerS.GetComponent<Explore_Movement>();
				InventP = PlayerS.GetComponent<PlayerInventory>();
			}
			UberControlMethod();
		}
	}

	void OnGUI()
	{
		if (CurrMode == Modes.Offering)
		{
			GuiDrawMethod();
		}
	}
	void UberControlMethod()
	{
		// Offering input is handled here, but its drawing happens in OnGUI.
		switch (CurrMode)
		{
		case Modes.Idle:
			IdlingMethod();
			break;
		case Modes.Offering:
			OfferingMethod();
			break;
		case Modes.AppearingMemento:
			MementoAppearingM();
			break;
		case Modes.Fading:
			FadingMethod();
			break;
		case Modes.Faded:
			FadedMethod();
			break;
		case Modes.Talking:
			TalkingM();
			break;
		}
	}

	void MementoAppearingM()
	{
		// Values[2] is refreshed each frame, so both sub-steps measure progress against the
		// current time.
		Values[2].ParamValue = Time.time;

		switch (CurrOfferState)
		{
		case OfferingStates.Appearing:
			MemAppearingM();
			break;
		case 
		OfferingStates.Unfading
			:
			MemFadingM();
			break;
		}
	}

	void MemFadingM()
	{
		// Overlay alpha is 1 - t. Example: start 12, end 13, now 12.25 → t 0.25, alpha 0.75.
		Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		switch (EnablingSelect)
		{
		case OfferingSelection.Helmet:
			MakeSpritterAlphaColorM(HelmetWhite, 1.0f-Values[3].ParamValue);
			break;
		case OfferingSelection.Amulet:
			MakeSpritterAlphaColorM(AmuletWhite, 1.0f-Values[3].ParamValue);
			break;
		case OfferingSelection.Hilt:
			MakeSpritterAlphaColorM(HiltWhite, 1.0f-Values[3].ParamValue);
			break;
		case OfferingSelection.Ring:
			MakeSpritterAlphaColorM(RingWhite, 1.0f-Values[3].ParamValue);
			break;
		}
		// Past the end time the player is released and Idle resumes; Idle then moves to Fading if
		// this was the fourth item.
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = Modes.Idle;
		}
	}

	void MemAppearingM()
	{
		// Example: start 10 with Values[4] = 2 gives end 12; at 11, t is 0.5 and the overlay alpha
		// is 0.5.
		Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);

		switch (EnablingSelect)
		{
		case OfferingSelection.Helmet:
			MakeSpritterAlphaColorM(HelmetWhite, Values[3].ParamValue);

			break;
		case OfferingSelection.Amulet:
			MakeSpritterAlphaColorM(AmuletWhite, Values[3].ParamValue);
			break;
		case OfferingSelection.Hilt:
			MakeSpritterAlphaColorM(HiltWhite, Values[3].ParamValue);
			break;
		case OfferingSelection.Ring:
			MakeSpritterAlphaColorM(RingWhite, Values[3].ParamValue);
			break;
		}
		
		// InverseLerp clamps to 0..1, so t becomes exactly 1 once the current time reaches the end
		// time.
		if (Values[3].ParamValue >= 1.0f)
		{
			switch (EnablingSelect)
			{
			case OfferingSelection.Helmet:
				HelmetObject.SetActive(true);
				AppearParticlerObjt.transform.position = HelmetWhite.gameObject.transform.position;
				break;
			case OfferingSelection.Amulet:
				AmuletObject.SetActive(true);
				AppearParticlerObjt.transform.position = AmuletWhite.gameObject.transform.position;
				break;
			case OfferingSelection.Hilt:
				HiltObject.SetActive(true);
				AppearParticlerObjt.transform.position = HiltWhite.gameObject.transform.position;
				break;
			case OfferingSelection.Ring:
				RingObject.SetActive(true);
				AppearParticlerObjt.transform.position = RingWhite.gameObject.transform.position;
				break;
			}
			// Shifts the particle object one unit along negative z from the overlay's position.
			AppearParticlerObjt.transform.position = AppearParticlerObjt.transform.position + (Vector3.back * 1.0f);

			Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);

			ObjectPool.Spawn(WhiteFlashFab);
			AppearParticlerObjt.GetComponent<ParticleSystem>().Play();

			//re-set timer & next stage
			Values[1].ParamValue = Values[2].ParamValue;
			// The fade-out window uses Values[5] as its length, not the appear length Values[4].
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			CurrOfferState = OfferingStates.Unfading;
		}
	}

	void FadedMethod()
	{
		// The muted music, the sound and the activation happen only if the Transitioner is
		// inactive; Start's Faded path has already activated it, so they don't replay.
		if (Transitioner.activeInHierarchy == false)
		{
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
			Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
			
			Transitioner.SetActive(true);
		}
		if (GetComponent<BoxCollider>().enabled)
		{
			Trackingtong.ActionIconEnabler(InteractingIcon, false);
			GetComponent<BoxCollider>().enabled = false;
		}
		// Disabling the script stops Update, so this handler runs once.
		this.enabled = false;
	}

	void FadingMethod()
	{
		if (GetComponent<BoxCollider>().enabled)
		{
			Trackingtong.ActionIconEnabler(InteractingIcon, false);
			GetComponent<BoxCollider>().enabled = false;
		}
		// Each channel drops by FadeSpeed while above zero and alpha stays 1; a channel can end
		// slightly below zero on its last step.
		if (Portrait.color.r > 0.0f)
		{
			Portrait.color = new Color(Portrait.color.r - FadeSpeed, Portrait.color.g, Portrait.color.b, 1.0f);
		}
		if (Portrait.color.g > 0.0f)
		{
			Portrait.color = new Color(Portrait.color.r, Portrait.color.g - FadeSpeed, Portrait.color.b, 1.0f);
		}
		if (Portrait.color.b > 0.0f)
		{
			Portrait.color = new Color(Portrait.color.r, Portrait.color.g, Portrait.color.b - FadeSpeed, 1.0f);
		}
		// The placed objects copy the portrait's colour, so everything darkens together.
		HelmetSpritter.color = Portrait.color;
		AmuletSpritter.color = Portrait.color;
		RingSpritter.color = Portrait.color;
		HiltSpritter.color = Portrait.color;

		// Only red is tested; from white it reaches zero after about 50 steps of 0.02.
		if (Portrait.color.r <= 0.0f)
		{
			PlayerPrefs.SetInt(OverPref, 1);
			CurrMode = Modes.Faded;
		}
	}

	void IdlingMethod()
	{
		SetForOfferingM();
	}

	void SetForOfferingM()
	{
		// With all four placed, the fade starts whether or not the player is present.
		if (HelmetObject.activeInHierarchy && 
		    AmuletObject.activeInHierarchy && 
		    RingObject.activeInHierarchy && 
		    HiltObject.activeInHierarchy)
		{
			CurrMode = Modes.Fading;
		}
		else
		{

			// The icon is visible whenever the player is inside the trigger.
			Trackingtong.ActionIconEnabler(InteractingIcon, PlayerHere);

			if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorert))
			{


				if (UsedOnce == false)
				{
					bool InventoryContainsAnyStatue; 
					InventoryContainsAnyStatue = false;
					// Items 37–40 are the slot items: ring 37, amulet 38, helmet 39, hilt 40, as
					// mapped in OfferingSelectMethod.
					for (int i = 37; i <= 40; i++)
					{
						if (InventP.CheckIfInventoryContains(i))
						{
							InventoryContainsAnyStatue = true;
						}
					}
					
					if (InventoryContainsAnyStatue)
					{
						
						// Saved as soon as the screen opens, before any item is placed, so later
						// visits skip this check.
						PlayerPrefs.SetInt(HadMementoPref, 1);
						UsedOnce = true;

						Explorert.Over_State = Explore_Movement.Player_States.Interacting;
						PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
						CurrSelec = OfferingSelection.None;
						CurrMode = Modes.Offering;
					}
					else
					{//DIALOGO!!!
						// Without any slot item the dialog is shown; TalkingM waits for the dialog
						// component to disable itself.
						Explorert.Over_State = Explore_Movement.Player_States.Interacting;
						PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
						Dialogger.enabled = true;
						CurrSelec = OfferingSelection.None;
						CurrMode = Modes.Talking;
					}
				}
				else
				{
					Explorert.Over_State = Explore_Movement.Player_States.Interacting;
					PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
					CurrSelec = OfferingSelection.None;
					CurrMode = Modes.Offering;

				}



			}
		}
	}

	void TalkingM()
	{
		// Only the mode changes here; the player state is left as it is.
		if (Dialogger.enabled == false)
		{
			CurrMode = Modes.Idle;
		}
	}

	void LegendChangerIcon()
	{
		// Only these two input types draw a legend; other types draw none.
		switch (Explorert.CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
			GUI.DrawTexture(IconsRects[8], Icons[7]);
			break;
		case Explore_Movement.InputType.PcController:
			GUI.DrawTexture(IconsRects[8], Icons[8]);
			break;
		}
	}
	Matrix4x4 Matrixt;
	void GuiDrawMethod()
	{
		// The background is drawn with the identity matrix so it fills the screen in pixels; the
		// icons then use the adjusted matrix.
		Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);

		GUI.matrix = Matrix4x4.identity;
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Icons[0]);
		GUI.matrix = Matrixt;

		IconDrawingMethod(HelmetObject, Icons[1], IconsRects[0], 39);
		IconDrawingMethod(AmuletObject, Icons[2], IconsRects[2], 38);
		IconDrawingMethod(RingObject, Icons[3], IconsRects[3], 37);
		IconDrawingMethod(HiltObject, Icons[4], IconsRects[1], 40);

		ArrowDrawingMethod();
		LegendChangerIcon();
	}

	/// <summary>
	/// Draws a slot icon only while its object is unplaced: white if the item is held, black
	/// otherwise. GUI.color stays set until ArrowDrawingMethod resets it.
	/// </summary>
	void IconDrawingMethod(GameObject Objecto, Texture2D Icon,  Rect Pos, int ItemId)
	{
		if (Objecto.activeInHierarchy == false)
		{
			if (InventP.CheckIfInventoryContains(ItemId))
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = Color.black;
			}
			GUI.DrawTexture(Pos, Icon);
		}
	}

	void ArrowDrawingMethod()
	{
		GUI.color = Color.white;
		// Helmet and hilt share Icons[6], amulet and ring share Icons[5], each drawn at its own
		// rect.
		switch (CurrSelec)
		{
		case OfferingSelection.None:
			break;
		case OfferingSelection.Helmet:
			GUI.DrawTexture(IconsRects[4], Icons[6]);
			break;
		case OfferingSelection.Hilt:
			GUI.DrawTexture(IconsRects[5], Icons[6]);
			break;
		case OfferingSelection.Amulet:
			GUI.DrawTexture(IconsRects[6], Icons[5]);
			break;
		case OfferingSelection.Ring:
			GUI.DrawTexture(IconsRects[7], Icons[5]);
			break;
		}
	}
	bool LimitedSelc;
	/// <summary>
	/// Set on a stick move and cleared only when both axes return to -0.5..0.5, so one push moves
	/// the selection once.
	/// </summary>
	bool LimitedMove;
	void OfferingMethod()
	{
		// Up → helmet, down → ring, left → amulet, right → hilt; the availability checks inside
		// use these exact objects, so the argument order must match.
		OfferingSwitchingMethod(OfferingSelection.Helmet, OfferingSelection.Ring, OfferingSelection.Amulet, OfferingSelection.Hilt);

		OfferingSelectMethod();
	}

	void OfferingSelectMethod()
	{
		switch (CurrSelec)
		{
		case OfferingSelection.None:
			SelectPressMethod();
			break;
		case OfferingSelection.Helmet:
			SelectPressMethod(HelmetObject, HelmetPref, 39);
			break;
		case OfferingSelection.Amulet:
			SelectPressMethod(AmuletObject, AmuletPref, 38);
			break;
		case OfferingSelection.Ring:
			SelectPressMethod(RingObject, RingPref, 37);
			break;
		case OfferingSelection.Hilt:
			SelectPressMethod(HiltObject, HiltPref, 40);
			break;
		}
	}

	void SelectPressMethod()
	{
		// With nothing selected, button 1 is the only action and cancels.
		if (Input.GetButtonDown("joystick button 1"))
		{
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = Modes.Idle;
		}
	}
	void SelectPressMethod(GameObject TargetObject, string ObjectPress, int ItemID)
	{
		// Placing needs the item in the inventory; without it only cancel works.
		if (InventP.CheckIfInventoryContains(ItemID))
		{
			if (Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
			{
				// The pref is saved and the item removed at once, before the appear animation
				// runs.
				PlayerPrefs.SetInt(ObjectPress, 1);
				InventP.RemoveItem(ItemID);
				Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);

				// Timer: it starts now and ends Values[4] seconds later.
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				CurrOfferState = OfferingStates.Appearing;
				EnablingSelect = CurrSelec;
				CurrSelec = OfferingSelection.None;
				CurrMode = Modes.AppearingMemento;
			}
		}

		// Cancel is checked after placement, in the same frame.
		if (Input.GetButtonDown("joystick button 1"))
		{
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = Modes.Idle;
		}
	}

	/// <summary>
	/// Returns true only when all three objects are active; the passed Turner is overwritten at
	/// once, so its value has no effect.
	/// </summary>
	bool CheckForLast(bool Turner, GameObject Check1, GameObject Check2, GameObject Check3)
	{
		Turner = true;
		if (Check1.activeInHierarchy == false)
		{
			Turner = false;
		}
		if (Check2.activeInHierarchy == false)
		{
			Turner = false;
		}
		if (Check3.activeInHierarchy == false)
		{
			Turner = false;
		}
		return Turner;
	}

	/// <summary>
	/// Returns true only when all four objects are active.
	/// </summary>
	bool CheckForLast(GameObject Check1, GameObject Check2, GameObject Check3, GameObject Check4)
	{
		bool Turner = true;
		if (Check1.activeInHierarchy == false)
		{
			Turner = false;
		}
		if (Check2.activeInHierarchy == false)
		{
			Turner = false;
		}
		if (Check3.activeInHierarchy == false)
		{
			Turner = false;
		}
		if (Check4.activeInHierarchy == false)
		{
			Turner = false;
		}
		return Turner;
	}

	void OfferingSwitchingMethod(OfferingSelection Up, OfferingSelection Down, OfferingSelection Left, OfferingSelection Right)
	{
		// With both axes inside ±0.5, stick movement is rearmed.
		if (Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f &&
			Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f)
		{
			LimitedMove = false;
		}
		// At most one direction per frame, tried in the order up, down, left, right, and only
		// toward an unplaced slot; a slot whose item isn't held can still be selected.
		if (Input.GetAxis("Y axis") > 0.5f && LimitedMove == false && HelmetObject.activeInHierarchy == false)
		{
			CurrSelec = Up;
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			LimitedMove = true;
		}
		else if (Input.GetAxis("Y axis") < -0.5f && LimitedMove == false && RingObject.activeInHierarchy == false)
		{
			CurrSelec = Down;
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			LimitedMove = true;
		}
		else if (Input.GetAxis("X axis") < -0.5f && LimitedMove == false && AmuletObject.activeInHierarchy == false)
		{
			//Left Stick to the Left
			CurrSelec = Left;
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			LimitedMove = true;
		}
		else if (Input.GetAxis("X axis") > 0.5f && LimitedMove == false && HiltObject.activeInHierarchy == false)
		{
			//Left Stick to the Right
			CurrSelec = Right;
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			LimitedMove = true;
		}
	}


	
	
}
