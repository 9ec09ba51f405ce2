/*
 * Handles the player's grounded combat input, the weapon attack sequences, bribing, the shield
 * trigger, skating movement and the pause toggle for this partial component. CombatInputDetectM
 * reads the combat stick and buttons and checks stamina through OverCheckIfCanAttack. It then
 * starts a weapon's prep clip through the matching *UseM method, and the prepping delegators,
 * which take an animator and a clip as a tk2d animation callback does, move Fight_States on to a
 * holding state. The skating methods shape MovementVector: press, hold and release set its
 * vertical speed, and the speed methods build its horizontal part from the Values parameter table.
 * PauseMenuOn switches PauseMenuScript on and off, using the PressedPause latch so that one key
 * press acts only once. Facing comes from EnemyLeft and EnemyRight, which pick the left or right
 * clip index throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Explore_Movement : MonoBehaviour {
	
	/// <summary>
	/// Runs once the sling prep clip is done: it shows the sling object, plays the held pose for
	/// the current facing and marks the sling as held until the button is let go.
	/// </summary>
	void SlingPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(SlingObjts!= null)
		{
			SlingObjts.SetActive(true);
		}
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[45].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[48].Text);
		}
		Fight_States = Fighting_States.HoldingSling;
	}
	/// <summary>
	/// Starts a sling throw. The attack ray detection begins, then the prep clip and sound 16 play.
	/// ThrewSlingStone is cleared so that NewCombatAttackDetectM doesn't count this swing as a hit
	/// before the stone is thrown. Finally the stamina cost stored by OverCheckIfCanAttack is
	/// charged.
	/// </summary>
	void CombatSlingUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[44].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[47].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.PreppingSling;
	}
	/// <summary>
	/// The sword and the hammer are swung like the sling is thrown: a prep clip, then a held pose
	/// until the button is let go (NonBurstOverCombatM), then the strike. The stamina was checked
	/// by OverCheckIfCanAttack in CombatInputDetectM and is charged here.
	/// </summary>
	void CombatSwordUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[50].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[53].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		// Clearing both charge flags at the start of each swing keeps a charge from the previous
		// swing from carrying over into this one.
		HammerSound=false;
		ChargedSword1=false;
		ChargedSword2=false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.PreppingSword;
	}
	void SwordPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[51].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[54].Text);
		}
		// The hold begins (the end of each hold clip comes here too): with the charge upgrades bought it charges
		// (SwordChargingM) and the charge effect shows until charged.
		if(Fight_States == Fighting_States.PreppingSword)
		{
			SwordHoldTime = Time.time;
			// The second upgrade is read once when the hold begins, so SwordChargingM doesn't
			// query PlayerPrefs for it on every frame of the hold.
			CanChargeSword2 = PlayerPrefs.GetInt("SwordChargeUpgrade2") == 1;
			if(PlayerPrefs.GetInt("SwordChargeUpgrade1") == 1)
			{
				ObjectPool.Spawn(SwordChargeParts, transform.position);
			}
		}
		Fight_States = Fighting_States.HoldingSword;
	}
	/// <summary>
	/// The sword held SwordChargeTime1 s with the first charge upgrade is charged (ChargedSword1), held
	/// SwordChargeTime2 s with the second (CanChargeSword2) charged twice: SwordDamageSetterM strikes harder.
	/// </summary>
	void SwordChargingM()
	{
		if(PlayerPrefs.GetInt("SwordChargeUpgrade1") == 1 && Time.time >= SwordHoldTime + SwordChargeTime1)
		{
			// These flags are only ever set here. They are cleared only when the next swing starts
			// in CombatSwordUseM.
			ChargedSword1 = true;
		}
		if(CanChargeSword2 && Time.time >= SwordHoldTime + SwordChargeTime2)
		{
			ChargedSword2 = true;
		}
	}
	/// <summary>
	/// Same order of clips as FifthTutorialManagerScr's hammer lesson: prep 56, hold 57, strike 58
	/// facing left, and 59 to 61 facing right.
	/// </summary>
	void CombatHammerUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[56].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[59].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		HammerSound=false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.PreppingHammer;
	}
	/// <summary>
	/// Runs once the hammer prep clip is done, in the same way as the sling and sword delegators.
	/// It switches to the held pose for the current facing.
	/// </summary>
	void HammerPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[57].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix, Anims[60].Text);
		}
		Fight_States = Fighting_States.HoldingHammer;
	}
	/// <summary>
	/// Reads combat input, but only while the player is Grounded. Three groups run in order: the
	/// combat stick (potion, talk, dead zone), then one action chosen by priority (hammer, sling,
	/// sword, burst), then bribe and talk. At most one attack or burst starts per call, because
	/// that group is an else-if chain.
	/// </summary>
	void CombatInputDetectM()
	{
		if(CurrBattleState == PlayerBattleStates.Grounded)
		{
			//POTION
			if(Input.GetAxis("Combat X") < -0.5f && !CombatAxisLimiter && !LimitedPadD && CanPotionUse)
			{
				CombatAxisLimiter = true;
				Battle_HUD_Select = Battle_HUD_Objects.Potion;
				CombatPotionMethod();
			}
			//TALK
			else if(Input.GetAxis("Combat X") > 0.5f && !CombatAxisLimiter && !LimitedPadD && CanDialog && Dialog.activeInHierarchy && CanTalkUse && GetComponent<DialogScript>().enabled == false)
			{
				CombatAxisLimiter = true;
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[43].Clip);
				TouchedEnemy.GetComponent<DialogScript>().enabled = true;
				DelegateOtherToInteract = true;
				Over_State = Player_States.Other;
				// Selection is 0 when facing left and 1 when facing right, so Anims[118] or
				// Anims[119] plays.
				int Selection = 0;
				if(EnemyRight)
				{
					Selection = 1;
				}
				Trackingtong.MakeAnimPlay(Animatrix, Anims[118+Selection].Text);
			}
			else if(Input.GetAxis("Combat X") >= -0.5f && Input.GetAxis("Combat X") <= 0.5f && Input.GetAxis("Combat Y") >= -0.5f && Input.GetAxis("Combat Y") <= 0.5f)
			{
				if(LimitedPadD)
				{
					LimitedPadD = false;
				}
				if(CombatAxisLimiter)
				{
					CombatAxisLimiter = false;
				}
			}

			//HAMMER
			if(Input.GetButtonDown("joystick button 1") && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue)))
			{
					Attack_HUD_Select = Attack_HUD_Objects.Hammer;
				if(CanHammerUse)
				{
					CombatHammerUseM();
				}
			}
			//SLINGSHOT
			else if(Input.GetButtonDown("joystick button 3") && !Input.GetKey(KeyCode.Z) && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue)))
			{
				Attack_HUD_Select = Attack_HUD_Objects.Slingshot;
				if(CanSlingUse)
				{
					CombatSlingUseM();
				}
			}
			//SWORD
			else if(Input.GetButtonDown("joystick button 2") && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue)))
			{
				Attack_HUD_Select = Attack_HUD_Objects.Sword;
				if(CanSwordUse)
				{
					CombatSwordUseM();
				}
			}
			else if(CurrBattleState == PlayerBattleStates.Grounded && CurrStamina >= MaxStamina && CurrBurstEnergy >= MaxBurstEnergy)
			{
				float TimeTime = 0f;
				switch(CurrentInput)
				{
					case InputType.MouseAndKey:
                        TimeTime = Time.time;
					if(Input.GetButtonDown("joystick button 4"))
					{
						// Each shoulder press stores a deadline of now plus Values[46]. Burst
						// fires while both deadlines are still in the future. For example, with
						// Values[46] = 0.2, button 4 at t=10.0 gives Values[45] = 10.2, and button
						// 5 at t=10.1 gives Values[44] = 10.3. At t=10.1 both are ahead of now, so
						// the burst starts.
						Values[45].ParamValue = TimeTime + Values[46].ParamValue;
					}
					if(Input.GetButtonDown("joystick button 5"))
					{
						Values[44].ParamValue = TimeTime + Values[46].ParamValue;
					}
					
						if(Values[44].ParamValue >= TimeTime && Values[45].ParamValue > TimeTime && CanBurstUse)
					{
						BurstModePressM();
					}
					break;

					case InputType.PcController:
                        TimeTime = Time.time;
					if(Input.GetButtonDown("joystick button 4"))
					{
						Values[45].ParamValue = TimeTime + Values[46].ParamValue;
					}
					if(Input.GetButtonDown("joystick button 5"))
					{
						Values[44].ParamValue = TimeTime + Values[46].ParamValue;
					}
						if(Values[44].ParamValue >= TimeTime && Values[45].ParamValue > TimeTime && CanBurstUse)
					{
						BurstModePressM();
					}
					break;
				}
			}
			//BEASHIN' < Throw is marked B
			switch(CurrentInput)
			{
				case InputType.MouseAndKey:
						if(Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("joystick button 6"))
					{
						if(!PlayerShield.activeInHierarchy && CanBribeUse && CanBribe)
						{
							CombatBribeInputPressM();
						}
					}
					// On keyboard, joystick button 3 also opens the companion talk unless W, Y,
					// Space or Up is held. The controller uses the left trigger past 0.75 for this
					// instead.
					if(Input.GetButtonDown("joystick button 3") && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.Y) && !Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.UpArrow))
					{
						TalkToElizabethM();
					}
				break;
				
				case InputType.PcController:
					if(Input.GetButtonDown("joystick button 6") && !PlayerShield.activeInHierarchy && CanBribeUse && CanBribe)
					{
						CombatBribeInputPressM();
					}
					if(Input.GetAxis("LT axis") > 0.75f && GetComponent<DialogScript>().enabled == false && !Input.GetKey(KeyCode.Y) && !Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.UpArrow))
					{
						TalkToElizabethM();
					}
				break;
			}
		}
	}
	/// <summary>
	/// Enters burst mode as SixthTutorialManagerScr shows it: the burst effects appear, the entry
	/// clip (82 left, 83 right) and sound 22 play, and the full burst meter is spent.
	/// BurstingOverCombatM runs the mode from here on.
	/// </summary>
	void BurstModePressM()
	{
		BurstFabSpawningM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[82].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[83].Text);
		}
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[22].Clip);
		CurrBurstEnergy = 0f;
		CurrBattleState = PlayerBattleStates.Bursting;
	}
	/// <summary>
	/// A bribe costs one coin. The enemy must not be Incorruptible and the purse must hold at least
	/// one coin; otherwise only the fail sound plays and no money is taken.
	/// </summary>
	void CombatBribeInputPressM()
	{
		if( GetComponent<PlayerPurseScript>().PlayerMoney > 0)
		{
			if(!Incorruptible)
			{
				if(EnemyLeft)
				{
					Trackingtong.MakeAnimPlay(Animatrix, Anims[116].Text);
				}
				else
				{
					Trackingtong.MakeAnimPlay(Animatrix, Anims[117].Text);
				}
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);
				ObjectPool.Spawn(BribeCoins);
				GetComponent<PlayerPurseScript>().PlayerMoney -= 1;
				Fight_States = Fighting_States.Bribing;
			}
			else
			{
				BribeInputFailM();
			}
		}
		else
		{
			BribeInputFailM();
		}
	}
	void BribeInputFailM()
	{
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[45].Clip);
	}
	/// <summary>
	/// Plays the same bribe clip, sound, coins and one-coin charge as CombatBribeInputPressM. It
	/// ignores Incorruptible, leaves Fight_States unchanged, and does nothing at all when the purse
	/// is empty.
	/// </summary>
	public void PublicCombatBribeInputPressM()
	{
		if( GetComponent<PlayerPurseScript>().PlayerMoney > 0)
		{
			if(EnemyLeft)
			{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[116].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[117].Text);
			}
			Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);
			ObjectPool.Spawn(BribeCoins);
			GetComponent<PlayerPurseScript>().PlayerMoney -= 1;
		}
	}
	/// <summary>
	/// IsAttacking is true only while one of the six strike clips (46, 49, 52, 55, 58, 61) plays
	/// and ThrewSlingStone is set. A strike clip alone therefore does not count as an attack.
	/// </summary>
	void NewCombatAttackDetectM()
	{
		if(Animatrix.IsPlaying(Anims[61].Text) 
			|| Animatrix.IsPlaying(Anims[58].Text)
			|| Animatrix.IsPlaying(Anims[55].Text)
			|| Animatrix.IsPlaying(Anims[52].Text)
			|| Animatrix.IsPlaying(Anims[49].Text) 
			|| Animatrix.IsPlaying(Anims[46].Text))
		{
			if(ThrewSlingStone)
			{
				IsAttacking = true;
			}
			else
			{
				IsAttacking = false;
			}
		}
		else
		{
			IsAttacking = false;
		}
	}
	/// <summary>
	/// Same idea for clips 5 to 10, but any of them playing is enough to set IsAttacking.
	/// </summary>
	void CombatAttackDetectM()
	{
		if(Animatrix.IsPlaying(Anims[5].Text) 
			|| Animatrix.IsPlaying(Anims[6].Text)
			|| Animatrix.IsPlaying(Anims[7].Text)
			|| Animatrix.IsPlaying(Anims[8].Text)
			|| Animatrix.IsPlaying(Anims[9].Text) 
			|| Animatrix.IsPlaying(Anims[10].Text))
		{
			IsAttacking = true;
		}
		else
		{
			IsAttacking = false;
		}
	}
	/// <summary>
	/// The shield turns on when the trigger is pressed while Grounded and is held every frame the
	/// trigger stays down. It is released once the trigger is let go, even if the player is no
	/// longer Grounded.
	/// </summary>
	void OverShieldFightingM()
	{
		if(CanShieldUse)
		{
			switch(CurrentInput)
			{
				case InputType.MouseAndKey:
				// With mouse and keyboard, "RT axis" is read as a button. With a controller it is
				// read as an axis past 0.3.
				if(Input.GetButton("RT axis") && !PlayerShield.activeInHierarchy && CurrBattleState == PlayerBattleStates.Grounded)
				{
					ShieldInvokingM();
				}
				if(Input.GetButton("RT axis") && CurrBattleState == PlayerBattleStates.Grounded)
				{
					ShieldHoldingM();
				}
				
				if(!Input.GetButton("RT axis"))
				{
					if(PlayerShield.activeInHierarchy)
					{
						ShieldReleaseM();
					}
				}
					// SoundedSHieldBadPress clears on release, so its sound can play again on the
					// next press.
					if(!Input.GetButton("RT axis"))
					{
						SoundedSHieldBadPress = false;
					}
				break;

				case InputType.PcController:
				// With a controller, the shield needs the left trigger under 0.3, so pressing both
				// triggers (the LT talk) does not raise it.
				if(Input.GetAxis("RT axis") > 0.3f && !PlayerShield.activeInHierarchy && CurrBattleState == PlayerBattleStates.Grounded && Input.GetAxis("LT axis") < 0.3f)
				{
					ShieldInvokingM();
				}
				if(Input.GetAxis("RT axis") > 0.3f && CurrBattleState == PlayerBattleStates.Grounded && Input.GetAxis("LT axis") < 0.3f)
				{
					ShieldHoldingM();
				}
				
				if(Input.GetAxis("RT axis") <= 0.3f)
				{
					if(PlayerShield.activeInHierarchy)
					{
						ShieldReleaseM();
					}
				}
					if(Input.GetAxis("RT axis") <= 0.3f)
					{
						SoundedSHieldBadPress = false;
					}
				break;
			}
		}
	}
	/// <summary>
	/// Attacks are checked against stamina only while NotesCounter is below 10. At 10 or more it
	/// returns true without touching AttackStaminaConsume, so StaminaConsumeOnTypeM is left with
	/// the last stored cost.
	/// </summary>
	bool OverCheckIfCanAttack(int StaminaConsume)
	{
		if(NotesCounter < 10)
		{
			if(CurrStamina >= StaminaConsume)
			{
				AttackStaminaConsume = StaminaConsume;
				return true;
			}
			else
			{
				NotEnoughStaminaShowM();
				return false;
			}
		}
		return true;
	}
	public void NotEnoughStaminaShowM()
	{
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[13].Clip);
	}
	/// <summary>
	/// Tilts the player to match the ground found within GroundDiff below. In the air the player is
	/// set upright.
	/// </summary>
	void SkateRottingM()
	{
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(transform.position, -transform.up, out hit, GroundDiff))
		{
			// Reflecting straight down across the ground normal gives a vector pointing roughly
			// along the normal. Atan2 of that vector, times 57.29578 (radians to degrees), gives
			// its angle. Flat ground gives (0, 1) and so 90°.
			Vector3 newDir = Vector3.Reflect(Vector3.down, hit.normal);
			float zEuler = Mathf.Atan2(newDir.y,newDir.x) * 57.29578f;

			// The angle is snapped to three tilts: 45° to 135° is flat (0), 0° to 45° is 26, and
			// 135° to 360° is -26. For example, a normal of (0.5, 0.866) reflects to (0.866, 0.5),
			// which is 30°. That snaps to 26, and the player is rotated by -26° about z.
			if (zEuler >= 45 && zEuler < (45*3)) {
				zEuler=0;
			} else if (zEuler >= 0 && zEuler < (45)) {
				zEuler=26;
			} else if (zEuler >= (45*3) && zEuler < (45*7)) {
				zEuler=-26;
			} else if (zEuler >= (45*7) && zEuler < 360) {
				zEuler=-26;
			}
	        transform.rotation		= Quaternion.Euler(0f, 0f, -zEuler);
		}
		else
		{
			transform.rotation		= Quaternion.Euler(0f, 0f, 0f);
		}
		
	}
	/// <summary>
	/// Lava hurts a boarding player (LavaboardingPitfallScr, SlideSalserissimoScr): health drops by
	/// Damage and the damage state lasts DamageTime. Values[17] and Values[18] hold its start and
	/// end; Update plays the hurt clips until Values[18] and then resumes boarding. The callers push
	/// the body up themselves. Only a boarding player is hurt: a dead one, or one the pit's stay has
	/// already hurt and put in the damage state, is left as it is.
	/// </summary>
	public void LavaBoardingDamageM(int Damage, float DamageTime)
	{
		if (Over_State != Player_States.LavaBoarding) return;
		Lifer.CurrentHealth -= Damage;
		Values[17].ParamValue = Time.time;
		Values[18].ParamValue = Values[17].ParamValue + DamageTime;
		Over_State = Player_States.LavaBoardingDamage;
	}
	/// <summary>
	/// The airborne horizontal speed is the base speed Values[11], signed by SkateDirection, plus
	/// Values[12] times the stick. For example, Values[11] = 5, Values[12] = 2 and stick -1 while
	/// going right gives x = 3. The vertical speed is kept. For any other direction the vector
	/// stays zero.
	/// </summary>
	Vector3 SkatingAirSpeedM()
	{
		Vector3 ReturningVector = new Vector3();
		switch(CurrentInput)
		{
			case InputType.PcController:
			switch(SkateDirection)
			{
				case SkatingDirections.GoingRight:
				ReturningVector = new Vector3(Values[11].ParamValue+(Values[12].ParamValue*Input.GetAxis("X axis")), MovementVector.y, 0);
				break;
				
				case SkatingDirections.GoingLeft:
				ReturningVector = new Vector3(-Values[11].ParamValue+(Values[12].ParamValue*Input.GetAxis("X axis")), MovementVector.y, 0);
				break;
			}
			break;
			
			case InputType.MouseAndKey:
			switch(SkateDirection)
			{
				case SkatingDirections.GoingRight:
				ReturningVector = new Vector3(Values[11].ParamValue+(Values[12].ParamValue*Input.GetAxis("X axis")), MovementVector.y, 0);
				break;
				
				case SkatingDirections.GoingLeft:
				ReturningVector = new Vector3(-Values[11].ParamValue+(Values[12].ParamValue*Input.GetAxis("X axis")), MovementVector.y, 0);
				break;
			}
			break;
		}
		return ReturningVector;
	}
	
	/// <summary>
	/// Releasing the jump button sets Max_Jump_Time to now, which ends the held boost in SkateHold
	/// at once.
	/// </summary>
	void SkateJumpReleaseM()
	{
		switch(CurrentInput)
		{
			case InputType.PcController:
			if(Input.GetButtonUp("joystick button 0") )
			{
				Max_Jump_Time = Time.time;	
			}
			break;
			
			case InputType.MouseAndKey:
			if(Input.GetButtonUp("joystick button 0") )
			{
				Max_Jump_Time = Time.time;	
			}
			break;
		}
	}
	void SkateJumpHoldM()
	{
		switch(CurrentInput)
		{
			case InputType.PcController:
			if(Input.GetButton("joystick button 0"))
			{
				SkateHold();
			}
			break;
			
			case InputType.MouseAndKey:
			if(Input.GetButton("joystick button 0"))
			{
				SkateHold();
			}
			break;
		}
	}
	/// <summary>
	/// While Max_Jump_Time is still ahead, the rise is held at Values[15]. After that, upward speed
	/// shrinks by JumpReductor per second until it reaches gravity × Values[13], where it is
	/// clamped.
	/// </summary>
	void SkateHold()
	{
		if(Max_Jump_Time >= Time.time)
		{
			MovementVector.y = Values[15].ParamValue;
		}
		else
		{
			if(MovementVector.y > Physics.gravity.y*Values[13].ParamValue)
			{
				MovementVector.y -= JumpReductor*Time.deltaTime;
			}
			else
			{
				MovementVector.y = Physics.gravity.y*Values[13].ParamValue;
			}
		}
	}
	void SkatingJumpReleaseM()
	{
		switch(CurrentInput)
		{
			case InputType.PcController:
			if(Input.GetButtonUp("joystick button 0"))
			{
				SkateReleaseM();
			}
			break;
			
			case InputType.MouseAndKey:
			if(Input.GetButtonUp("joystick button 0"))
			{
				SkateReleaseM();
			}
			break;
		}
	}
	/// <summary>
	/// The Jumped guard lets one release per jump halve the upward speed and record CurAir. A
	/// release while already falling leaves the speed alone.
	/// </summary>
	void SkateReleaseM()
	{
		if(!Jumped)
		{
			CurAir = transform.position.y;
			if(MovementVector.y > 0)
			{
				MovementVector.y *= 0.50f;
			}
			Jumped = true;
		}
	}
	void SkatingJumpPressM()
	{
		switch(CurrentInput)
		{
			case InputType.PcController:
			if(Input.GetButtonDown("joystick button 0"))
			{
				SkatePressM();
			}
			break;
			
			case InputType.MouseAndKey:
				if(Input.GetButtonDown("joystick button 0"))
				{
				SkatePressM();
				}
			break;
		}
	}
	/// <summary>
	/// Starts a skate jump: the rolling loop on AuSource2 stops and a jump sound plays, Jumped is
	/// reset so SkateReleaseM can act again, and the vertical speed is set to Values[82].
	/// </summary>
	void SkatePressM()
	{
		Trackingtong.AuSourceStopper(AuSource2);
		PlayRandomJumpSound();
		Jumped = false;
		CurAir = transform.position.y;
		MovementVector.y = Values[82].ParamValue;
	}
	/// <summary>
	/// Before release, gravity scaled by Values[55] slows the rise each frame. After release, speed
	/// drops by JumpReductor per second but stops being reduced once at or below gravity ×
	/// AvityMult.
	/// </summary>
	void SkateJumpSpeedM()
	{
		if(!Jumped)
		{
			MovementVector.y += Physics.gravity.y * Values[55].ParamValue * Time.deltaTime;
		}
		else
		{
			if(MovementVector.y > Physics.gravity.y*AvityMult) // Down is Negative one
			{
				MovementVector.y -= JumpReductor*Time.deltaTime;
			}
		}
	}
	void SkatingAnimsManagerM()
	{
		switch(SkateDirection)
		{
			case SkatingDirections.GoingRight:
			if(GroundBelow)
			{
				// The rolling loop restarts only when the ground clip is not already playing, so
				// it starts once on landing instead of every frame.
				if(!Animatrix.IsPlaying(Anims[41].Text))
				{
					Trackingtong.PlayLoopedOnSpecific(AuSource2, CharacterSounds[56].Clip);
				}
				Trackingtong.MakeAnimPlay(Animatrix, Anims[41].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[43].Text);
			}
			break;
			
			case SkatingDirections.GoingLeft:
			if(GroundBelow)
			{
				if(!Animatrix.IsPlaying(Anims[40].Text))
				{
					Trackingtong.PlayLoopedOnSpecific(AuSource2, CharacterSounds[56].Clip);
				}
				Trackingtong.MakeAnimPlay(Animatrix, Anims[40].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[42].Text);
			}
			break;
		}
	}
	/// <summary>
	/// The target ground speed is ±(Values[11] + Values[12] × XInputter). When the current speed is
	/// beyond that bound it eases toward the target at a rate of Values[85] × deltaTime. For
	/// example, a target of 7, x = 10 and a rate of 5 × 0.02 = 0.1 give 9.7. Otherwise the speed
	/// snaps to the target.
	/// </summary>
	Vector3 SkatingGroungSpeedM()
	{
		Vector3 ReturningVrex = MovementVector;
		if(MovementVector.x < -(Values[11].ParamValue+(Values[12].ParamValue*XInputter)) ||
			MovementVector.x > (Values[11].ParamValue+(Values[12].ParamValue*XInputter)))
		{
			switch(SkateDirection)
			{
				case SkatingDirections.GoingRight:
				ReturningVrex = new Vector3(Mathf.Lerp(MovementVector.x, 
				(Values[11].ParamValue+(Values[12].ParamValue*XInputter)), 
				Values[85].ParamValue*Time.deltaTime), MovementVector.y, 0);
				break;
				
				case SkatingDirections.GoingLeft:
				ReturningVrex = new Vector3(Mathf.Lerp(MovementVector.x, 
				-Values[11].ParamValue+(Values[12].ParamValue*XInputter), 
				Values[85].ParamValue*Time.deltaTime), MovementVector.y, 0);
				break;
			}
		}
		else
		{
			switch(CurrentInput)
			{
				case InputType.PcController:
				switch(SkateDirection)
				{
					case SkatingDirections.GoingRight:
					ReturningVrex = new Vector3(Values[11].ParamValue+(Values[12].ParamValue*XInputter), MovementVector.y, 0);
					break;	
					
					case SkatingDirections.GoingLeft:
					ReturningVrex = new Vector3(-Values[11].ParamValue+(Values[12].ParamValue*XInputter), MovementVector.y, 0);
					break;
				}
				break;
				
				case InputType.MouseAndKey:
				switch(SkateDirection)
				{
					case SkatingDirections.GoingRight:
					ReturningVrex = new Vector3(Values[11].ParamValue+(Values[12].ParamValue*XInputter), MovementVector.y, 0);
					break;
					
					case SkatingDirections.GoingLeft:
					ReturningVrex = new Vector3(-Values[11].ParamValue+(Values[12].ParamValue*XInputter), MovementVector.y, 0);
					break;
				}
				break;
			}
		}
		return ReturningVrex;
	}
	/// <summary>
	/// Pausing is refused while Time.timeScale is below 0.95 (a menu has slowed time). It is also
	/// refused while the player stands within 0.12 units on each axis of the "Save Scene Jukebox"
	/// object.
	/// </summary>
	bool PauseFromMenuCheckerM()
	{
		bool itsOk = true;
		if(Time.timeScale < 0.95f) //Because the menus always pause something, a pause button check used to affect them and break them :(, this doesn't fix it since 1:1 because the
									//pause is affected less (~0.99f) but the menu remains the same
		{
			itsOk = false;
		}

		if(GameObject.Find("Save Scene Jukebox"))
		{
			Vector3 QuagmirePulse = GameObject.Find("Save Scene Jukebox").transform.position;
			if(Trackingtong.IfObjectInBounds(false, transform.position, 
				(QuagmirePulse.x-0.12f), (QuagmirePulse.x)+(0.12f),
				(QuagmirePulse.y-0.12f), (QuagmirePulse.y)+(0.12f)))
			{
				itsOk = false;
			}
		}
		
		return(itsOk);
	}
	void PauseMenuOn()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || Input.GetButtonDown("joystick button 7"))
		{
			if(!PInventory.DisplayInventory && PauseFromMenuCheckerM())
			{
				bool SendingOut = false;
				// "End Demo Scene" never opens the pause menu. "Minions Portals Scene" opens it
				// only when the Evil Store Manager exists and the player is not at the store.
				// Every other scene opens it.
				switch(Application.loadedLevelName)
				{
					case "End Demo Scene":
					break;
					case "Minions Portals Scene":
					if(Application.loadedLevelName == "Minions Portals Scene")
					{
						if(GameObject.Find("Evil Store Manager"))
						{
							EvilStoreManagerScript EstoreMan = GameObject.Find("Evil Store Manager").GetComponent<EvilStoreManagerScript>();
							if(!EstoreMan.PlayerHere)
							{
								SendingOut = true;
							}
						}
					}
					break;
					default:
					SendingOut = true;
					break;
				}
				
				if(SendingOut) 
				{
					switch(Over_State)
					{
						// While Interacting, the press only sets the latch, so the same press
						// can't open the menu once the interaction ends.
						case Player_States.Interacting:
						//BARK BARK THEY'RE GOING TO INTERACT
						PressedPause = true;
						break;
						
						// Pressing pause while Paused closes the menu if it is open: the previous
						// state is restored and the menu is reset to Selecting/Resume for next
						// time. If the menu is closed, it is opened with Exploring as the state to
						// return to.
						case Player_States.Paused:
						if(GetComponent<PauseMenuScript>().enabled == true && !PressedPause)
						{
							if(Pause != null)
							{
								this.AuSource2.PlayOneShot(Pause);
							}
							Over_State = PrevState;
	
							GetComponent<PauseMenuScript>().PauseState = PauseMenuScript.OverPauseMenuStates.Selecting;
							GetComponent<PauseMenuScript>().MenuSelection = PauseMenuScript.StartMenuOptions.Resume;
							
							GetComponent<PauseMenuScript>().enabled = false;
							GetComponent<MenuBlackScreenScript>().enabled = false;
						}
						else if(GetComponent<PauseMenuScript>().enabled == false && !PressedPause)
						{
							if(Pause != null)
							{
								this.AuSource2.PlayOneShot(Pause);
							}
							PrevState = Player_States.Exploring;
	
							GetComponent<PauseMenuScript>().enabled = true;
							Trackingtong.DeactivateLizaReminder();
						}
						PressedPause = true;
						break;
												
						case Player_States.Exploring:
						if(!PressedPause)
						{
							// With ControlsCaseM set, the menu opens straight on the controls page
							// instead of the main selection.
							if(ControlsCaseM)
							{
								if(Pause != null)
								{
									this.AuSource2.PlayOneShot(Pause);
								}
								PrevState = Over_State;
								Over_State = Player_States.Paused;
								
								GetComponent<PauseMenuScript>().enabled = true;
								GetComponent<PauseMenuScript>().PauseState = PauseMenuScript.OverPauseMenuStates.AtControls;
								GetComponent<PauseMenuScript>().MenuSelection = PauseMenuScript.StartMenuOptions.Controls;
								PressedPause = true;
								Trackingtong.DeactivateLizaReminder();
							}
							else
							{
								if(Pause != null)
								{
									this.AuSource2.PlayOneShot(Pause);
								}
								PrevState = Over_State;
								Over_State = Player_States.Paused;
								
								GetComponent<PauseMenuScript>().enabled = true;
								PressedPause = true;
								Trackingtong.DeactivateLizaReminder();
							}
						}
						break;
					}
				}
			}
		}
		// The latch clears only on key release, so holding Escape, P or Start toggles the menu
		// just once.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P) || Input.GetButtonUp("joystick button 7"))
		{
			PressedPause = false;
		}
	}
	/// <summary>
	/// Opens the pause menu without changing Over_State. PrevState is set to Exploring so that
	/// resuming returns the player to exploring.
	/// </summary>
	public void MakePauseM()
	{
		if(Pause != null)
		{
			this.AuSource2.PlayOneShot(Pause);
		}
		PrevState = Player_States.Exploring;
		
		GetComponent<PauseMenuScript>().enabled = true;
		PressedPause = true;
		Trackingtong.DeactivateLizaReminder();
	}
	/// <summary>
	/// Called by PauseMenuScript when the game resumes. For a short while afterwards Update keeps
	/// the player from jumping or talking, so the press that closed the menu does not carry over.
	/// </summary>
	public void MakeAfterPause()
	{
		AfterPause = true;
		// The block lasts 0.2 s from now. A menu closed at t = 12.0 keeps jumping and talking
		// blocked until t = 12.2.
		AfterPauseTimeHolder = Time.time + 0.2f;
	}
	IEnumerator VibTime(float Timerrr)
	{
		yield return new WaitForSeconds(Timerrr);
	}
	/// <summary>
	/// Acts only when CanVib is true and a ControlVibGuard is attached. Its Starter flag is set,
	/// then a wait of TimerVib seconds runs as a coroutine.
	/// </summary>
	public void RumbleController(bool CanVib, float TimerVib)
	{
		if(CanVib && GetComponent<ControlVibGuard>())
		{
			if(!GetComponent<ControlVibGuard>().Starter)
			{
				GetComponent<ControlVibGuard>().Starter = true;
			}
			StartCoroutine(VibTime(TimerVib));
		}

	}
	/// <summary>
	/// XButtonLimitter mirrors whether joystick button 2 is held, but only in the Exploring and
	/// Fighting states. In the Other state, and in any state besides those two, it keeps its last
	/// value. Both input types are handled the same way.
	/// </summary>
	void Xlimittermethod()
	{
		switch(CurrentInput)
		{
			case InputType.MouseAndKey:
			if(Over_State != Player_States.Other)
			{
				if(Over_State == Player_States.Exploring)
				{
					if(Input.GetButtonDown("joystick button 2")) //X Button
					{
						XButtonLimitter = true;
					}
					else if(Input.GetButtonUp("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
					else if(!Input.GetButton("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
				}
				if(Over_State == Player_States.Fighting)
				{
					if(Input.GetButtonDown("joystick button 2")) //X Button
					{
						XButtonLimitter = true;
					}
					else if(Input.GetButtonUp("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
					else if(!Input.GetButton("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
				}
			}
			break;
			
			case InputType.PcController:
			if(Over_State != Player_States.Other)
			{
				if(Over_State == Player_States.Exploring)
				{
					if(Input.GetButtonDown("joystick button 2")) //X Button
					{
						XButtonLimitter = true;
					}
					else if(Input.GetButtonUp("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
					else if(!Input.GetButton("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
				}
				if(Over_State == Player_States.Fighting)
				{
					if(Input.GetButtonDown("joystick button 2")) //X Button
					{
						XButtonLimitter = true;
					}
					else if(Input.GetButtonUp("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
					else if(!Input.GetButton("joystick button 2")) //X Button
					{
						XButtonLimitter = false;
					}
				}
			}
			break;
		}
	}
}
