/*
 * Runs part of the player's per-frame behaviour: airborne steering and jump or fall shaping on
 * MovementVector, vine climbing with side switching, idle and interaction clip choice, shield
 * placement and stamina, and a timed recovery from the Tossed state. The methods share the partial
 * class's fields, mainly MovementVector, Jumped, ClimbState, ClimbSide, CurrStamina and
 * Over_State. Tuning numbers come from the Values list by index and clip names from Anims by
 * index. Most velocity changes are scaled by Time.deltaTime, so they are meant to run once per
 * frame. A vine side switch is finished by a tk2d AnimationCompleted callback rather than by the
 * caller. None of these methods applies MovementVector to the Rigidbody itself.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {

	/// <summary>
	/// Which side of the vine the player holds; None matches no case in the vine switches, so those
	/// methods leave ClimbState, the clip and MovementVector as they were.
	/// </summary>
	public enum ClimbingSides {

		Left,
		Right,
		None

	}

	/// <summary>
	/// Stages of PlayerFailSafeRestore's timer that pulls the player out of the Tossed state.
	/// </summary>
	public enum FailsafeStates {

		NoFailsafeInvoked,
		TakingFailsafe,
		StartedFailSafe,
		StoppedFailSafe
		
	}
	
	/// <summary>
	/// Steers left in the air, and only while Righty is false. When the chute is released on a
	/// non-hero, the speed cap uses Values[51] and the acceleration gains the factor Values[52];
	/// otherwise the cap is JumpDragger.
	/// </summary>
	void AirLeftMovementMethod () {

		if (Righty == false) {
			
			if (ChuteRelease == true && IsHero == false) {
			
			// A zero x is first given a fixed seed speed, so the cap and the acceleration act on a
			// moving value.
			if(MovementVector.x == 0){
				
				MovementVector.x = -(Movement_Speed / Values[101].ParamValue * Values[102].ParamValue);
				
			}
			
			// The clamp runs before the acceleration, so x can pass the cap by one frame's step;
			// with Movement_Speed 5 and Values[51] 1.2, an x of -7 becomes -6 and then takes that
			// frame's subtraction.
			if (MovementVector.x <= -(Movement_Speed * Values[51].ParamValue)) {
				
				MovementVector.x = -(Movement_Speed * Values[51].ParamValue);
				
			}
			
			// While x is still zero or positive, AirPiqueBooster and the extra factors make the
			// turn toward the left faster than plain acceleration.
			if (MovementVector.x >= 0) {
				
				MovementVector.x -= Movement_Speed * Values[97].ParamValue * AirPiqueBooster * Values[52].ParamValue * Values[53].ParamValue * Time.deltaTime;
				
			} else {
				
				MovementVector.x -= Movement_Speed * Values[97].ParamValue * Values[52].ParamValue * Time.deltaTime;
				
			}
				
			}else{
				
				if(MovementVector.x == 0){
					
					MovementVector.x = -(Movement_Speed / Values[101].ParamValue * Values[102].ParamValue);
				
				}
				
				if (MovementVector.x <= -(Movement_Speed * JumpDragger)) {
					
					MovementVector.x = -(Movement_Speed * JumpDragger);
					
				}
				
				if (MovementVector.x >= 0) {
					
					MovementVector.x -= Movement_Speed * Values[97].ParamValue * AirPiqueBooster * Time.deltaTime;
					
				} else {
					
					MovementVector.x -= Movement_Speed * Values[97].ParamValue * Time.deltaTime;
					
				}
				
			}

			// Sets the facing flags that IdleAnimsFedM reads when it picks a left or right clip.
			left = true;
			
			right = false;

			Lefty = true;
			
			
		}
	}

	/// <summary>
	/// Shapes vertical speed each frame. Before Jumped is set, gravity scaled by Values[55] is
	/// added.
	/// </summary>
	void JumpSpeedM() {

		if (Jumped == false) {

			MovementVector.y += Physics.gravity.y * Values[55].ParamValue * Time.deltaTime;

		}

		else if (Input.GetButton("joystick button 0") == false) {
			
			// With the jump button released, y falls at JumpReductor per second until it reaches
			// Physics.gravity.y * AvityMult, and it is not lowered past that point.
			if (MovementVector.y > (Physics.gravity.y * AvityMult)) {

				MovementVector.y -= JumpReductor * Time.deltaTime;

			}


		} else if (Falling == true && ChuteRelease == true && IsHero == false) {

			
			// A falling non-hero with the chute released and the button held is kept in a band
			// around gravity * Values[48]. Above the band it slows by JumpReductor - Values[50];
			// below the band it gains Values[50] per second.
			if(MovementVector.y > Physics.gravity.y * Values[48].ParamValue + Values[49].ParamValue){
				
				MovementVector.y -= (JumpReductor - Values[50].ParamValue) * Time.deltaTime;
				
			}else if(MovementVector.y < Physics.gravity.y * Values[48].ParamValue - Values[49].ParamValue * Time.deltaTime){
				
				MovementVector.y += Values[50].ParamValue * Time.deltaTime;
				
			}
			

			
		} else {

			if (MovementVector.y > (Physics.gravity.y * AvityMult)) {

				MovementVector.y -= JumpReductor * Time.deltaTime;

			}
			

		}	
		
		
		
	}

	/// <summary>
	/// Once upward speed drops to Values[58] or less, marks the jump so JumpSpeedM leaves its
	/// gravity branch.
	/// </summary>
	void JumpingHoldMethod () {

		if (MovementVector.y <= Values[58].ParamValue) {
			
			Jumped = true;
			
		}

	}
	
	/// <summary>
	/// Cuts a jump short only while one of the two jump clips at Anims[24] or Anims[25] plays.
	/// Values[57] scales y, so 8 with a factor of 0.5 gives 4. Setting Jumped keeps this from
	/// firing twice.
	/// </summary>
	void JumpingReleaseMethod () {

		if (Jumped == false) {
			
			
			if (Animatrix.IsPlaying(Anims[24].Text) || Animatrix.IsPlaying(Anims[25].Text)) {
				
				
				MovementVector.y *= Values[57].ParamValue;
				
				Jumped = true;

				Jump_Enabler = true;

				
			}

		}

	}
	
	/// <summary>
	/// (Jump_Time/8)*4.4 equals 0.55 * Jump_Time, so y is held at Jump_Speed until 0.55 * Jump_Time
	/// before Max_Jump_Time; with Jump_Time 0.8 that is 0.44 seconds before.
	/// </summary>
	void SmallJumpMethod () {

		if (Jumped == true && Time.time < Max_Jump_Time - (Jump_Time/8)*4.4f) {

			MovementVector.y = Jump_Speed;

		} 

	}
	
	/// <summary>
	/// Brakes x toward zero at AirBrakes per second. Inside ±GroundZeroBrakeOffset it snaps x to 0,
	/// so a step cannot carry it back and forth across zero; with an offset of 0.1, an x of 0.05
	/// becomes 0.
	/// </summary>
	void AirNoMovingMethod () {
		
		if (MovementVector.x > GroundZeroBrakeOffset ) {
			
			MovementVector.x -= AirBrakes * Time.deltaTime;
			
		} else if (MovementVector.x < 0 - GroundZeroBrakeOffset) {
			
			
			MovementVector.x += AirBrakes * Time.deltaTime;
			
		}else {
			MovementVector.x = 0;
		}

	}

	/// <summary>
	/// JumpHelper caps the impulse at one per airborne fall. This method never lowers JumpHelper
	/// again.
	/// </summary>
	void AirHoldForceMethod () {

		if (Falling == true && Exp_State == Exploring_States.Airborne && JumpHelper < 1 && Jumped == true) {

			JumpHelper += 1;

			GetComponent<Rigidbody>().AddForce(Vector3.up * FuerzaSuspension, ForceMode.Impulse );

		}


	}


	/// <summary>
	/// When not tossed, stores the current Over_State for later restore and re-arms a finished
	/// cycle to TakingFailsafe. When tossed, starts a FailSafeTime timer and, once it expires,
	/// returns to Held or Fighting if that was the stored state, or to Exploring otherwise.
	/// </summary>
	void PlayerFailSafeRestore () {




		if (Over_State != Player_States.Tossed) {
			
			FailSafeState = Over_State;
			
			if (FailSafeStateMode != FailsafeStates.NoFailsafeInvoked ) {
				
				FailSafeStateMode = FailsafeStates.TakingFailsafe;
				
			}
			
		}else if(Over_State == Player_States.Tossed) {
			
			if (FailSafeStateMode == FailsafeStates.NoFailsafeInvoked || FailSafeStateMode == FailsafeStates.TakingFailsafe) {
				
				// The timer is set only on entry to StartedFailSafe, so staying in Tossed does not
				// push the deadline back.
				FailSafeRestoreTime = Time.time + FailSafeTime;
				
				FailSafeStateMode = FailsafeStates.StartedFailSafe;
				
			}else if (FailSafeStateMode == FailsafeStates.StartedFailSafe) {
				
				if (Time.time >= FailSafeRestoreTime) {
					
					if (FailSafeState != Player_States.Held && FailSafeState != Player_States.Fighting ) {
						
						Over_State = Player_States.Exploring;
						
					}else{
						
						Over_State = FailSafeState;
						
					}
					
					FailSafeStateMode = FailsafeStates.StoppedFailSafe;
					
				}	
				
			}else if (FailSafeStateMode == FailsafeStates.StoppedFailSafe && Over_State == Player_States.Tossed) {

				// After a finished cycle, any further toss goes straight to Exploring until a
				// non-tossed frame re-arms the timer.
				Over_State = Player_States.Exploring;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Returns false only inside the NonIdleTimeHolder window and while one of the interaction
	/// clips plays; in every other case it returns true.
	/// </summary>
	bool CheckIfPlayerIsNotPlayingAnyIdleAnimM () {
		
		bool Ret;
		
		Ret = true;
		
		// The count check makes sure Anims[135], the highest index read here, exists.
		if (Time.time < NonIdleTimeHolder && Anims.Count >= 136 ) {


				
				if (Animatrix.IsPlaying(Anims[98].Text) || Animatrix.IsPlaying(Anims[99].Text) ||
				    Animatrix.IsPlaying(Anims[100].Text) || Animatrix.IsPlaying(Anims[101].Text) ||
				    Animatrix.IsPlaying(Anims[102].Text) || Animatrix.IsPlaying(Anims[103].Text) ||
				    Animatrix.IsPlaying(Anims[104].Text) || Animatrix.IsPlaying(Anims[105].Text) ||
				    Animatrix.IsPlaying(Anims[108].Text) || Animatrix.IsPlaying(Anims[109].Text) ||
					Animatrix.IsPlaying(Anims[112].Text) || Animatrix.IsPlaying(Anims[113].Text) ||
					Animatrix.IsPlaying(Anims[110].Text) || Animatrix.IsPlaying(Anims[111].Text) ||
					Animatrix.IsPlaying(Anims[120].Text) || Animatrix.IsPlaying(Anims[121].Text) ||
					Animatrix.IsPlaying(Anims[134].Text) || Animatrix.IsPlaying(Anims[135].Text) ||
					Animatrix.IsPlaying("Final Blow") || Animatrix.IsPlaying("Elizabeth Dropping") ) {
					
					Ret = false;			
					
				}
				
			
			
			
		} 
		
		return Ret;
		
	}
	
	/// <summary>
	/// Each interaction case in IdleAnimsMethod calls this on every pass, so the window keeps
	/// extending for as long as that state holds.
	/// </summary>
	void TimeHolderForNonIdleAnimM () {
		
		NonIdleTimeHolder = Time.time + NonIdleHoldTime;
		
	}

	/// <summary>
	/// Picks the idle clips by InteractState. For NullHolding and Normal, the turner results are
	/// the normal clips and Anims[96]/[97] are the tired clips. Interaction states pass the same
	/// pair for both, so being tired does not change their clip.
	/// </summary>
	public void IdleAnimsMethod () {

		switch (InteractState) {

		case InteractingStates.NullHolding:

				// Normal Solo Idle
				
				IdleAnimsFedM(IdleAnimLeftTurnerM(),IdleAnimRightTurnerM(),Anims[96].Text,Anims[97].Text);
				
			
			
			break;

		case InteractingStates.Normal:

			// Normal Solo Idle

			IdleAnimsFedM(IdleAnimLeftTurnerM(),IdleAnimRightTurnerM(),Anims[96].Text,Anims[97].Text);

			break;

		case InteractingStates.Scared:
				
				TimeHolderForNonIdleAnimM();
			
				IdleAnimsFedM(Anims[98].Text,Anims[99].Text,Anims[98].Text,Anims[99].Text);
				
			
			
			break;

		case InteractingStates.Shocked:
				
				TimeHolderForNonIdleAnimM();
			
				IdleAnimsFedM(Anims[100].Text,Anims[101].Text,Anims[100].Text,Anims[101].Text);
				

			break;
			
		case InteractingStates.Nodding:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[102].Text,Anims[103].Text,Anims[102].Text,Anims[103].Text);
				
		
			break;
			
		case InteractingStates.TalkingToLiza:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[104].Text,Anims[105].Text,Anims[104].Text,Anims[105].Text);
				
			
			break;
		case  InteractingStates.FacePlanting:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[108].Text,Anims[109].Text,Anims[108].Text,Anims[109].Text);
				
			
			break;
			
		case InteractingStates.InmeaditeLiza:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[112].Text,Anims[113].Text,Anims[112].Text,Anims[113].Text);
				
			
			break;
		case InteractingStates.Yay:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[110].Text,Anims[111].Text,Anims[110].Text,Anims[111].Text);
				
			
			break;
		case InteractingStates.Greeting:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[120].Text,Anims[121].Text,Anims[120].Text,Anims[121].Text);
				break;
			case InteractingStates.Laughing:
				
				TimeHolderForNonIdleAnimM();
				
				IdleAnimsFedM(Anims[134].Text,Anims[135].Text,Anims[134].Text,Anims[135].Text);
				
			
			break;

		}
		
		// The sound for an interaction plays only on the frame InteractState changes, not on every
		// call.
		if (PreInterState != InteractState) {
			
			InteractAnimsSoundMakerM();
			
			PreInterState = InteractState;
			
		}

	}

	/// <summary>
	/// Only FacePlanting has a sound here; every other state is silent.
	/// </summary>
	void InteractAnimsSoundMakerM () {

		switch (InteractState) {
			
		case InteractingStates.FacePlanting:
			
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[25].Clip);

			
			break;
			
		}

	}

	/// <summary>
	/// Toggles the balloon only when its active state differs, and does nothing when no balloon is
	/// assigned.
	/// </summary>
	public void TiredBalloonMakerM (bool ToMake) {

		if (TiredBalloon != null) {
			
			if (TiredBalloon.activeInHierarchy != ToMake) {

				TiredBalloon.SetActive(ToMake);

			}
			

		}

	}
	
	/// <summary>
	/// Counts the player as tired when health is below MinLifeForTired or stamina is below either
	/// Values[20] or Values[21]. In the air, the fall clips Anims[26]/[27] play whatever the state.
	/// If both facing flags are true, the left clip is requested last.
	/// </summary>
	void IdleAnimsFedM(string LeftNormal,string RightNormal,string LeftSpecial,string RightSpecial){

			if (Lifer.CurrentHealth < Lifer.MinLifeForTired ||
		    	CurrStamina < Values[20].ParamValue || CurrStamina < Values[21].ParamValue) {


				// Tired in a fight uses the fixed clips Anims[132]/[133] and ignores the passed
				// names; the balloon appears only when stamina, not health, is the cause.
				if (Over_State == Player_States.Fighting) {

					if (CurrStamina < Values[20].ParamValue || CurrStamina < Values[21].ParamValue ) {
						
						TiredBalloonMakerM(true);

					}

					if (right == true) {
						
						if (GroundBelow == true) {

							
							Trackingtong.MakeAnimPlay(Animatrix,Anims[133].Text);
							
						} else {
							
							Animatrix.Play(Anims[27].Text);
							
						}
						
					}
					
					if (left == true) {

						if (GroundBelow == true) {

							Trackingtong.MakeAnimPlay(Animatrix,Anims[132].Text);
							
						} else {
							
							Animatrix.Play(Anims[26].Text);
							
						}
					}

				}else{

					if (right == true) {

						
						if (GroundBelow == true) {

							Trackingtong.MakeAnimPlay(Animatrix,RightSpecial);
							
						} else {
							
							Animatrix.Play(Anims[27].Text);
							
						}
					}
					
					if (left == true) {

						if (GroundBelow == true) {

							Trackingtong.MakeAnimPlay(Animatrix,LeftSpecial);
							
						} else {
							
							Animatrix.Play(Anims[26].Text);
							
						}
					}


				}

			} else {
				// Out of a fight the balloon is never touched here.
				if (Over_State == Player_States.Fighting ) {

					TiredBalloonMakerM(false);

				}

				if (right == true) {
				
					if (GroundBelow == true) {

						Trackingtong.MakeAnimPlay(Animatrix,RightNormal);

					} else {
					
						Animatrix.Play(Anims[27].Text);
					
					}
				}
				
				if (left == true) {

					if (GroundBelow == true) {

						Trackingtong.MakeAnimPlay(Animatrix,LeftNormal);

					} else {
					
						Animatrix.Play(Anims[26].Text);
					
					}
				}
			}

	}
	
	/// <summary>
	/// Plays a clip only if it is not already playing, so calling it every frame does not restart
	/// the clip.
	/// </summary>
	void MakeAnimatirxPlay (string Anim) {

		if (!Animatrix.IsPlaying(Anim)) {
			
			Animatrix.Play(Anim);

		}

	}

	/// <summary>
	/// Lifts the Y freeze and climbs at Values[4] while below the height limit Values[3]. At or
	/// above that limit it switches to the idle clip, stops, and ends the climbing loop sound.
	/// </summary>
	void VineUppingMethod () {

		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

		if (transform.position.y < Values[3].ParamValue) {

			switch (ClimbSide) {

			case ClimbingSides.Left:

				ClimbState = ClimbingStates.UppingL;

				MakeAnimatirxPlay(Anims[28].Text);

				MovementVector = new Vector3(0,Values[4].ParamValue,0);

				break;

			case ClimbingSides.Right:

				ClimbState = ClimbingStates.UppingR;

				MakeAnimatirxPlay(Anims[29].Text);

				MovementVector = new Vector3(0,Values[4].ParamValue,0);

				break;


			}

			// The loop is restarted only when nothing plays or a different clip is loaded, so a
			// per-frame call does not restart the sound.
			if (AuSource1.isPlaying == false) {

				AuSource1.loop = true;

				AuSource1.clip = CharacterSounds[49].Clip;

				AuSource1.Play();


			} else if (AuSource1.clip != CharacterSounds[49].Clip) {
				AuSource1.loop = true;
				
				AuSource1.clip = CharacterSounds[49].Clip;
				
				AuSource1.Play();


			}

		} else {

			switch (ClimbSide) {
				
			case ClimbingSides.Left:
				
				ClimbState = ClimbingStates.IdlingL;
				
				MakeAnimatirxPlay(Anims[30].Text);
				
				MovementVector = new Vector3(0,0,0);
				
				break;
				
			case ClimbingSides.Right:

				ClimbState = ClimbingStates.IdlingR;

				MakeAnimatirxPlay(Anims[31].Text);

					
					MovementVector = new Vector3(0,0,0);
					
					break;
				
				
			}

			AuSource1.loop = false;
			
			AuSource1.clip = CharacterSounds[49].Clip;
			
			AuSource1.Stop();


		}

	}

	/// <summary>
	/// Mirrors VineUppingMethod downward, using Values[2] as the floor.
	/// </summary>
	void VineDowningMethod () {

		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

		if (transform.position.y > Values[2].ParamValue) {

			switch (ClimbSide) {

			case ClimbingSides.Left:

				ClimbState = ClimbingStates.DowningL;

				MakeAnimatirxPlay(Anims[32].Text);

				MovementVector = new Vector3(0,-Values[4].ParamValue,0);

				break;

			case ClimbingSides.Right:

				ClimbState = ClimbingStates.DowningR;

				MakeAnimatirxPlay(Anims[33].Text);

				MovementVector = new Vector3(0,-Values[4].ParamValue,0);

				break;


			}

			if (AuSource1.isPlaying == false) {
				
				AuSource1.loop = true;
				
				AuSource1.clip = CharacterSounds[49].Clip;
				
				AuSource1.Play();
				
				
			} else if (AuSource1.clip != CharacterSounds[49].Clip) {
				AuSource1.loop = true;
				
				AuSource1.clip = CharacterSounds[49].Clip;
				
				AuSource1.Play();
				
				
			}

		} else {

			switch (ClimbSide) {
				
			case ClimbingSides.Left:
				
				ClimbState = ClimbingStates.IdlingL;
				
				MakeAnimatirxPlay(Anims[30].Text);
				
				MovementVector = new Vector3(0,0,0);
				
				break;
				
			case ClimbingSides.Right:
				
				ClimbState = ClimbingStates.IdlingR;
				
				MakeAnimatirxPlay(Anims[31].Text);
				
				
				MovementVector = new Vector3(0,0,0);
				
				break;
				
				
			}

			AuSource1.loop = false;
			
			AuSource1.clip = CharacterSounds[49].Clip;
			
			AuSource1.Stop();


		}
	}
	
	/// <summary>
	/// Also freezes Y, so the body holds its height on the vine while MovementVector is zero.
	/// </summary>
	void VineIdlingMethod () {
		
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;

		AuSource1.loop = false;
		
		AuSource1.clip = CharacterSounds[49].Clip;
		
		AuSource1.Stop();
		
			switch (ClimbSide) {

		case ClimbingSides.Left:

			ClimbState = ClimbingStates.IdlingL;

			MakeAnimatirxPlay(Anims[30].Text);

			MovementVector = new Vector3(0,0,0);

			break;

		case ClimbingSides.Right:

			ClimbState = ClimbingStates.IdlingR;

			MakeAnimatirxPlay(Anims[31].Text);


			MovementVector = new Vector3(0,0,0);

			break;


		}


	}
	
	/// <summary>
	/// Moves to the target state only when the sprite shows the last frame of the current clip.
	/// </summary>
	void VineSwitchHoldM (string Anim,ClimbingStates ToState,ClimbingSides ToSide) {
		
		if (Spritter.spriteId == Animatrix.CurrentClip.frames[Animatrix.CurrentClip.frames.Length - 1].spriteId) {
			
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			
			ClimbState = ToState;
			
			ClimbSide = ToSide;
			
		}
		
	}
	
	/// <summary>
	/// Starts a right-to-left switch. It snaps x, freezes the body, plays the switch sound once on
	/// entry and plays Anims[35]. ClimbSide stays Right until VineSwitch2Delgate runs, so repeated
	/// calls only re-assert the same state.
	/// </summary>
	void VineSwitch2 () {

		if (ClimbSide == ClimbingSides.Right) {

			VineSwitch0();

			MovementVector = new Vector3(0,0,0);

			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;


			if (ClimbState != ClimbingStates.Switching) {

				Trackingtong.PlayPlayerSoundM(50);

			}

			ClimbState = ClimbingStates.Switching;
			
			MakeAnimatirxPlay(Anims[35].Text);
			
			// Plain assignment replaces any handler already on AnimationCompleted.
			Animatrix.AnimationCompleted = VineSwitch2Delgate;

			
		}

	}
	
	/// <summary>
	/// Completes the switch to the left side and lifts the Y freeze.
	/// </summary>
	void VineSwitch2Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {

		ClimbState = ClimbingStates.IdlingL;
		
		ClimbSide = ClimbingSides.Left;

		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		
	}
	
	/// <summary>
	/// Mirror of VineSwitch2, going from left to right with Anims[34] and VineSwitch1Delgate.
	/// </summary>
	void VineSwitch1 () {
		
		if (ClimbSide == ClimbingSides.Left) {
			

			
			VineSwitch0();

			MovementVector = new Vector3(0,0,0);
			
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;

			if (ClimbState != ClimbingStates.Switching) {
				
				Trackingtong.PlayPlayerSoundM(50);
				
			}
			
			ClimbState = ClimbingStates.Switching;
			
			MakeAnimatirxPlay(Anims[34].Text);
			
			
			Animatrix.AnimationCompleted = VineSwitch1Delgate;
			
		}
		
	}
	
	void VineSwitch1Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
		
		ClimbState = ClimbingStates.IdlingR;
		
		ClimbSide = ClimbingSides.Right;

		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		
	}
	
	/// <summary>
	/// Snaps x to a vine column chosen by the current sprite's name. The side-change sprite goes to
	/// the midpoint, so Values[0] 2 and Values[1] 4 give 2 + (4-2)/2 = 3. Any other sprite leaves x
	/// unchanged.
	/// </summary>
	void VineSwitch0 () {
		
		if (Spritter.CurrentSprite.name == "Masked L Climb idle 1") {
			
			transform.position = new Vector3(Values[0].ParamValue,transform.position.y,transform.position.z);
			
		}else if(Spritter.CurrentSprite.name == "Masked R Climb idle 1"){
			
			transform.position = new Vector3(Values[1].ParamValue,transform.position.y,transform.position.z);
			
			
		}else if(Spritter.CurrentSprite.name == "Masked Climb side change"){
			
			transform.position = new Vector3(Values[0].ParamValue + (Values[1].ParamValue - Values[0].ParamValue)/ 2,transform.position.y,transform.position.z);
			
		}
		
		
		
	}

	/// <summary>
	/// In a fight, needs only LizaRetained false and a non-intro scene. Outside a fight, the player
	/// must also be grounded with both velocity components within ±0.1.
	/// </summary>
	void TalkToElizabethM() {

		if (Over_State == Player_States.Fighting) {

			if (LizaRetained == false && NonIntroScenes == true ) {

				ElizabethTalks.MakeElizabethTalkM();

			}

		} else {

			if (LizaRetained == false && Exp_State == Exploring_States.Grounded ) {

				if ( GetComponent<Rigidbody>().velocity.y >= -0.1f && GetComponent<Rigidbody>().velocity.y <= 0.1f &&
				    GetComponent<Rigidbody>().velocity.x >= -0.1f && GetComponent<Rigidbody>().velocity.x <= 0.1f &&
				    NonIntroScenes == true ) {

					ElizabethTalks.MakeElizabethTalkM();

				}

			}

		}

	}
	
	/// <summary>
	/// Sets NonIntroScenes by comparing the loaded scene's name with the two intro scenes.
	/// </summary>
	public void CheckIfNotIntroSceneM () {
		
		if (Application.loadedLevelName == "Castle Intro Hallway" || Application.loadedLevelName == "Castle Intro Main Room" ) {

			NonIntroScenes = false;

		} else {

			NonIntroScenes = true;

		}

	}



	/// <summary>
	/// Aims the shield target at ShieldOffset, mirrored in x toward the enemy's side. If neither
	/// enemy flag is set, the target is the zero vector. The flip follows the shield's actual
	/// position against the player's, so it faces the right way while it travels.
	/// </summary>
	void ShieldHoldPosSettingM () {
		
		Vector3 PosHolder;
		
		PosHolder = new Vector3();
		
		if (EnemyRight == true) {
			
			
			
			PosHolder = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		} else if (EnemyLeft == true) {
			

			PosHolder = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		}
		
		Shielder.TargetPos = PosHolder;
		
		if (PlayerShield.transform.position.x > transform.position.x) {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == true) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
				
			}
			
		} else {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == false) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
				
			}
			
		}
		
	}

	/// <summary>
	/// Flips the shield by enemy side, then both sets the target and teleports the shield there at
	/// once.
	/// </summary>
	void ShieldPosSettingM () {
		
		Vector3 PosHolder;
		
		PosHolder = new Vector3();
		
		if (EnemyRight == true) {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == true) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
				
			}
			
			PosHolder = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		} else if (EnemyLeft == true) {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == false) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
				
			}
			
			PosHolder = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		}
		
		Shielder.TargetPos = PosHolder;
		
		PlayerShield.transform.position = PosHolder;

	}
	
	/// <summary>
	/// Same as ShieldPosSettingM, but sets only the target and leaves the shield where it is.
	/// </summary>
	void ShieldPosHoldSettingM () {
		
		Vector3 PosHolder;
		
		PosHolder = new Vector3();
		
		if (EnemyRight == true) {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == true) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
				
			}
			
			PosHolder = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		} else if (EnemyLeft == true) {
			
			if (PlayerShield.GetComponent<tk2dSprite>().FlipX == false) {
				
				PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
				
			}
			
			PosHolder = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
			
		}
		
		Shielder.TargetPos = PosHolder;
		
	}

	/// <summary>
	/// Countering is true up to EndCounterTime, which ShieldHoldingM sets. Defending is true
	/// whenever the active shield is not hiding. Both are false while the shield is inactive.
	/// </summary>
	void CounterAndDefenseM () {

		if (PlayerShield.activeInHierarchy == true) {

			
			if (Time.time <= EndCounterTime) {
				
				Countering = true;
				
			} else {
				
				Countering = false;
				
			}

			if (Shielder.ShieldState != PlayerShieldScr.ShieldStates.Hidding) {
				
				Defending = true;
				
			} else {
				
				Defending = false;
				
			}
			
		} else {

			Countering = false;

			Defending = false;

		}

	}

	/// <summary>
	/// Compares stamina with the rounded cost, so a cost of 12.6 needs 13. This method neither
	/// spends stamina nor activates the shield.
	/// </summary>
	public void ShieldInvokingM () {

		if (CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue) ) {

			ShieldPosSettingM();


		} else {

			if (SoundedSHieldBadPress == false) {

				SoundedSHieldBadPress = true;

			}



		}


	}
	
	/// <summary>
	/// A press with the shield inactive and not Broken activates it if stamina covers the rounded
	/// cost. It then opens a counter window of CounterTimeWindow, plays the sound and deducts the
	/// cost. With too little stamina and an inactive shield, nothing happens.
	/// </summary>
	public void ShieldHoldingM () {
		
		if ( PlayerShield.activeInHierarchy == false && Shielder.OverState != PlayerShieldScr.OverStates.Broken) {
			
			if (CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue) ) {
				
				PlayerShield.SetActive(true);
				
				StartCounterTime = Time.time;
				
				EndCounterTime = StartCounterTime + CounterTimeWindow;

				Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[17].Clip);

				CurrStamina -= Mathf.RoundToInt(Values[23].ParamValue);

			}

		} else {

			// The fail cue plays at most once until SoundedSHieldBadPress is cleared, and this
			// method never clears it.
			if (SoundedSHieldBadPress == false) {
				
				if (CurrStamina < Mathf.RoundToInt(Values[23].ParamValue) ) {
					
					BribeInputFailM();

				}
				
				SoundedSHieldBadPress = true;

			}


			// Keeps the target following the player while the shield is held.
			ShieldHoldPosSettingM();
			
		}


		
	}
	
	void ShieldFailsafeM () {
		
		if (PlayerShield.activeInHierarchy == true) {
			
			ShieldReleaseM ();
			
		}
		
	}

	/// <summary>
	/// Only asks the shield to hide, and skips a shield that is already hiding or broken.
	/// </summary>
	public void ShieldReleaseM () {
		
		if (Shielder.ShieldState != PlayerShieldScr.ShieldStates.Hidding && Shielder.ShieldState != PlayerShieldScr.ShieldStates.Breaked &&
		    PlayerShield.activeInHierarchy == true) {

				Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;

		}
		
	}

	/// <summary>
	/// Pulls y toward a target speed: gravity/2 when Multper is 1, otherwise gravity * 0.9 with
	/// sinking scaled by Multper. With gravity -9.81 and Multper 1, the target is -4.905. Both
	/// checks run in order, so a frame that overshoots below the target is pushed back up in the
	/// same call.
	/// </summary>
	void WaterDrowningM (float Multper) {
		
		if (Multper == 1 ) {
			
			if (MovementVector.y > Physics.gravity.y / 2) {
				
				MovementVector.y -= JumpReductor / 3 * 2 * Multper * Time.deltaTime;
					
			}
			
			if (MovementVector.y < Physics.gravity.y / 2) {
				
				MovementVector.y += JumpReductor * Time.deltaTime;
				
			}
			
		} else {
			
			if (MovementVector.y > Physics.gravity.y * 0.9f) {
				
				MovementVector.y -= JumpReductor / 3 * 2 * Multper * Time.deltaTime;
					
			}
			
			if (MovementVector.y < Physics.gravity.y * 0.9f) {
				
				MovementVector.y += JumpReductor * Time.deltaTime;
				
			}
			
			
		}
		
	}

	/// <summary>
	/// Sinks harder (2.8) when CheckCompareForBelowY is true; input types other than these two
	/// leave y unchanged.
	/// </summary>
	void WaterFallerM () {

		switch (CurrentInput) {

		
		
		case InputType.MouseAndKey:
			
			if (CheckCompareForBelowY()) {
				
				WaterDrowningM(2.8f);
				
			} else {
				
				WaterDrowningM(1);
				
			}

			break;
			
		case InputType.PcController:
			
			if (CheckCompareForBelowY()) {
				
				WaterDrowningM(2.8f);
				
			} else {
				
				WaterDrowningM(1);
				
			}

			break;

		
		}

	}

	/// <summary>
	/// Outside a fight, stamina always regenerates. In a fight it regenerates only while bursting,
	/// in the Starting, Selecting, Hurting or Healing phases, or in the two listed OtherFigthing
	/// states.
	/// </summary>
	void StaminaChargeM () {
		
		if (Over_State == Player_States.Fighting) {
			
			if (CurrBattleState == PlayerBattleStates.Bursting ) {
				
				RegenTheStaminaM();
				
			} else{
				
				if (Fight_States == Fighting_States.Starting || Fight_States == Fighting_States.Selecting ||
				    Fight_States == Fighting_States.Hurting || Fight_States == Fighting_States.Healing) {
					
					RegenTheStaminaM();
					
					
				}else if (Fight_States == Fighting_States.OtherFigthing) {
					
					 if (CurrOtherCombatState == OtherCombatStates.HoldBlocked ||
					    	CurrOtherCombatState == OtherCombatStates.CoveredInShit) {
						
						RegenTheStaminaM();
						
					}
					
				}

			}

		}else {
			RegenTheStaminaM();
		}
		
		
	}
	
	/// <summary>
	/// Adds StaminaRegenSpeed per call, not per second. The sum can pass MaxStamina for one call
	/// before the next call clamps it; with a maximum of 100, 98 plus 5 gives 103, then 100.
	/// </summary>
	void RegenTheStaminaM () {
		
		if (CurrStamina < MaxStamina) {
			
			CurrStamina += StaminaRegenSpeed;
			
		} else {
			
			CurrStamina = MaxStamina;
			
		}
		
	}

	/// <summary>
	/// Returns false while any combat button is held. On a controller the trigger counts past 0.3;
	/// the keyboard mapping reads "RT axis" as a button. Any other input type returns true.
	/// </summary>
	bool CheckCombatJumpingInputsM () {

		bool Ret;
		
		Ret = true;
		
		switch (CurrentInput) {
			
		case InputType.PcController:

			if (Input.GetAxis("RT axis") > 0.3f || Input.GetButton("joystick button 1") ||
			    Input.GetButton("joystick button 2") || Input.GetButton("joystick button 3")) {
				
				Ret = false;
				
			}
			
			break;
			
		case InputType.MouseAndKey:
			
			if (Input.GetButton("RT axis") || Input.GetButton("joystick button 1") ||
			    Input.GetButton("joystick button 2") || Input.GetButton("joystick button 3")) {
				
				Ret = false;
				
			}
			
			break;
			
		}
		
		return Ret;

	}

	
}
