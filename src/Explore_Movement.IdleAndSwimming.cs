/*
 * Runs the per-frame movement, animation and sound steps of the player while exploring: braking
 * and idle-clip choice on the ground, dropping through platforms, horizontal and vertical
 * swimming, a jetting mode in rapid water, and starting and animating jumps. The methods share the
 * MovementVector velocity, the right/left facing flags that pick which clip plays, the
 * Righty/Lefty latches that stop one horizontal direction from running while the other is held,
 * Exp_State/Over_State, and the Values tuning table. IdleTimeHolderM sets PlaySittingIdle, which
 * IdleAnimLeftTurnerM and IdleAnimRightTurnerM read when MakeIdle picks a clip. PlatformCastingM
 * must store TouchedPlatform before the drop code uses it. SwimSpeedM and WaterAnimsManager both
 * branch on InRapidWater, so jetting speed and jetting animation switch together.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {

	//Start Idler Specific Animation Method
	void MakeIdle(){

		// Everything below, the idle clips and the braking alike, runs only while Grounded; in any
		// other state MakeIdle changes nothing.
		if (Exp_State == Exploring_States.Grounded) {
			
			// Below MinLifeForTired the clips at Anims[96]/[97] replace the normal idle. When
			// right and left are both set or both clear, no branch runs, so no clip changes and
			// the sound is not stopped.
			if (Lifer.CurrentHealth < Lifer.MinLifeForTired) {
				if (right && !left) {
					if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened) {
						// The check keeps a running idle from being restarted every frame, while
						// Frightened plays its clip on every call.
						if (CheckIfPlayerIsNotPlayingAnyIdleAnimM ()) {
							Animatrix.Play (Anims [97].Text);
						}
					} else {

						Animatrix.Play (Anims [99].Text);
					}
					// Stopping AuSource1 ends whatever it was looping, such as the run loop from
					// RunningSoundsMethod, and leaves CharacterSounds[0] loaded for the later clip
					// comparisons.
					AuSource1.loop = false;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Stop ();
				}

				if (!right && left) {
					if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened) {
						if (CheckIfPlayerIsNotPlayingAnyIdleAnimM ()) {
							Animatrix.Play (Anims [96].Text);
						}
					} else {

						Animatrix.Play (Anims [98].Text);
					}
					AuSource1.loop = false;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Stop ();
				}
			
		}else {

				if (right && !left) {
					if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened) {
						
						if(CheckIfPlayerIsNotPlayingAnyIdleAnimM ()){
							// IdleAnimRightTurnerM returns the standing or the sitting clip
							// according to PlaySittingIdle.
							Animatrix.Play (IdleAnimRightTurnerM());
						}
					} 
					else {

						Animatrix.Play (Anims [99].Text);
					}
					AuSource1.loop = false;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Stop ();
				}
				
				
				if (!right && left) {
					if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened) {
						if(CheckIfPlayerIsNotPlayingAnyIdleAnimM ()){
							Animatrix.Play (IdleAnimLeftTurnerM());
						}
					} else {

						Animatrix.Play (Anims [98].Text);
					}
					AuSource1.loop = false;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Stop ();
				}
			}
			
			// Ice uses its own braking rate and dead band; both branches move x toward zero at a
			// fixed rate per second and snap it to exactly 0 inside the band.
			if (OnIce) {
				if (MovementVector.x > IceOffset) {
					MovementVector.x -= IceBraker * Time.deltaTime;
				} else if (MovementVector.x < -IceOffset) {
					MovementVector.x += IceBraker * Time.deltaTime;
				} else {
					MovementVector.x = 0;
				}
				
			} else {
				
				// Example: x = 2, GroundBrakes = 10 and deltaTime = 0.02 give 1.8 on the next
				// frame, and once |x| is at or under GroundZeroBrakeOffset it becomes 0.
				if (MovementVector.x > GroundZeroBrakeOffset) {
					MovementVector.x -= GroundBrakes * Time.deltaTime;
				} else if (MovementVector.x < -GroundZeroBrakeOffset) {
					MovementVector.x += GroundBrakes * Time.deltaTime;
				} else {
					MovementVector.x = 0;
				}
				
			}
			
		}
		
	}//End Idler Specific Animation Method
	
//Start Idling Timer
	void IdleTimeHolderM(){
		// The sitting-idle timer needs the sitting clips in Anims and is skipped for the hero.
		if (Anims.Count > 136 && !IsHero) {
		
			// If none of the clips the turner methods can return is playing, the timer is cleared,
			// so it starts again the next time idle begins.
			if (!Animatrix.IsPlaying (Anims [0].Text) && !Animatrix.IsPlaying (Anims [1].Text) && !Animatrix.IsPlaying (Anims [136].Text)
			    && !Animatrix.IsPlaying (Anims [137].Text)) {
				if (CheckedIdleAnim || PlaySittingIdle) {
					CheckedIdleAnim = false;
					PlaySittingIdle = false;

				}

			} else if (Over_State == Player_States.Exploring) {

			
				// On the first idle frame a deadline goes into Values[103]. Example: Time.time 10
				// and a range of 5 to 8 give a deadline between 15 and 18, and after it
				// PlaySittingIdle switches the turner methods to the sitting clips.
				if (!CheckedIdleAnim) {
					PlaySittingIdle = false;
					Values [103].ParamValue = Time.time + Random.Range (Values [104].ParamValue, Values [105].ParamValue);
					CheckedIdleAnim = true;
				} else {
					if (Time.time > Values [103].ParamValue) {
						PlaySittingIdle = true;
					}
				}
				
			} else {
				// Any overall state other than Exploring clears the timer, even while an idle clip
				// plays.
				if (CheckedIdleAnim || PlaySittingIdle) {
					CheckedIdleAnim = false;
					PlaySittingIdle = false;
				}
			}
		}
			
		
	}//End Idling Timer
	
	//Start Calculating Idle/Sitting Idle Animation
	string IdleAnimLeftTurnerM(){
		// Heroes and short Anims lists get Anims[0]; otherwise PlaySittingIdle from
		// IdleTimeHolderM picks between Anims[0] and Anims[136].
		if (Anims.Count > 136 && !IsHero) {
			
			if (!PlaySittingIdle) {
				return Anims [0].Text;
			} else {
				return Anims [136].Text;
				
			}
		} else {
			return Anims [0].Text;
		}
		
	}
	
	/// <summary>
	/// Mirror of IdleAnimLeftTurnerM using Anims[1] and Anims[137].
	/// </summary>
	string IdleAnimRightTurnerM(){
		if (Anims.Count > 136 && !IsHero) {
			
			if (!PlaySittingIdle) {
				return Anims [1].Text;
			} else {
				return Anims [137].Text;
				
			}
		} else {
			return Anims [1].Text;
		}
		
	}//End Calculating Idle/Sitting Idle Animation
	
	//Start Preventing Left Ground Input
	void NoLeftGroundInput(){
		
		// Clearing Lefty releases the latch the left movement methods set, so the right-side
		// methods, which need !Lefty, can run again.
		Lefty = false;
		
	}
	
	//Start Preventing Right Ground Input
	void NoRightGroundInput(){
		
		// Clearing Righty lets the left-side methods, which need !Righty, run again.
		Righty = false;
		
	}
	//End Preventing Right Ground Input
	
	void JustPlatformDroppingMethod()
	{
		bool drop = true; //meant to ensure only brittle platforms are eligible to be dropped
		// In that scene a platform whose BoxCollider is wider than 1.7 units stays solid.
		if (Application.loadedLevelName == "Forest Scene 9"){
			// A platform with no BoxCollider gives null here and stays eligible for dropping.
			if(TouchedPlatform.GetComponent<BoxCollider>()){
				if(TouchedPlatform.GetComponent<BoxCollider>().size.x > 1.7f){
					drop = false;
				}
			}
		}
		// TouchedPlatform must already hold a platform; this method does no cast or input check of
		// its own. BackPlatform-tagged platforms are never dropped, yet DroppedPlatform is still
		// set below.
		if (TouchedPlatform.tag != "BackPlatform" && drop) {
			
			// Out of water the player becomes Airborne. In water the state becomes Swinming with
			// WaterDescend on and WaterBottom off.
			if (!InWater) {
				TouchedPlatform.GetComponent<PlatformScript> ().enabled = false;
				StartCoroutine (PlatformRestore (TouchedPlatform));
				TouchedPlatform.GetComponent<Collider> ().enabled = false;
				Exp_State = Exploring_States.Airborne;
				Jumped = false;
			}else if(InWater)
			{
				TouchedPlatform.GetComponent<PlatformScript> ().enabled = false;
				StartCoroutine (PlatformRestore (TouchedPlatform));
				TouchedPlatform.GetComponent<Collider> ().enabled = false;
				Exp_State = Exploring_States.Swinming;
				WaterBottom = false;
				WaterDescend = true;
				Jumped = false;
			}
			// On a moving platform the PlayerOn flag is cleared as the player falls through.
			if (TouchedPlatform.GetComponent<MovingPlatformScript> ()) {
				TouchedPlatform.GetComponent<MovingPlatformScript> ().PlayerOn = false;
				
			}
		}
		// Set whether or not anything was dropped.
		DroppedPlatform = true;
	}
	
	void PlatformDroppingMethod(){
	
		// Only with no horizontal latch held; otherwise nothing happens, and DroppedPlatform is
		// not set either.
		if(!Righty && !Lefty){
			
			// A downward cast of GroundDiff finds a platform and stores it in TouchedPlatform;
			// solid ground without PlatformScript fails the cast and nothing drops.
			if(PlatformCastingM(GroundDiff, Vector3.down))
			{
				bool drop = true; //meant to ensure only brittle platforms are eligible to be dropped
				if (Application.loadedLevelName == "Forest Scene 9"){
					if(TouchedPlatform.GetComponent<BoxCollider>()){
						if(TouchedPlatform.GetComponent<BoxCollider>().size.x > 1.7f){
							drop = false;
						}
					}
				}
				// Same eligibility and drop steps as JustPlatformDroppingMethod; keep the two in
				// step when changing either.
				if (TouchedPlatform.tag != "BackPlatform" && drop) {
					
					if (!InWater) {
						TouchedPlatform.GetComponent<PlatformScript> ().enabled = false;
						StartCoroutine (PlatformRestore (TouchedPlatform));
						TouchedPlatform.GetComponent<Collider> ().enabled = false;
						Exp_State = Exploring_States.Airborne;
						Jumped = false;
					}else if(InWater)
					{
						TouchedPlatform.GetComponent<PlatformScript> ().enabled = false;
						StartCoroutine (PlatformRestore (TouchedPlatform));
						TouchedPlatform.GetComponent<Collider> ().enabled = false;
						Exp_State = Exploring_States.Swinming;
						WaterBottom = false;
						WaterDescend = true;
						Jumped = false;
					}
					if (TouchedPlatform.GetComponent<MovingPlatformScript> ()) {
						TouchedPlatform.GetComponent<MovingPlatformScript> ().PlayerOn = false;
						
					}
				}
				
			}
			// Set whenever the input check passed, even if the cast found nothing.
			DroppedPlatform = true;
		}
	}
	
	/// <summary>
	/// Casts Dir for Dist on GroundMask; a platform there becomes TouchedPlatform and the answer is
	/// true. Solid ground is not a platform, so PlatformDroppingMethod leaves it alone.
	/// </summary>
	bool PlatformCastingM(float Dist, Vector3 Dir){
		
		bool Found = false;
		
		// Hitter is a class field, so the last hit stays readable after this returns.
		if (Physics.Raycast (transform.position, Dir, out Hitter, Dist, GroundMask.value)) {
			// A hit without PlatformScript returns false and leaves TouchedPlatform unchanged.
			if (Hitter.collider.gameObject.GetComponent<PlatformScript> ()) {
				TouchedPlatform = Hitter.collider.gameObject;
				Found = true;
			}
		}
		
		return Found;
	}
	
	/// <summary>
	/// Started just before the platform's collider is switched off, so its bounds are read while
	/// they still count. From the next frame on, the platform stays passable until the player no
	/// longer overlaps it, then its collider and PlatformScript come back.
	/// </summary>
	System.Collections.IEnumerator PlatformRestore(GameObject Plat){
		
		// Bounds is a struct, so this snapshot keeps the values taken now.
		Bounds PlatBounds = Plat.GetComponent<Collider> ().bounds;
		
		do {
			yield return null;
		} while (GetComponent<Collider> ().bounds.Intersects (PlatBounds));
		
		// Plat may be destroyed while the coroutine waits; Unity's null comparison then skips the
		// restore.
		if (Plat != null) {
			Plat.GetComponent<Collider> ().enabled = true;
			Plat.GetComponent<PlatformScript> ().enabled = true;
		}
	}
	
	//Start Swimming Movement
	
	void WaterDescendMovementRight(){
		
		// Skipped in rapid water, where jetting drives speed, and while Lefty holds the left
		// latch.
		if (!InRapidWater && !Lefty) {
			// From rest x starts at 0.3 × Movement_Speed instead of ramping up; Movement_Speed 10
			// gives 3.
			if (MovementVector.x == 0) {
				MovementVector.x = (Movement_Speed / 4f) *1.2f;
			}

			// At or above half of Movement_Speed (5 for speed 10) a drag of Movement_Speed /
			// (MoveFracAddMult + Values[99]) × RepiqueBooster per second pulls back while the
			// acceleration below still applies, so the cap is soft.
			if (MovementVector.x >= (Movement_Speed / 4f) * 2) {
				MovementVector.x -= (Movement_Speed / (MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			}
			
			// Moving the other way uses AirPiqueBooster for a quicker turn; otherwise Values[100]
			// scales the acceleration.
			if (MovementVector.x <= 0) {
				
				MovementVector.x += (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime;
			} else {
				MovementVector.x += (Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime;
			}
			
			
			// Sets the facing flags the animation methods read, and Righty, which blocks the left
			// methods.
			right = true;
			left = false;	
			Righty = true;
		}
	}
	
	/// <summary>
	/// Mirror of WaterDescendMovementRight with the signs reversed; Righty blocks it.
	/// </summary>
	void WaterDescendMovementLeft(){
		
		if (!InRapidWater && !Righty) {
			
			
			if (MovementVector.x == 0) {
				MovementVector.x = -((Movement_Speed / 4f) *1.2f);
			}
			
			if (MovementVector.x <= -(Movement_Speed / 4f) * 2) {
				MovementVector.x += (Movement_Speed / (MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			}
			
			if (MovementVector.x >= 0) {
				
				MovementVector.x -= (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime;
			} else {
				MovementVector.x -= (Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime;
			}
			
			
			left = true;
			right = false;
			Lefty = true;
		}
	}
	
	//Start WaterAscendMovementMethods
	
	void WaterAscendMovementRight(){
		
		// The ascend pair repeats the descend pair step for step, so a tuning change belongs in
		// both.
		if (!InRapidWater && !Lefty) {
			if (MovementVector.x == 0) {
				MovementVector.x = (Movement_Speed / 4f) *1.2f;
			}
			
			
			if (MovementVector.x >= (Movement_Speed / 4f) * 2) {
				MovementVector.x -= (Movement_Speed / (MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			}
			
			if (MovementVector.x <= 0) {
				
				MovementVector.x += (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime;
			} else {
				MovementVector.x += (Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime;
			}
			
			
			right = true;
			left = false;	
			Righty = true;
		}
	}
	
	void WaterAscendMovementLeft(){
		
		if (!InRapidWater && !Righty) {
			
			
			if (MovementVector.x == 0) {
				MovementVector.x = -((Movement_Speed / 4f) *1.2f);
			}
			
			
			if (MovementVector.x <= -(Movement_Speed / 4f) * 2) {
				MovementVector.x += (Movement_Speed / (MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			}
			
			if (MovementVector.x >= 0) {
				
				MovementVector.x -= (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime;
			} else {
				MovementVector.x -= (Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime;
			}
			
			
			left = true;
			right = false;
			Lefty = true;
		}
		
	}
	
	//End WaterAscendMovementMethods
	void WaterJumpingPressMethod(){
		
		
		// Dust is spawned only when the jump leaves the ground.
		if(Exp_State == Exploring_States.Grounded)
		{
			SpawnDustersM(Dusters.Both,false);
			
		}
		// A jump ends jetting, so SwimSpeedM goes back to normal swimming on the next frame.
		InRapidWater = false;
		// Rise speed is the ground jump value Values[54] scaled by Values[61], set outright and
		// not added.
		MovementVector.y = Values[54].ParamValue*Values[61].ParamValue;
		// Clearing WaterRestrict lets NonJettingSwimSpeedM run its rising branch until y falls to
		// Values[58] × Values[62].
		WaterRestrict = false;
		AuSource2.PlayOneShot (CharacterSounds [33].Clip);
		
		if (right) {
			// An already playing clip is restarted only once it is past its first three frames, so
			// quick repeated presses don't keep resetting the opening stroke.
			if(!Animatrix.IsPlaying(Anims[21].Text)){
				Animatrix.Play (Anims [21].Text);
			}else if(Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId &&
			         Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId &&
			         Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId
			        ){
				Animatrix.Stop();
				Animatrix.Play (Anims [21].Text);
			}
			
		}
		
		if (left) {
			if(!Animatrix.IsPlaying(Anims[20].Text)){
				Animatrix.Play (Anims [20].Text);
			}else if(Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId &&
			         Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId &&
			         Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId
			        ){
				Animatrix.Stop();
				Animatrix.Play (Anims [20].Text);
			}
			
		}
		
	}
	
	
	
	void WaterJumpingMethod(){
		
		if (MovementVector.y <= Values[58].ParamValue*Values[62].ParamValue) {
		}
		
	}
	
	void WaterJumpReleaseMethod(){
		if (!WaterRestrict) {
		}
	}
	
	/// <summary>
	/// Branches on InRapidWater: jetting drifts under stick control, otherwise the buoyancy and
	/// gravity steps run.
	/// </summary>
	void SwimSpeedM(){
		
		bool jetTruth = true;
		bool jetting = InRapidWater;
		
		switch (jetting) {
			
		case false:
			
			NonJettingSwimSpeedM();
			break;
			
		case true:
			
			if(jetting == jetTruth){
				JettingSwimSpeedM();
			}
			break;
		}
		
	}
	
	void JettingSwimSpeedM(){
		
		float CuttoffMod = (Physics.gravity.y * AvityMult) * Values[66].ParamValue;
		Vector2 ReactVect = new Vector2(CuttoffMod,CuttoffMod);
		float Remactor = ReactVect.sqrMagnitude;
		
		// Speed is the 2D length of MovementVector. Example: (3, 4) has magnitude 5, so a
		// Values[107] of 6 ends jetting.
		Vector2 Checkvect = new Vector2(MovementVector.x,MovementVector.y);
		float CurrMag = Checkvect.magnitude;
		
		if(CurrMag < Values[107].ParamValue)
		{
			InRapidWater = false;
		}else {
			
			WaterJettingSpeedReduxM(CurrMag);
			
			
		}
		
		
	}
	
	void WaterJettingSpeedReduxM(float CurrMag){
		
		switch (CurrentInput) {
			
		case InputType.MouseAndKey:
			
			KeyboardJettingModM();
			
			break;
		case InputType.PcController:
			
			ControllerJettingModM();
			
			
			break;		
			
		}
		
		// Each axis is clamped on its own to ±Values[106], so a diagonal can reach √2 times that;
		// a limit of 5 turns (7, -9) into (5, -5), length about 7.07.
		MovementVector.x = Mathf.Clamp (MovementVector.x, -Values[106].ParamValue, Values[106].ParamValue);
		MovementVector.y = Mathf.Clamp (MovementVector.y, -Values[106].ParamValue, Values[106].ParamValue);
		
		// Proportional drag: with Values[83] = 2 and deltaTime 0.02, 4% of the velocity is lost
		// each frame.
		MovementVector -= MovementVector*Values[83].ParamValue * Time.deltaTime;
		
		
		// Latches are cleared on every jetting frame so they don't stay held once jetting ends.
		Righty = false;
		Lefty = false;
		
	}

	/// <summary>
	/// Does the same steps as the overload that takes CurrMag; keep both alike.
	/// </summary>
	void WaterJettingSpeedReduxM(){
		
		switch (CurrentInput) {

		case InputType.MouseAndKey:
			
			KeyboardJettingModM();
			
			break;
		case InputType.PcController:

			ControllerJettingModM();


			break;		
		
		}
		
		MovementVector.x = Mathf.Clamp (MovementVector.x, -Values[106].ParamValue, Values[106].ParamValue);
		MovementVector.y = Mathf.Clamp (MovementVector.y, -Values[106].ParamValue, Values[106].ParamValue);
		
		MovementVector -= MovementVector*Values[83].ParamValue * Time.deltaTime;
		
		
		Righty = false;
		Lefty = false;
		
	}
	
	/// <summary>
	/// Stick input pushes along its direction at Values[83] × Values[84] per second; the keyboard
	/// version is identical.
	/// </summary>
	void ControllerJettingModM(){
		
		MovementVector.x += XInputter * (Values[83].ParamValue * Values[84].ParamValue) * Time.deltaTime;
		MovementVector.y += YInputter * (Values[83].ParamValue * Values[84].ParamValue) * Time.deltaTime;
		
	}

	void KeyboardJettingModM(){
		
		MovementVector.x += XInputter * (Values[83].ParamValue * Values[84].ParamValue) * Time.deltaTime;
		MovementVector.y += YInputter * (Values[83].ParamValue * Values[84].ParamValue) * Time.deltaTime;
		
	}
	void NonJettingSwimSpeedM(){
		
		// Once vertical speed drops to Values[58] × Values[62], WaterRestrict stays on until
		// WaterJumpingPressMethod clears it.
		if (MovementVector.y <= Values[58].ParamValue*Values[62].ParamValue) {
			WaterRestrict = true;
		}
		
		// Rising phase: below the gravity floor, speed is pushed up by JumpReductor × Values[67];
		// otherwise gravity scaled by Values[55] × Values[64] is added, at the full rate while the
		// button is held and scaled by Values[75] once it is released.
		if (!WaterRestrict) {
			if (MovementVector.y < Physics.gravity.y * AvityMult*Values[62].ParamValue) {
				MovementVector.y += this.JumpReductor* Values[67].ParamValue * Time.deltaTime;
			} else if (Input.GetButton ("joystick button 0")) {
				MovementVector.y += (Physics.gravity.y * (Values[55].ParamValue*Values[64].ParamValue)) * Time.deltaTime;
			} else {
				MovementVector.y += (Physics.gravity.y * (Values[55].ParamValue*Values[64].ParamValue))* Values[75].ParamValue * Time.deltaTime;
			}
			
		} else if(EasyCheckCompareForBelowY()){
			
			if(MovementVector.y > Physics.gravity.y * AvityMult*Values[66].ParamValue){
				MovementVector.y -= this.JumpReductor*Values[65].ParamValue * Time.deltaTime;
			}
			
			
			
			
			// Clamped afterwards so one large step can't carry speed past the Values[66] target.
			if(MovementVector.y < Physics.gravity.y * AvityMult*Values[66].ParamValue){
				MovementVector.y = Physics.gravity.y * AvityMult*Values[66].ParamValue;
			}
			
			
		}else{
			
			// Speed moves toward the Values[62] target from either side, at Values[64] from above
			// and Values[67] from below, with no snap. Example: gravity.y -9.81, AvityMult 1 and
			// Values[62] 0.2 give a target of -1.962.
			if(MovementVector.y > Physics.gravity.y * AvityMult*Values[62].ParamValue){
				MovementVector.y -= this.JumpReductor*Values[64].ParamValue * Time.deltaTime;
			}
			
			
			if(MovementVector.y < Physics.gravity.y * AvityMult*Values[62].ParamValue){
				MovementVector.y += this.JumpReductor*Values[67].ParamValue * Time.deltaTime;
			}
			
			
			
		}
		
	}
	//Stop Swimming Movement
	
	//Start Stablizing Movement
	
	void InWaterStopper(){
		// Redux is one second of braking, so any |x| below it snaps to 0 and clears both latches.
		// Example: Movement_Speed 10, a divisor of 5 and RepiqueBooster 1 give Redux 2: x = 3
		// slows by 2 × deltaTime, x = 1.5 becomes 0.
		float Redux = (Movement_Speed / (this.MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster;
		
		if (MovementVector.x >= Redux || MovementVector.x <= -Redux) {
			if (MovementVector.x >= Redux) {
				MovementVector.x -= (Movement_Speed / (this.MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			} else if (MovementVector.x <= -Redux) {
				MovementVector.x += (Movement_Speed / (this.MoveFracAddMult+Values[99].ParamValue)) * RepiqueBooster * Time.deltaTime;
			}
		} else {
			Righty = false;
			Lefty = false;
			MovementVector.x = 0;
		}
	}
	
	/// <summary>
	/// Same InRapidWater branch as SwimSpeedM, so the clips match the speed mode.
	/// </summary>
	void WaterAnimsManager(){
		
		bool jetTruth = true;
		bool jetting = InRapidWater;
		
		switch (jetting) {
			
		case false:
			
			NonJettingWaterAnimsManager();
			break;
			
		case true:
			
			if(jetting == jetTruth){
				JettingWaterAnimsManager();
			}
			break;
		}
		
		
		
		
	}
	
	void JettingWaterAnimsManager(){
		
		// The loop restarts only when the source is silent or holds another clip, not every frame.
		if (!AuSource1.isPlaying) {
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds [53].Clip;
			AuSource1.Play ();
		} else if (AuSource1.clip != CharacterSounds [53].Clip) {
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds [53].Clip;
			AuSource1.Play ();
		}
			
		// Facing follows horizontal speed, and an x of exactly 0 faces left.
		if (MovementVector.x > 0) {
			left = false;
			right = true;
		} else {
			left = true;
			right = false;
		}
		
		if (right && !left) {
			if(!Animatrix.IsPlaying(Anims[125].Text)){
				Animatrix.Play (Anims [125].Text);
			
			}
		
		}else if(!right && left){
			if(!Animatrix.IsPlaying(Anims[124].Text)){
				Animatrix.Play (Anims [124].Text);
			
			}
		}
		
	}
	
	void NonJettingWaterAnimsManager(){
		
		// Each non-jetting frame stops the jet loop.
		AuSource1.loop = false;
		AuSource1.clip = CharacterSounds [0].Clip;
		AuSource1.Stop ();
		
		//Start Swimming Animations
		
		if (Exp_State == Exploring_States.Swinming && right && WaterAscend) {
			// At or above WaterTop while ascending, the clip passed to WaterOuttingM replaces the
			// swim clip.
			if (this.transform.position.y >= WaterTop) {
				WaterOuttingM (Anims [25].Text);
			} else {
				if(!Animatrix.IsPlaying(Anims[21].Text)){
					Animatrix.Play(Anims[21].Text);
				}
				
			}
		}
		if (Exp_State == Exploring_States.Swinming && left && WaterAscend) {
			if (this.transform.position.y >= WaterTop) {
				WaterOuttingM (Anims [24].Text);
			} else {
				if(!Animatrix.IsPlaying(Anims[20].Text)){
					Animatrix.Play(Anims[20].Text);
				}
			}
		}
		
		
		
		// During descent Anims[23] plays unless the sprite shows one of the first four frames of
		// Anims[21], so a stroke begun by WaterJumpingPressMethod shows its opening frames first;
		// that clip needs at least four frames.
		if (Exp_State == Exploring_States.Swinming && right && WaterDescend
		    && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[3].spriteId
		    ) {
				
				Animatrix.Play (Anims [23].Text);
			
		}
		
		if (Exp_State == Exploring_States.Swinming && left && WaterDescend
		    && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId &&
		    Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[3].spriteId
		    ) {
				
				Animatrix.Play (Anims [22].Text);
				
		}
	}
	
	/// <summary>
	/// Plays only when the clip isn't already playing, so it isn't restarted every frame.
	/// </summary>
	void WaterOuttingM(string Anim){
		if (!Animatrix.IsPlaying (Anim)) {
			
			Animatrix.Play (Anim);
			
		}
	}
	
	/// <summary>
	/// On the bottom, speed is set outright to half of Movement_Speed with no ramp, and Righty
	/// blocks the left side.
	/// </summary>
	void WaterBottomRightMovement(){
		if(!Lefty){
			Animatrix.Play (Anims [19].Text);
			MovementVector.x = (Movement_Speed / 4f) * 2;
			right = true;
			left = false;
			Righty = true;
		}
	}
	
	void WaterBottomLeftMovement(){
		if (!Righty) {
			Animatrix.Play (Anims [18].Text);
			// Mirror of the right version: -Movement_Speed / 2, and Lefty is set.
			MovementVector.x = (Movement_Speed / 4f) * -2;
			left = true;
			right = false;
			Lefty = true;
		}
		
	}
	
	//Stop Stablizing Movement
	void RunningSoundsMethod(){
		// AuSource1's loop follows the clip playing: Anims[18]/[19] loop CharacterSounds[0], and
		// for non-heroes Anims[106]/[107] loop CharacterSounds[42]. With neither playing, the
		// sound is left as it is.
		if (!IsHero) {
			
			if (Animatrix.IsPlaying (Anims [18].Text) || Animatrix.IsPlaying (Anims [19].Text)) {
				
				// Restarting only when silent or on another clip keeps the loop from restarting
				// every frame.
				if (!AuSource1.isPlaying) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Play ();
					
					
				} else if (AuSource1.clip != CharacterSounds [0].Clip) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Play ();
					
				}
				
			} else if (Animatrix.IsPlaying (Anims [106].Text) || Animatrix.IsPlaying (Anims [107].Text)) {
				
				if (!AuSource1.isPlaying) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [42].Clip;
					AuSource1.Play ();
					
					
				} else if (AuSource1.clip != CharacterSounds [42].Clip) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [42].Clip;
					AuSource1.Play ();
					
				}
				
			}
		
		} else {
			
			if (Animatrix.IsPlaying (Anims [18].Text) || Animatrix.IsPlaying (Anims [19].Text)) {
				
				if (!AuSource1.isPlaying) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Play ();
					
					
				} else if (AuSource1.clip != CharacterSounds [0].Clip) {
					
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds [0].Clip;
					AuSource1.Play ();
					
				}
				
			} 
			
		}
		
		
		
		
	}
	
	void ChuttingSoundsMethod(){
		// Unlike RunningSoundsMethod, this stops AuSource1 whenever neither chute clip plays,
		// cutting any other loop it held.
		if (Animatrix.IsPlaying (Anims [86].Text) || Animatrix.IsPlaying (Anims [87].Text)) {
			if (!AuSource1.isPlaying) {
				
				AuSource1.loop = true;
				AuSource1.clip = CharacterSounds [41].Clip;
				AuSource1.Play ();
				
				
			} else if (AuSource1.clip != CharacterSounds [41].Clip) {
				AuSource1.loop = true;
				AuSource1.clip = CharacterSounds [41].Clip;
				AuSource1.Play ();
				
			}
			
		} else {
			
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds [0].Clip;
			AuSource1.Stop ();
			
		}
		
		
		
		
	}
	
	//Start Jumping Specific Methods
	void GroundJumpingPressMethod(){
		
		// Rise speed is set outright, so the jump doesn't depend on the vertical speed before it.
		MovementVector.y = Values[54].ParamValue;
		
		// With right clear, the left clip plays, even when left is clear too.
		if (right) {
			
			Animatrix.Play (Anims [25].Text);
			
			
		} else {
			
			Animatrix.Play (Anims [24].Text);
			
		}
		
		PlayRandomJumpSound ();
		SpawnDustersM (Dusters.Both,false);
		
	}
	
	/// <summary>
	/// One of the two jump voices, picked at random the way PlayerTrackingFunctions picks the hurt
	/// voices (SoundPlayerDamageM).
	/// </summary>
	void PlayRandomJumpSound(){
		
		// Only returns 0 and 1 pick a voice; any other value plays nothing.
		switch (Trackingtong.RandomizerMethod (2, 0, 2000, 0)) {
		case 0:
			Trackingtong.PlayOneShotOnSecondary (CharacterSounds [31].Clip);
			break;
		case 1:
			Trackingtong.PlayOneShotOnSecondary (CharacterSounds [32].Clip);
			break;
		}
		
	}
	
	/// <summary>
	/// Walking off a ledge without jumping stores a deadline in Values[94] (Update). Until it
	/// passes, jump still works as if the player were on the ground; the jump uses up the
	/// deadline and starts a fresh rise.
	/// </summary>
	void CoyoteJumpingM(){
		
		if (Time.time <= Values[94].ParamValue && Input.GetButtonDown ("joystick button 0")) {
			// Time.time only grows, so the check fails on every later frame.
			Values[94].ParamValue = Time.time;
			Falling = false;
			// CurAir and PreAir both start at the current height, so the rise is measured from
			// here.
			CurAir = this.transform.position.y;
			PreAir = CurAir;
			GroundJumpingPressMethod ();
		}
		
	}
	
	void GroundJumpingPressMethod2(){
		// Constraints are replaced with only Z-position and rotation frozen, so x and y can move
		// again.
		GetComponent<Rigidbody>().useGravity = true;
		
		Falling = false;
		CurAir = this.transform.position.y;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
			RigidbodyConstraints.FreezeRotation;
		MovementVector.y = Values[54].ParamValue;
		
		// From climbing, the voice plays only if the vertical axis is in [-Values[5], Values[5]);
		// with 0.5, an axis of 0.2 plays it and 0.7 doesn't, but the jump happens either way.
		// Input types other than these two play no voice.
		if(Over_State == Player_States.Climbing)
		{
			switch(CurrentInput){
			case InputType.PcController:
				if (Input.GetAxis ("Y axis") < Values[5].ParamValue && Input.GetAxis ("Y axis") >= -Values[5].ParamValue)
				{
					PlayRandomJumpSound ();
					}
				break;
				
			case InputType.MouseAndKey:
				if (Input.GetAxis ("Y axis") < Values[5].ParamValue && Input.GetAxis ("Y axis") >= -Values[5].ParamValue)
				{
					PlayRandomJumpSound ();
				}
				break;
			}
			
		}else{
			
			PlayRandomJumpSound ();
			
		}
		
		// Setting both states ends climbing.
		Exp_State = Exploring_States.Airborne;
		Over_State = Player_States.Exploring ;
	}
	
	/// <summary>
	/// Begins a fall, not a rise: Falling is set, no upward speed is given, and gravity isn't
	/// switched on here.
	/// </summary>
	public void GroundJumpingPressMethod3(){
		
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
			RigidbodyConstraints.FreezeRotation;
		
		Falling = true;
		CurAir = this.transform.position.y;
		Exp_State = Exploring_States.Airborne;
		Over_State = Player_States.Exploring;
		
		
	}
	
	void JumpingAnimsControlMethod(){
		
		if (Over_State == Player_States.Exploring) {
			// While rising, the rising clip is played on each call.
			if(!Falling)
				
			{
				if (right && !left) {
					
					Animatrix.Play (Anims [25].Text);
					
				}
				
				if (!right && left) {
					
					
					Animatrix.Play (Anims [24].Text);
					
				}
			} else if (Input.GetButton ("joystick button 0")) {
				// The chute opens only after ChuteRelease is armed by a frame with the button up,
				// so it takes a release and then a new press, and never for the hero.
				if(ChuteRelease &&!IsHero)
				{
					if (right && !left) {
						if (Animatrix.IsPlaying (Anims [86].Text)) {
							
							// A turn mid-chute continues from the same frame, so the swap doesn't
							// look like a restart.
							Animatrix.PlayFromFrame (Anims [87].Text, Animatrix.CurrentFrame);
							
						} else {
							
							Animatrix.Play (Anims [87].Text);
							
						}
						
						
					}
					
					if (!right && left) {
						if (Animatrix.IsPlaying (Anims [87].Text)) {
							
							Animatrix.PlayFromFrame (Anims [86].Text, Animatrix.CurrentFrame);
							
						} else {
							
							Animatrix.Play (Anims [86].Text);
							
						}
						
						
					}
					
				}else{
					
					
					JumpingAnimsDescendControlM();
				}
				
			}else {
				
				
				ChuteRelease = true;
				
				JumpingAnimsDescendControlM();
				
			}
			
			// The chute sound plays once as a chute clip reaches frame 1; ChuteSounded clears when
			// that stops being true, so the next opening sounds again.
			if((Animatrix.IsPlaying(Anims[86].Text) || Animatrix.IsPlaying(Anims[87].Text)) && Animatrix.CurrentFrame == 1)
			{
				if(!ChuteSounded){
					Trackingtong.PlayOneShotOnSecondary(CharacterSounds[40].Clip);
					ChuteSounded = true;

				}
				
			}else{
				if(ChuteSounded)
				{
					ChuteSounded = false;
				}
				
			}//End Chute Sound Stopper
			
			
			
			
		} else {
			if (right && !left && !Falling) {
				
				Animatrix.Play (Anims [25].Text);
				
			}
			
			if (!right && left && !Falling) {
				
				
				Animatrix.Play (Anims [24].Text);
				
			}
			
			JumpingAnimsDescendControlM();
			
		}
		
		
		
		
		// Jump and fall clips stop any AuSource1 loop.
		if (Animatrix.IsPlaying (Anims [24].Text) || Animatrix.IsPlaying (Anims [25].Text)) {
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds [0].Clip;
			AuSource1.Stop ();
			
		}
		
		if (Animatrix.IsPlaying (Anims [26].Text) || Animatrix.IsPlaying (Anims [27].Text)) {
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds [0].Clip;
			AuSource1.Stop ();
			
		}
		
	}
	
	void JumpingAnimsDescendControlM(){
		// A chute clip (86/87) gives way to 88/89; while 88/89 play, AnimationCompleted is hooked
		// so their end resumes the fall clip.
		if (Animatrix.IsPlaying (Anims [86].Text) || Animatrix.IsPlaying (Anims [87].Text)||
			Animatrix.IsPlaying (Anims [88].Text) || Animatrix.IsPlaying (Anims [89].Text)) {
			
			if (Animatrix.IsPlaying (Anims [86].Text) || Animatrix.IsPlaying (Anims [87].Text))

			{
				
				if (right && !left) {
					
					Animatrix.Play (Anims [89].Text);
				}
				
				if (!right && left) {
					
					
					Animatrix.Play (Anims [88].Text);
					
				}
				
			}else{
				
				// Plain assignment replaces any earlier handler, and it stays until something
				// assigns another.
				Animatrix.AnimationCompleted = JumpUnchutingDelgatorM;
				
				
			}
			
			
		}else{
			
			if (right && !left && !Animatrix.IsPlaying(Anims[27].Text)) {
				
				Animatrix.Play (Anims [27].Text);
				
			}
			
			if (!right && left && !Animatrix.IsPlaying(Anims[26].Text)) {
				
				
				Animatrix.Play (Anims [26].Text);
				
			}
		}
		
		
	}
	
	void JumpUnchutingDelgatorM(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		
		if (right && !left) {
			
			// The fall clip resumes at frame 2 and skips its first frames.
			Animatrix.PlayFromFrame (Anims [27].Text, 2);
			
		}
		
		if (!right && left) {
			
			
			Animatrix.PlayFromFrame (Anims [26].Text, 2);
			
		}
		
	}
	
	void AirRightMovementMethod(){
		if (!Lefty) {
			
			// With the chute, speed caps at Movement_Speed × Values[51] and acceleration is scaled
			// by Values[52] (and Values[53] when turning); otherwise the cap is Movement_Speed ×
			// JumpDragger.
			if (ChuteRelease && !IsHero) {
				
					if (MovementVector.x == 0) {
						MovementVector.x = (Movement_Speed / Values[101].ParamValue) * Values[102].ParamValue;
					}
					
					
					// Clamped before this frame's acceleration, so x can exceed the cap by one
					// frame's step; Movement_Speed 10 and Values[51] 0.5 clamp to 5, then add.
					if (MovementVector.x >= Movement_Speed * Values[51].ParamValue) {
						MovementVector.x = Movement_Speed * Values[51].ParamValue;
					}
					
					
					if (MovementVector.x <= 0) {
						MovementVector.x += (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Values[52].ParamValue * Values[53].ParamValue * Time.deltaTime;
					} else {
						MovementVector.x += (Movement_Speed * Values[97].ParamValue) * Values[52].ParamValue * Time.deltaTime;
					}
				
				
			} else {
				
				if (MovementVector.x == 0) {
					MovementVector.x = (Movement_Speed / Values[101].ParamValue) * Values[102].ParamValue;
				}
				
				
				if (MovementVector.x >= Movement_Speed * JumpDragger) {
					MovementVector.x = Movement_Speed * JumpDragger;
				}
				
				
				if (MovementVector.x <= 0) {
					MovementVector.x += (Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime;
				} else {
					MovementVector.x += (Movement_Speed * Values[97].ParamValue) * Time.deltaTime;
				}
				
			}
			
			
			
			// Sets the facing flags, and Righty, which blocks AirRight's left counterpart and the
			// other left methods.
			right = true;
			left = false;	
			Righty = true;
		}
	}

}
