/*
 * Runs the player's inventory pause toggle, the idle look-up/look-down poses, the hit light and
 * particle effects, the beat note chain, faceplant lockout and recovery, and burst damage against
 * normal enemies and each boss type. A burst strike goes from BurstDamageProcessMethod to the
 * enemy or boss hitting method. An off-beat strike there deals small damage, shows plain hit
 * effects, resets the note chain and charges stamina. An on-beat strike scales damage by BeatMult
 * and plays the note effects, which advance the chain. NotesCounter and BeatMult are the shared
 * state: each note sound moves the counter, the counter sets BeatMult and the note colour, and
 * AttackRounderM multiplies damage by BeatMult. Inventory toggling uses PressedInventory as a
 * latch that only a key release clears, so a held key toggles the menu once.
 */
using UnityEngine;
using System;
using UI = UnityEngine.UI;

public partial class Explore_Movement : MonoBehaviour
{
	//Inventory displayer. Displays different menu depending on state, pauses game
	private void InventoryDisplayer(Player_States State)
	{
		//Hitting slot button the first time opens menu
		//Second time closes it
		if (PInventory.enabled == true)
		{
			// While the inventory is shown, the overall state is forced to Paused. The switch
			// below still runs on State as it was passed in, so this assignment does not change
			// which case runs in this call.
			if (PInventory.DisplayInventory == true && Over_State != Player_States.Paused)
			{
				Over_State = Player_States.Paused;
			}

			switch (State)
			{
				// Exploring while the inventory is still shown means the menu was left open. It is
				// closed with the same steps a close key uses, before any opening input is read.
				case Player_States.Exploring:
					if (PInventory.DisplayInventory == true)
					{
						// Setting the latch here also blocks the opening check further down in
						// this same call, so the menu cannot close and reopen in one frame.
						PressedInventory = true;
						Over_State = Player_States.Exploring;
						if (Pause != null)
						{
							AuSource2.PlayOneShot(Pause);
						}
						PInventory.DisplayInventory = false;
					}

					switch (CurrentInput)
					{
				case InputType.MouseAndKey:
					// Keyboard mode also accepts the pad's button 6, so either toggle key opens
					// the menu.
					if (Input.GetKeyDown(KeyCode.I) || Input.GetButtonDown("joystick button 6"))
					{
						//If you are clear to press
						if (PressedInventory == false)
						{
							// Opening needs ground under the player, a non-intro scene and a
							// finished victory effect. If any of these fails, the press does
							// nothing and the latch stays clear.
							if (GroundBelow == true && NonIntroScenes == true && Trackingtong.CheckIfVictoryEffectDoneM () == true)
								{
								// With the journal locked, the press uses the journal card instead
								// of opening the menu, and the game is not paused.
								if (PInventory.JournalLocked == false)
								{
									PressedInventory = true;
									Over_State = Player_States.Paused;

									if (Pause != null)
									{
										AuSource2.PlayOneShot(Pause);
									}

									// The inventory is prepared before DisplayInventory is set to
									// true, so it is ready when it is first drawn.
									PInventory.ShieldActM();
									PInventory.BounceStarterM();
									PInventory.ReSlotted = false;
									PInventory.CanDrawInv = true;
									PInventory.DisplayInventory = true;
									//Deactivates Liza's reminder
									Trackingtong.DeactivateLizaReminder();
								}
								else
								{
									PInventory.ItemsUser.UseJournalCardM(gameObject);
								}  
							}
						}
					}
					break;
				case InputType.PcController:
					// Controller mode follows the same opening rules but listens only to button 6.
					if (Input.GetButtonDown("joystick button 6"))
					{
						if (PressedInventory == false)
						{
							if (GroundBelow == true && NonIntroScenes == true && Trackingtong.CheckIfVictoryEffectDoneM () == true)
							{
								if (PInventory.JournalLocked == false)
								{
									PressedInventory = true;
									Over_State = Player_States.Paused;

									if (Pause != null)
									{
										AuSource2.PlayOneShot(Pause);
									}

									PInventory.ShieldActM();
									PInventory.BounceStarterM();
									PInventory.ReSlotted = false;
									PInventory.CanDrawInv = true;
									PInventory.DisplayInventory = true;
									//Deactivates Liza's reminder
									Trackingtong.DeactivateLizaReminder();
								}
								else
								{
									PInventory.ItemsUser.UseJournalCardM(gameObject);
								}  
							}
						}
					}
					break;
					}
					break;
				case Player_States.Paused:
					// ESjacks holds whether the pause menu component is enabled. While it is
					// enabled, the inventory close keys below are ignored.
					var ESjacks = GetComponent<PauseMenuScript>().enabled;

					//Un checked
					if (ESjacks == false)
					{
						switch (PInventory.DisplayInventory)
						{
							case false:
								break;
							case true:
							switch (CurrentInput)
							{
							case InputType.MouseAndKey:
								// Close keys in keyboard mode are I, Escape, pad button 6, or D
								// when Trackingtong reports no controller connected.
								if (Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("joystick button 6") || 
								                             (Trackingtong.CheckBoolIfControllerConnectedM () == false && Input.GetKeyDown(KeyCode.D)))
								{
									if (PressedInventory == false)
									{
										PressedInventory = true;
										Over_State = Player_States.Exploring;
										if (Pause != null)
										{
											AuSource2.PlayOneShot(Pause);
										}
										PInventory.DisplayInventory = false;
									}
								}
								break;
							case InputType.PcController:
								// The controller closes with button 6 or button 1. Both go through
								// the latch, so if both are pressed in one frame only the first
								// one acts.
								if (Input.GetButtonDown("joystick button 6"))
								{
									if (PressedInventory == false)
									{
										PressedInventory = true;
										Over_State = Player_States.Exploring;
										if (Pause != null)
										{
											AuSource2.PlayOneShot(Pause);
										}
										PInventory.DisplayInventory = false;
									}
								}

								if (Input.GetButtonDown("joystick button 1"))
								{
									if (PressedInventory == false)
									{
										PressedInventory = true;
										Over_State = Player_States.Exploring;
										if (Pause != null)
										{
											AuSource2.PlayOneShot(Pause);
										}
										PInventory.DisplayInventory = false;
									}
								}
								break;
							}
							break;
						}
					}

					break;
				// Being tossed closes a shown inventory at once, without waiting for a key.
				case Player_States.Tossed:
					if (PInventory.DisplayInventory == true)
					{
						PressedInventory = true;
						Over_State = Player_States.Exploring;

						if (Pause != null)
						{
							AuSource2.PlayOneShot(Pause);
						}

						PInventory.DisplayInventory = false;
					}

					break;
			}

			// The latch is cleared only when a toggle key is released. In keyboard mode the
			// release list matches the close keys; in controller mode it is buttons 6 and 1.
			switch (CurrentInput)
			{
				case InputType.MouseAndKey:
					if ((Input.GetKeyUp(KeyCode.I) || Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("joystick button 6") ||
					     (Trackingtong.CheckBoolIfControllerConnectedM () == false && Input.GetKeyUp(KeyCode.D))))
					{
						if (PressedInventory == true)
						{
							PressedInventory = false;
						}
					}
					break;
				case InputType.PcController:
					if (Input.GetButtonUp("joystick button 6") || Input.GetButtonUp("joystick button 1"))
					{
						if (PressedInventory == true)
						{
							PressedInventory = false;
						}
					}
					break;
			}
		}
	}

	//Non controller left right limitter
	void NoLeftyRigtherMethod()
	{
	}

    //Looking up/down  
    void LookUpAndDownMethod()
	{
		switch (CurrentInput)
		{
			case InputType.MouseAndKey:
				// Look poses play only when Trackingtong's check accepts both the x and z velocity
				// against 0 with an offset of 0.01, and the player is exploring and grounded.
				if (Trackingtong.CheckIfValueIfBetweenOffsetM (GetComponent<Rigidbody> ().velocity.x, 0f, 0.01f) == true)
				{
					if (Trackingtong.CheckIfValueIfBetweenOffsetM (GetComponent<Rigidbody> ().velocity.z, 0f, 0.01f) == true)
					{
						if (Over_State == Player_States.Exploring)
						{
							if (Exp_State == Exploring_States.Grounded)
							{
								TopLeft = false;
                                if (CheckSimpleForAboveY())
                                {
                                    // Clips 13 and 12 are played for the right and left flags
                                    // while looking above. The IsPlaying guard stops the clip from
                                    // restarting on every call.
                                    if (right == true && (Animatrix.IsPlaying(Anims[13].Text) == false))
                                    {
                                        Animatrix.Play(Anims[13].Text);
                                    }
                                    if (left == true && (Animatrix.IsPlaying(Anims[12].Text) == false))
                                    {
                                        Animatrix.Play(Anims[12].Text);
                                    }
                                }
                                // Looking below uses clips 15 and 14. If the above and below
                                // checks both pass, this Play call is the last one issued.
                                if (CheckSimpleForBelowY())
							{
										if (right == true && (Animatrix.IsPlaying (Anims [15].Text) == false))
										{
											Animatrix.Play (Anims [15].Text);
										}
										if (left == true && (Animatrix.IsPlaying (Anims [14].Text) == false))
										{
											Animatrix.Play (Anims [14].Text);
										}
							}
						}
					}
				}
				} 
				break;
			case InputType.PcController:
				if (Trackingtong.CheckIfValueIfBetweenOffsetM (GetComponent<Rigidbody> ().velocity.x, 0f, 0.01f) == true)
				{
					if (Trackingtong.CheckIfValueIfBetweenOffsetM (GetComponent<Rigidbody> ().velocity.z, 0f, 0.01f) == true)
					{
						if (Over_State == Player_States.Exploring)
						{
							if (Exp_State == Exploring_States.Grounded)
							{
								TopLeft = false;
                                // The controller branch checks below first and above second, the
                                // reverse of the keyboard branch. If both pass, the above clip is
                                // the last one played here.
                                if (CheckSimpleForBelowY())
                                {
                                    if (right == true && (Animatrix.IsPlaying(Anims[15].Text) == false))
                                    {
                                        Animatrix.Play(Anims[15].Text);
                                    }
                                    if (left == true && (Animatrix.IsPlaying(Anims[14].Text) == false))
                                    {
                                        Animatrix.Play(Anims[14].Text);
                                    }
                                }
                                if (CheckSimpleForAboveY())
							{
										if (right == true && (Animatrix.IsPlaying (Anims [13].Text) == false))
										{
											Animatrix.Play (Anims [13].Text);
										}
										if (left == true && (Animatrix.IsPlaying (Anims [12].Text) == false))
										{
											Animatrix.Play (Anims [12].Text);
										}
							}
						}
					}
				}
				} 
				break;
		}
	}

	/// <summary>
	/// Methd that makes the enemy hitting effects: achwing light, and gameobject sword effect
	/// </summary>
	/// <param name="RecieverRight">If recieving object is a player</param>
	void AttackEffectsMethod(GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, Boolean RecieverRight)
	{
		// The light takes x from the impact point and y from the enemy. Its z is 0.12 below the
		// enemy's, against 0.03 for the particles. The intensity goes back to 1 on every hit.
		var FinMagIm = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z - 0.12f);
		LightObject.transform.position = FinMagIm;
		LightComp.intensity = 1f;

		LightObject.SetActive(true);

		// The particle choice reads the Attack_HUD_Select field, not the TypeOfAttack argument.
		AttackParticlesChooserM(HittedEnemy, ImpactPoint);
	}
	void NormalAttackParticlerAblerM(GameObject Objt, GameObject HittedEnemy, Vector3 ImpactPoint)
	{
		// Each particle object is placed at the impact x, the enemy's y and the enemy's z minus
		// 0.03, then enabled before Play is called.
		Objt.transform.position = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z - 0.03f);
		Objt.SetActive(true);
		Objt.GetComponent<ParticleSystem>().Play();
	}

	void AttackEffectsMetho2 (GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, Boolean RecieverRight) {
		// Differs from AttackEffectsMethod only in y: this one uses the impact point's height
		// instead of the enemy's position height.
		var FinMagIm = new Vector3(ImpactPoint.x, ImpactPoint.y, HittedEnemy.transform.position.z - 0.12f);
		LightObject.transform.position = FinMagIm;
		LightComp.intensity = 1f;

		LightObject.SetActive(true);

		AttackParticlesChooserM(HittedEnemy, ImpactPoint);
	}

	void AttackParticlesChooserM (GameObject HittedEnemy, Vector3 ImpactPoint) {
		switch (Attack_HUD_Select) {
			case Attack_HUD_Objects.Slingshot:
				NormalAttackParticlerAblerM (SlingParticleObjt, HittedEnemy, ImpactPoint);
				break;
			case Attack_HUD_Objects.Sword:
				// Sword particles follow the charge flags. No charge gives the standard effect,
				// ChargedSword1 alone gives blue, and both flags give red. A selection other than
				// these three weapons spawns no particles.
				if (ChargedSword1 == false) {
					NormalAttackParticlerAblerM (SwordParticleObjt, HittedEnemy, ImpactPoint);
				} else if (ChargedSword2 == false) {
					NormalAttackParticlerAblerM (SwordBlueParticleObjt, HittedEnemy, ImpactPoint);
				} else {
					NormalAttackParticlerAblerM (SwordRedParticleObjt, HittedEnemy, ImpactPoint);
				}
				break;
			case Attack_HUD_Objects.Hammer:
				NormalAttackParticlerAblerM (HammerParticleObjt, HittedEnemy, ImpactPoint);
				break;
		}
	}

	/// <summary>
	/// Methd that makes the enemy hitting effects: achwing light, and gameobject sword effect
	/// </summary>
	/// <param name="RecieverRight">If recieving object is a player</param>
	void NotesEffectsMethod(GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, Boolean RecieverRight)
	{
		//Particles are centered on enemy							    
		var FinMagIm = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z);
		// The same layering as the hit effects is used: the light is offset 0.12 on z, the notes
		// 0.03.
		LightObject.transform.position = new Vector3(FinMagIm.x, FinMagIm.y, FinMagIm.z - 0.12f);
		Notes1Objt.transform.position = new Vector3(FinMagIm.x, FinMagIm.y, FinMagIm.z - 0.03f);
		Notes2Objt.transform.position = new Vector3(FinMagIm.x, FinMagIm.y, FinMagIm.z - 0.03f);
		LightComp.intensity = 1f;

		LightObject.SetActive(true);

		// NoteSoundingM advances NotesCounter before it is used below.
		NoteSoundingM();

		//Sets the notes on player according to the form of measure it is in
		if (CurrBattleState == PlayerBattleStates.Bursting) {
			// ActivateBeatNumber gets the counter after that advance, minus one. From a counter of
			// 0 it receives 1, because the first note jumps the counter to 2.
			ActivateBeatNumber (NotesCounter - 1, FinMagIm);
		}

		Notes1Particles.Play ();
		Notes2Particles.Play ();

		// The floating letters go on the TouchedEnemy field, not on the HittedEnemy argument.
		Trackingtong.MakeLetters (TouchedEnemy, NumberersSpawnerScr.AdditActs.Groovy);
        //Make the flying numbers

		if (CurrBattleState == PlayerBattleStates.Bursting) {
			// The burst particler is looked up by its clone name on each burst note.
			// GameObject.Find returns null when no active object has that name, so the particler
			// must be spawned and active here.
			GameObject.Find ("Burst Particler Objt(Clone)").GetComponent<BurstKiFabManagerScr> ().PlayBeatParticler ();
		}
        //PlaysThe beating star raining around player when doing beed damage

        //Swoordnote activator
        if (BeatBox != null)
		{
			// When the beat box has KillBeat set, Beated is cleared after a note hit.
			if (BeatBox.KillBeat == true)
			{
				BeatBox.Beated = false;
			}
		}
        //Beated false sends the enemy star back to rain
	}

	void NoteSoundingM () {
		if (CurrBattleState == PlayerBattleStates.Bursting) {
			BurstNoteSoundingM ();
		} else {
			NonBurstNoteSoundingM ();
		}
	}

	void NonBurstNoteSoundingM () {
		// Outside a burst, the first note sound always plays. The counter jumps from 0 to 2 on the
		// first note, then goes up by one per note.
		if (NotesCounter == 0) {
			Trackingtong.PlayOneShotOnSecondary (NoteSounds [0]);		
			NotesCounter += 2;
		} else {
			Trackingtong.PlayOneShotOnSecondary (NoteSounds [0]);		
			NotesCounter++;
		}

		// BeatMult becomes 1 plus Values[80].ParamValue, for example 0.25 gives 1.25, with note
		// colour index 0 whatever the counter is.
		RaiseTheMultM (1f + (1f * Values [80].ParamValue), 0);
	}

	void BurstNoteSoundingM () {
		//Sound the notes
		if (NotesCounter <= (NoteSounds.Length - 1)) {
			if (NotesCounter == 0) {
				Trackingtong.PlayOneShotOnSecondary (NoteSounds [NotesCounter]);		
				NotesCounter += 2;
			} else {
				Trackingtong.PlayOneShotOnSecondary (NoteSounds [NotesCounter]);		
				NotesCounter++;
			}
		} else if (NotesCounter >= NoteSounds.Length) {
			Trackingtong.PlayOneShotOnSecondary (NoteSounds [NoteSounds.Length - 1]);
		}

		// For a counter from 1 to 10, BeatMult is 1 + 0.2 × counter and the colour index is
		// counter − 1. For example, the first burst note leaves the counter at 2, giving 1.4 and
		// colour 1. Above 10, both stay as they were. NoteColors needs an entry at counter − 1 for
		// each counter reached.
		switch (NotesCounter) {
			case 1:
				RaiseTheMultM (1.2f, NotesCounter - 1);
				break;
			case 2:			
				RaiseTheMultM (1.4f, NotesCounter - 1);
				break;
			case 3:
				RaiseTheMultM (1.6f, NotesCounter - 1);
				break;
			case 4:
				RaiseTheMultM (1.8f, NotesCounter - 1);
				break;
			case 5:			
				RaiseTheMultM (2f, NotesCounter - 1);
				break;
			case 6:
				RaiseTheMultM (2.2f, NotesCounter - 1);
				break;
			case 7:			
				RaiseTheMultM (2.4f, NotesCounter - 1);
				break;
			case 8:
				RaiseTheMultM (2.6f, NotesCounter - 1);
				break;
			case 9:			
				RaiseTheMultM (2.8f, NotesCounter - 1);
				break;
			case 10:
				RaiseTheMultM (3f, NotesCounter - 1);
				break;
		}
	}

	private void ActivateBeatNumber (int NumberToAct, Vector3 ImpactPos) {
	}

	/// <summary>
	/// Counterpart of ActivateBeatNumber, which is empty in this version of the game: there are no
	/// beat number objects to switch off.
	/// </summary>
	void DeactivateNumbers () {
	}

	/// <summary>
	/// Multiplier and note colour are always set together, so the particles' colour matches the
	/// current multiplier.
	/// </summary>
	private void RaiseTheMultM (float Val, int ColorNumber) {
		BeatMult = Val;
		NotesColorSettingM (NoteColors[ColorNumber]);
	}

	private void RaiseTheMultM (float Val, int ColorNumber, string PrefToCheck) {
		// Applies only when the PlayerPrefs int under that key is 1. A missing key reads as 0, so
		// nothing changes.
		if (PlayerPrefs.GetInt (PrefToCheck) == 1) {
			BeatMult = Val;
			NotesColorSettingM (NoteColors[ColorNumber]);
		}
	}

	void NotesColorSettingM (Color ToSet) {
		Notes1Particles.startColor = ToSet;
		Notes2Particles.startColor = ToSet;
	}

	public void NoteSoundsResetter()
	{
		// The chain is cleared only when UseBeat is set. Otherwise the counter and multiplier keep
		// their values through misses.
		if (UseBeat == true)
		{
		NotesCounter = 0;
		BeatMult = 1f;
		}
	}

	int AttackRounderM (int BaseAttack) {
		// For example, base 5 × 1.4 gives 7. RoundToInt sends an exact .5 to the even number, so 3
		// × 1.5 = 4.5 gives 4.
		var MagmaRange = Mathf.RoundToInt (BaseAttack * BeatMult);
		return MagmaRange;
	}
	//Facplanting
	void FacePlantingMethod()
	{
		// ButtonPresses is zeroed only on the first call of a faceplant. Faceplanted then stays
		// true, so later calls do not zero it again.
		if (Faceplanted == false)
		{
			ButtonPresses = 0;	
			Faceplanted = true;
		}	
		
		if (Over_State == Player_States.FacePlanting)
		{
			// The tap prompt is enabled through Trackingtong on every call while faceplanted.
			Trackingtong.ObjectCheckEnabler(StickedTapPresser);
			FacePlanterNoUppingM();
			MovementVector.x = 0f;

			//Test ResetsMomentum
			GetComponent<Rigidbody>().velocity =new Vector3(0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);


			//Initial Input for faceplanted method	
			switch (CurrentInput)
			{
				case InputType.MouseAndKey:
					// Combat Y is read as an axis, not a press, so holding it above 0.75 calls
					// recovery on every call, unlike the button.
					if (Input.GetButtonDown ("joystick button 0") || Input.GetAxis("Combat Y") > 0.75f)
					{
						FacePlantingRecoveryMethod();
					}
					break;
				case InputType.PcController:
					if (Input.GetButtonDown ("joystick button 0"))
					{
						FacePlantingRecoveryMethod();
					}
					break;
			}
		}
	}

	/// <summary>
	/// A faceplanted player stays down: any upward speed is cut, so only a recovery press gets the
	/// player up (FacePlantingRecoveryMethod).
	/// </summary>
	void FacePlanterNoUppingM()
	{
		if (MovementVector.y > 0f)
		{
			MovementVector.y = 0f;
		}
	}

	//Called anytime loop is met while
	void FacePlantingRecoveryMethod()
	{
		// A recovery input starts FacePlantingRutine from the current x only when fewer than 3
		// presses are counted and no recovery is running. The recovering flag stops a second
		// start. Any other input ends the faceplant.
		if (ButtonPresses < 3 && recovering == false)
		{
			recovering = true;
			StartCoroutine(FacePlantingRutine(transform.position.x));
		}
		else
		{
			//Deactivates thing
			if (StickedTapPresser.activeInHierarchy == true)
			{
				StickedTapPresser.SetActive(false);
			}
			// The coroutine is stopped by name and the player returns to Exploring, whatever the
			// press count.
			StopCoroutine("FacePlantingRutine");
			Over_State = Player_States.Exploring;
			//Jumps if player is on ground
			if (GroundBelow == true)
			{
				// Leaving a faceplant on the ground jumps at once, and Jumped is marked after the
				// jump press.
				GroundJumpingPressMethod();
				Jumped = true;
			}
		}
	}
	/// <summary>
	/// A burst strike lands at once (SixthTutorialManagerScr calls it right after BurstSwordUseM).
	/// The shared hit field is refreshed along the facing first, because the boss effects read
	/// hit.point; the touched enemy or boss then takes the burst damage.
	/// </summary>
	public void BurstDamageProcessMethod () {
		// If neither EnemyRight nor EnemyLeft is set, no cast is made and hit keeps its earlier
		// value.
		if (EnemyRight) {
			CastHitM(transform.right);
		} else if (EnemyLeft) {
			CastHitM(-transform.right);
		}
		if (TouchedEnemy != null) {
			// A normal enemy health script is checked before a boss one, and both use
			// CharacterSounds[5] as the hit sound.
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript> ()) {
				BurstEnemyHittingMethod (TouchedEnemy.GetComponent<EnemyHealthPointsScript> (), CharacterSounds[5].Clip, PlayerPower);
			} else if (TouchedEnemy.GetComponent<BossHealthPointsScript> ()) {
				BurstBossHittingMethod (TouchedEnemy.GetComponent<BossHealthPointsScript> (), CharacterSounds[5].Clip);
			}
		}
	}

	/// <summary>
	/// A burst strike's cost waits in AttackStaminaConsume (BurstSwordUseM). A strike off the beat
	/// pays it; a strike on the beat clears it (BurstPenaltyResetM) and costs nothing.
	/// </summary>
	void BurstStaminaPenaltyM () {
		CurrStamina -= AttackStaminaConsume;
		AttackStaminaConsume = 0;
	}

	void BurstPenaltyResetM () {
		AttackStaminaConsume = 0;
	}

	void BurstEnemyHittingMethod (EnemyHealthPointsScript Enemy, AudioClip HitSound, int Damager) {
		//Setting damage on enemy
		if (BeatBox.Beated == false && NotesCounter < 10) {
			// The int overload of Random.Range excludes the maximum, so this takes off 1 or 2 HP.
			Enemy.HP -= UnityEngine.Random.Range (1, 3);

			Trackingtong.Testtem (AuSource1, HitSound);

			if (EnemyRight == true) {
				// The impact point is the collider's minimum x, its centre y and the enemy's z.
				// Both facing branches pass the same point.
				AttackEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
				     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
				     Attack_HUD_Select, true);			
			} else {
				AttackEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
				     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);			
			}

			//Resetss note sounds
			NoteSoundsResetter ();
			//Do Stamina penalty
			BurstStaminaPenaltyM ();

			//There is no active beat
		} else {
			// Damage is drawn between Damager+1 and Damager+2, both scaled by BeatMult, with the
			// top value excluded. For example, Damager 4 and BeatMult 1.4 give Range(7, 8), which
			// is 7. If both rounded ends are equal, Range returns that value.
			var Globins = UnityEngine.Random.Range (AttackRounderM (Damager + 1), AttackRounderM (Damager + 2));

			Enemy.HP -= Globins;

			Trackingtong.Testtem (AuSource1, HitSound);			

			if (EnemyRight == true) {
				NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
				     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);	
			} else {
				NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
				     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
			}

			// An on-beat strike clears the stored stamina cost, so it costs nothing.
			BurstPenaltyResetM ();
		}
	}

	void BurstBossHittingMethod (BossHealthPointsScript Boss, AudioClip HitSound) {
		// A boss type not listed in this switch takes no damage and gets no effects.
		switch (Boss.Boss) {
			case BossHealthPointsScript.TypesOfBosses.MothQueen:
				// MothQueen takes the same damage rules as a normal enemy, but its effects use
				// AttackEffectsMetho2, which places the light at the impact height.
				if (BeatBox.Beated == false && NotesCounter < 10) {
					Boss.CurrentHp -= UnityEngine.Random.Range (1, 3);

					Trackingtong.Testtem (AuSource1, HitSound);

					if (EnemyRight == true) {
						AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
					     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
					     Attack_HUD_Select, true);			
					} else {
						AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
					     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);			
					}

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					if (EnemyRight == true) {
						NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
					     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);	
					} else {
						NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
					     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
					}

					BurstPenaltyResetM ();
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.GrayKid:
				// A defending GrayKid loses no HP. The strike plays the guard sound on AuSource1
				// and the hit sound on AuSource2, still resets the chain and charges stamina, and
				// shows sparks if they are assigned.
				if (Boss.Defending == false) {
					if (BeatBox.Beated == false && NotesCounter < 10) {
						Boss.CurrentHp -= UnityEngine.Random.Range (1, 3);

						Trackingtong.Testtem (AuSource1, HitSound);

						if (EnemyRight == true) {
							AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
						     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
						     Attack_HUD_Select, true);			
						} else {
							AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
						     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);			
						}

						//Resetss note sounds
						NoteSoundsResetter ();
						//Do Stamina penalty
						BurstStaminaPenaltyM ();

						//There is no active beat
					} else {
						Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

						Trackingtong.Testtem (AuSource1, HitSound);	

						if (EnemyRight == true) {
							NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
						     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);	
						} else {
							NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
						     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
						}

						BurstPenaltyResetM ();
					}
				} else if (Boss.Defending == true) {
					AuSource1.PlayOneShot (CharacterSounds[6].Clip);

					Trackingtong.Testtem (AuSource2, HitSound);

					if (EnemyRight == true) {
						AttackEffectsMetho2(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
						                                               TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
						                    Attack_HUD_Select, true);			
					} else {
						AttackEffectsMetho2(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.min.x, 
						                                               TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);			
					}

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					if (Boss.Sparks != null) {
						Boss.Sparks.SetActive (true);
					}
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
				if (BeatBox.Beated == false && NotesCounter < 10) {
					// An off-beat strike on ZombieKnight deals PlayerPower−1 to PlayerPower+1, for
					// example 3, 4 or 5 for a power of 4, which is more than normal enemies take.
					// Its effects sit at the collider's centre x.
					Boss.CurrentHp -= UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.center.x, 
						     TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
						     Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod(TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.center.x, 
					                                              TouchedEnemy.GetComponent<Collider> ().bounds.center.y, 
					                                              TouchedEnemy.transform.position.z), Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.GhostKnight:
				// GhostKnight follows the same damage and effect placement as ZombieKnight.
				if (BeatBox.Beated == false && NotesCounter < 10) {
					Boss.CurrentHp -= UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					AttackEffectsMetho2 (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.center.x, 
					                                                TouchedEnemy.GetComponent<Collider> ().bounds.center.y, TouchedEnemy.transform.position.z), 
					                     Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod (TouchedEnemy, new Vector3 (TouchedEnemy.GetComponent<Collider> ().bounds.center.x,
						TouchedEnemy.GetComponent<Collider> ().bounds.center.y,
						TouchedEnemy.transform.position.z), Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.KnightPiece:
				if (BeatBox.Beated == false && NotesCounter < 10) {
					Boss.CurrentHp -= UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					// KnightPiece places its effects at hit.point, which BurstDamageProcessMethod
					// refreshes through CastHitM just before this call.
					AttackEffectsMetho2 (TouchedEnemy, hit.point, Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod (TouchedEnemy, hit.point, Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
				if (BeatBox.Beated == false && NotesCounter < 10) {
					Boss.CurrentHp -= UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					// ElFuegoDragon places its effects at the boss's transform position.
					AttackEffectsMetho2 (TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod (TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}
				break;
			case BossHealthPointsScript.TypesOfBosses.TheBoss:
				// For TheBoss, damage is first worked out into this local and taken off after the
				// effects. Both Defending branches below take off the same amount. Its off-beat
				// effects use AttackEffectsMethod, which uses the boss's own height.
				var ColdManStrength = 0;
				if (BeatBox.Beated == false && NotesCounter < 10) {
					ColdManStrength = UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					AttackEffectsMethod (TouchedEnemy, hit.point, Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					ColdManStrength = UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod (TouchedEnemy, hit.point, Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}	
				if (Boss.Defending == true) {
				
					Boss.CurrentHp -= ColdManStrength;

				} else {					
					Boss.CurrentHp -= ColdManStrength;
				}
			
				break;
			case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
				if (BeatBox.Beated == false && NotesCounter < 10) {
					// TheEndsMan follows the same rules and effect placement as ElFuegoDragon.
					Boss.CurrentHp -= UnityEngine.Random.Range (PlayerPower - 1, PlayerPower + 2);

					Trackingtong.Testtem (AuSource1, HitSound);

					AttackEffectsMetho2 (TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);			

					//Resetss note sounds
					NoteSoundsResetter ();
					//Do Stamina penalty
					BurstStaminaPenaltyM ();

					//There is no active beat
				} else {
					Boss.CurrentHp -= UnityEngine.Random.Range (AttackRounderM (PlayerPower + 1), AttackRounderM (PlayerPower + 2));

					Trackingtong.Testtem (AuSource1, HitSound);	

					NotesEffectsMethod (TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);	
			
					BurstPenaltyResetM ();
				}
				break;
		}
	}
}
