/*
 * Drives several enemy kinds outside combat through one shared set of fields. A Blowie fades its
 * sprite and lights while the player is near, or once beatable, blows at the player and patrols
 * between MinXChase and MaxXChase. A moth homes in above the player, hoists them upward with
 * gravity off and removes itself after a deadline kept in Values[0]. A tackler loops StandingBy,
 * Tackling, Waiting, Returning and back, handing off through two coroutines and swapping perches
 * on each dive. MovementVector is only written here, Blowing is a latch that the clip-complete
 * handler clears, and TargetVector/TargetVector2 mean different things in Tackling and Returning.
 */
using UnityEngine;
using System.Collections;

public partial class EnemyHealthPointsScript : MonoBehaviour {
	/// <summary>
	/// Selects the branch of InteractingEnemyMethod; only Moth has a case there, so Blowie and
	/// Firefly make that method do nothing.
	/// </summary>
	public enum TypeOfEnemyInteraction
	{
		Moth,
		Blowie,
		Firefly
	}
	/// <summary>
	/// States of TacklingEnemy, entered in declaration order and wrapping from Returning back to
	/// StandingBy.
	/// </summary>
	public enum TacklingStates
	{
		StandingBy,
		Tackling,
		Waiting,
		Returning
	}
	/// <summary>
	/// Which of the two perches (InitialPos or SecondaryPos) the tackler rests at; Waiting swaps it
	/// once per dive.
	/// </summary>
	private enum TacklingPos
	{
		AtInitial,
		AtSecondary
	}
	/// <summary>
	/// A non-beatable Blowie stays put and fades out while the player is inside its box and fades
	/// back in otherwise. A beatable one blows once per entry into the box and otherwise idles,
	/// faces a blocker or patrols.
	/// </summary>
	void NonCombatBlowieM()
	{
		// DeactivatorM is called on every frame in which the helper is present but disabled;
		// nothing is called when the component is missing.
		if (this.GetComponent<BlowieSuckingHelperScr>() && !this.GetComponent<BlowieSuckingHelperScr>().enabled) {
			this.GetComponent<BlowieSuckingHelperScr>().DeactivatorM();
		}
		if (SettedPlayerStartPos) {
			SettedPlayerStartPos = false;
		}
		if (!BeatableGhost) {
			this.MovementVector = Vector3.zero;
			// The box is ±InitialOffset horizontally, inclusive, and strictly within ±HeighDiff
			// vertically, both around the Blowie's own position.
			if (Player.transform.position.x >= this.transform.position.x - InitialOffset && 
				Player.transform.position.x <= this.transform.position.x + InitialOffset && 
				Player.transform.position.y < this.transform.position.y + HeighDiff && 
				Player.transform.position.y > this.transform.position.y - HeighDiff) 
			{
				PlayerInBounds = true;
			}
			else 
			{
				PlayerInBounds = false;
			}
			if (PlayerInBounds) {
				if (Spritter.color.a > 0) {
					Color SpriterMind = Spritter.color;
					// Lerping toward 0 with factor Values[6] on every call gives an exponential
					// fade: with factor 0.1, alpha goes 1, 0.9, 0.81 and so on. The a > 0 guard
					// stops the work once it lands on zero.
					SpriterMind.a = Mathf.Lerp (SpriterMind.a,0,Values [6].ParamValue);
					// InverseLerp(0,1,a) is alpha clamped to [0,1], kept in Values[2] as the fade
					// fraction. The lights are Values[4] and Values[3] scaled by it, so base 2 at
					// alpha 0.5 gives intensity 1.
					Values [2].ParamValue = Mathf.InverseLerp (0f,1f,SpriterMind.a);
					EnemLights [0].intensity = Values [4].ParamValue * Values [2].ParamValue;
					EnemLights [1].intensity = Values [3].ParamValue * Values [2].ParamValue;
					Spritter.color = SpriterMind;
				}
			}
			else
			{
				// Mirror of the fade-out: alpha is lerped toward 1 with the same factor, and the
				// lights follow.
				if (Spritter.color.a < 1f) {
					Color SpriterMind = Spritter.color;
					SpriterMind.a = Mathf.Lerp (SpriterMind.a,1f,Values[6].ParamValue);
					Values [2].ParamValue = Mathf.InverseLerp (0f,1f,SpriterMind.a);
					EnemLights [0].intensity = Values [4].ParamValue * Values [2].ParamValue;
					EnemLights [1].intensity = Values [3].ParamValue * Values [2].ParamValue;
					Spritter.color = SpriterMind;
				}
			}
		}
		else
		{
			if (Player.transform.position.x >= this.transform.position.x - InitialOffset && 
				Player.transform.position.x <= this.transform.position.x + InitialOffset && 
				Player.transform.position.y < this.transform.position.y + HeighDiff && 
				Player.transform.position.y > this.transform.position.y - HeighDiff) 
			{
				PlayerInBounds = true;
			}
			else 
			{
				PlayerInBounds = false;
			}
			if (PlayerInBounds && BeatableGhost) {
				// Blowing latches so the exclamation, clip and charge sound start only once. It is
				// cleared only by AttackCompleteDelegate when a clip finishes.
				if (!Blowing) {
					Blowing = true;
					MovementVector = Vector3.zero;
					// mete el emoji del enojo
					Trackington.MakeExclamation(this.gameObject,ExclamationOffset);
					// PlayerRight and PlayerLeft come from PlayerSidesSetterM in
					// BlowieHelperMethod. If neither is set, no clip starts here.
					if (PlayerRight) {
						EnemyAnimator.Play ("Blowie R Blow");
					} else if(PlayerLeft) {
						EnemyAnimator.Play ("Blowie L Blow");
					}
					Trackington.Testtem(this.GetComponent<AudioSource>(),ChargeSound);
				}
			}
			else if(!PlayerInBounds && !Blowing)
			{
				Trackington.PlayLoopedOnSpecific (this.GetComponent<AudioSource>(),IdleSound);
				// EnemyAhead is read right after this call and decides between standing and
				// patrolling.
				ChaserChecker ();
				if (EnemyAhead) {
					MovementVector = Vector3.zero;
					// It stops and turns to the player: Anims[0] is the right-facing clip and
					// Anims[1] the left-facing one, the same pairing the patrol below uses for +x
					// and -x.
					if (Player.transform.position.x < this.transform.position.x) {
						EnemyAnimator.Play (Anims[1].Text);
					}
					if (Player.transform.position.x > this.transform.position.x) {
						EnemyAnimator.Play (Anims[0].Text);
					}
				}
				// Patrolling also needs Patrols on and a nonzero DistanceDiff.
				if (!EnemyAhead && Patrols && DistanceDiff != 0) {
					if (GoingRight) {
						// It ping-pongs between MinXChase and MaxXChase. The frame that reaches a
						// bound only flips GoingRight and leaves MovementVector.x as it was, so
						// the reversal shows on the next call.
						if (this.transform.position.x < MaxXChase) {
							EnemyAnimator.Play (Anims[0].Text);
							MovementVector.x = ChaseSpeed;
						} else if (this.transform.position.x >= MaxXChase) {
							GoingRight = false;
						}
					} else if (!GoingRight) {
						if (this.transform.position.x > MinXChase) {
							EnemyAnimator.Play (Anims[1].Text);
							MovementVector.x = -ChaseSpeed;
						} else if (this.transform.position.x <= MinXChase) {
							GoingRight = true;
						}
					}
					// The clip is reassigned on every call but restarted only when it has stopped,
					// so a loop already playing is not cut off.
					if (ChaseSound != null) {
						this.GetComponent<AudioSource> ().clip = ChaseSound;
						if (!this.GetComponent<AudioSource> ().isPlaying) {
							this.GetComponent<AudioSource> ().Play ();
						}
					}
				}
			}
		}
		// Reassigned on every call, so whichever handler another method set last is replaced
		// before the blow clip can finish.
		EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
	}
	void InteractingEnemyMethod()
	{
		switch (InteractionType) 
		{
		case TypeOfEnemyInteraction.Moth:
			// Reset on every frame to freeze only Z; the carry branches below then add the X
			// freeze again within the same call.
			this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
			// Both solid colliders stay off for the whole interaction, so the moth passes through
			// the player and scenery.
			if(this.GetComponent<BoxCollider>().enabled)
			{
				this.GetComponent<BoxCollider>().enabled = false;
			}
			if (this.GetComponent<CapsuleCollider>().enabled) 
			{
				this.GetComponent<CapsuleCollider> ().enabled = false;
			}
			if (!BeatableGhost) {
				// A fallback for a moth that never reaches the player: once the deadline in
				// Values[0] passes, the ending coroutine is started once, guarded by
				// PartyFailSafe.
				if (!PartyFailSafe) {
					if (Time.time > Values [0].ParamValue) {
						StartCoroutine (PartyGhostLoadRutine ());
						PartyFailSafe = true;
					}
				}
				// Grab window: the moth must be within 0.02 to the left or 0.01 to the right of
				// the player, and 0.14 to 0.18 above. The SmoothDamp target below sits at +0.155,
				// inside that band.
				if (this.transform.position.x > Player.transform.position.x - 0.02f && 
				    this.transform.position.x < Player.transform.position.x + 0.01f && 
				    this.transform.position.y < Player.transform.position.y + 0.18f && 
				    this.transform.position.y > Player.transform.position.y + 0.14f)
				{
					// MovementVector.x is nonzero only from the approach branch, so this block
					// runs on the first contact frame and zeroes it so it does not run again.
					if (MovementVector.x != 0) {
						if (!PartyFailSafe) {
							StartCoroutine (PartyGhostLoadRutine ());
						}
						MovementVector.x = 0;
						Trackington.Testtem (this.GetComponent<AudioSource> (), ChargeSound);
					}
					// The player is put in the Other state with gravity off only when not already
					// there, so this assignment is not repeated each frame.
					if (Player.GetComponent<Explore_Movement> ().Over_State != Explore_Movement.Player_States.Other) {
						Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Other;
						Player.GetComponent<Rigidbody> ().useGravity = false;
					}
					Trackington.MakeCharacterPlayForLeftOrRight ("R Jump D","L Jump D");
					Player.GetComponent<Rigidbody> ().velocity = Vector3.zero;
					Player.GetComponent<Explore_Movement> ().MovementVector = Vector3.zero;
					// The player is pinned 0.16 below the moth and 0.002 lower in z on every
					// frame, so player physics cannot pull them away.
					Player.transform.position = this.transform.position + new Vector3 (0f, -0.16f, -0.002f);
					// Freezing X leaves the moth free to move only vertically while it rises.
					this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
					this.GetComponent<Rigidbody> ().useGravity = false;
					// The upward velocity is 1.5×ChaseSpeed, plus a direct translate of
					// 1.75×ChaseSpeed per second.
					this.GetComponent<Rigidbody> ().velocity = new Vector3 (0, ChaseSpeed * 1.5f, 0);
					this.transform.Translate (Vector3.up * (ChaseSpeed * 1.75f) * Time.deltaTime);
					PartyFailSafe = true;
					// The ending coroutine waits on Values[0], so moving it six seconds ahead
					// gives a six-second carry from the grab.
					Values [0].ParamValue = Time.time + 6f;
					// From now on the else branch below handles every frame.
					BeatableGhost = true;

				} else {
					// The state check makes this block run once. It stops the player, clears
					// TouchedEnemy and hides the battle HUD while the moth closes in.
					if (Player.GetComponent<Explore_Movement> ().Over_State != Explore_Movement.Player_States.Interacting) {
						Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Interacting;
						Player.GetComponent<Rigidbody> ().velocity = Vector3.zero;
						Player.GetComponent<Explore_Movement> ().MovementVector = Vector3.zero;
						Player.GetComponent<Explore_Movement> ().TouchedEnemy = null;
						Player.GetComponent<Explore_Movement> ().Battle_HUD.SetActive(false);
					}
					Vector3 memedreamer = new Vector3 (Player.transform.position.x, Player.transform.position.y + 0.155f, Player.transform.position.z);
					// Both branches store the same small nonzero value; it marks the moth as
					// approaching, which the grab branch tests.
					if(this.transform.position.x < Player.transform.position.x - 0.01f)
					{
						MovementVector.x = 0.0002f;
					}
					else
					{
						MovementVector.x = 0.0002f;
					}
					// SmoothDamp eases toward the point over about 0.4 s. MothLaunchVect is its
					// velocity state and is also the vector ItzyRotterM reads.
					this.transform.position = Vector3.SmoothDamp (this.transform.position,memedreamer,ref MothLaunchVect,0.4f);
				}
			}
			else 
			{
				// After the grab, this repeats the carry on every frame: the deadline check, the
				// pinned player, the X-frozen moth and the upward push.
				if (Time.time > Values [0].ParamValue) {
					StartCoroutine (PartyGhostLoadRutine ());
					PartyFailSafe = true;
				}
				if (MovementVector.x != 0) {
					StartCoroutine (PartyGhostLoadRutine());
					MovementVector.x = 0;
					Trackington.Testtem (this.GetComponent<AudioSource> (), ChargeSound);
				}
				if (Player.GetComponent<Explore_Movement> ().Over_State != Explore_Movement.Player_States.Other) {
					Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Other;
					Player.GetComponent<Rigidbody> ().useGravity = false;
				}
				Trackington.MakeCharacterPlayForLeftOrRight ("R Jump D","L Jump D");
				Player.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				Player.GetComponent<Explore_Movement> ().MovementVector = Vector3.zero;
				Player.transform.position = this.transform.position + new Vector3 (0f, -0.16f, -0.002f);
				this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
				this.GetComponent<Rigidbody> ().useGravity = false;
				this.GetComponent<Rigidbody> ().velocity = new Vector3 (0, ChaseSpeed * 1.5f, 0);
				this.transform.Translate (Vector3.up * (ChaseSpeed * 1.75f) * Time.deltaTime);
			}
			break;
		}
	}
	/// <summary>
	/// Per-frame state machine of the tackler. It perches, dives along the direction to the player
	/// when they come within range below it, rests with its solid colliders on, then flies to the
	/// other perch.
	/// </summary>
	void TacklingEnemy()
	{
		// boxes and capsule always active, but for now it can store it in a variable and reset it back when on boxing position
		if (BoxerBox == null) 
		{
			// The starting box height and capsule height are kept so the stretching in Waiting can
			// be undone later.
			IniBoxer = this.GetComponent<BoxCollider> ().size.y;
			BoxerBox = this.GetComponent<BoxCollider> ();
		}
		if (CapsCap == null) 
		{
			IniCaps = this.GetComponent<CapsuleCollider> ().height;
			CapsCap = this.GetComponent<CapsuleCollider> ();
		}
		// The frame that first caches the sphere skips the state machine, so the machine first
		// runs on the next call.
		if (EsperSpher == null) 
		{
			EsperSpher = this.GetComponent<SphereCollider> ();
		} 
		else {
			if (CapsCap != null && BoxerBox != null && EsperSpher != null) {
				// then inside this has a swicth for each behaviour
				switch (CurrTackle) 
				{
				case TacklingStates.StandingBy:
					// While perched, all three colliders are off.
					DeactivateComp (CapsCap);
					DeactivateComp (BoxerBox);
					DeactivateComp (EsperSpher);
					// It faces the player: Anims[0] when the player is level or to the right,
					// Anims[1] when to the left.
					if (Player.transform.position.x >= this.transform.position.x) {
						if (!EnemyAnimator.IsPlaying (Anims [0].Text)) {
							EnemyAnimator.Play (Anims [0].Text);
						}
					}
					else {
						if (!EnemyAnimator.IsPlaying (Anims [1].Text)) {
							EnemyAnimator.Play (Anims [1].Text);
						}
					}
					Trackington.PlayLoopedOnSpecific (this.GetComponent<AudioSource> (), IdleSound);
					switch (RestPos) 
					{
					case TacklingPos.AtInitial:
						MovementVector.y = 0;
						if (!GoingRight) {
							if (!ReadyToTackle) {
								if (Player.transform.position.x < this.transform.position.x) {
									// The detection reach is InitialOffset / DetectFrac *
									// DetectMult; for 2 / 4 * 3 that is 1.5 units. The player must
									// also be below the perch and less than HeighDiff under the
									// enemy.
									if (Player.transform.position.x > this.transform.position.x - (InitialOffset / DetectFrac * DetectMult)) {
										if (Player.transform.position.y < InitialPos.y) {
											if (Player.transform.position.y > this.transform.position.y - HeighDiff) {
												StartCoroutine (WaitToTackleRutine ());
												// ReadyToTackle keeps more wind-up coroutines from
												// starting during the wait. Tackling clears it.
												ReadyToTackle = true;
											}
										}
									}
								}
							}
						} else if (GoingRight == true) {
							if (!ReadyToTackle) {
								if (Player.transform.position.x > this.transform.position.x) {
									if (Player.transform.position.x < this.transform.position.x + (InitialOffset / DetectFrac * DetectMult)) {
										if (Player.transform.position.y < InitialPos.y) {
											if (Player.transform.position.y > this.transform.position.y - HeighDiff) {
												StartCoroutine (WaitToTackleRutine ());
												ReadyToTackle = true;
											}
										}
									}
								}
							}
						}
						break;
					case TacklingPos.AtSecondary:
						// At the second perch the watched side is reversed for each GoingRight
						// value, and the height limit is SecondaryPos.y.
						if (!GoingRight) {
							if (!ReadyToTackle) {
								if (Player.transform.position.x > this.transform.position.x) {
									if (Player.transform.position.x < this.transform.position.x + (InitialOffset / DetectFrac * DetectMult)) {
										if (Player.transform.position.y < SecondaryPos.y) {
											if (Player.transform.position.y > this.transform.position.y - HeighDiff) {
												StartCoroutine (WaitToTackleRutine ());
												ReadyToTackle = true;
											}
										}
									}
								}
							}
						} else if (GoingRight == true) {
							if (!ReadyToTackle) {
								if (Player.transform.position.x < this.transform.position.x) {
									if (Player.transform.position.x > this.transform.position.x - (InitialOffset / DetectFrac * DetectMult)) {
										if (Player.transform.position.y < SecondaryPos.y) {
											if (Player.transform.position.y > this.transform.position.y - HeighDiff) {
												StartCoroutine (WaitToTackleRutine ());
												ReadyToTackle = true;
											}
										}
									}
								}
							}
						}
						break;
					}
					break;
				case TacklingStates.Tackling:
					Trackington.PlayLoopedOnSpecific (this.GetComponent<AudioSource> (), AttackSound);
					// During a dive, only the sphere is on, and it acts as a trigger.
					ActivateComp(EsperSpher);
					EsperSpher.isTrigger = true;
					if (ReadyToTackle) {
						ReadyToTackle = false;
					}
					if (Player.transform.position.x >= this.transform.position.x) {
						if (!EnemyAnimator.IsPlaying (Anims [2].Text)) {
							EnemyAnimator.Play (Anims [2].Text);
						}
					}
					else {
						if (!EnemyAnimator.IsPlaying (Anims [3].Text)) {
							EnemyAnimator.Play (Anims [3].Text);
						}
					}
					switch (RestPos) {
					case TacklingPos.AtInitial:
						if (GoingRight) {
							// The dive continues until x passes TargetVector.x + TackleOffset,
							// then switches to Waiting. The branches split on whether the target
							// lies at or below the launch height or above it.
							if (this.transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y) {
								if (this.transform.position.y > Player.transform.position.y) {
									// The vertical speed adds a bend term: InverseLerp is 1 at
									// InitialPos.x and 0 at the end point. With end 10, start 0
									// and x 2.5, it is 0.75, giving BendY*0.75.
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z);
								} else if (Player.transform.position.y - BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z);
								} else {
									// Within BattiesSafeOffset of the player's height, the dive
									// goes flat.
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed,0f,TargetVector2.z);
								}
								// With a near-vertical direction (|x| ≤ 0.1), x would barely
								// change and the end test might never be met. Once the enemy is
								// past the player's height, x is forced to 1.
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y < Player.transform.position.y) {
										TargetVector2.x = 1f;
									}
								}
							} else if (this.transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y) {
								if (this.transform.position.y < Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z);
								} else if (Player.transform.position.y + BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z);
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed,0f,TargetVector2.z);
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y > Player.transform.position.y) {
										TargetVector2.x = 1f;
									}
								}
							} else {
								CurrTackle = TacklingStates.Waiting;
							}
						} else if (!GoingRight) {
							// Mirror of the case above for a leftward dive: it ends when x falls
							// below the end point, and the forced x is -1.
							if (this.transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y) {
								if (this.transform.position.y > Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x - TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z);
								} else if (Player.transform.position.y - BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z);
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed,0f,TargetVector2.z);
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y < Player.transform.position.y) {
										TargetVector2.x = -1f;
									}
								}
							} else if (this.transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y) {
								if (this.transform.position.y < Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z);
								} else if (Player.transform.position.y + BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z);
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed,0f,TargetVector2.z);
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y > Player.transform.position.y) {
										TargetVector2.x = -1f;
									}
								}
							} else {
								CurrTackle = TacklingStates.Waiting;
							}
						}
						break;
					// At the second perch, the comparisons and the forced x sign are reversed for
					// each GoingRight value compared with the first perch.
					case TacklingPos.AtSecondary:
						if (GoingRight) {
							if (this.transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y) {
								if (this.transform.position.y > Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x - TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z );
								} else if (Player.transform.position.y - BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z );
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, 0f, TargetVector2.z );
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y < Player.transform.position.y) {
										TargetVector2.x = -1f;
									}
								}
							} else if (this.transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y) {
								if (this.transform.position.y < Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, this.transform.position.x))), TargetVector2.z);
								} else if (Player.transform.position.y + BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, this.transform.position.y)), TargetVector2.z);
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, 0f, TargetVector2.z);
								}

								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y > Player.transform.position.y) {
										TargetVector2.x = -1f;
									}
								}
							} else {
								CurrTackle = TacklingStates.Waiting;
							}
						} else if (!GoingRight) {
							if (this.transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y) {
								if (this.transform.position.y > Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z );
								} else if (Player.transform.position.y - BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z );
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, 0f, TargetVector2.z );
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y < Player.transform.position.y) {
										TargetVector2.x = 1f;
									}
								}
							} else if (this.transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y) {
								if (this.transform.position.y < Player.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.x))), TargetVector2.z );
								} else if (Player.transform.position.y + BattiesSafeOffset > this.transform.position.y) {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - (BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset,InitialPos.x,this.transform.position.y)), TargetVector2.z );
								} else {
									MovementVector = new Vector3 (TargetVector2.x * ChaseSpeed,0f,TargetVector2.z);
								}
								if (TargetVector2.x >= -0.1f && TargetVector2.x <= 0.1f) {
									if (this.transform.position.y > Player.transform.position.y) {
										TargetVector2.x = 1f;
									}
								}
							} else {
								CurrTackle = TacklingStates.Waiting;
							}
						}
						break;
					}
					break;
				case TacklingStates.Waiting:
					Trackington.PlayLoopedOnSpecific (this.GetComponent<AudioSource> (), IdleSound);
					if (Player.transform.position.x >= this.transform.position.x) {
						if (!EnemyAnimator.IsPlaying (Anims [0].Text)) {
							EnemyAnimator.Play (Anims [0].Text);
						}
					}
					else {
						if (!EnemyAnimator.IsPlaying (Anims [1].Text)) {
							EnemyAnimator.Play (Anims [1].Text);
						}
					}
					// The sphere is on only when a dive has just ended, and it is turned off at
					// the end of this block, so this block runs once per Waiting.
					if(EsperSpher.enabled)
					{
						MovementVector = Vector3.zero;
						// X is frozen and the solid colliders come back on, so the enemy rests
						// where the dive ended until WaitToFlyOffRutine moves it to Returning.
						this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
						ActivateComp(CapsCap);
						ActivateComp(BoxerBox);
						bool RestingPosMan = false;
						// The perch is swapped here, before WaitToFlyOffRutine runs, so the return
						// flight heads for the other perch: AtInitial becomes AtSecondary and the
						// reverse.
						if(!RestingPosMan && RestPos == TacklingPos.AtInitial)
						{
							RestPos = TacklingPos.AtSecondary;
							RestingPosMan = true;
						}
						else if(!RestingPosMan && RestPos == TacklingPos.AtSecondary)
						{
							RestPos = TacklingPos.AtInitial;
							RestingPosMan = true;
						}
						StartCoroutine(WaitToFlyOffRutine());
						DeactivateComp(EsperSpher);
					}
					break;
				case TacklingStates.Returning:
					Trackington.PlayLoopedOnSpecific (this.GetComponent<AudioSource> (), AttackSound);
					DeactivateComp(CapsCap);
					DeactivateComp(BoxerBox);
					DeactivateComp(EsperSpher);
					// Arrival is any point within 0.1 of the perch on both axes, so exact equality
					// is never needed.
					if(this.transform.position.x <= TargetVector.x + 0.1f && this.transform.position.x >= TargetVector.x - 0.1f && this.transform.position.y <= TargetVector.y + 0.1f && this.transform.position.y >= TargetVector.y - 0.1f)
					{
						CurrTackle = TacklingStates.StandingBy;
						MovementVector = Vector3.zero;
					}
					else{
						if(this.transform.position.y < TargetVector.y)
						{
							// Here TargetVector2 is the departure point. The climb is ChaseSpeed
							// plus a bend that grows from 0 at the departure x to BendY at the
							// perch x. Departing x 4 for perch 0, at x 1 it is 0.75·BendY.
							MovementVector.y = (Mathf.InverseLerp(TargetVector2.x,TargetVector.x,this.transform.position.x) * BendY) + ChaseSpeed;
						}
						else if(this.transform.position.y > TargetVector.y)
						{
							// Above the perch it sinks at half speed, so it drops onto the perch
							// more gently than it climbs.
							MovementVector.y = -(ChaseSpeed / 2);
						}
						else{
							MovementVector.y = 0;
						}
						if(this.transform.position.x > TargetVector.x)
						{
							MovementVector.x = -ChaseSpeed;
						}
						else if(this.transform.position.x < TargetVector.x)
						{
							MovementVector.x = ChaseSpeed;
						}
						else if(this.transform.position.x == TargetVector.x)
						{
							MovementVector.x = 0;
						}
					}
					break;
				}
				// Returning above InitialPos.y freezes Y as well. Waiting keeps the constraints
				// set on entry, and every other state frees X and Y.
				if (CurrTackle == TacklingStates.Returning) {
					if (this.transform.position.y > InitialPos.y) {
						this.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
					}
				} else if (CurrTackle != TacklingStates.Waiting) {
					this.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
				}
				// and the logic to restore the thing
				if (BoxerBox == null) {
					CapsCap = this.GetComponent<CapsuleCollider> ();
					BoxerBox = this.GetComponent<BoxCollider> ();
				}
				else if(CurrTackle == TacklingStates.Waiting)
				{
					// While resting above the player, the box and capsule grow downward by
					// CollsDiffer times the player's depth fraction. With CollsDiffer 0.4 and the
					// player 0.1 below, that adds 0.1.
					if (this.transform.position.y > Player.transform.position.y) {
						BoxerBox.size = new Vector3 (BoxerBox.size.x, IniBoxer + (CollsDiffer * Mathf.InverseLerp (this.transform.position.y, this.transform.position.y - CollsDiffer, Player.transform.position.y)), BoxerBox.size.z);
						CapsCap.height = IniCaps + (CollsDiffer * Mathf.InverseLerp (this.transform.position.y, this.transform.position.y - CollsDiffer, Player.transform.position.y));
					}
				}
				else if(CapsCap.height != IniCaps)
				{
					BoxerBox.size = new Vector3 (BoxerBox.size.x,IniBoxer,BoxerBox.size.z);
					CapsCap.height = IniCaps;
				}
			}
		}
	}
	/// <summary>
	/// Runs every frame for DavidBlowie, in and out of combat. It keeps PlayerLeft and PlayerRight
	/// on the player's side, which NonCombatBlowieM reads to pick the blow clip, and shows the blow
	/// particles, turned toward the player the way the masked kid's parry turns them, only while
	/// Blowing.
	/// </summary>
	void BlowieHelperMethod()
	{
		PlayerSidesSetterM();
		if (Blowing) {
			if (PlayerLeft) {
				// Left wins only when PlayerRight is not also set, since the right check comes
				// second and overwrites the rotation.
				BlowParticles.transform.localRotation = Quaternion.Euler(0, -90, 0);
			}
			if (PlayerRight) {
				BlowParticles.transform.localRotation = Quaternion.Euler(0, 90, 0);
			}
			if (!BlowParticles.activeInHierarchy) {
				BlowParticles.SetActive(true);
			}
		}
		else if (BlowParticles.activeInHierarchy) {
			BlowParticles.SetActive(false);
		}
	}
	/// <summary>
	/// The clip handler the out-of-combat methods keep assigned. A finished blow clears Blowing,
	/// the latch NonCombatBlowieM sets, so the Blowie can blow again.
	/// </summary>
	void AttackCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// The clip argument is ignored, so any clip that completes while this handler is assigned
		// clears the latch.
		Blowing = false;
	}
	/// <summary>
	/// Writes enabled only when it differs; a null Comp throws.
	/// </summary>
	void ActivateComp(Collider Comp)
	{
		if (!Comp.enabled) {
			Comp.enabled = true;
		}
	}
	void DeactivateComp(Collider Comp)
	{
		if (Comp.enabled) {
			Comp.enabled = false;
		}
	}
	/// <summary>
	/// The perched enemy winds up for ChargeTime, then dives: LaunchPos is where it starts,
	/// TargetVector where the player stood and TargetVector2 the direction to it.
	/// </summary>
	IEnumerator WaitToTackleRutine()
	{
		yield return new WaitForSeconds(ChargeTime);
		// The position and target are sampled after the wait, so the dive aims where the player is
		// when the wind-up ends, not where they were spotted.
		LaunchPos = this.transform.position;
		TargetVector = Player.transform.position;
		// If the player stands exactly at the enemy's position, normalized gives a zero vector.
		// The dive then relies on the forced x of ±1 in Tackling to move at all.
		TargetVector2 = (TargetVector - LaunchPos).normalized;
		CurrTackle = TacklingStates.Tackling;
	}
	/// <summary>
	/// After ChargeTime at the end of a dive it flies to the perch RestPos now names; Returning
	/// reads TargetVector as that perch and TargetVector2 as the point it left from.
	/// </summary>
	IEnumerator WaitToFlyOffRutine()
	{
		yield return new WaitForSeconds(ChargeTime);
		if (RestPos == TacklingPos.AtInitial) {
			TargetVector = InitialPos;
		}
		else {
			TargetVector = SecondaryPos;
		}
		// From here until StandingBy, TargetVector2 holds a position, not a direction, and
		// Returning uses it as the start of its bend ramp.
		TargetVector2 = this.transform.position;
		CurrTackle = TacklingStates.Returning;
	}
	/// <summary>
	/// Ends the moth's carry: the player gets gravity and control back and the moth leaves.
	/// InteractingEnemyMethod starts it at the grab and once the deadline in Values[0] has passed;
	/// it waits, past the frame that started it, for that deadline, which the grab sets six
	/// seconds on.
	/// </summary>
	IEnumerator PartyGhostLoadRutine()
	{
		do {
			yield return null;
		} while (Time.time <= Values[0].ParamValue);
		Player.GetComponent<Rigidbody>().useGravity = true;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		// Deactivating the object also stops any coroutines this component is running, including
		// other pending instances of this one.
		this.gameObject.SetActive(false);
		yield break;
	}
	/// <summary>
	/// The spider hangs on its thread and climbs and drops between BottomPos and TopPos at
	/// ChaseSpeed; FixedUpdate applies MovementVector while it is out of combat.
	/// </summary>
	IEnumerator UpDownTimer()
	{
		while (true) {
			if (this.transform.position.y <= BottomPos) {
				MovementVector.y = ChaseSpeed;
			}
			else if (this.transform.position.y >= TopPos) {
				MovementVector.y = -ChaseSpeed;
			}
			else if (MovementVector.y == 0) {
				MovementVector.y = -ChaseSpeed;
			}
			// One update per physics step. The loop never exits, so it ends only when the
			// coroutine is stopped or the object is deactivated.
			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Turns the spider along the launch vector a web anchor gave it (MothLaunchVect), with the
	/// angle worked out as for its spit: a vector pointing straight down leaves it unrotated.
	/// </summary>
	void ItzyRotterM()
	{
		if (MothLaunchVect != Vector3.zero) {
			// Atan2 returns degrees in (-180, 180]; negative angles are shifted into the 0 to 360
			// range before the quarter-turn is added.
			float Rotter = Mathf.Atan2(MothLaunchVect.y, MothLaunchVect.x) * Mathf.Rad2Deg;
			if (Rotter < 0) {
				Rotter = Rotter + 360;
			}
			// Example: a vector pointing right gives 0, so the rotation is 90; straight down gives
			// -90, which becomes 270 and then 360.
			Rotter = Rotter + 90;
			this.transform.rotation = Quaternion.Euler(0, 0, Rotter);
		}
	}
}
