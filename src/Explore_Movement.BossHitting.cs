/*
 * Resolves the player's melee strikes on bosses and floating shields, finds targets with a ray,
 * and plays the spark and stagger feedback around those strikes. MainFightCommandMethod casts a
 * ray from the player into the shared `hit` field and records in CastedHit whether it struck. It
 * then starts the attack animation and hands the classified target to MakeAttackOnFrameM. The boss
 * handlers read `hit` for the impact point and subtract Hp from the BossHealthPointsScript. They
 * choose between plain effects with a note reset, or note effects through AttackRounderM, from
 * UseBeat, BeatBox.Beated and NotesCounter. `hit` is a field that keeps whatever the last cast
 * wrote, so a ray must be cast before any handler reads it in the same strike.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Explore_Movement : MonoBehaviour  
{
    //This is a Boss Run Method, You Will Use This to Interact With A Boss and its health values, and combat methods
    private void BossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound)
	{

		// Each boss type has its own case. A type with no case here falls out of the switch with
		// nothing done, not even stamina use.
		switch(Boss.Boss)
		{
		// The MothQueen case shows the pattern most cases repeat. NoAttack shows a miss. With
		// UseBeat on, a hit is off the beat when BeatBox.Beated is false and NotesCounter is under
		// 10; otherwise it is on the beat. With UseBeat off, every hit takes the plain path.
		case BossHealthPointsScript.TypesOfBosses.MothQueen:

            // No Hp changes here. The StaminaConsumeOnTypeM call at the end of the case has no
            // NoAttack entry, so an empty attack costs no stamina either.
            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {

                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                // With Beated false, NotesCounter 9 still takes this plain branch, but
                // NotesCounter 10 sends the hit to the AttackRounderM branch below.
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        // The hammer deals exactly PlayerPower, with no roll.
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        // The int overload of Random.Range excludes its upper bound, so
                        // PlayerPower 5 deals 4, 5 or 6.
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    // Only Hammer and Sword change Hp above. A Slingshot selection still reaches
                    // the sound and effects without any damage.
                    AuSource1.PlayOneShot(HitSound);

                    // Reads the class-level `hit`, so a ray must have struck a collider before
                    // this runs, or hit.collider has nothing to return.
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    // Off-beat hits reset the note sounds. The on-beat branch below skips the
                    // reset, so on-beat hits leave the note state as it is.
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        // On the beat, the hammer's damage is PlayerPower passed through
                        // AttackRounderM.
                        Boss.CurrentHp -= AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        // On the beat, the sword rolls from AttackRounderM(PlayerPower + 1) up to
                        // but excluding AttackRounderM(PlayerPower + 2). If both round to the same
                        // value, Random.Range returns that value.
                        Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    // On-beat hits use NotesEffectsMethod in place of AttackEffectsMethod.
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }

            }

            else 
            {
                // With UseBeat off, damage matches the off-beat branch and the notes are always
                // reset.
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower;
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }

            // Stamina is charged once per call, after whichever branch ran.
            StaminaConsumeOnTypeM();

			break;
		// GrayKid follows the same pattern, but only while Boss.Defending is false.
		case BossHealthPointsScript.TypesOfBosses.GrayKid:

            // NoAttack is checked before Defending, so an empty attack on a guarding GrayKid shows
            // a miss, not a block.
            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(Boss.Defending == false)
            {
                if(UseBeat == true)
                {
                    if(BeatBox.Beated == false && NotesCounter < 10)
                    {
                        if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= PlayerPower;
                        }
                        else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                        }

                        AuSource1.PlayOneShot(HitSound);

                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }

                    else 
                    {
                        if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= AttackRounderM(PlayerPower);
                        }
                        else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                        }

                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
              
            }


            else if(Boss.Defending == true)
            {
                // A guarding GrayKid takes no Hp. The sword plays CharacterSounds[6] and the
                // hammer CharacterSounds[8]; any other weapon plays no sound but still gets the
                // sparks and the reset.
                if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    AuSource1.PlayOneShot(CharacterSounds[6].Clip);
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    AuSource1.PlayOneShot(CharacterSounds[8].Clip);
                }

                

                // Sparks is optional on the boss, hence the null check before activating it.
                if(Boss.Sparks != null)
                {
                    Boss.Sparks.SetActive(true);

                }

                // A blocked hit resets the notes, the same as an off-beat hit.
                NoteSoundsResetter();

            }

            StaminaConsumeOnTypeM();
			break;
		// ZombieKnight repeats the MothQueen pattern, except that plain hits use
		// AttackEffectsMetho2. On-beat hits still use NotesEffectsMethod.
		case BossHealthPointsScript.TypesOfBosses.ZombieKnight:

            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }
            }

            else
            {
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower;
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }

            StaminaConsumeOnTypeM();
			
			break;

		case BossHealthPointsScript.TypesOfBosses.GhostKnight:
			// While a GhostKnight defends, the strike is ignored entirely: no miss, no Hp loss, no
			// sound and no note reset.
			if(Boss.Defending == true)
			{

			}

			else
			{

                // Here the NoAttack check sits inside the not-defending branch, so it only runs
                // when the GhostKnight is open.
                if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
                {
                    MissShowingM();
                    NoteSoundsResetter();
                }

                else if(UseBeat == true)
                {
                    if(BeatBox.Beated == false && NotesCounter < 10)
                    {
                        if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= PlayerPower;
                        }
                        else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                        }

                        AuSource1.PlayOneShot(HitSound);

                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }

                    else 
                    {
                        if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= AttackRounderM(PlayerPower);
                        }
                        else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                        }

                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }

                else
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
              
			}


            // Reached whether or not the GhostKnight defended, so a strike on its guard still
            // charges stamina.
            StaminaConsumeOnTypeM();

			break;
		        // KnightPiece matches ZombieKnight: AttackEffectsMetho2 for plain hits,
		        // NotesEffectsMethod on the beat.
		        case BossHealthPointsScript.TypesOfBosses.KnightPiece:

            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }
            }

            else
            {
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower;
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }

            StaminaConsumeOnTypeM();

			break;

		// ElFuegoDragon follows the MothQueen pattern unchanged.
		case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:

            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }
            }

            else
            {
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower;
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }

            StaminaConsumeOnTypeM();

			break;

		// TheBoss gathers the damage in CoolerMan before subtracting it, so the guard reduction is
		// applied once, after the weapon branch.
		case BossHealthPointsScript.TypesOfBosses.TheBoss:
			// Starting at 0 means a selection other than Hammer or Sword subtracts nothing.
			int CoolerMan = 0;

            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        CoolerMan = PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        CoolerMan = PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        // With PlayerPower 8, the sword rolls 7, 8 or 9 into CoolerMan.
                        CoolerMan = Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        CoolerMan = AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        CoolerMan = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }

                // The quartering covers both the on-beat and the off-beat results in beat mode.
                if(Boss.Defending)
                {
                    // Integer division truncates, so CoolerMan 7 deals 1 and anything below 4
                    // deals 0 while the boss guards, as in the untimed branch below.
                    Boss.CurrentHp -= CoolerMan/4;
                }
                else 
                {
                    Boss.CurrentHp -= CoolerMan;
                }
            }

            else
            {
                // Outside beat mode the division is inline. A hammer with PlayerPower 6 on a
                // guarding boss deals 6 / 4 = 1, and unguarded it deals 6.
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower / (Boss.Defending ? 4 : 1);
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    // The roll happens before dividing. With PlayerPower 5 the roll is 4 to 6, and
                    // each of those deals 1 while guarded.
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2) / (Boss.Defending ? 4 : 1);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }
			
            StaminaConsumeOnTypeM();
			break;

		// TheEndsMan follows the MothQueen pattern unchanged.
		case BossHealthPointsScript.TypesOfBosses.TheEndsMan:

            if(Attack_HUD_Select == Attack_HUD_Objects.NoAttack)
            {
                MissShowingM();
                NoteSoundsResetter();
            }

            else if(UseBeat == true)
            {
                if(BeatBox.Beated == false && NotesCounter < 10)
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= PlayerPower;
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                    }

                    AuSource1.PlayOneShot(HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                else 
                {
                    if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= AttackRounderM(PlayerPower);
                    }
                    else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    }

                    AuSource1.PlayOneShot(HitSound);
                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                }
            }

            else
            {
                if(Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {
                    Boss.CurrentHp -= PlayerPower;
                }
                else if(Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {
                    Boss.CurrentHp -= Random.Range(PlayerPower -1, PlayerPower + 2);
                }

                AuSource1.PlayOneShot(HitSound);

                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }

            StaminaConsumeOnTypeM();

			break;


		}

		

	}

    /// <summary>
    /// Charges AttackStaminaConsume for the selected weapon, but only when OverCheckIfCanAttack
    /// passes for that weapon's Values entry.
    /// </summary>
    private void StaminaConsumeOnTypeM()
    {
       

        // NoAttack, or any selection without a case, leaves CurrStamina untouched.
        switch(Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Hammer:
                // The hammer's value is read from Values[22] and rounded by Mathf.RoundToInt,
                // which rounds halves to the even integer, so 2.5 becomes 2.
                if(OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue)))
                {
                    // The cost is the same AttackStaminaConsume for every weapon, and nothing here
                    // stops CurrStamina from going below zero.
                    CurrStamina -=  AttackStaminaConsume;
                }
                break;
            // The sword gates on Values[20], with the same rounding and the same cost.
            case Attack_HUD_Objects.Sword:
                if(OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue)))
                {
                   CurrStamina -=  AttackStaminaConsume;
                }
                break;
            // The slingshot gates on Values[21].
            case Attack_HUD_Objects.Slingshot:
                if(OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue)))
                {
                    CurrStamina -=  AttackStaminaConsume;
                }
                break;


        }
    }


    /// <summary>
    /// Shakes the character sideways after a fall, then hands control back. It is an iterator, so
    /// it only advances when run as a coroutine.
    /// </summary>
    private IEnumerator FacePlantingRutine(float CharacterX)
        {
    
            // The offsets are taken from CharacterX, which is passed in, not from the current x. Y
            // and z are reread at each step, so vertical movement during the shake is kept.
            transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
            
            // Eight waits of 0.04 s make the shake last about 0.32 s. Each wait ends on a frame,
            // so the real time can be slightly longer.
            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);

            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
            
            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);

            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
            
            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);

            yield return new WaitForSeconds(0.04f);
            transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
            
            yield return new WaitForSeconds(0.04f);
            // The last move leaves the character at CharacterX + recoverDiff, not back at
            // CharacterX.
            transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);

            yield return new WaitForSeconds(0.04f);

          


            // recovering is cleared only after the final wait, so anything gated on it stays
            // blocked for the whole shake.
            recovering = false;
            // ButtonPresses goes up once per completed shake.
            ButtonPresses++;
        }


	/// <summary>
	/// Moves the shared SparksEffect to the side of Target that faces the player, tints its light
	/// at random and plays the particles.
	/// </summary>
	private void SparksHitsMethod(GameObject Target)
	{
        // With the target at x 3 and the player at x 1, the target is on the right. The sparks go
        // to 3 - SparksXoff and turn 270 degrees about Y.
        if(Target.transform.position.x > transform.position.x)
        {
			// Shifting z by 0.1 toward negative z sets the sparks slightly off the target's own z.
			SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
		    SparksEffect.transform.rotation = Quaternion.Euler(0,270,0);
        }

        else 
        {
			SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
		    SparksEffect.transform.rotation = Quaternion.Euler(0,90,0);
        }

		// Each channel is drawn on its own between the two colours, so the result need not lie on
		// the straight blend between SparksColor1 and SparksColor2. The float overload of
		// Random.Range includes both ends.
		float ColorRRand = Random.Range(SparksColor1.r, SparksColor2.r);
		float ColorGRand = Random.Range(SparksColor1.g, SparksColor2.g);
		float ColorBRand = Random.Range(SparksColor1.b, SparksColor2.b);

        SparkEffectLight.color = new Color(ColorRRand, ColorGRand, ColorBRand, 1f);
        // Intensity is set again on every call, which restores it if something else changed it
        // between hits.
        SparkEffectLight.intensity = SparksLightIntent;

		SparksParticles.Play();
		

			
	}

		/// <summary>
		/// Public overload with the same placement, tint and particles. It also passes SpecialSound
		/// to Trackingtong.PlayOneShotOnSecondary; ShieldHittingMethod uses it this way.
		/// </summary>
		public void SparksHitsMethod(GameObject Target, AudioClip SpecialSound)
	{
        if(Target.transform.position.x > transform.position.x)
        {
			SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
		    SparksEffect.transform.rotation = Quaternion.Euler(0,270,0);
        }

        else 
        {
			SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
		    SparksEffect.transform.rotation = Quaternion.Euler(0,90,0);
        }

		float ColorRRand = Random.Range(SparksColor1.r, SparksColor2.r);
		float ColorGRand = Random.Range(SparksColor1.g, SparksColor2.g);
		float ColorBRand = Random.Range(SparksColor1.b, SparksColor2.b);

        SparkEffectLight.color = new Color(ColorRRand, ColorGRand, ColorBRand, 1f);
        SparkEffectLight.intensity = SparksLightIntent;

		SparksParticles.Play();
 		// The sound is played last, after the particles have started.
 		Trackingtong.PlayOneShotOnSecondary(SpecialSound);
			
	}


    //This applies a missing attack if the player does no hit anything using thei given attack, checks for shields
	private void MissFoughtMethod()
	{

        // TouchedEnemy may be null. In that case only the miss display and the state change below
        // happen.
        if(TouchedEnemy != null)
        {
            if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
                // Clearing InCombat and Shielded releases a regular enemy from the exchange.
                // Bosses have no EnemyHealthPointsScript, so this step skips them.
                TouchedEnemy.GetComponent<EnemyHealthPointsScript>().InCombat = false;
                TouchedEnemy.GetComponent<EnemyHealthPointsScript>().Shielded = false;
            }

            if(TouchedEnemy.GetComponent<BoxCollider>())
            {
                // Turning the BoxCollider back on lets the enemy be touched and struck again.
                TouchedEnemy.GetComponent<BoxCollider>().enabled = true;
            }
        }

		MissShowingM();

        // Every miss returns the player to the Exploring state.
        Over_State = Player_States.Exploring;

	}

	private void StartAttackRayDetectionM()
	{
        //This is a laser for the player's hits, allowing the player to dodge 
        //The RayLaser Hits Colliders and LARGE IMPORTANTLY receives DATA FROM COLLIASION INCLUDING TAGS
        CombatRayFoundType Combat_Ray_Found = CombatRayFoundType.Enemy;
		// Rayy starts as the zero vector and stays zero if neither EnemyRight nor EnemyLeft is
		// set.
		Vector3 Rayy;
		Rayy = new Vector3();

        if(EnemyRight)
        {
            Rayy = transform.right;
        }
        // EnemyLeft is checked second, so it wins when both flags are true.
        if(EnemyLeft)
        {
            Rayy = -(transform.right);
        }


		// The reach comes from Values[41].ParamValue and only layers in EnemMask count. The result
		// is written to the class-level `hit`.
		if(Physics.Raycast(transform.position, Rayy, out hit,Values[41].ParamValue, EnemMask))
        {
            // Later checks override earlier ones. An Enemy-tagged object with both health scripts
            // counts as Boss, DuroWallScr overrides both, and an Enemy tag with none of the three
            // stays Enemy.
            if(hit.collider.tag == "Enemy")
            {
                if(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        Combat_Ray_Found = CombatRayFoundType.Enemy;
                    }
                if(hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                    {
                        Combat_Ray_Found = CombatRayFoundType.Boss;
                    }
                if(hit.collider.gameObject.GetComponent<DuroWallScr>())
                    {
                        // FoundOther is only recorded here; MainFightCommandMethod classifies the
                        // same object without storing it.
                        FoundOther = hit.collider.gameObject;
                        Combat_Ray_Found = CombatRayFoundType.Other;
                    }
                    
            }


            if(hit.collider.tag == "Shield")
                    {
                        Combat_Ray_Found = CombatRayFoundType.Shield;
                    }

            // Any tag other than Enemy or Shield counts as NonCombatant.
            if(hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
                    {
                        Combat_Ray_Found = CombatRayFoundType.NonCombatant;
                    }
								
		}

        else
        {
            Combat_Ray_Found = CombatRayFoundType.None;
        }


        // Only a NonCombatant hit or no hit at all leads to CheckEnemyStateForMissFought. Every
        // other result ends here, with FoundOther as its only lasting effect.
        if(Combat_Ray_Found == CombatRayFoundType.NonCombatant || Combat_Ray_Found == CombatRayFoundType.None)
            {
               CheckEnemyStateForMissFought();
            }
	}


    /// <summary>
    /// Casts the strike ray toward WhereTo, classifies what it struck in the same way as
    /// StartAttackRayDetectionM, then starts the attack animation and resolves the strike.
    /// </summary>
    public void MainFightCommandMethod(string Anim, LefterRighterter WhereTo, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        CombatRayFoundType Combat_Ray_Found = CombatRayFoundType.Enemy;
		Vector3 Rayy;
		Rayy = new Vector3();

        // A WhereTo value other than Right or Left leaves the direction at the zero vector.
        switch(WhereTo)
        {
            case LefterRighterter.Right:
                Rayy = transform.right;
                break;
            case LefterRighterter.Left:
                Rayy = -(transform.right);
                break;
        }

        if(Physics.Raycast(transform.position, Rayy, out hit, Values[41].ParamValue, EnemMask))
        {
            // CastedHit tells later handlers, such as NewBossHittingMethod, whether `hit` holds a
            // contact from this cast.
            CastedHit = true;

            if(hit.collider.tag == "Enemy")
            {
                if(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        Combat_Ray_Found = CombatRayFoundType.Enemy;
                    }
                if(hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                    {
                        Combat_Ray_Found = CombatRayFoundType.Boss;
                    }
                if(hit.collider.gameObject.GetComponent<DuroWallScr>())
                    {
                        Combat_Ray_Found = CombatRayFoundType.Other;
                    }
                    
            }

            
            if(hit.collider.tag == "Shield")
                    {
                        Combat_Ray_Found = CombatRayFoundType.Shield;
                    }

            if(hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
                    {
                        Combat_Ray_Found = CombatRayFoundType.NonCombatant;
                    }
								
		}

        else
        {
            // After a miss, `hit` is not a usable contact, and CastedHit false steers readers to
            // TouchedEnemy instead.
            CastedHit = false;
            
            Combat_Ray_Found = CombatRayFoundType.None;
        }

        // The animation is started first, then the classified target and both sounds go to
        // MakeAttackOnFrameM.
        Animatrix.Play(Anim); 
        MakeAttackOnFrameM(Combat_Ray_Found, EnemyHitSound, ShieldHitSound);
        // Plain assignment, so AttackCompleteDelgate replaces any completion handler set before
        // this strike.
        Animatrix.AnimationCompleted = AttackCompleteDelgate;

    }


    /// <summary>
    /// The strike frame's hit on a boss (MakeAttackOnFrameM), with the damage already worked out
    /// for the weapon. As with the enemies and the older BossHittingMethod, a hit off the beat
    /// deals Damager and resets the notes, and a hit on the beat goes through AttackRounderM and
    /// plays the note effects. A defending GrayKid only blocks, with the block sound and its
    /// sparks; a defending GhostKnight takes nothing, as in BossHittingMethod. The effects sit where the ray struck, or on the boss when it was found without a
    /// ray (the TouchedEnemy fallback of NewMainFightCommandMethod).
    /// </summary>
    public void NewBossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound, int Damager)
    {
        // TouchedEnemy is read before CastedHit is checked, so it must be set even when the ray
        // struck. It is also the target passed to the effect calls.
        Vector3 ImpactPoint = TouchedEnemy.transform.position;
        if (CastedHit)
        {
            ImpactPoint = hit.point;
        }

        // Unlike BossHittingMethod, a guarding GrayKid plays CharacterSounds[6] whatever the
        // weapon and also runs AttackEffectsMetho2 at the impact point.
        if (Boss.Boss == BossHealthPointsScript.TypesOfBosses.GrayKid && Boss.Defending == true)
        {
            AuSource1.PlayOneShot(CharacterSounds[6].Clip);
            AttackEffectsMetho2(TouchedEnemy, ImpactPoint, Attack_HUD_Select, true);
            NoteSoundsResetter();
            if (Boss.Sparks != null)
            {
                Boss.Sparks.SetActive(true);
            }
        }
        else if (Boss.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight && Boss.Defending == true)
        {

        }
        else if (UseBeat == true && (BeatBox.Beated == true || NotesCounter >= 10))
        {
            // Damager goes through AttackRounderM here, and the notes are not reset.
            Boss.CurrentHp -= AttackRounderM(Damager);
            // The hit sound goes through Trackingtong.Testtem with AuSource1, not straight through
            // PlayOneShot.
            Trackingtong.Testtem(AuSource1, HitSound);
            NotesEffectsMethod(TouchedEnemy, ImpactPoint, Attack_HUD_Select, true);
        }
        else
        {
            // Off the beat, or with UseBeat off, Damager is subtracted unchanged. No stamina is
            // charged anywhere in this method, unlike BossHittingMethod.
            Boss.CurrentHp -= Damager;
            Trackingtong.Testtem(AuSource1, HitSound);
            AttackEffectsMetho2(TouchedEnemy, ImpactPoint, Attack_HUD_Select, true);
            NoteSoundsResetter();
        }
    }

    /// <summary>
    /// The strike frame's hit on an enemy's floating shield: it loses Damager Hp (ShieldScript
    /// breaks at 0), the sparks fly with HitSound, and the notes reset as for any blocked hit.
    /// </summary>
    public void ShieldHittingMethod(GameObject Shield, AudioClip HitSound, int Damager)
    {
        // Hp only drops when a ShieldScript is present. The sparks, the sound and the note reset
        // happen either way.
        if (Shield.GetComponent<ShieldScript>())
        {
            Shield.GetComponent<ShieldScript>().Hp -= Damager;
        }
        // The public SparksHitsMethod overload places the sparks beside the shield and plays
        // HitSound through Trackingtong.
        SparksHitsMethod(Shield, HitSound);
        NoteSoundsResetter();
    }


    //This method is used to cast hits into the scene 
    public void CastHitM(Vector3 Dir)
    {
        // Casts a ray along Dir with the same reach and mask as the strike ray.
        Vector3 Raye;
        Raye = new Vector3();

        Raye = Dir;

        // Every branch below is empty, so the only effect is to overwrite the class-level `hit`.
        // CastedHit is left as it was.
        if (Physics.Raycast(transform.position, Raye, out hit, Values[41].ParamValue, EnemMask))
        {
            if(hit.collider.tag == "Enemy")
            {
                if(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        
                    }
                if(hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                    {
                        
                    }
                if(hit.collider.gameObject.GetComponent<DuroWallScr>())
                    {
                        
                    }
                    
            }


            if(hit.collider.tag == "Shield")
                    {
                        
                    }

            if(hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
                    {
                        
                    }


        }

    }

}
