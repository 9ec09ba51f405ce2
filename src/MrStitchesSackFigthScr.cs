/*
 * Runs the boss fight as a per-frame state machine. Update hands every frame to UberM, which first
 * runs the always-on helpers (player-death stop, collider upkeep, trail, retreat fade) and then
 * the handler for CurrState; while CurrState is Attacking, OverAttacking dispatches a second
 * machine on CurrAttackState. Most handlers play a tk2d clip and reassign
 * Minator.AnimationCompleted every frame, so the delegate set by the current state decides what
 * happens when that clip ends. Tuning numbers, clip names and sounds are read by fixed index from
 * Values, Anims and Sounds, and Values[0] and Values[1] are reused as Time.time deadlines by
 * whichever state is active. Ranged attacks (sphere shots, rockets, zig-zags) give way to close
 * combat on contact or when the player starts fighting; there random attack series fill
 * AttackSeries, and a health drop past a threshold triggers a tackle that ends in a retreat.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the main battle script of the villain Stitches.
/// </summary>
public class MrStitchesSackFigthScr : MonoBehaviour
{
	/// <summary>
	/// The villain common script
	/// </summary>
	public MrStitchesFightManagerScr Manager;

	/// <summary>
	/// The health amount and states
	/// </summary>
	BossHealthPointsScript HealthScr;

	/// <summary>
	/// The colors of the villain when getting damaged
	/// </summary>
	public SpriteDamageColorChangerScr DamageColorScr;

	/// <summary>
	/// The dust left for when starts to run
	/// </summary>
	public Component LeftDust;

	/// <summary>
	/// The dust right for when starts to run
	/// </summary>
	public Component RightDust;

	/// <summary>
	/// The place where the stitches sphere will spawn
	/// </summary>
	public GameObject ShotsAnchor;

	/// <summary>
	/// To release the attacks of stitches
	/// </summary>
	StitchesShootingSphereSCr ShooterSphereScr;

	/// <summary>
	/// The place where the stitches rocket will spawn
	/// </summary>
	public GameObject RocketAnchor;

	/// <summary>
	/// The left attack that dissapears from the area
	/// </summary>
	public GameObject LeftZigZagAnchor;

	/// <summary>
	/// The right attack that dissapears from the area
	/// </summary>
	public GameObject RightZigZagAnchor;

	/// <summary>
	/// The trail shown while retreating or tackling
	/// </summary>
	public GameObject TrailerRenderer;

	/// <summary>
	/// The damage visual
	/// </summary>
	public GameObject TackleBoomObjt;

	/// <summary>
	/// The light enabled when the tackle ends
	/// </summary>
	public GameObject TackleLightObjt;

	/// <summary>
	/// The particles played when the tackle ends
	/// </summary>
	public GameObject[] TackleParticlerbjts;

	/// <summary>
	/// The rock proyectiles that come out of the ground at high punches by st. stitches
	/// </summary>
	public Component PunchRockFabs;

	/// <summary>
	/// The rock fab spawn offset
	/// </summary>
	public Vector3 RockFabsOffset;

	/// <summary>
	/// The sprite, used to know which way it faces
	/// </summary>
	tk2dSprite Spritter;

	/// <summary>
	/// To change the animation depending on the explored state
	/// </summary>
	tk2dSpriteAnimator Minator;

	/// <summary>
	/// The main player
	/// </summary>
	GameObject PlayerS;

	/// <summary>
	/// The players battle and movement state
	/// </summary>
	Explore_Movement Explorer;

	/// <summary>
	/// The players health amount
	/// </summary>
	PlayerHeatlhScript PlayerHealth;

	/// <summary>
	/// Used to assaign the camera to tackle the player if its needed
	/// </summary>
	Character_Follow CameraMan;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder LowKick;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder HighKick;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder Hook;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder HighPunch;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder GrabHook;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder LeftPunchCombo;

	/// <summary>
	/// The random attack, but ramdom among created by code at the mid of the fight
	/// </summary>
	public StitchesAttacksBuilder RightPunchCombo;

	/// <summary>
	/// Index into AttackSeries of the attack now running. MakeAttackingM resets it to 0, and the
	/// attack sub-state handlers and completion delegates advance it.
	/// </summary>
	public int CurrAttackNumber;
	/// <summary>
	/// True while OnGUI draws the full-screen Filtert overlay. It is set when a retreat fade starts
	/// and cleared once the alpha has faded back to zero.
	/// </summary>
	public bool Drawing;
	public Texture2D Filtert;
	public Component JumpScareFab;
	public Phases Phase;
	public Staters CurrState;
	public AttackStaters CurrAttackState;
	/// <summary>
	/// Velocity state that Mathf.SmoothDamp carries between frames for the overlay alpha; the
	/// fade-in and the fade-out both use it.
	/// </summary>
	float RefFader;
	/// <summary>
	/// Keeps the rush kick from damaging the player more than once per RushKicking state.
	/// CombatStunnedM clears it before the kick starts.
	/// </summary>
	bool RushKicked;
	/// <summary>
	/// Latches once the final defeat clip has been started, so FinalDefeatM does not restart it
	/// every frame.
	/// </summary>
	public bool MadeFinalDefeat;
	/// <summary>
	/// Limits the barf sound in DefeatedBarfAnimMakerM to a single play.
	/// </summary>
	bool BarfSOunded;
	/// <summary>
	/// Fetched lazily by CollsManagerM on its first run rather than in Start. While it is null,
	/// that method does nothing else.
	/// </summary>
	CapsuleCollider CapserColl;
	BoxCollider BoxerColl;
	/// <summary>
	/// Set when the charging boss first reaches the player during a tackle. It selects between
	/// NonContactedTackleM and ContactedTackleM, and MakeTacklingM and TacklePrepDelgator clear it.
	/// </summary>
	bool TackleContacted;
	/// <summary>
	/// Records whether the player was defending at the moment of tackle contact. A defended tackle
	/// plays different clips and deals no health damage when it ends.
	/// </summary>
	bool DefendedTackle;
	/// <summary>
	/// Makes HoldingAttackM start the grab clip only once.
	/// </summary>
	bool MadeSceneGrab;
	/// <summary>
	/// Guards the extra swing sound of the third-phase high kick, so it plays once per run of the
	/// attack clip.
	/// </summary>
	bool SecondKicked;
	/// <summary>
	/// Result of the latest hit check in MainAttackingM: true when the player's battle state was
	/// among the attack's AreasOfHit. MainAttackingDelgator reads it to mark a first-phase
	/// vulnerability attack as successful or failed.
	/// </summary>
	bool ProcessedDamage;
	/// <summary>
	/// Guards the second hit check of the third-phase high kick at frame 11. It is cleared on
	/// earlier frames, so the check runs once per kick.
	/// </summary>
	bool SecondKickedProcess;
	/// <summary>
	/// Stays false until the first grab clip plays. Until then, a third-phase MakeAttackingM builds
	/// only grab series, and the expulsion delegate goes straight to Holding.
	/// </summary>
	public bool FirstFightGrab;
	/// <summary>
	/// Set after a punch combo series. The next time the combo case is picked, a mixed series is
	/// built instead, so two combos never come in a row.
	/// </summary>
	bool LastComoEd;
	/// <summary>
	/// Anchor position saved when combat starts with a timer restart. CombatPosCorrecterM pins the
	/// boss every frame to this point or to a fixed offset from it.
	/// </summary>
	public Vector3 CombatStartPooser;
	/// <summary>
	/// Makes the recede calls in CombatPreppingM run only once. The zig-zag, rocket and sphere
	/// branches all share it.
	/// </summary>
	bool StartedDisablingToCombat;
	/// <summary>
	/// Set on frame 1 of the Anims[11] clip when the take-off dust spawns, and cleared on frame 8.
	/// Each effect fires once per play, even though the handler runs on every frame the clip rests
	/// on those frames.
	/// </summary>
	bool RetreatDust;
	/// <summary>
	/// Clip names looked up by fixed index. Index 0 is the clip played at start, on player death
	/// and on entering Stancing; CombatPosCorrecterM treats it as the at-anchor pose.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Tuned numbers read by fixed index. Some slots are overwritten at run time: 0 and 1 as
	/// deadlines compared with Time.time, 11 as a health snapshot and 12 as the tackle threshold.
	/// The same slot can therefore mean different things in different states.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Attacks of the current close-combat series, rebuilt by TheGrabsMakerM, PunchComboMakerM or
	/// MultiAttacksMakerM and walked through by CurrAttackNumber.
	/// </summary>
	public List<StitchesAttacksBuilder> AttackSeries = new List<StitchesAttacksBuilder>();
	/// <summary>
	/// Audio clips looked up by fixed index, mostly played through Trackingtong.
	/// </summary>
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Tint for the overlay. Only its alpha changes; Start sets it to 0.
	/// </summary>
	Color Colort = Color.black;

	/// <summary>
	/// Touching the player moves the boss from a ranged state into close combat. Each branch first
	/// snapshots current health into Values[11] and sets the tackle threshold in Values[12] to that
	/// health minus MaxHp / Values[13]. With 80 of 100 health and Values[13] at 4, the threshold is
	/// 80 − 25 = 55, which CombatDamageDetectM and CombatStunnedM compare against.
	/// </summary>
	private void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (CurrState == Staters.Stancing)
			{
				Values[11].ParamValue = HealthScr.CurrentHp;
				Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;

				MakeCombatIdleM(true);
			}
			else if (CurrState == Staters.Rocketing || CurrState == Staters.Shooting || CurrState == Staters.ZigZagging || CurrState == Staters.RockettingHolding)
			{
				Values[11].ParamValue = HealthScr.CurrentHp;
				Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;

				CurrState = Staters.CombatPrepping;
			}
			else if (CurrState == Staters.FinalDefeated)
			{
				Values[11].ParamValue = HealthScr.CurrentHp;
				Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;

				// After the final defeat, contact puts the boss into combat already on the ground,
				// in the vulnerable sub-state, instead of standing idle.
				MakeCombatFallenIdleM(true);
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Needs objects tagged Player and MainCamera, plus the tk2d sprite, animator and boss
		// health components on this object. The pools created below must exist before
		// DustSpawningM, SpawnScareM or HighPunchRockSpawningM spawn from them.
		Drawing = false;
		Colort.a = 0;

		CurrState = Staters.Idle;
		PlayerS = GameObject.FindWithTag("Player");
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		HealthScr = GetComponent<BossHealthPointsScript>();

		// Only the first phase starts a clip here. A third-phase boss keeps whatever clip the
		// animator starts with until a state change plays one.
		if (Phase == Phases.FirstPhase)
		{
			Minator.Play(Anims[0].Text);
		}

		ObjectPool.CreatePool(LeftDust);
		ObjectPool.CreatePool(RightDust);
		if (JumpScareFab != null)
		{
			ObjectPool.CreatePool(JumpScareFab);

		}
		if (PunchRockFabs != null)
		{
			ObjectPool.CreatePool(PunchRockFabs);
		}


		// ShotsAnchor must carry a StitchesShootingSphereSCr; ShootingM and MakeShootingM use this
		// cached reference.
		ShooterSphereScr = ShotsAnchor.GetComponent<StitchesShootingSphereSCr>();
	}

	// Update is called once per frame
	void Update ()
	{
		UberM();
	}

	/// <summary>
	/// All the basic intervalers are put here to be managed
	/// </summary>
	void UberM()
	{
		// These helpers run every frame, before the state handler and whatever the state.
		// EndFailsafeM can disable the component, but the rest of this frame still runs.
		EndFailsafeM();

		CollsManagerM();
		TrailerAblerM();
		RetreatFadeManagerM();


		// Idle and Expulsing have no per-frame work, so the boss stays in them until another
		// method sets CurrState.
		switch (CurrState)
		{
			case Staters.Idle:
				break;

			case Staters.Retreating:
				RetreatingM();
				break;

			case Staters.Stancing:
				StancePreppingM();

				LongFailSafeM();
				break;

			case Staters.Shooting:
				ShootingM();

				LongFailSafeM();
				break;

			case Staters.RockettingHolding:
				RockettingHoldingM();

				LongFailSafeM();
				break;

			case Staters.Rocketing:
				RocketingM();

				LongFailSafeM();
				break;

			case Staters.ZigZagging:
				ZigZaggingM();

				LongFailSafeM();
				break;

			case Staters.CombatPrepping:
				// DeathDetectM can change CurrState before the state's own handler runs, though
				// that handler still runs once this frame. CombatPosCorrecterM then overrides any
				// movement with the anchored position.
				DeathDetectM();
				CombatPreppingM();
				break;

			case Staters.CombatIdle:
				DeathDetectM();
				IdleCombatM();
				CombatPosCorrecterM();
				break;

			case Staters.Retaliating:
				DeathDetectM();
				RetaliatingM();
				CombatPosCorrecterM();
				break;

			case Staters.Attacking:
				DeathDetectM();
				OverAttacking();
				CombatPosCorrecterM();
				break;

			case Staters.CombatBackingUp:
				CombatPosCorrecterM();
				break;

			case Staters.CombatWalkingIn:
				CombatPosCorrecterM();
				break;

			case Staters.CombatStunned:
				DeathDetectM();
				CombatStunnedM();
				CombatPosCorrecterM();
				break;

			case Staters.RushKicking:
				DeathDetectM();
				RushKickingM();
				CombatPosCorrecterM();
				break;

			case Staters.Expulsing:
				break;

			case Staters.TacklePrepping:
				TacklePreppingM();
				break;

			case Staters.TackleHolding:
				TackleHoldingM();
				break;

			case Staters.Tackling:
				TacklingM();
				break;

			case Staters.DefeatedTalk1:
				DefeatedTalkAnimMakerM();
				CombatPosCorrecterM();
				break;

			case Staters.AwaitingCereza:
				DefeatedTalkAnimMakerM();
				CombatPosCorrecterM();
				break;

			case Staters.DefeatedTalk2:
				DefeatedTalkAnimMakerM();
				CombatPosCorrecterM();
				break;

			case Staters.ThrowingUp:
				DefeatedBarfAnimMakerM();
				CombatPosCorrecterM();
				break;

			case Staters.ThrowingUpEnd:
				DefeatedBarfEndAnimMakerM();
				CombatPosCorrecterM();
				break;

			case Staters.BeingPushed:
				BeingPushedM();
				break;

			case Staters.PushStanding:
				PushStandingM();
				break;

			case Staters.FinalDefeated:
				FinalDefeatM();
				break;
		}
	}

	/// <summary>
	/// Once the player's health reaches zero, the boss returns to the Anims[0] clip and this
	/// component disables itself. Update then stops, and with it every state handler.
	/// </summary>
	void EndFailsafeM()
	{
		if (PlayerHealth != null && PlayerHealth.CurrentHealth <= 0)
		{
			Minator.Play(Anims[0].Text);
			this.enabled = false;
		}
	}

	/// <summary>
	/// When the player enters fighting while the enemy is at range, the enemy goes into combat
	/// </summary>
	void LongFailSafeM()
	{
		// Mirrors the contact branches of OnCollisionEnter, including the health snapshot and the
		// tackle threshold. UberM reaches it only from the ranged states.
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if (CurrState == Staters.Stancing)
			{
				Values[11].ParamValue = HealthScr.CurrentHp;
				Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;


				MakeCombatIdleM(true);
			}
			else if (CurrState == Staters.Rocketing || CurrState == Staters.Shooting || CurrState == Staters.ZigZagging || CurrState == Staters.RockettingHolding)
			{
				Values[11].ParamValue = HealthScr.CurrentHp;
				Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;


				CurrState = Staters.CombatPrepping;
			}
		}
	}

	/// <summary>
	/// Draws the white screen fade used while stitches retreats
	/// </summary>
	void OnGUI()
	{
		// GUI.color tints the texture. Colort's alpha, driven by RetreatFadeManagerM, sets how
		// opaque the full-screen quad is.
		if (Drawing)
		{
			GUI.color = Colort;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
		}
	}

	/// <summary>
	/// When stitches retreat the players HAV to be facing his backs, otherwise fades to white
	/// </summary>
	void RetreatFadeManagerM()
	{
		// Only the first phase uses the fade. It starts, with a sound, when the player is at or
		// left of the boss during a retreat, or, with the player to the right, on a distance test.
		// Once the overlay is fully opaque, the boss is moved to x = Values[3] and the retreat
		// ends.
		if (Phase == Phases.FirstPhase)
		{
			if (CurrState == Staters.Retreating)
			{
				if (!Drawing)
				{
					if (PlayerS.transform.position.x <= transform.position.x)
					{
						Drawing = true;
						Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);
					}
					else if (HealthScr != null)
					{
						// Health more than 5 below maximum measures the distance to x = Values[4]
						// + Values[22] when not flipped, or Values[3] − Values[22] when flipped.
						// Otherwise the distance is measured to the player.
						if (HealthScr.CurrentHp < HealthScr.MaxHp - 5)
						{
							Vector3 TempVector = new Vector3();
							float TempMath = 0;
							if (!Spritter.FlipX)
							{
								TempMath = Values[4].ParamValue + Values[22].ParamValue;
							}
							else
							{
								TempMath = Values[3].ParamValue - Values[22].ParamValue;
							}
							TempVector = new Vector3(TempMath, transform.position.y, transform.position.z);

							// Values[29] is the trigger distance, and 85% of it is a closer band.
							// With Values[29] at 2, the fade starts at 2 or more, a face-planting
							// player has ButtonPresses cleared at 1.7 or less, and nothing happens
							// in between.
							if (Vector3.Distance(transform.position, TempVector) >= Values[29].ParamValue)
							{
								Drawing = true;
								Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);

							}
							else if (Vector3.Distance(transform.position, TempVector) <= Values[29].ParamValue * .85f)
							{
								if (Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
								{
									Explorer.ButtonPresses = 0;
								}
							}
						}
						else
						{
							if (Vector3.Distance(transform.position, PlayerS.transform.position) >= Values[29].ParamValue)
							{
								Drawing = true;
								Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);
							}
							else if (Vector3.Distance(transform.position, PlayerS.transform.position) <= Values[29].ParamValue * .85f)
							{
								if (Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
								{
									Explorer.ButtonPresses = 0;
								}
							}
						}
					}
				}
				else
				{
					// SmoothDamp eases alpha toward 1 over roughly Values[30] seconds. Because it
					// only approaches 1, the value is snapped to 1 once it passes 0.95.
					if (Colort.a < .95f)
					{
						Colort.a = Mathf.SmoothDamp(Colort.a, 1, ref RefFader, Values[30].ParamValue);
					}
					else
					{
						Colort.a = 1;
						// The jump to x = Values[3] and the switch to Stancing happen while the
						// overlay is fully opaque.
						transform.position = new Vector3(Values[3].ParamValue, transform.position.y, transform.position.z);
						Minator.Play(Anims[0].Text);

						CurrState = Staters.Stancing;
					}
				}
			}
			else
			{
				// In any other state, a running fade eases back toward 0, and the overlay turns
				// off once the alpha drops below 0.05.
				if (Drawing)
				{
					if (Colort.a > .05f)
					{
						Colort.a = Mathf.SmoothDamp(Colort.a, 0, ref RefFader, Values[30].ParamValue);
					}
					else
					{
						Colort.a = 0;
						Drawing = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Public hook; only the third phase plays this sound, and first-phase calls do nothing.
	/// </summary>
	public void PlayDamageDroppingSoundM()
	{
		if (Phase == Phases.ThirdPhase)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[37].Clip);
		}
	}

	/// <summary>
	/// Public hook; only the third phase plays this sound, and first-phase calls do nothing.
	/// </summary>
	public void PlayDamageSoundM()
	{
		if (Phase == Phases.ThirdPhase)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[36].Clip);
		}
	}

	/// <summary>
	/// When the enemy tackles the screens of damage are actived
	/// </summary>
	void ActivateTackleObjtsM()
	{
		// Each object is optional and nulls are skipped. Every non-null particle entry must carry
		// a ParticleSystem.
		if (TackleBoomObjt != null)
		{
			Trackingtong.ObjectCheckEnabler(TackleBoomObjt);
		}
		if (TackleLightObjt != null)
		{
			Trackingtong.ObjectCheckEnabler(TackleLightObjt);
		}
		if (TackleParticlerbjts.Length > 0)
		{
			for (int i = 0; i < TackleParticlerbjts.Length; i++)
			{
				if (TackleParticlerbjts[i] != null)
				{
					TackleParticlerbjts[i].GetComponent<ParticleSystem>().Play();
				}
			}
		}
	}

	/// <summary>
	/// The trail is only shown while retreating or tackling
	/// </summary>
	void TrailerAblerM()
	{
		switch (Phase)
		{
			case Phases.FirstPhase:
				// The trail is re-evaluated every frame from CurrState, so it shows only during
				// Retreating and Tackling.
				if (TrailerRenderer != null)
				{
					if (CurrState == Staters.Retreating || CurrState == Staters.Tackling)
					{
						Trackingtong.ObjectCheckEnabler(TrailerRenderer);
					}
					else
					{
						Trackingtong.ObjectCheckDisabler(TrailerRenderer);
					}
				}
				break;

			case Phases.ThirdPhase:
				//DOES NOT HAVE A TRAIL
				break;
		}
	}

	/// <summary>
	/// The rush kick done after being stunned
	/// </summary>
	void RushKickingM ()
	{
		// The kick can land only on the frame equal to HighKick.AnimDamageFrame, and only while
		// the player's battle state is one of HighKick.AreasOfHit. RushKicked stops repeats while
		// the clip stays on that frame.
		if (Minator.CurrentFrame == HighKick.AnimDamageFrame)
		{
			for (int i = 0; i < HighKick.AreasOfHit.Length; i++)
			{
				if (Explorer.CurrBattleState == HighKick.AreasOfHit[i])
				{
					if (!RushKicked)
					{
						PlayerDamagingInCombatM(HighKick.Damage);
					}
					RushKicked = true;

					break;
				}
			}
		}


		// Reassigned every frame, so when the kick clip ends the boss goes straight into a tackle.
		Minator.AnimationCompleted = RushKickingDelgatorDelgator;
	}

	/// <summary>
	/// When finished, time to tackle
	/// </summary>
	/// <param name="Amminator">The animator</param>
	/// <param name="Clipper">The name of the clip</param>
	void RushKickingDelgatorDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MakeTacklingM();
	}

	/// <summary>
	/// Values[0] holds the stun end time. Until then the stunned clip plays; if health falls to the
	/// Values[12] threshold, the player's burst mode ends and Values[0] is zeroed, so the stun ends
	/// next frame. Afterwards, the first phase rush-kicks and the third returns to combat idle
	/// without restarting the tackle timer.
	/// </summary>
	void CombatStunnedM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			switch (Phase)
			{
				case Phases.FirstPhase:
					RushKicked = false;
					Trackingtong.MakeAnimPlay(Minator, HighKick.AttackAnim);
					CurrState = Staters.RushKicking;
					break;

				case Phases.ThirdPhase:
					MakeCombatIdleM(false);

					break;
			}
		}
		else
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[16].Text);

			if (HealthScr.CurrentHp <= Mathf.RoundToInt(Values[12].ParamValue))
			{
				Explorer.EndBurstModeM();

				Values[0].ParamValue = 0;
			}
		}
	}

	/// <summary>
	/// Plays the final defeat animation once
	/// </summary>
	void FinalDefeatM()
	{
		if (!MadeFinalDefeat)
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[14].Text);

			MadeFinalDefeat = true;
		}
	}

	/// <summary>
	/// Waits for the standing animation after the push to end
	/// </summary>
	void PushStandingM()
	{
		// Set every frame; when the stand-up clip ends, PushStandingDelgator returns the boss to
		// Idle.
		Minator.AnimationCompleted = PushStandingDelgator;
	}

	/// <summary>
	/// Goes back to idle once standing up has ended
	/// </summary>
	/// <param name="Amminator">The animator</param>
	/// <param name="Clipper">The current playing animation clip</param>
	void PushStandingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = Staters.Idle;
	}

	/// <summary>
	/// When the counter ends we need to trigger the sprite flip and make a turn
	/// </summary>
	public void MakePushEndM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[17].Text);

		// Flipping here makes the colliders, dust offsets and later movement follow the new
		// facing, because they all read FlipX.
		Spritter.FlipX = !Spritter.FlipX;

		CurrState = Staters.PushStanding;
	}

	/// <summary>
	/// Plays the being pushed animation
	/// </summary>
	void BeingPushedM()
	{
		// MakeAnimPlay is called every frame. The state ends only when another method, such as
		// MakePushEndM, sets CurrState.
		Trackingtong.MakeAnimPlay(Minator, Anims[19].Text);
	}

	/// <summary>
	/// Makes the defeated animation to end and send the world to continue on
	/// </summary>
	void DefeatedBarfEndAnimMakerM()
	{
		// On frames where MakeAnimPlay2 reports false, the boss's own AudioSource is stopped and
		// Sounds[35] plays.
		if (!Trackingtong.MakeAnimPlay2(Minator, Anims[17].Text))
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			Trackingtong.PlayOneShotOnSecondary(Sounds[35].Clip);
		}

		// When this clip ends, BarfEndDelgatorM stops all further per-frame logic of this
		// component.
		Minator.AnimationCompleted = BarfEndDelgatorM;
	}

	/// <summary>
	/// Animation of Barfing ends and disables the animator
	/// </summary>
	/// <param name="AMminator">To determine when it has finished the animation</param>
	/// <param name="Clipper">The animation its watching</param>
	void BarfEndDelgatorM(tk2dSpriteAnimator AMminator, tk2dSpriteAnimationClip Clipper)
	{
		// Pausing the animator and then disabling the component leaves the current frame on screen
		// with no state handler running.
		Minator.Pause();
		this.enabled = false;
	}

	/// <summary>
	/// When the players finish all talking now st. stitches will PUKE
	/// </summary>
	void DefeatedBarfAnimMakerM()
	{
		// The IsPlaying guard keeps the clip from restarting every frame, and BarfSOunded limits
		// the sound to one play.
		if (!Minator.IsPlaying(Anims[15].Text))
		{
			Minator.Play(Anims[15].Text);
		}

		if (!BarfSOunded)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[34].Clip);

			BarfSOunded = true;
		}
	}

	void DefeatedTalkAnimMakerM()
	{
	}

	/// <summary>
	/// Before any state is activated we want to see if hp is acceptable
	/// </summary>
	void DeathDetectM()
	{
		if (HealthScr.CurrentHp <= 0)
		{
			MakeDyingM();
		}
	}

	/// <summary>
	/// When boss is beated in the first phase triggers the talking
	/// </summary>
	void MakeDyingM()
	{
		// Only the first phase reacts; in the third phase, zero health leaves the state unchanged
		// here. DefeatedTalk1 does not call DeathDetectM, so this runs once per defeat.
		if (Phase == Phases.FirstPhase)
		{
			if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
			{
				Explorer.EndBurstModeM();
			}

			if(Manager != null)
			{
				Manager.MakeFirstDefeatDialogM();
			}

			CurrState = Staters.DefeatedTalk1;

			DustSpawningM(Explore_Movement.Dusters.Both);
		}
	}

	/// <summary>
	/// Mirrors the colliders with the sprite and enables them depending on the state
	/// </summary>
	void CollsManagerM()
	{
		// The first call only fetches the colliders; mirroring and enabling start on the next
		// frame.
		if (CapserColl == null)
		{
			BoxerColl = GetComponent<BoxCollider>();
			CapserColl = GetComponent<CapsuleCollider>();
		}
		else
		{
			// The box collider's center sign is the reference: it is kept at or below zero when
			// not flipped and at or above zero when flipped. The capsule center is negated
			// together with it, so both mirror as a pair.
			if (!Spritter.FlipX)
			{
				if (BoxerColl.center.x > 0)
				{
					CapserColl.center = new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
					BoxerColl.center = new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
				}
			}
			else if (BoxerColl.center.x < 0)
			{
				CapserColl.center = new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
				BoxerColl.center = new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
			}


			// The capsule stays on for body contact in most states; the box is on only in the
			// ranged states and PushStanding. States absent from this switch, such as
			// TackleHolding, Retaliating and the defeat states, keep whatever the colliders last
			// had.
			switch (CurrState)
			{
				case Staters.Idle:
					CollsAblerM(false, false);
					break;

				case Staters.Retreating:
					CollsAblerM(false, false);
					break;

				case Staters.Stancing:
					CollsAblerM(true, true);
					break;

				case Staters.Shooting:
					CollsAblerM(true, true);
					break;

				case Staters.RockettingHolding:
					CollsAblerM(true, true);
					break;

				case Staters.Rocketing:
					CollsAblerM(true, true);
					break;

				case Staters.ZigZagging:
					CollsAblerM(true, true);
					break;

				case Staters.CombatPrepping:
					CollsAblerM(true, false);
					break;

				case Staters.CombatIdle:
					CollsAblerM(true, false);
					break;

				case Staters.Attacking:
					CollsAblerM(true, false);
					break;

				case Staters.CombatBackingUp:
					CollsAblerM(false, false);
					break;

				case Staters.CombatWalkingIn:
					CollsAblerM(true, false);
					break;

				case Staters.CombatStunned:
					CollsAblerM(true, false);
					break;

				case Staters.RushKicking:
					CollsAblerM(true, false);
					break;

				case Staters.Expulsing:
					CollsAblerM(true, false);
					break;

				case Staters.TacklePrepping:
					CollsAblerM(true, false);
					break;

				case Staters.Tackling:
					CollsAblerM(true, false);
					break;

				case Staters.BeingPushed:
					CollsAblerM(false, false);
					break;

				case Staters.PushStanding:
					CollsAblerM(true, true);
					break;
			}
		}
	}

	void CombatPosCorrecterM()
	{
		// Hard-sets the position every frame, overriding any translation. While Anims[0] plays,
		// the boss sits at CombatStartPooser; otherwise it sits Values[25] units along
		// transform.right, subtracted when not flipped and added when flipped. FlipTruther is
		// always true, so the branches reduce to FlipX false and true.
		bool FlipTruther = true;

		if (Minator.IsPlaying(Anims[0].Text))
		{
			transform.position = CombatStartPooser;
		}
		else
		{
			bool FlipCache = Spritter.FlipX;
			if (FlipCache == !FlipTruther)
			{
				transform.position = CombatStartPooser - (transform.right * Values[25].ParamValue);
			}
			else if (FlipCache == FlipTruther)
			{
				transform.position = CombatStartPooser + (transform.right * Values[25].ParamValue);
			}
		}
	}

	void CollsAblerM(bool Caps, bool Boxer)
	{
		// Each enabled flag is written only when it differs from the wanted value.
		if (CapserColl.enabled != Caps)
		{
			CapserColl.enabled = Caps;
		}

		if (BoxerColl.enabled != Boxer)
		{
			BoxerColl.enabled = Boxer;
		}
	}

	void TacklingM()
	{
		// Per frame, the tackle picks its clip by contact, spawns trailing dust every Values[27]
		// seconds using Values[0] as the next-dust time, and tests for contact. It then moves and
		// checks for the end; because TackleMoveM runs after the contact test, contact is judged
		// on the previous frame's position.
		if (!TackleContacted)
		{
			NonContactedTackleM();
		}
		else
		{
			ContactedTackleM();
		}

		if (Time.time > Values[0].ParamValue)
		{
			DustSpawningM(Explore_Movement.Dusters.LeftDust);

			Values[0].ParamValue = Time.time + Values[27].ParamValue;
		}



		if (!TackleContacted)
		{
			// Contact is when the leading edge of the capsule reaches the near edge of the player's
			// collider, on the side the boss faces, as TackleMoveM moves him.
			if (!Spritter.FlipX ? CapserColl.bounds.max.x >= PlayerS.GetComponent<Collider>().bounds.min.x
				: CapserColl.bounds.min.x <= PlayerS.GetComponent<Collider>().bounds.max.x)
			{
				// Whether the tackle was blocked is decided once, at contact. The player releasing
				// defend afterwards does not change DefendedTackle.
				if (Explorer.Defending)
				{
					Trackingtong.PlayOneShotOnSecondary(Sounds[29].Clip);
					Trackingtong.PlayLoopedInSecondary(Sounds[30].Clip);
					DefendedTackle = true;
				}
				else
				{
					Trackingtong.SoundPlayerDamageM();
					DefendedTackle = false;
				}

				TackleContacted = true;
			}
		}

		TackleMoveM();
		TackleEndDetectM();
	}

	void ContactedTackleM()
	{
		// The first contacted frame hands the camera to the boss, hides the player and sets them
		// to Interacting. Later frames, seeing Interacting, carry the player 0.025 units past the
		// leading edge of the boss collider, at the boss's height.
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			CameraMan.OtherToFollow = gameObject;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Renderer ActorCache = PlayerS.GetComponent<Renderer>();
			ActorCache.enabled = false;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
		else
		{
			Vector3 TempVector = PlayerS.transform.position;
			if (!Spritter.FlipX)
			{
				TempVector = new Vector3(GetComponent<Collider>().bounds.max.x + .025f, transform.position.y, TempVector.z);
			}
			else
			{
				TempVector = new Vector3(GetComponent<Collider>().bounds.min.x -.025f, transform.position.y, TempVector.z);
			}

			PlayerS.transform.position = TempVector;
		}

		if (DefendedTackle)
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[9].Text);
		}
		else
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[8].Text);
		}
	}

	void TackleEndDetectM()
	{
		// The tackle ends once the boss passes Values[4] + Values[22] moving right, or Values[3] −
		// Values[22] moving left. These are the limits TacklePreppingM backs up to on the opposite
		// side.
		bool CheckerBo = false;
		if (!Spritter.FlipX)
		{
			if (transform.position.x > Values[4].ParamValue + Values[22].ParamValue)
			{
				CheckerBo = true;
			}
		}
		else
		{
			if (transform.position.x < Values[3].ParamValue - Values[22].ParamValue)
			{
				CheckerBo = true;
			}
		}

		if (CheckerBo)
		{
			// An undefended tackle deals round(Values[28]) health damage only now, at the end;
			// contact only played a sound. With Values[28] at 12.6, the player loses 13.
			if (!DefendedTackle)
			{
				PlayerHealth.CurrentHealth -= Mathf.RoundToInt(Values[28].ParamValue);
				Trackingtong.SoundPlayerDamageM();
			}

			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			Trackingtong.StopLoopedInSecondary();
			Trackingtong.PlayOneShotOnSecondary(Sounds[31].Clip);
			ActivateTackleObjtsM();

			Trackingtong.ShakeTheCamM();

			// Returns the camera to the player, shows them again and leaves them face-planting.
			// The boss then retreats, which activates RetreatFadeManagerM's checks.
			CameraMan.OtherToFollow = gameObject;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Renderer ActorCache = PlayerS.GetComponent<Renderer>();
			ActorCache.enabled = true;

			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;

			CurrState = Staters.Retreating;
		}
	}

	void TackleMoveM()
	{
		float TempMath = Time.time;

		// Moves Values[23] units per second in the facing direction, right when not flipped and
		// left when flipped.
		if (!Spritter.FlipX)
		{
			transform.Translate(Vector3.right * Values[23].ParamValue * Time.deltaTime);

			if (TempMath > Values[0].ParamValue)
			{
				DustSpawningM(Explore_Movement.Dusters.LeftDust);

				Values[0].ParamValue = TempMath + Values[24].ParamValue;
			}
		}
		else
		{
			transform.Translate(Vector3.left * Values[23].ParamValue * Time.deltaTime);

			if (TempMath > Values[0].ParamValue)
			{
				DustSpawningM(Explore_Movement.Dusters.RightDust);

				Values[0].ParamValue = TempMath + Values[24].ParamValue;
			}
		}
	}

	void NonContactedTackleM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[7].Text);
	}

	void TacklePreppingM()
	{
		// Uses the same Anims[11] clip as RetreatingM. Frame 1 spawns take-off dust once; on
		// frames 2 to 7 the boss backs away from its facing at Values[2] × Values[21] units per
		// second until past Values[3] − Values[22] or Values[4] + Values[22]; frame 8 plays the
		// landing sound and dust once.
		if (!Minator.IsPlaying(Anims[11].Text))
		{
			Minator.Play(Anims[11].Text);

			Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);
		}

		if (!Spritter.FlipX)
		{
			if (Minator.CurrentFrame == 1)
			{
				if (!RetreatDust)
				{
					DustSpawningM(Explore_Movement.Dusters.RightDust);

					RetreatDust = true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x > Values[3].ParamValue - Values[22].ParamValue)
				{
					transform.Translate(Vector3.left * (Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[27].Clip);

					DustSpawningM(Explore_Movement.Dusters.Both);

					RetreatDust = false;
				}
			}
		}
		else
		{
			if (Minator.CurrentFrame == 1)
			{
				if (!RetreatDust)
				{
					DustSpawningM(Explore_Movement.Dusters.LeftDust);

					RetreatDust = true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x < Values[4].ParamValue + Values[22].ParamValue)
				{
					transform.Translate(Vector3.right * (Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[27].Clip);

					DustSpawningM(Explore_Movement.Dusters.Both);

					RetreatDust = false;
				}
			}
		}

		// When the clip ends, TacklePrepDelgator moves to the pause before the charge.
		Minator.AnimationCompleted = TacklePrepDelgator;
	}

	void TacklePrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		DustSpawningM(Explore_Movement.Dusters.RightDust);
		CollsAblerM(true, false);

		TackleContacted = false;

		// Values[0] becomes the end of a pause of Values[31] seconds. When it passes,
		// TackleHoldingM starts the charge.
		Values[0].ParamValue = Time.time + Values[31].ParamValue;

		CurrState = Staters.TackleHolding;
	}

	void TackleHoldingM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			// The looped charge sound plays on this object's AudioSource, which TackleEndDetectM
			// stops when the tackle ends.
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[28].Clip);

			CurrState = Staters.Tackling;
		}
	}

	void OverAttacking()
	{
		// Dispatches the attack sub-state. AttackStaters.Stunned has no case here, so nothing
		// would run in it.
		switch (CurrAttackState)
		{
			case AttackStaters.AttackPrepping:
				AttackPreppingM();
				break;

			case AttackStaters.Attacking:
				MainAttackingM();
				break;

			case AttackStaters.Succesfull:
				SuccessfulAttackM();
				break;

			case AttackStaters.Failed:
				FailedAttackM();
				break;

			case AttackStaters.Recovering:
				AttackRecoveringM();
				break;

			case AttackStaters.Falling:
				AttackFallingM();
				break;

			case AttackStaters.Vulnerable:
				FallenVulnerabilityM();
				break;

			case AttackStaters.Damaged:
				FallenDamagedM();
				break;

			case AttackStaters.StandingUp:
				StandingUpM();
				break;

			case AttackStaters.Holding:
				HoldingAttackM();
				break;

			case AttackStaters.ComboHolding:
				HoldingComboM();
				break;
		}
	}

	/// <summary>
	/// The amount of the seconds to chill time kinda player waiting for the next attack
	/// </summary>
	void HoldingComboM()
	{
		// Values[31] holds an absolute time set by MainAttackingDelgator. When it passes, the next
		// combo strike starts at once and skips its prep clip.
		if (Time.time > Values[31].ParamValue)
		{
			CurrAttackNumber++;

			CurrAttackState = AttackStaters.Attacking;
		}
	}

	void HoldingAttackM()
	{
		// Plays the grab's success clip once and records that the first grab happened. Nothing in
		// this method leaves the Holding sub-state.
		if (!MadeSceneGrab)
		{
			Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);

			FirstFightGrab = true;
			MadeSceneGrab = true;
		}
	}

	void StandingUpM()
	{
		// The sound, clip and dust start only when the clip is not already playing, so they fire
		// once per stand-up.
		if (!Minator.IsPlaying(Anims[13].Text))
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);

			Minator.Play(Anims[13].Text);

			DustSpawningM(Explore_Movement.Dusters.RightDust);
		}

		Minator.AnimationCompleted = StandingUpDelgator;
	}

	void StandingUpDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MakeCombatIdleM(false);
	}

	void FallenDamagedM()
	{
		// Plays the hit-while-down clip; when it ends, the boss returns to Vulnerable. That
		// sub-state keeps counting down the same Values[0] deadline, so taking damage does not
		// extend the time on the ground.
		Trackingtong.MakeAnimPlay(Minator, Anims[20].Text);

		Minator.AnimationCompleted = FallenDamageDelgator;
	}

	void FallenDamageDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrAttackState = AttackStaters.Vulnerable;
	}

	void FallenVulnerabilityM()
	{
		float TempTimer = Time.time;
		// Values[0] is when the boss may stop lying down. Past it, HealthScr.Defending is turned
		// back on before standing up. In the third phase, nothing is played while waiting.
		if (TempTimer > Values[0].ParamValue)
		{
			HealthScr.Defending = true;

			CurrAttackState = AttackStaters.StandingUp;
		}
		else
		{
			switch (Phase)
			{
				case Phases.FirstPhase:
					Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
					break;

				case Phases.ThirdPhase:
					//Is static now
					break;
			}
		}
	}

	void AttackFallingM ()
	{
		// The fall clip is looked up by its literal name rather than through Anims, so the
		// animation library needs a clip of exactly that name.
		if (!Trackingtong.MakeAnimPlay2(Minator, "High Kick Fall"))
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
		}

		Minator.AnimationCompleted = AttackFallingDelgator;
	}

	void MakeCombatFallenIdleM(bool RestartTimer)
	{
		// Enters combat already on the ground. With RestartTimer, it saves the anchor, sets
		// HealthScr.Defending false and schedules the tackle deadline in Values[1] from Values[9]
		// to Values[10]. The time on the ground in Values[0] always comes from Values[19] to
		// Values[20].
		if (RestartTimer)
		{
			CombatStartPooser = transform.position;

			HealthScr.Defending = false;

			Values[1].ParamValue = Time.time + Random.Range(Values[9].ParamValue, Values[10].ParamValue);
		}

		Values[0].ParamValue = Time.time + Random.Range(Values[19].ParamValue, Values[20].ParamValue);

		DustSpawningM(Explore_Movement.Dusters.Both);

		CurrAttackState = AttackStaters.Vulnerable;
		CurrState = Staters.Attacking;
	}

	void AttackFallingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Once down, HealthScr.Defending is off and the time on the ground is drawn from
		// Values[19] to Values[20].
		HealthScr.Defending = false;
		Values[0].ParamValue = Time.time + Random.Range(Values[19].ParamValue, Values[20].ParamValue);

		DustSpawningM(Explore_Movement.Dusters.Both);
		Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
		CurrAttackState = AttackStaters.Vulnerable;
	}

	void AttackRecoveringM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackRecoveryAnim);

		Minator.AnimationCompleted = AttackRecoveryDelgator;
	}

	void AttackRecoveryDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
			case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
				//Cannot be here
				break;

			case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
				// The series ends after its last entry. With three entries, recovering from index
				// 2 returns to combat idle, while index 0 or 1 moves on to prep the next attack.
				if (CurrAttackNumber >= AttackSeries.Count - 1)
				{
					MakeCombatIdleM(false);
				}
				else
				{
					CurrAttackNumber++;

					CurrAttackState = AttackStaters.AttackPrepping;
				}

				break;

			case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
				//Cannot be here
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
				//Cannot be here
				break;
		}
	}

	void FailedAttackM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackFailAnims);

		// A vulnerability attack that missed while the player is attacking switches to Falling
		// immediately, without waiting for the fail clip to end. The boss's AudioSource is
		// silenced first.
		if (AttackSeries[CurrAttackNumber].TypeOfAttack == StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack && Explorer.IsAttacking)
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

			CurrAttackState = AttackStaters.Falling;
		}

		Minator.AnimationCompleted = FailedAttackDelgator;
	}

	void FailedAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
			case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
				//Cannot be here
				break;

			case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
				// Rocks, sound and dust appear only when the clip that ended is the high punch's
				// fail clip.
				if (Minator.CurrentClip.name == HighPunch.AttackFailAnims)
				{
					HighPunchRockSpawningM();

					Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);


					DustSpawningM(Explore_Movement.Dusters.RightDust);
				}

				CurrAttackState = AttackStaters.Recovering;
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
				//Cannot be here
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
				// A missed expulsion skips recovery and preps the next entry of the series.
				CurrAttackNumber++;

				CurrAttackState = AttackStaters.AttackPrepping;
				break;
		}
	}

	void SuccessfulAttackM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);

		Minator.AnimationCompleted = SuccessfulAttackDelgator;
	}

	void SuccessfulAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
			case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
				//Cannot be here
				break;

			case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
				if (CurrAttackNumber >= AttackSeries.Count - 1)
				{
					MakeCombatIdleM(false);
				}
				else
				{
					CurrAttackNumber++;

					CurrAttackState = AttackStaters.AttackPrepping;
				}
				break;

			// Combo success ends the series. Expulsion success enters Expulsing, which has no
			// per-frame work in UberM.
			case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
				MakeCombatIdleM(false);
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
				MakeExpulsionM();
				break;
		}
	}

	void MakeExpulsionM()
	{
		CurrState = Staters.Expulsing;
	}

	void MainAttackingM()
	{
		// On frames where MakeAnimPlay2 reports false, the swing sound plays and SecondKicked is
		// cleared. This re-arms the extra frame-8 swing sound of the third-phase high kick.
		if (!Trackingtong.MakeAnimPlay2(Minator, AttackSeries[CurrAttackNumber].AttackAnim))
		{
			SecondKicked = false;
			PlaySingleAttackSoundM(Sounds[3].Clip, Sounds[11].Clip, Sounds[16].Clip, Sounds[20].Clip, Sounds[24].Clip);
		}
		else
		{
			if (!SecondKicked)
			{
				if (AttackSeries[CurrAttackNumber].AttackAnim == HighKick.AttackAnim)
				{
					if (Phase == Phases.ThirdPhase)
					{
						if (Minator.CurrentFrame == 8)
						{
							PlaySingleAttackSoundM(Sounds[3].Clip, Sounds[11].Clip, Sounds[16].Clip, Sounds[20].Clip, Sounds[24].Clip);

							SecondKicked = true;
						}
					}
				}
			}
		}



		// The hit check runs once per attack, guarded by Hitted, on the frame equal to
		// AnimDamageFrame. The player is hit when their battle state is in AreasOfHit. A miss
		// plays the miss sound and gives the player stamina, 2 in the first phase and 1 in the
		// third, except against the grab hook.
		if (Minator.CurrentFrame == AttackSeries[CurrAttackNumber].AnimDamageFrame)
		{
			if (!AttackSeries[CurrAttackNumber].Hitted)
			{
				bool CheckRect = false;
				for (int i = 0; i < AttackSeries[CurrAttackNumber].AreasOfHit.Length; i++)
				{
					if (Explorer.CurrBattleState == AttackSeries[CurrAttackNumber].AreasOfHit[i])
					{
						CheckRect = true;
						break;
					}
				}

				if (CheckRect)
				{
					ProcessedDamage = true;

					PlayerDamagingInCombatM(AttackSeries[CurrAttackNumber].Damage);
					PlaySingleAttackSoundM(Sounds[4].Clip, Sounds[12].Clip, Sounds[17].Clip, Sounds[21].Clip, Sounds[25].Clip);

				}
				else
				{
					ProcessedDamage = false;

					PlaySingleAttackSoundM(Sounds[5].Clip, Sounds[13].Clip, Sounds[18].Clip, Sounds[22].Clip, Sounds[26].Clip);

					if (Phase == Phases.FirstPhase)
					{
						PlaySingleAttackSoundM(Sounds[6].Clip, Sounds[14].Clip, null, null, null);
					}

					if (AttackSeries[CurrAttackNumber].AttackAnim != GrabHook.AttackAnim)
					{
						float RegenMath = 0;
						switch (Phase)
						{
							case Phases.FirstPhase:
								RegenMath = 2;
								break;

							case Phases.ThirdPhase:
								RegenMath = 1;
								break;
						}
						AttackMissPlayerStaminaRegenM(RegenMath);
					}
				}

				// The high punch spawns rocks whether it hit or missed.
				if (Minator.CurrentClip.name == HighPunch.AttackAnim)
				{
					HighPunchRockSpawningM();
				}

				AttackSeries[CurrAttackNumber].Hitted = true;
			}
		}


		// The third-phase high kick has a second hit check at frame 11 that repeats the hit, miss
		// and stamina logic. SecondKickedProcess is cleared on earlier frames so this check fires
		// once per kick. It does not touch Hitted.
		if (AttackSeries[CurrAttackNumber].AttackAnim == HighKick.AttackAnim)
		{
			if (Phase == Phases.ThirdPhase)
			{
				if (Minator.CurrentFrame < 11)
				{
					SecondKickedProcess = false;
				}
				else if (Minator.CurrentFrame == 11)
				{
					if (!SecondKickedProcess)
					{
						bool CheckRect = false;
						for (int i = 0; i < AttackSeries[CurrAttackNumber].AreasOfHit.Length; i++)
						{
							if (Explorer.CurrBattleState == AttackSeries[CurrAttackNumber].AreasOfHit[i])
							{
								CheckRect = true;
								break;
							}
						}

						if (CheckRect)
						{
							ProcessedDamage = true;

							PlayerDamagingInCombatM(AttackSeries[CurrAttackNumber].Damage);
							PlaySingleAttackSoundM(Sounds[4].Clip, Sounds[12].Clip, Sounds[17].Clip, Sounds[21].Clip, Sounds[25].Clip);

						}
						else
						{
							ProcessedDamage = false;

							PlaySingleAttackSoundM(Sounds[5].Clip, Sounds[13].Clip, Sounds[18].Clip, Sounds[22].Clip, Sounds[26].Clip);

							if (Phase == Phases.FirstPhase)
							{
								PlaySingleAttackSoundM(Sounds[6].Clip, Sounds[14].Clip, null, null, null);
							}

							if (AttackSeries[CurrAttackNumber].AttackAnim != GrabHook.AttackAnim)
							{
								float RegenMath = 0;
								switch (Phase)
								{
									case Phases.FirstPhase:
										RegenMath = 2;
										break;

									case Phases.ThirdPhase:
										RegenMath = 1;
										break;
								}
								AttackMissPlayerStaminaRegenM(RegenMath);
							}
						}

						SecondKickedProcess = true;
					}
				}
			}
		}

		Minator.AnimationCompleted = MainAttackingDelgator;
	}

	void HighPunchRockSpawningM()
	{
		// RockFabsOffset is applied as set when not flipped, and with its x negated when flipped.
		// FlippedChecker is always true.
		bool FlippedChecker = true;
		Vector3 PosCache = transform.position;
		bool FlipCache = Spritter.FlipX;
		if (FlipCache == !FlippedChecker)
		{
			PosCache += RockFabsOffset;
		}
		else if (FlipCache == FlippedChecker)
		{
			PosCache += new Vector3(-RockFabsOffset.x, RockFabsOffset.y, RockFabsOffset.z); ;
		}

		if (PunchRockFabs != null)
		{
			ObjectPool.Spawn(PunchRockFabs, PosCache);
		}
	}

	void PlayerDamagingInCombatM(int Damager)
	{
		// A countering player cannot parry these attacks: the CantParry letters appear, and, as
		// with defending, shield durability drops by the damage. Only an unguarded player loses
		// health and is switched to the hurt states, unless already Damaged.
		if (Explorer.Countering)
		{
			Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.CantParry);

			Explorer.Shielder.ShieldDuability -= Damager;
		}
		else if (Explorer.Defending)
		{
			Explorer.Shielder.ShieldDuability -= Damager;
		}
		else
		{
			PlayerHealth.CurrentHealth -= Damager;

			if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
			{
				Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
				Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
		}
	}

	void MainAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Chooses the next sub-state when an attack clip ends. A plain attack chains to the next
		// entry's prep. A vulnerability attack succeeds or fails in the first phase according to
		// ProcessedDamage, and always succeeds in the third.
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
			case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
				CurrAttackNumber++;

				CurrAttackState = AttackStaters.AttackPrepping;
				break;

			case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
				switch (Phase)
				{
					case Phases.FirstPhase:
						if (!ProcessedDamage)
						{
							CurrAttackState = AttackStaters.Failed;
						}
						else
						{
							CurrAttackState = AttackStaters.Succesfull;
						}
						break;

					case Phases.ThirdPhase:
						CurrAttackState = AttackStaters.Succesfull;
						break;
				}
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
				// A combo's last entry counts as a success. Earlier entries chain straight to the
				// next strike without prep. In the third phase, if CheckIfPercentTrueM passes for
				// round(Values[30]), the boss instead waits in ComboHolding until now plus a
				// random Values[28] to Values[29].
				if (CurrAttackNumber == AttackSeries.Count - 1)
				{
					CurrAttackState = AttackStaters.Succesfull;
				}
				else
				{
					if (Phase == Phases.ThirdPhase)
					{
						if (Trackingtong.CheckIfPercentTrueM(Mathf.RoundToInt(Values[30].ParamValue)))
						{
							Values[31].ParamValue = Time.time + Random.Range(Values[28].ParamValue, Values[29].ParamValue);

							CurrAttackState = AttackStaters.ComboHolding;
						}
						else
						{
							CurrAttackNumber++;

							CurrAttackState = AttackStaters.Attacking;
						}
					}
					else
					{
						CurrAttackNumber++;

						CurrAttackState = AttackStaters.Attacking;
					}
				}
				break;

			case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
				switch(Phase)
				{
					case Phases.FirstPhase:
						// A first-phase expulsion that hit takes the player out of view and
						// control. The camera follows the boss, the player's renderer and dialog
						// scripts are disabled, and the player is set to Interacting.
						if (AttackSeries[CurrAttackNumber].Hitted)
						{
							Trackingtong.SoundPlayerDamageM();

							CameraMan.OtherToFollow = gameObject;
							CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
							Renderer ActorCache = PlayerS.GetComponent<Renderer>();
							ActorCache.enabled = false;

							DialogScript DiaScr = PlayerS.GetComponent<DialogScript>();
							DiaScr.enabled = false;

							DialogIconScript IconScr = PlayerS.GetComponent<DialogIconScript>();
							IconScr.enabled = false;

							DialogBoxScript BoxScr = PlayerS.GetComponent<DialogBoxScript>();
							BoxScr.enabled = false;

							Explorer.Over_State = Explore_Movement.Player_States.Interacting;

							CurrAttackState = AttackStaters.Succesfull;
						}
						else
						{
							CurrAttackState = AttackStaters.Failed;
						}
						break;

					case Phases.ThirdPhase:
						// The first third-phase expulsion grabs the player whether or not it hit,
						// entering Holding. Later ones work like the first phase, but leave the
						// dialog scripts enabled.
						if (!FirstFightGrab)
						{
							CameraMan.OtherToFollow = gameObject;
							CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
							Renderer ActorCache = PlayerS.GetComponent<Renderer>();
							ActorCache.enabled = false;
							Explorer.Over_State = Explore_Movement.Player_States.Interacting;

							CurrAttackState = AttackStaters.Holding;
						}
						else
						{
							if (AttackSeries[CurrAttackNumber].Hitted)
							{
								CameraMan.OtherToFollow = gameObject;
								CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
								Renderer ActorCache = PlayerS.GetComponent<Renderer>();
								ActorCache.enabled = false;
								Explorer.Over_State = Explore_Movement.Player_States.Interacting;

								CurrAttackState = AttackStaters.Succesfull;
							}
							else
							{
								CurrAttackState = AttackStaters.Failed;
							}
						}
						break;
				}
				break;
		}
	}

	void AttackMissPlayerStaminaRegenM(float RegenAmount)
	{
		// Fetches the component on every call, so the player object must carry a
		// PlayerStaminaManagerScr.
		PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(RegenAmount);
	}

	void AttackPreppingM()
	{
		// On frames where MakeAnimPlay2 reports false, the prep sound for the current attack
		// plays.
		if (!Trackingtong.MakeAnimPlay2(Minator, AttackSeries[CurrAttackNumber].AttackPrepAnim))
		{
			PlaySingleAttackSoundM(Sounds[2].Clip, Sounds[10].Clip, Sounds[15].Clip, Sounds[19].Clip, Sounds[23].Clip);
		}

		Minator.AnimationCompleted = AttackPreppingDelgator;
	}

	void PlaySingleAttackSoundM(AudioClip HighPunchSound, AudioClip HighKickSound, AudioClip LowKickSound, AudioClip HookSound, AudioClip ComboSound)
	{
		// Chooses one of the five clips by which base attack owns the current clip name. HighPunch
		// and GrabHook are checked first, then HighKick, LowKick, Hook and the two combos; if none
		// match, nothing plays. Both facing branches choose the same way.
		if (!Spritter.FlipX)
		{
			if (CheckAttackBuilderAnimsM(HighPunch) || CheckAttackBuilderAnimsM(GrabHook))
			{
				Trackingtong.PlayOneShotOnSecondary(HighPunchSound);
			}
			else if (CheckAttackBuilderAnimsM(HighKick))
			{
				Trackingtong.PlayOneShotOnSecondary(HighKickSound);
			}
			else if (CheckAttackBuilderAnimsM(LowKick))
			{
				Trackingtong.PlayOneShotOnSecondary(LowKickSound);
			}
			else if (CheckAttackBuilderAnimsM(Hook))
			{
				Trackingtong.PlayOneShotOnSecondary(HookSound);
			}
			else if (CheckAttackBuilderAnimsM(LeftPunchCombo) || CheckAttackBuilderAnimsM(RightPunchCombo))
			{
				Trackingtong.PlayOneShotOnSecondary(ComboSound);
			}
		}
		else
		{
			if (CheckAttackBuilderAnimsM(HighPunch) || CheckAttackBuilderAnimsM(GrabHook))
			{
				Trackingtong.PlayOneShotOnSecondary(HighPunchSound);
			}
			else if (CheckAttackBuilderAnimsM(HighKick))
			{
				Trackingtong.PlayOneShotOnSecondary(HighKickSound);
			}
			else if (CheckAttackBuilderAnimsM(LowKick))
			{
				Trackingtong.PlayOneShotOnSecondary(LowKickSound);
			}
			else if (CheckAttackBuilderAnimsM(Hook))
			{
				Trackingtong.PlayOneShotOnSecondary(HookSound);
			}
			else if (CheckAttackBuilderAnimsM(LeftPunchCombo) || CheckAttackBuilderAnimsM(RightPunchCombo))
			{
				Trackingtong.PlayOneShotOnSecondary(ComboSound);
			}
		}
	}

	bool CheckAttackBuilderAnimsM(StitchesAttacksBuilder Att)
	{
		bool BoolReturn = false;
		// Compares the current clip name against all five of the builder's clip names.
		string CheckerString = Minator.CurrentClip.name;
		if (CheckerString == Att.AttackPrepAnim || CheckerString == Att.AttackAnim || CheckerString == Att.AttackSuccessAnim || CheckerString == Att.AttackFailAnims || CheckerString == Att.AttackRecoveryAnim)
		{
			BoolReturn = true;
		}

		return BoolReturn;
	}

	void AttackPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Every attack type moves from prep to Attacking in the same way.
		switch(AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
			case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
				CurrAttackState = AttackStaters.Attacking;
				break;
			case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
				CurrAttackState = AttackStaters.Attacking;
				break;
			case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
				CurrAttackState = AttackStaters.Attacking;
				break;
			case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
				CurrAttackState = AttackStaters.Attacking;
				break;
		}
	}

	void RetaliatingM()
	{
		// The boss leaves Retaliating only when the clip playing now ends, then goes to combat
		// idle.
		Minator.AnimationCompleted = RetaliatingDelgator;
	}

	void RetaliatingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MakeCombatIdleM(false);
	}

	void IdleCombatM()
	{
		// Values[1] is the tackle deadline and Values[0] the next-attack deadline; in the first
		// phase, a due tackle wins over a due attack. While waiting, the first phase also starts a
		// tackle early if health falls to the threshold.
		float TempTimer = Time.time;
		switch (Phase)
		{
			case Phases.FirstPhase:
				if (TempTimer > Values[1].ParamValue)
				{
					MakeTacklingM();
				}
				else if (TempTimer > Values[0].ParamValue)
				{
					MakeAttackingM();
				}
				else
				{
					Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
					CombatDamageDetectM();
				}
				break;

			case Phases.ThirdPhase:
				if (TempTimer > Values[0].ParamValue)
				{
					MakeAttackingM();
				}
				else
				{
					Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
				}
				break;
		}


		// This check runs after the choice above. If the player has left the fighting state, the
		// boss returns to Stancing even when an attack or tackle was just chosen.
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting)
		{
			Minator.Play(Anims[0].Text);
			CurrState = Staters.Stancing;
		}
	}

	void MakeAttackingM()
	{
		// Every series starts at index 0 in the prep sub-state.
		CurrAttackNumber = 0;
		CurrAttackState = AttackStaters.AttackPrepping;

		int RandomAttack = Trackingtong.RandomizerMethod(3, 0, 9000, 0);

		switch (Phase)
		{
			case Phases.FirstPhase:
				switch (RandomAttack)
				{
					case 0:
						CleanBaseAttackersM();
						MultiAttacksMakerM();

						LastComoEd = false;
						break;

					case 1:
						CleanBaseAttackersM();
						MultiAttacksMakerM();

						LastComoEd = false;
						break;

					case 2:
						CleanBaseAttackersM();
						// LastComoEd keeps combos from coming twice in a row: a second combo pick
						// builds a mixed series instead.
						if (!LastComoEd)
						{
							PunchComboMakerM();
							LastComoEd = true;
						}
						else
						{

							MultiAttacksMakerM();

							LastComoEd = false;
						}
						break;
				}
				break;

			case Phases.ThirdPhase:
				// In the third phase, the first series is always made of grabs, until
				// FirstFightGrab is set.
				if (!FirstFightGrab)
				{
					TheGrabsMakerM();
				}
				else
				{
					switch (RandomAttack)
					{
						case 0:
							CleanBaseAttackersM();
							MultiAttacksMakerM();

							LastComoEd = false;
							break;

						case 1:
							CleanBaseAttackersM();
							MultiAttacksMakerM();

							LastComoEd = false;
							break;

						case 2:
							CleanBaseAttackersM();
							if (!LastComoEd)
							{
								PunchComboMakerM();
								LastComoEd = true;
							}
							else
							{

								MultiAttacksMakerM();

								LastComoEd = false;
							}
							break;
					}
				}
				break;
		}
	}

	void CleanBaseAttackersM()
	{
		// Clears the hit flags of the base attacks, which are the objects AttackAdderM returns to
		// the series builders.
		LowKick.Hitted = false;
		HighKick.Hitted = false;
		Hook.Hitted = false;
		HighPunch.Hitted = false;
		GrabHook.Hitted = false;
		LeftPunchCombo.Hitted = false;
		RightPunchCombo.Hitted = false;
	}

	void TheGrabsMakerM()
	{
		// The series length is a random value from Values[14] to Values[15], rounded; 2.6 gives 3
		// grabs. Each entry is the GrabHook object itself.
		int BuilderHowMuch = Mathf.RoundToInt(Random.Range(Values[14].ParamValue, Values[15].ParamValue));
		AttackSeries.Clear();
		for (int j = 0; j < BuilderHowMuch; j++)
		{
			AttackSeries.Add(GrabHook);
		}

		CurrState = Staters.Attacking;
	}

	void PunchComboMakerM()
	{
		// The combo length is a random value from Values[17] to Values[18], rounded.
		int BuilderHowMuch = Mathf.RoundToInt(Random.Range(Values[17].ParamValue, Values[18].ParamValue));
		AttackSeries.Clear();

		int DominantHand = Trackingtong.RandomizerMethod(2, 0, 4000, 0);

		// Counting from 1, hand 0 puts the right punch on odd entries and the left on even ones,
		// and hand 1 does the reverse. Three punches with hand 0 run right, left, right.
		for (int j = 1; j <= BuilderHowMuch; j++)
		{
			switch(DominantHand)
			{
				case 0:
					if (j % 2 == 0)
					{
						AttackSeries.Add(new StitchesAttacksBuilder(LeftPunchCombo));
					}
					else
					{
						AttackSeries.Add(new StitchesAttacksBuilder(RightPunchCombo));
					}
					break;

				case 1:
					if (j % 2 == 0)
					{
						AttackSeries.Add(new StitchesAttacksBuilder(RightPunchCombo));
					}
					else
					{
						AttackSeries.Add(new StitchesAttacksBuilder(LeftPunchCombo));
					}
					break;
			}
		}

		for (int i = 0; i < AttackSeries.Count; i++)
		{
			AttackSeries[i].Hitted = false;
		}

		CurrState = Staters.Attacking;
	}

	void MultiAttacksMakerM()
	{
		// The series length is a random value from Values[14] to Values[15], rounded.
		int BuilderHowMuch = Mathf.RoundToInt(Random.Range(Values[14].ParamValue, Values[15].ParamValue));
		AttackSeries.Clear();
		for (int j = 0; j < BuilderHowMuch; j++)
		{
			int RandomLimiter = 0;
			switch (Phase)
			{
				case Phases.FirstPhase:
					RandomLimiter = 4;
					break;

				case Phases.ThirdPhase:
					RandomLimiter = 4;
					break;
			}

			// RandomLimiter starts at 4 and grows by one when health lies in a band (Values[11] −
			// Values[13]·(n·i + 1), Values[11] − Values[13]·n·i] for i from 1 to n − 1, where n is
			// Values[16] rounded. With 80, 4 and n = 3, the bands are (64, 68] and (52, 56], so
			// health 66 raises the limit to 5.
			float PosTimer = Mathf.RoundToInt(Values[16].ParamValue);
			float TempHp = HealthScr.CurrentHp;
			for (int i = 1; i < PosTimer; i++)
			{
				if (TempHp <= Values[11].ParamValue - (Values[13].ParamValue * ((PosTimer * i))) && TempHp > Values[11].ParamValue - (Values[13].ParamValue * ((PosTimer * i) + 1)))
				{
					RandomLimiter++;
				}
			}


			// The first pick is always 0, 1 or 2 (high punch, high kick or low kick). Later picks
			// range from 0 up to RandomLimiter − 1, and the last entry is chosen through
			// RandomizerMethod instead.
			if (j == 0)
			{
				PosTimer = Random.Range(0, 3);
			}
			else
			{
				PosTimer = Random.Range(0, RandomLimiter);
			}

			if (j < BuilderHowMuch - 1)
			{
				AttackSeries.Add(new StitchesAttacksBuilder(AttackAdderM((int)PosTimer)));
			}
			else
			{
				AttackSeries.Add(new StitchesAttacksBuilder(AttackAdderM(Trackingtong.RandomizerMethod(2, 0, 4000, 0))));
			}

			AttackSeries[j].Hitted = false;
		}

		CurrState = Staters.Attacking;
	}

	StitchesAttacksBuilder AttackAdderM(int Id)
	{
		// Ids 4 to 7 map to the same attacks as 0 to 3, so a limit of 5 adds high punch a second
		// time to the choices. Any other id returns the default-constructed builder.
		StitchesAttacksBuilder BuildersCache = new StitchesAttacksBuilder();

		switch (Id)
		{
			case 0:
				BuildersCache = HighPunch;
				break;

			case 1:
				BuildersCache = HighKick;
				break;

			case 2:
				BuildersCache = LowKick;
				break;

			case 3:
				BuildersCache = Hook;
				break;

			case 4:
				BuildersCache = HighPunch;
				break;

			case 5:
				BuildersCache = HighKick;
				break;

			case 6:
				BuildersCache = LowKick;
				break;

			case 7:
				BuildersCache = Hook;
				break;
		}

		return BuildersCache;
	}

	void CombatDamageDetectM()
	{
		// With the threshold of 55 from the OnCollisionEnter example, health from 1 to 55 starts a
		// tackle. Zero health is left to DeathDetectM.
		if (HealthScr.CurrentHp > 0)
		{
			if (HealthScr.CurrentHp <= Mathf.RoundToInt(Values[12].ParamValue))
			{
				MakeTacklingM();
			}
		}
	}

	void MakeTacklingM()
	{
		// Clears the contact results of any earlier tackle before the new one starts.
		TackleContacted = false;
		DefendedTackle = false;
		CurrState = Staters.TacklePrepping;
	}

	void MakeCombatIdleM(bool RestartTimer)
	{
		// RestartTimer is true only when combat begins: it saves the anchor, sets
		// HealthScr.Defending and draws the tackle deadline in Values[1] from Values[9] to
		// Values[10]. Every call schedules the next attack in Values[0]; at time 10, with 2 and 4
		// in Values[7] and Values[8], the attack falls between 12 and 14.
		if (RestartTimer)
		{
			CombatStartPooser = transform.position;

			HealthScr.Defending = true;

			Values[1].ParamValue = Time.time + Random.Range(Values[9].ParamValue, Values[10].ParamValue);
		}
		Values[0].ParamValue = Time.time + Random.Range(Values[7].ParamValue, Values[8].ParamValue);

		CurrAttackState = AttackStaters.AttackPrepping;
		CurrState = Staters.CombatIdle;
	}

	void CombatPreppingM()
	{
		// Combat starts only once all four ranged anchors are inactive. Until then, each active
		// zig-zag or rocket anchor is told to recede and deactivated once its script reports Done,
		// and the sphere is set to Shrinking every frame.
		if (!ShotsAnchor.activeInHierarchy && !RocketAnchor.activeInHierarchy && !LeftZigZagAnchor.activeInHierarchy && !RightZigZagAnchor.activeInHierarchy)
		{
			MakeCombatIdleM(true);
		}
		else
		{
			if (LeftZigZagAnchor.activeInHierarchy || RightZigZagAnchor.activeInHierarchy)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);

				// StartedDisablingToCombat makes each recede call happen once. The rocket branch
				// reads the same flag.
				if (!StartedDisablingToCombat)
				{
					LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();
					RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();

					StartedDisablingToCombat = true;
				}
				else
				{
					if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done
						&& RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done)
					{
						LeftZigZagAnchor.SetActive(false);
						RightZigZagAnchor.SetActive(false);
					}
				}
			}

			if (RocketAnchor.activeInHierarchy)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);

				if (!StartedDisablingToCombat)
				{
					RocketAnchor.GetComponent<StitchesRocketAnchorScr>().MakeRecedeM();

					StartedDisablingToCombat = true;
				}
				else
				{
					if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState == StitchesRocketAnchorScr.Staters.Done)
					{
						RocketAnchor.SetActive(false);
					}
				}
			}

			if (ShotsAnchor.activeInHierarchy)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
				ShotsAnchor.GetComponent<StitchesShootingSphereSCr>().CurrState = StitchesShootingSphereSCr.Staters.Shrinking;

				StartedDisablingToCombat = true;
			}
		}
	}

	void ZigZaggingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);

		// Both zig-zag anchors must report Done before they are deactivated and the boss returns
		// to Stancing.
		if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done
			&& RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done)
		{
			LeftZigZagAnchor.SetActive(false);
			RightZigZagAnchor.SetActive(false);
			CurrState = Staters.Stancing;
		}
	}


	void RocketingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);

		// The rocket anchor is deactivated and the boss returns to Stancing once its script
		// reports Done.
		if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState == StitchesRocketAnchorScr.Staters.Done)
		{
			RocketAnchor.SetActive(false);
			CurrState = Staters.Stancing;
		}
	}

	void ShootingM()
	{
		float TempTimer = Time.time;

		Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
		// Values[0] is the firing end time set by MakeShootingM. After it, the sphere is told to
		// shrink once, and the boss returns to Stancing when ShotsAnchor is no longer active in
		// the hierarchy.
		if (TempTimer > Values[0].ParamValue)
		{
			if (ShotsAnchor.activeInHierarchy)
			{
				if (ShooterSphereScr.CurrState != StitchesShootingSphereSCr.Staters.Shrinking)
				{
					ShooterSphereScr.CurrState = StitchesShootingSphereSCr.Staters.Shrinking;
				}
			}
			else
			{
				CurrState = Staters.Stancing;
			}
		}
	}

	void StancePreppingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
		// When the stance clip ends, StancingDelgator picks the next ranged attack.
		Minator.AnimationCompleted = StancingDelgator;
	}

	void StancingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// The first phase maps case 0 to rockets and cases 1 and 2 to shooting; the third phase
		// always shoots.
		int RandomAttack = Trackingtong.RandomizerMethod(3, 0, 6000, 0);
		switch (Phase)
		{
			case Phases.FirstPhase:
				switch (RandomAttack)
				{
					case 0:
						MakeRockettingM();
						
						break;

					case 1:
						MakeShootingM();
						break;

					case 2:
						MakeShootingM();
						break;
				}
				break;

			case Phases.ThirdPhase:
				MakeShootingM();
				break;
		}
	}

	public void MakeZigZaggingM()
	{
		// The two anchors get mirrored angles, one near +45° and one near −45° (135° and 225° when
		// flipped), each jittered by up to 15°. The random case decides which anchor gets which
		// angle.
		int RandomAttack = Trackingtong.RandomizerMethod(2, 0, 2000, 0);

		if (!Spritter.FlipX)
		{
			switch (RandomAttack)
			{
				case 0:
					LeftZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0,45 + Random.Range(-15f, 15f));
					RightZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0,-45 + Random.Range(-15f, 15f));
					break;

				case 1:
					LeftZigZagAnchor.transform.rotation = Quaternion.Euler(0,0, -45 + Random.Range(-15f, 15f));
					RightZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, 45 + Random.Range(-15f, 15f));
					break;
			}
		}
		else
		{
			switch (RandomAttack)
			{
				case 0:
					LeftZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, 135 + Random.Range(-15f, 15f));
					RightZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, 225 + Random.Range(-15f, 15f));
					break;

				case 1:
					LeftZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, 225 + Random.Range(-15f, 15f));
					RightZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, 135 + Random.Range(-15f, 15f));
					break;
			}
		}

		LeftZigZagAnchor.SetActive(true);
		RightZigZagAnchor.SetActive(true);

		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[32].Clip);

		CurrState = Staters.ZigZagging;
	}

	void RockettingHoldingM()
	{
		// Values[1] is the end of the cue sound set by MakeRockettingM. The rocket anchor
		// activates only after it passes.
		if (Time.time > Values[1].ParamValue)
		{
			RocketAnchor.SetActive(true);

			CurrState = Staters.Rocketing;
		}
		else
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
		}
	}

	public void MakeRockettingM()
	{
		Trackingtong.PlayOneShotOnSecondary(Sounds[32].Clip);

		// With the sound starting at time 20 and a 1.5-second clip, Values[1] becomes 21.5, when
		// RockettingHoldingM launches the rocket.
		Values[1].ParamValue = (Time.time + Sounds[32].Clip.length);

		CurrState = Staters.RockettingHolding;
	}

	public void MakeShootingM()
	{
		float TempMath = Time.time;
		// Values[1] records the start time and Values[0] the end, Values[5] to Values[6] seconds
		// later. The attack mode depends on the random case and on the phase.
		Values[1].ParamValue = TempMath;

		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		int RandomAttack = Trackingtong.RandomizerMethod(2, 0, 8000, 0);

		switch (RandomAttack)
		{
			case 0:
				if (Phase == Phases.FirstPhase)
				{
					ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Wallers;
				}
				else
				{
					ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Movers;
				}
				break;

			case 1:
				if (Phase == Phases.FirstPhase)
				{
					ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Rotters;
				}
				else
				{
					ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.MoverRotters;
				}
				break;
		}

		ShotsAnchor.SetActive(true);

		CurrState = Staters.Shooting;
	}

	void RetreatingM()
	{
		// The clip is restarted only when it is not already playing. Frame 1 plays the take-off
		// sound and dust once, frames 2 to 7 move the boss at Values[2] units per second, and
		// frame 8 plays the landing sound and dust once.
		if (!Minator.IsPlaying(Anims[11].Text))
		{
			Minator.Play(Anims[11].Text);
		}

		bool FlipCache = Spritter.FlipX;
		if (!FlipCache)
		{
			if (Minator.CurrentFrame == 1)
			{
				if (!RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);

					DustSpawningM(Explore_Movement.Dusters.RightDust);

					RetreatDust = true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				// Not flipped, the boss moves left until x reaches Values[3]; flipped, it moves
				// right until Values[4]. Movement happens only on frames 2 to 7, so the boss
				// advances in bursts.
				if (transform.position.x > Values[3].ParamValue)
				{
					transform.Translate(Vector3.left * Values[2].ParamValue * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[27].Clip);

					DustSpawningM(Explore_Movement.Dusters.Both);

					RetreatDust = false;
				}
			}

			Minator.AnimationCompleted = LeftRetreatDelgate;
		}
		else
		{
			if (Minator.CurrentFrame == 1)
			{
				if (!RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);

					DustSpawningM(Explore_Movement.Dusters.LeftDust);

					RetreatDust = true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x < Values[4].ParamValue)
				{
					transform.Translate(Vector3.right * Values[2].ParamValue * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust)
				{
					Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[27].Clip);

					DustSpawningM(Explore_Movement.Dusters.Both);

					RetreatDust = false;
				}
			}

			Minator.AnimationCompleted = RightRetreatDelgate;
		}
	}

	void RightRetreatDelgate (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Once x has reached Values[4], the retreat ends in Stancing; otherwise the clip replays
		// from frame 0 for another burst of movement.
		if (transform.position.x >= Values[4].ParamValue)
		{
			Minator.Play(Anims[0].Text);
			CurrState = Staters.Stancing;
		}
		else
		{
			Minator.PlayFromFrame(0);
		}
	}

	void LeftRetreatDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Once x has reached Values[3], the retreat ends in Stancing; otherwise the clip replays
		// from frame 0 for another burst of movement.
		if (transform.position.x <= Values[3].ParamValue)
		{
			Minator.Play(Anims[0].Text);
			CurrState = Staters.Stancing;
		}
		else
		{
			Minator.PlayFromFrame(0);
		}
	}

	/// <summary>
	/// Used to spawn the smoke left or right
	/// </summary>
	/// <param name="Duster">The left or right value</param>
	public void DustSpawningM(Explore_Movement.Dusters Duster)
	{
		Vector3 TempVector = new Vector3();
		Vector3 TempVector2 = new Vector3();

		// The dust offsets are fixed and mirrored by facing. Not flipped, left dust sits 0.0923
		// left and right dust 0.04 right; flipped, the two distances swap. Both sit 0.034 below
		// the boss.
		if (!Spritter.FlipX)
		{
			TempVector = new Vector3(-.0923f, -.034f, 0);
			TempVector2 = new Vector3(.04f, -.034f, 0);
		}
		else
		{
			TempVector = new Vector3(-.04f, -.034f, 0);
			TempVector2 = new Vector3(.0923f, -.034f, 0);
		}

		switch (Duster)
		{
			case Explore_Movement.Dusters.LeftDust:
				ObjectPool.Spawn(LeftDust, transform.position + TempVector);
				break;

			case Explore_Movement.Dusters.RightDust:
				ObjectPool.Spawn(RightDust, transform.position + TempVector2);
				break;

			case Explore_Movement.Dusters.Both:
				ObjectPool.Spawn(LeftDust, transform.position + TempVector);
				ObjectPool.Spawn(RightDust, transform.position + TempVector2);
				break;
		}
	}

	public void SpawnScareM()
	{
		// Spawns from the pool created in Start, and only when the prefab is set.
		if (JumpScareFab != null)
		{
			ObjectPool.Spawn(JumpScareFab);
		}
	}

	/// <summary>
	/// Which battle portion to use
	/// </summary>
	public enum Phases
	{
		FirstPhase,
		ThirdPhase,
	}

	/// <summary>
	/// The general mode all villains have, Idle, Running Away, Walking In, Main Action, Attacking
	/// </summary>
	public enum Staters
	{
		Idle,
		Retreating,
		Stancing,
		Shooting,
		CombatIdle,
		Retaliating,
		Attacking,
		TacklePrepping,
		Tackling,
		ZigZagging,
		Rocketing,
		CombatPrepping,
		Expulsing,
		DefeatedTalk1,
		AwaitingCereza,
		DefeatedTalk2,
		ThrowingUp,
		BeingPushed,
		PushStanding,
		FinalDefeated,
		CombatBackingUp,
		CombatWalkingIn,
		RushKicking,
		CombatStunned,
		ThrowingUpEnd,
		RockettingHolding,
		TackleHolding,
	}

	/// <summary>
	/// Used to determine what attack stage the enemy is doing right now
	/// </summary>
	public enum AttackStaters
	{
		AttackPrepping,
		Attacking,
		Succesfull,
		Failed,
		Recovering,
		Vulnerable,
		Falling,
		StandingUp,
		Damaged,
		Holding,
		/// <summary>
		/// OverAttacking has no case for this value.
		/// </summary>
		Stunned,
		ComboHolding,
	}
}
