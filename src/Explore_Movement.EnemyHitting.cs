/*
 * Resolves a single player strike on an enemy and decides whether the blow lands or shows as a
 * miss. The decision uses the selected weapon, the enemy's movement state, its type and its combat
 * or hide state. Both methods have the same shape: a switch on Attack_HUD_Select, a switch on
 * Enemy.CurrEnemyState, then per-type vulnerability checks. A landed hit lowers Enemy.HP, in most
 * branches calls MakeThemHurtM (plus CheckHammerStunM for the hammer), hands HitSound to
 * Trackingtong.Testtem and spawns effects at the shared hit field. BeatBox.Beated and NotesCounter
 * choose between a plain path that resets note sounds and a second path that uses
 * NotesEffectsMethod and, in most branches, AttackRounderM.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
	/// <summary>
	/// Hit resolution in which the sword can damage a Zompos that is Outside, just as the hammer
	/// can. There is no MaskedKid case here, so a MaskedKid goes to the generic branch. The
	/// Volcanoid and ElDuro branches skip the UseBeat check and subtract Damager unchanged on both
	/// timing paths; only the effect call and the note reset differ.
	/// </summary>
	public void NewEnemyHammerHittingMethod(EnemyHealthPointsScript Enemy,AudioClip HitSound,int Damager)
	{

		// Only Sword and Hammer have cases; any other Attack_HUD_Select value leaves the enemy,
		// its HP and the note state untouched.
		switch (Attack_HUD_Select)
		{

		case Attack_HUD_Objects.Sword:

			// Only Grounded can take damage; Airborne and Hiding always show a miss, and a state
			// value with no case here does nothing at all.
			switch (Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:

				// A Zompos is vulnerable only while CurrHideState is Outside; every other hide
				// state counts as a miss.
				if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
					{

						// With UseBeat off, timing is ignored and the plain Damager path always
						// runs.
						if (UseBeat == true)
						{
							// The plain path runs when BeatBox.Beated is false and NotesCounter is
							// below 10; Beated being true, or NotesCounter at 10 or more, sends
							// the hit to the AttackRounderM path instead.
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								// HP is reduced with no clamp here, so it can go below zero; a
								// Damager of 0 still triggers the hurt reaction, the sound and the
								// effects.
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								// Effects are placed from the class's hit field rather than from
								// Enemy, so hit must already describe the collider struck by this
								// attack.
								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

								// Only the plain path resets note sounds; the AttackRounderM path
								// leaves them as they are.
								NoteSoundsResetter();
							}
							else
							{
								// Damage here is whatever AttackRounderM returns for Damager, and
								// the visual goes through NotesEffectsMethod instead of
								// AttackEffectsMethod.
								Enemy.HP -=AttackRounderM(Damager);
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);



							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						// A Zompos that is not Outside shows a miss and resets note sounds without
						// touching HP.
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{

					// In this method DavidBlowie takes damage only while Stunned;
					// NewEnemyHittingMethod also accepts the later half of a Hurting animation.
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
					{


						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

								NoteSoundsResetter();
							}
							else
							{
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);


							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{


					// Volcanoid can be hit only in SecondaryIdle, and this branch applies the
					// timing check even when UseBeat is false.
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{

						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							// Unlike the Zompos and DavidBlowie paths, this one subtracts Damager
							// unchanged; only the effect method and the absent note reset set it
							// apart from the plain path.
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);


						}

					}
					else
					{

						MissShowingM();

						NoteSoundsResetter();

					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{
					
					
					// ElDuro follows the same SecondaryIdle rule as Volcanoid, but a miss also
					// calls SparksHitsMethod.
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
						}
						
					}
					else
					{
						// Sparks are spawned on the enemy with the clip at CharacterSounds[6]
						// before the miss is shown, so CharacterSounds needs at least seven
						// entries or this index throws.
						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
						MissShowingM();
						
						NoteSoundsResetter();
						
					}
				}
				else
				{


					// Any enemy type without its own branch can always be hit while Grounded,
					// subject only to the UseBeat and timing split.
					if (UseBeat == true)
					{
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -=AttackRounderM(Damager);
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						}
					}
					else
					{
						Enemy.HP -= Damager;
						Trackingtong.Testtem(AuSource1,HitSound);

						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						NoteSoundsResetter();
					}
				}

				break;
			// An Airborne enemy cannot be damaged by the sword; the strike is shown as a miss.
			case EnemyHealthPointsScript.EnemyStates.Airborne:

				MissShowingM();

				NoteSoundsResetter();

				break;

			// A Hiding enemy likewise always registers a miss, whatever its type.
			case EnemyHealthPointsScript.EnemyStates.Hiding:

				MissShowingM();

				NoteSoundsResetter();


				break;


			}

			break;
		// The hammer cases mirror the sword cases above, adding a CheckHammerStunM call on every
		// damaging path.
		case Attack_HUD_Objects.Hammer:

			switch (Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:

				if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
					{
						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								// CheckHammerStunM runs after the HP change and the hurt call, and
								// before the sound and effects.
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								NoteSoundsResetter();
							}
							else
							{
								Enemy.HP -=AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								
								
							}
						}
						else
						{
							Enemy.HP -= Damager;

							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{

					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
					{


						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								NoteSoundsResetter();
							}
							else
							{
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								
								
							}
						}
						else
						{
							Enemy.HP -= Damager;

							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{


					// The hammer on Volcanoid repeats the sword rule: SecondaryIdle only, with the
					// timing check applied regardless of UseBeat.
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{
							// Damager is subtracted unchanged on this timed path too;
							// AttackRounderM is not used for Volcanoid in this method.
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
							
						}
						
					}
					else
					{
						
						MissShowingM();
						
						NoteSoundsResetter();
						
					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{
					
					
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
							
						}
						
					}
					else
					{
						// Only ElDuro gets sparks on a hammer miss in this method; a Volcanoid
						// miss shows none here.
						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
						MissShowingM();
						
						NoteSoundsResetter();
						
					}
				}
				else
				{


					// Generic hammer branch for types without their own case, split by UseBeat and
					// timing like the sword version.
					if (UseBeat == true)
					{
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -=AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						}
					}
					else
					{
						Enemy.HP -= Damager;
						CheckHammerStunM();
						Trackingtong.Testtem(AuSource1,HitSound);

						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						NoteSoundsResetter();
					}
				}
				
				break;
			case EnemyHealthPointsScript.EnemyStates.Airborne:

				MissShowingM();
				
				NoteSoundsResetter();

				break;
				
			case EnemyHealthPointsScript.EnemyStates.Hiding:

				MissShowingM();
				
				NoteSoundsResetter();

				break;
			}

			break;



		}
	}

	/// <summary>
	/// Hit resolution with stricter sword rules than NewEnemyHammerHittingMethod: the sword never
	/// damages a Zompos, and DavidBlowie, ElDuro and MaskedKid each get their own vulnerability
	/// windows. On the sword's timed path the damage is a random roll between two AttackRounderM
	/// results rather than a single rounded value.
	/// </summary>
	public void NewEnemyHittingMethod(EnemyHealthPointsScript Enemy,AudioClip HitSound,int Damager)
	{

		switch (Attack_HUD_Select)
		{

		case Attack_HUD_Objects.Sword:

			switch (Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:

				// A sword strike on a grounded Zompos is always a miss, whatever its hide state.
				if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					MissShowingM();

					NoteSoundsResetter();

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{

					// Set when DavidBlowie is open to damage, either while Stunned or during the
					// second half of a Hurting animation.
					bool IamInHurtState = false;

					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
					{

						IamInHurtState = true;
					}
					else if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting && Enemy.GetComponent<tk2dSpriteAnimator>())
					{

						// The animator is fetched again after the condition above has confirmed
						// that the enemy has one.
						tk2dSpriteAnimator GrabbidAni = Enemy.GetComponent<tk2dSpriteAnimator>();

						// Integer division floors the midpoint: a 9-frame clip gives 9/2 = 4, so
						// frames 4 through 8 qualify; an 8-frame clip lets frames 4 through 7
						// qualify.
						if (GrabbidAni.CurrentFrame >= GrabbidAni.CurrentClip.frames.Length/2)
						{

							IamInHurtState = true;
						}
					}

					if (IamInHurtState == true)
					{

						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{

								// TempDamage only holds Damager, so the plain path subtracts it
								// unchanged.
								int TempDamage = Damager ;

								Enemy.HP -= TempDamage;
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

								NoteSoundsResetter();
							}
							else
							{

								// With int bounds Random.Range excludes the upper bound, so the
								// roll is at least AttackRounderM(Damager + 1) and below
								// AttackRounderM(Damager + 2); if both bounds are equal, that
								// value is returned.
								int TempDamage =  UnityEngine.Random.Range(AttackRounderM(Damager + 1),AttackRounderM(Damager + 2));


								Enemy.HP -= TempDamage;
								Enemy.MakeThemHurtM();

								Trackingtong.Testtem(AuSource1,HitSound);

								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);


							}
						}
						else
						{

							int TempDamage = Damager ;
							Enemy.HP -= TempDamage;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{


					// Outside SecondaryIdle, a sword strike on Volcanoid misses and also spawns
					// sparks with the CharacterSounds[6] clip.
					if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						MissShowingM();

						NoteSoundsResetter();

						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
					}
					else
					{


						// There is no UseBeat check here, so timing alone picks the plain or the
						// randomised path.
						if(BeatBox.Beated == false && NotesCounter < 10)
						{

							int TempDamager = Damager;
							Enemy.HP -= TempDamager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							int TempDamage =  UnityEngine.Random.Range(AttackRounderM(Damager + 1),AttackRounderM(Damager + 2));

							Enemy.HP -= TempDamage;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);


						}

					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{


					// ElDuro has three outcomes: any state other than SecondaryIdle and Attacking
					// gives sparks plus a miss, Attacking gives a miss without sparks, and only
					// SecondaryIdle reaches the damage code.
					if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle && Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking)
					{
						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
						MissShowingM();
						
						NoteSoundsResetter();
					}
					else if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle && Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
					{
						// Attacking is never SecondaryIdle, so this branch is reached exactly when
						// ElDuro is Attacking.
						MissShowingM();
						
						NoteSoundsResetter();
					}
					else
					{
						
						
						// This is the SecondaryIdle case, split by timing only.
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							
							int TempDamager = Damager;
							Enemy.HP -= TempDamager;
							Enemy.MakeThemHurtM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{
							int TempDamage =  UnityEngine.Random.Range(AttackRounderM(Damager + 1),AttackRounderM(Damager + 2));
							
							Enemy.HP -= TempDamage;
							Enemy.MakeThemHurtM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
						}
						
					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid)
				{
					
					// The sword misses MaskedKid when it is SecondResponding while Outside or in
					// DecoyHide, or whenever it is MovingOut or MovingIn; every other state can be
					// hit, and UseBeat is not consulted.
					if(((Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondResponding) && (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside || Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.DecoyHide))
					   || (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut || Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn))
					{
						MissShowingM();
						
						NoteSoundsResetter();
						
					}
					else if(BeatBox.Beated == false && NotesCounter < 10)
					{
						
						int TempDamager = Damager;
						Enemy.HP -= TempDamager;
						Enemy.MakeThemHurtM();
						
						Trackingtong.Testtem(AuSource1,HitSound);
						
						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						
						NoteSoundsResetter();
					}
					else
					{
						// This uses the same exclusive-max roll as the other sword branches in
						// this method.
						int TempDamage =  UnityEngine.Random.Range(AttackRounderM(Damager + 1),AttackRounderM(Damager + 2));
						
						Enemy.HP -= TempDamage;
						Enemy.MakeThemHurtM();
						
						Trackingtong.Testtem(AuSource1,HitSound);
						
						NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						
					}
				}
				else
				{


					// Generic sword branch for types without their own case, using the randomised
					// roll on its timed path.
					if (UseBeat == true)
					{
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							int TempDamager = Damager;
							Enemy.HP -= TempDamager;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							int TempDamage =  UnityEngine.Random.Range(AttackRounderM(Damager + 1),AttackRounderM(Damager + 2));

							Enemy.HP -= TempDamage;
							Enemy.MakeThemHurtM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						}
					}
					else
					{
						int TempDamager = Damager;
						Enemy.HP -= TempDamager;
						Enemy.MakeThemHurtM();
						Trackingtong.Testtem(AuSource1,HitSound);

						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						NoteSoundsResetter();
					}
				}

				break;
			// As in the other method, Airborne and Hiding enemies always register a sword miss.
			case EnemyHealthPointsScript.EnemyStates.Airborne:

				MissShowingM();

				NoteSoundsResetter();

				break;

			case EnemyHealthPointsScript.EnemyStates.Hiding:

				MissShowingM();

				NoteSoundsResetter();


				break;


			}

			break;
		// The hammer rules here match NewEnemyHammerHittingMethod for Zompos and the generic case.
		// DavidBlowie also gains the Hurting window, ElDuro can take a PlayerPower-based amount,
		// and MaskedKid has its own case.
		case Attack_HUD_Objects.Hammer:

			switch (Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:

				// Unlike the sword in this method, the hammer can damage a Zompos, again only
				// while it is Outside.
				if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
					{
						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								NoteSoundsResetter();
							}
							else
							{
								Enemy.HP -=AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								
								
							}
						}
						else
						{
							Enemy.HP -= Damager;

							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{

					// This is the same Stunned-or-late-Hurting window as the sword branch above.
					bool IamInHurtState = false;
					
					if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
					{
						
						IamInHurtState = true;
					}
					else if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting && Enemy.GetComponent<tk2dSpriteAnimator>())
					{
						
						tk2dSpriteAnimator GrabbidAni = Enemy.GetComponent<tk2dSpriteAnimator>();
						
						if (GrabbidAni.CurrentFrame >= GrabbidAni.CurrentClip.frames.Length/2)
						{
							
							IamInHurtState = true;
						}
					}

					if (IamInHurtState == true)
					{


						if (UseBeat == true)
						{
							if(BeatBox.Beated == false && NotesCounter < 10)
							{
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								NoteSoundsResetter();
							}
							else
							{
								// The hammer's timed path uses a single AttackRounderM value
								// rather than the sword's random roll.
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								CheckHammerStunM();
								
								Trackingtong.Testtem(AuSource1,HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
								
								
								
							}
						}
						else
						{
							Enemy.HP -= Damager;

							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}

					}
					else
					{
						MissShowingM();

						NoteSoundsResetter();
					}

				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{


					// Volcanoid outside SecondaryIdle misses with sparks. In SecondaryIdle, unlike
					// NewEnemyHammerHittingMethod, the timed path here scales damage through
					// AttackRounderM.
					if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						MissShowingM();

						NoteSoundsResetter();

						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
					}
					else
					{


						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -= AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);


						}

					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{
					
					
					// With the hammer, ElDuro misses only while Attacking. In any other state
					// except SecondaryIdle it takes damage derived from PlayerPower instead of
					// Damager.
					if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle && Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
					{
						
						MissShowingM();
						
						NoteSoundsResetter();
					}
					else if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle && Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking)
					{
						
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							// The damage is 40% of PlayerPower rounded to the nearest int,
							// ignoring Damager: PlayerPower 25 gives 10, and PlayerPower 12 gives
							// 4.8, which rounds to 5.
							Enemy.HP -= Mathf.RoundToInt(PlayerPower * 0.4f);
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{

							
							// The timed path passes that same PlayerPower-derived value through
							// AttackRounderM.
							Enemy.HP -= AttackRounderM(Mathf.RoundToInt(PlayerPower * 0.4f));
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
						}
						
					}
					else
					{
						
						
						// In SecondaryIdle the hammer uses Damager as usual.
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -= AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							CheckHammerStunM();
							
							Trackingtong.Testtem(AuSource1,HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							
							
						}
						
					}
				}
				else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid)
				{
					
					// The hammer misses MaskedKid only when it is Responding while Outside or in
					// DecoyHide. MovingIn, MovingOut and SecondResponding do not block the hammer
					// the way they block the sword.
					if((Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Responding) && (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside || Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.DecoyHide))
					{
						
						MissShowingM();
						
						NoteSoundsResetter();
						
					}
					else if (BeatBox.Beated == false && NotesCounter < 10)
					{
						Enemy.HP -= Damager;
						Enemy.MakeThemHurtM();
						CheckHammerStunM();
						
						Trackingtong.Testtem(AuSource1,HitSound);
						
						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						
						NoteSoundsResetter();
					}
					else
					{
						// The timed path uses AttackRounderM(Damager) with no random roll, unlike
						// the sword's MaskedKid case.
						Enemy.HP -= AttackRounderM(Damager);
						Enemy.MakeThemHurtM();
						CheckHammerStunM();
						
						Trackingtong.Testtem(AuSource1,HitSound);
						
						NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						
						
					}
				}
				else
				{


					// Generic hammer branch: UseBeat on splits by timing, and UseBeat off always
					// takes the plain Damager path.
					if (UseBeat == true)
					{
						if(BeatBox.Beated == false && NotesCounter < 10)
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP -= AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							CheckHammerStunM();

							Trackingtong.Testtem(AuSource1,HitSound);

							NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						}
					}
					else
					{
						Enemy.HP -= Damager;
						CheckHammerStunM();
						Trackingtong.Testtem(AuSource1,HitSound);

						AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);

						NoteSoundsResetter();
					}
				}
				
				break;
			// Airborne and Hiding enemies always register a hammer miss, with no HP change.
			case EnemyHealthPointsScript.EnemyStates.Airborne:

				MissShowingM();
				
				NoteSoundsResetter();

				break;
				
			case EnemyHealthPointsScript.EnemyStates.Hiding:

				MissShowingM();
				
				NoteSoundsResetter();

				break;
			}

			break;



		}



	}
}
