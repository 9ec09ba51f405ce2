/*
 * Drives an enemy while it is out of combat. Each call chooses idle facing, a back-and-forth
 * patrol between MinXChase and MaxXChase, a chase, or a walk home, and writes the result into
 * MovementVector and the clip played on EnemyAnimator. InNonCombatKidMethod and InNonCombatMethod
 * are two versions of that decision. The Kid version allows patrol and chase only when
 * KidCheckForCorrectPlayerModeM approves the player's Explore_Movement state, and it fixes the
 * chase direction once. Both keep state across calls in the shared fields GoingRight, WaiterTer,
 * PlayerInBounds and AtStart. A patroller that reaches an end starts PatrolTurner, which reverses
 * GoingRight a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour {

	/// <summary>
	/// Kid version of the out-of-combat decision. It calls ChaserChecker on every call. Patrol and
	/// chase run only when KidCheckForCorrectPlayerModeM returns true. The chase side is fixed once
	/// through SettedKidSide and KidSideRight. At the end, the clip that is playing decides the
	/// chase sound and the rigidbody constraints.
	/// </summary>
	private void InNonCombatKidMethod()
	{
		// Called before any branch is chosen, so whatever it updates is already current for every
		// test below.
		ChaserChecker ();
		if(CanChase == false && Patrols == false)
		{
			// An idle enemy only turns toward the player. For most types, Anims[1] plays when the
			// player is to the left and Anims[0] when to the right. PvtSalty and PartyGhost use
			// the opposite pair, and Zompos and Battys play nothing here. If the two x values are
			// equal, neither arm runs and nothing changes on this call.
			if(Player.transform.position.x < this.transform.position.x)
			{
				if(TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				// ItzySpider keeps whatever MovementVector it already has; every other type is
				// stopped.
				if(TypeOfEnemy != TypesOfEnemies.ItzySpider)
				{
					MovementVector = Vector3.zero;
				}
			}
			else if(Player.transform.position.x > this.transform.position.x)
			{
				if(TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				if(TypeOfEnemy != TypesOfEnemies.ItzySpider)
				{
					MovementVector = Vector3.zero;
				}
			}
			// Zompos then sets Hidden or Outside from how close the player is.
			if(TypeOfEnemy == TypesOfEnemies.Zompos)
			{
				NonCombatHideAndSeekEnemy();
			}
		}
		else if(Patrols == true && KidCheckForCorrectPlayerModeM() == true)
	{

			// With EnemyAhead set, the patroller stops and faces the player. PartyGhost's clips
			// are swapped here as they are in the idle arm.
			if(EnemyAhead == true)
			{
				MovementVector = Vector3.zero;
				if(Player.transform.position.x < this.transform.position.x)
				{
					if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[1].Text);
					}
					else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[0].Text);
					}
				}
				if(Player.transform.position.x > this.transform.position.x)
				{
					if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[0].Text);
					}
					else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[1].Text);
					}
				}
			}
			if(EnemyAhead == false)
			{
				// A fighting player also halts the patrol, and the enemy faces them with the same
				// clips as the EnemyAhead case.
				if(Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
				{
					MovementVector = Vector3.zero;
					if(Player.transform.position.x < this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
					}
					if(Player.transform.position.x > this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
					}
				}
				else if(GoingRight == true)
				{
					// While walking right, Anims[4] plays (Anims[1] for PartyGhost) until x
					// reaches MaxXChase.
					if(this.transform.position.x < MaxXChase)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[4].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
					
						// This is the restart step from a standstill. Inside this arm GoingRight
						// is always true, so the body shifts 0.001 left and -ChaseSpeed is set.
						// The line after the block then overwrites the x speed with ChaseSpeed, so
						// the only lasting effect of a restart is the small shift against the
						// walk.
						if(MovementVector.x == 0)
						{
							if(GoingRight == false)
							{
								MovementVector.x = ChaseSpeed;
								this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
							}
							else if(GoingRight == true)
							{
								MovementVector.x = -ChaseSpeed;
								this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
							}
						}
						MovementVector.x = ChaseSpeed;
					}
					else if(this.transform.position.x >= MaxXChase && WaiterTer == false)
					{
						EnemyAnimator.Play(Anims[0].Text);
						MovementVector.x = 0;
						StartCoroutine(PatrolTurner());
						WaiterTer = true;
					}
				}
				else if(GoingRight == false)
				{
					if(this.transform.position.x > MinXChase)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[5].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						// Same restart step as the right-going one. Here GoingRight is false, so
						// the shift is 0.001 right before -ChaseSpeed replaces the speed.
						if(MovementVector.x == 0)
						{
							if(GoingRight == false)
							{
								MovementVector.x = ChaseSpeed;
								this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
							}
							else if(GoingRight == true)
							{
								MovementVector.x = -ChaseSpeed;
								this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
							}
						}
						MovementVector.x = -ChaseSpeed;
					}
					else if(this.transform.position.x <= MaxXChase && WaiterTer == false)
					{
						// Runs once x is no longer above MinXChase and no turn is waiting. It
						// plays Anims[1], stops the enemy and starts the turner, as the right end
						// does.
						EnemyAnimator.Play(Anims[1].Text);
						MovementVector.x = 0;
						StartCoroutine(PatrolTurner());
						WaiterTer = true;
					}
				}
			}
					// The completion callback is reassigned on every patrolling call, whichever
					// arm ran.
					EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
		}
		else if(CanChase == true && KidCheckForCorrectPlayerModeM() == true)
		{
			// The player's side is recorded only once. The first call that finds the player inside
			// the chase box sets KidSideRight and SettedKidSide. The box is x from MinXChase to
			// MaxXChase inclusive, and y strictly within HeighDiff of the enemy. Example with
			// MinXChase 2, MaxXChase 10, HeighDiff 1 and the enemy at (5,0): a player at (8,0.5)
			// fixes KidSideRight true. A player at (8,1) is outside, because y must be below 1.
			if(SettedKidSide == false)
			{
				if(Player.transform.position.x >= MinXChase)
				{
					if(Player.transform.position.x <= MaxXChase)
					{
							if(Player.transform.position.y < this.transform.position.y + HeighDiff)
							{
								if(Player.transform.position.y > this.transform.position.y - HeighDiff)
								{
									if(Player.transform.position.x > this.transform.position.x)
									{
										KidSideRight = true;
									}
									else
									{
										KidSideRight = false;
									}
									SettedKidSide = true;
									PlayerInBounds = true;
									
								}
								else
								{
									PlayerInBounds = false;
								}
							}
							else
							{
								PlayerInBounds = false;
							}
					}
					else
					{
						PlayerInBounds = false;			
					}
				}
				else
				{
					PlayerInBounds = false;			
				}
			}
			else
			{
				// Once SettedKidSide is set, this branch treats the player as in bounds wherever
				// they are.
				PlayerInBounds = true;
			}
			if(PlayerInBounds == true)
			{
				if(EnemyAhead == true)
				{
					MovementVector = Vector3.zero;
					if(Player.transform.position.x < this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
					}
					if(Player.transform.position.x > this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
					}
				}
				if(EnemyAhead == false)
				{
					if(Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
					{
						MovementVector = Vector3.zero;
						if(Player.transform.position.x < this.transform.position.x)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);
							}
						}
						if(Player.transform.position.x > this.transform.position.x)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);
							}
						}
					}
					else if(KidSideRight == true)
					{
						// The dash heads toward the recorded side, not the player's current side.
						// It plays Anims[4] or Anims[5] even for PartyGhost. At an end it only
						// stops: no PatrolTurner starts, so it stays at that end on later calls
						// while the side stays fixed.
						if(this.transform.position.x < MaxXChase)
						{
							EnemyAnimator.Play(Anims[4].Text);
							
							// This test reads the patrol field GoingRight, not KidSideRight, so
							// the 0.001 shift follows GoingRight. The following line then sets the
							// speed from KidSideRight.
							if(MovementVector.x == 0)
							{
								if(GoingRight == false)
								{
									MovementVector.x = ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
								}
								else if(GoingRight == true)
								{
									MovementVector.x = -ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
								}
							}
							MovementVector.x = ChaseSpeed;
						}
						else if(this.transform.position.x >= MaxXChase && WaiterTer == false)
						{
							EnemyAnimator.Play(Anims[0].Text);
							MovementVector.x = 0;
						}
					}
					else
					{
						if(this.transform.position.x > MinXChase)
						{
							EnemyAnimator.Play(Anims[5].Text);
							if(MovementVector.x == 0)
							{
								if(GoingRight == false)
								{
									MovementVector.x = ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
								}
								else if(GoingRight == true)
								{
									MovementVector.x = -ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
								}
							}
							MovementVector.x = -ChaseSpeed;
						}
						else if(this.transform.position.x <= MaxXChase && WaiterTer == false)
						{
							EnemyAnimator.Play(Anims[1].Text);
							MovementVector.x = 0;
						}
					}
				}
				EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
			}
			else if(PlayerInBounds == false)
			{
				// The player is outside the box and no side is fixed yet, so the enemy stands and
				// faces them. There is no PartyGhost swap here.
				MovementVector = Vector3.zero;
				if(Player.transform.position.x < this.transform.position.x)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				if(Player.transform.position.x > this.transform.position.x)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
			}
		}
		else
		{
			// Fallback when neither patrol nor chase may run, including whenever
			// KidCheckForCorrectPlayerModeM is false. KidSideRight is rewritten here on each call.
			// A chase that was already fixed will therefore head toward wherever the player was on
			// the last fallback call once the check passes again. Here Anims[0] plays for a player
			// on the left or level, and Anims[1] for one on the right.
			if(Player.transform.position.x > this.transform.position.x)
			{
				KidSideRight = true;
			}
			else
			{
				KidSideRight = false;
			}
			if(KidSideRight == false)
			{
				EnemyAnimator.Play(Anims[0].Text);
				MovementVector.x = 0;
			}
			else
			{
				EnemyAnimator.Play(Anims[1].Text);
				MovementVector.x = 0;
			}
		}
		// Sound and constraints follow the clip, not the branch. While either dash clip plays, the
		// chase sound loops and the rigidbody is limited to x movement with no rotation. The sound
		// starts only if the source is silent, so it is not restarted on each call. When neither
		// dash clip plays the sound is stopped, but the constraints are left unchanged.
		if(EnemyAnimator.IsPlaying(Anims[4].Text) == true || EnemyAnimator.IsPlaying(Anims[5].Text) == true)
		{
			if(this.GetComponent<AudioSource>().isPlaying == false)
			{
				Trackington.PlayLoopedOnSpecific(this.GetComponent<AudioSource>(),ChaseSound);
			}
			this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		}
		else if(this.GetComponent<AudioSource>().isPlaying == true)
		{
			Trackington.AuSourceStopper(this.GetComponent<AudioSource>());
		}
	}
	/// <summary>
	/// Decides whether the Kid patrol and chase may run in the player's current Over_State.
	/// Climbing, Exploring and Other give true through InvalidStateM. Paused gives true unless
	/// another object has a CastleSideDoorScr whose state is not Idling. Interacting gives true
	/// unless another EnemyHealthPointsScript is InCombat. Every other state, Fighting included,
	/// leaves the result false.
	/// </summary>
	private bool KidCheckForCorrectPlayerModeM()
	{
		bool ReturnBoolM = false;
		bool InvalidStateM = false;
		List<GameObject> ObjectsM = new List<GameObject>();
		bool FoundBadM = false;
		switch(Player.GetComponent<Explore_Movement>().Over_State)
		{
		case Explore_Movement.Player_States.Climbing:
			InvalidStateM = true;
			break;
		case Explore_Movement.Player_States.Exploring:
			InvalidStateM = true;
			break;
		case Explore_Movement.Player_States.Other:
			InvalidStateM = true;
			break;
		case Explore_Movement.Player_States.Paused:
			// FindObjectsOfType returns only active objects, so inactive doors are not seen. This
			// full scene scan repeats on every call while the player is Paused.
			Trackington.AddObjtsToListM(ref ObjectsM,GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
			List<CastleSideDoorScr> SideScrsM = new List<CastleSideDoorScr>();
			for(int jk = 0; jk < ObjectsM.Count;jk++)
			{
				if(ObjectsM[jk].GetComponent<CastleSideDoorScr>() && ObjectsM[jk] != this.gameObject)
				{
					SideScrsM.Add(ObjectsM[jk].GetComponent<CastleSideDoorScr>());
				}
			}
			// With no doors found, the loop is skipped and the result is true.
			if(SideScrsM.Count > 0)
			{
				for(int kj = 0; kj < SideScrsM.Count;kj++)
				{
					if(SideScrsM[kj].CurrState != CastleSideDoorScr.TeleporterStates.Idling)
					{
						FoundBadM = true;
						break;
					}
				}
			}
			if(FoundBadM == false)
			{ 
				ReturnBoolM = true;
			}
			break;
		case Explore_Movement.Player_States.Interacting:
			Trackington.AddObjtsToListM(ref ObjectsM,GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
			List<EnemyHealthPointsScript>EnemyScrsM = new List<EnemyHealthPointsScript>();
			for(int jk = 0; jk < ObjectsM.Count;jk++)
			{
				// Comparing GameObjects leaves out this enemy's own component, so its own InCombat
				// never blocks it.
				if(ObjectsM[jk].GetComponent<EnemyHealthPointsScript>() && ObjectsM[jk] != this.gameObject)
				{
					EnemyScrsM.Add(ObjectsM[jk].GetComponent<EnemyHealthPointsScript>());
				}
			}
			if(EnemyScrsM.Count > 0)
			{
				for(int kj = 0; kj < EnemyScrsM.Count;kj++)
				{
					if(EnemyScrsM[kj].InCombat == true)
					{
						FoundBadM = true;
						break;
					}
				}
			}
			if(FoundBadM == false)
			{ 
				ReturnBoolM = true;
			}
			break;
		}
		if(InvalidStateM == true)
		{
			ReturnBoolM = true;
		}
		return ReturnBoolM;
	}
	/// <summary>
	/// Non-Kid version of the out-of-combat decision: idle facing, a chase tied to a home position,
	/// or a patrol. DavidBlowie is kept out of chase and patrol and is handed to NonCombatBlowieM
	/// at the end. Chase and patrol also require the player's Explore_Movement to be enabled.
	/// </summary>
	private void InNonCombatMethod()
	{
		if(CanChase == false && Patrols == false)
		{
			if(Player.transform.position.x < this.transform.position.x)
			{
				if(TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				if(TypeOfEnemy != TypesOfEnemies.ItzySpider)
				{
					MovementVector = Vector3.zero;
				}
			}
			else if(Player.transform.position.x > this.transform.position.x)
			{
				if(TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				if(TypeOfEnemy != TypesOfEnemies.ItzySpider)
				{
					MovementVector = Vector3.zero;
				}
			}
			if(TypeOfEnemy == TypesOfEnemies.Zompos)
			{
				NonCombatHideAndSeekEnemy();
			}
			// Battys also run TacklingEnemy here, which the Kid version does not do.
			if(TypeOfEnemy == TypesOfEnemies.Battys)
			{
				TacklingEnemy();
			}
		}
		else if(CanChase == true && Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy != TypesOfEnemies.DavidBlowie)
		{
			// Unlike the Kid version, bounds are rechecked on every call and also require the
			// player to be Exploring. The box is the same: x from MinXChase to MaxXChase
			// inclusive, y strictly within HeighDiff.
			if(Player .transform.position.x >= MinXChase)
			{
				if(Player .transform.position.x <= MaxXChase)
				{
					if(Player.transform.position.y < this.transform.position.y + HeighDiff)
					{
						if(Player.transform.position.y > this.transform.position.y - HeighDiff)
						{
							if(Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
							{
								PlayerInBounds = true;
							}
							else
							{
								PlayerInBounds = false;
							}
						}
						else
						{
							PlayerInBounds = false;
						}
					}
					else
					{
						PlayerInBounds = false;
					}
				}
				else
				{
					PlayerInBounds = false;
				}
			}
			else
			{
				PlayerInBounds = false;
			}
			// This is the home window, InitialX ± InitialOffset inclusive. Reaching it while the
			// player is out of bounds sets AtStart, which holds back the walk home below until the
			// player returns. Example with InitialX 5 and InitialOffset 0.5: an enemy at 7 walks
			// left at ReturnSpeed and stops on the first call where x ≤ 5.5. If the player's x
			// equals the enemy's, neither facing arm runs, so MovementVector keeps its return
			// speed.
			if(this.transform.position.x <= InitialX + InitialOffset)
			{
				if(this.transform.position.x >= InitialX - InitialOffset)
				{
					if(PlayerInBounds == false)
					{
						AtStart = true;
						if(Player.transform.position.x < this.transform.position.x)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);
							}
							MovementVector = Vector3.zero;
						}
						if(Player.transform.position.x > this.transform.position.x)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);
							}
							MovementVector = Vector3.zero;
						}
					}
				}
			}
			// Outside the home window, with AtStart clear, the enemy walks back toward InitialX at
			// ReturnSpeed.
			if(PlayerInBounds == false && AtStart == false)
			{
				if(this.transform.position.x < InitialX)
				{
					if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[4].Text);
					}
					else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[1].Text);
					}
					MovementVector.x = ReturnSpeed;
				}
				if(this.transform.position.x > InitialX)
				{
					if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[5].Text);
					}
					else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[0].Text);
					}
					MovementVector.x = -ReturnSpeed;
				}
			}
			// In bounds, ChaserChecker runs first; it is skipped while the enemy walks home or
			// waits at start. AtStart is cleared so the enemy heads home once the player leaves.
			// The chase moves toward the player's current side at ChaseSpeed, with no stop at
			// MinXChase or MaxXChase.
			if(PlayerInBounds == true)
			{
				ChaserChecker();
				AtStart = false;
				if(EnemyAhead == true)
				{
					MovementVector = Vector3.zero;
					if(Player.transform.position.x < this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
					}
					if(Player.transform.position.x > this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
					}
				}
				if(EnemyAhead == false)
				{
					if(Player.transform.position.x < this.transform.position.x && EnemyAhead == false)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[5].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						MovementVector.x = -ChaseSpeed;
					}
					if(Player.transform.position.x > this.transform.position.x&& EnemyAhead == false)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[4].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
						MovementVector.x = ChaseSpeed;
					}
				}
			}
		}
		else if(CanChase == true && Player.GetComponent<Explore_Movement>().enabled == false)
		{
			// A chaser whose player has Explore_Movement disabled stands with Anims[0], whichever
			// side the player is on.
			MovementVector = Vector3.zero;
			EnemyAnimator.Play(Anims[0].Text);
		}
		else if(Patrols == true && Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy != TypesOfEnemies.DavidBlowie)
		{
			// These seven states allow patrolling. The else-if below is their exact negation, so
			// any other state stops the enemy and turns it toward the player.
			if(Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Climbing || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Interacting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.FacePlanting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Tossed || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Paused)
			{
				ChaserChecker();
				if(EnemyAhead == true)
				{
					MovementVector = Vector3.zero;
					if(Player.transform.position.x < this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
					}
					if(Player.transform.position.x > this.transform.position.x)
					{
						if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}
						else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}
					}
				}
				if(EnemyAhead == false)
				{
					if(GoingRight== true)
					{
						if(this.transform.position.x < MaxXChase)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[4].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);
							}
							
							// Same restart step as in the Kid patrol: a 0.001 shift against the
							// walk, after which the x speed is overwritten.
							if(MovementVector.x == 0)
							{
								if(GoingRight == false)
								{
									MovementVector.x = ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
								}
								else if(GoingRight == true)
								{
									MovementVector.x = -ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
								}
							}
							MovementVector.x = ChaseSpeed;
						}
						else if(this.transform.position.x >= MaxXChase && WaiterTer == false)
						{
							EnemyAnimator.Play(Anims[0].Text);
							MovementVector.x = 0;
							StartCoroutine(PatrolTurner());
							WaiterTer = true;
						}
					}
					else if(GoingRight == false)
					{
						if(this.transform.position.x > MinXChase)
						{
							if(TypeOfEnemy != TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[5].Text);
							}
							else if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);
							}
							if(MovementVector.x == 0)
							{
								if(GoingRight == false)
								{
									MovementVector.x = ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x + 0.001f, this.transform.position.y, this.transform.position.z);
								}
								else if(GoingRight == true)
								{
									MovementVector.x = -ChaseSpeed;
									this.transform.position = new Vector3(this.transform.position.x - 0.001f, this.transform.position.y, this.transform.position.z);
								}
							}
							MovementVector.x = -ChaseSpeed;
						}
						else if(this.transform.position.x <= MaxXChase && WaiterTer == false)
						{
							EnemyAnimator.Play(Anims[1].Text);
							MovementVector.x = 0;
							StartCoroutine(PatrolTurner());
							WaiterTer = true;
						}
					}
				}
				EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
			}
			else if(Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Climbing && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Interacting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.FacePlanting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Tossed && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Paused)
			{
				MovementVector = Vector3.zero;
				if(Player.transform.position.x < this.transform.position.x)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				if(Player.transform.position.x > this.transform.position.x)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
			}
		}
		// Runs after the whole chain. A DavidBlowie with neither CanChase nor Patrols set
		// therefore gets the idle facing from the first arm before NonCombatBlowieM runs.
		if(Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy == TypesOfEnemies.DavidBlowie)
		{
			NonCombatBlowieM();
		}
	}
	/// <summary>
	/// A patroller that reached the end of its stretch stands for a second, then turns; WaiterTer
	/// keeps the patrol from starting a second turner meanwhile.
	/// </summary>
	IEnumerator PatrolTurner()
	{
		yield return new WaitForSeconds(1f);
		// A patroller still at the end after the reversal falls into the other direction's walking
		// arm on the next call, because that arm tests against the opposite bound.
		GoingRight = !GoingRight;
		WaiterTer = false;
	}
	/// <summary>
	/// Zompos out of combat: it stays Hidden underground until the player comes within
	/// InitialOffset across and HeighDiff up or down, the bounds the Blowie uses, and is Outside,
	/// where the hammer can reach it, while the player is there.
	/// </summary>
	private void NonCombatHideAndSeekEnemy()
	{
		// The x bounds are inclusive and the y bounds strict. Example with InitialOffset 2,
		// HeighDiff 1 and the enemy at (0,0): a player at (2,0.5) makes it Outside, while one at
		// (2,1) leaves it Hidden. This also overwrites the shared PlayerInBounds field.
		if(Player.transform.position.x >= this.transform.position.x - InitialOffset &&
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
		if(PlayerInBounds == true)
		{
			CurrHideState = HideStates.Outside;
		}
		else
		{
			CurrHideState = HideStates.Hidden;
		}
	}
}
