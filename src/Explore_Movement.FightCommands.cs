/*
 * Runs the player's side of a fight and the ground run and walk steps. NewMainFightCommandMethod
 * casts a ray toward the enemy's side, or a fan of rays for the hammer, and sorts what it finds
 * into a CombatRayFoundType. It hands that to MakeAttackOnFrameM, which waits for the weapon's
 * strike frame and then deals damage, shows a miss or throws a sling stone. The fields hit,
 * CastedHit, FoundOther and HammerFramer carry the ray result into the strike, and ThrewSlingStone
 * and HammerSound latch a swing so it lands and sounds once until AttackCompleteDelgate clears
 * them. Item commands take an entry out of PInventory to heal, refill stamina or start an escape,
 * and the movement methods push MovementVector.x toward a capped speed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public partial class Explore_Movement : MonoBehaviour
{

    //public methods
    public void NewMainFightCommandMethod()
    {
        bool IsEnAct = true;
        // Starts as Enemy, so an Enemy-tagged collider that carries none of the three checked
        // components keeps this value.
        CombatRayFoundType CombatRayFouund = CombatRayFoundType.Enemy;
        Vector3 RayRight = new Vector3();

        // IsEnAct is always true, so the ray points along transform.right when EnemyRight is set
        // and against it otherwise.
        if (EnemyRight == false)
        {
            RayRight = -transform.right;

        }
        else
        {
            if (EnemyRight == IsEnAct)
            {
                RayRight = transform.right;
            }
        }

        // Every weapon except the hammer uses one ray of length Values[41] against EnemMask. The
        // hammer sweeps a fan of rays in the else branch.
        if (Attack_HUD_Select != Attack_HUD_Objects.Hammer)
        {
            if (Physics.Raycast(transform.position, RayRight, out hit, Values[41].ParamValue, EnemMask))
            {
                CastedHit = true;
                // The three component checks run in order and a later match overrides an earlier
                // one. A collider with both an enemy script and DuroWallScr therefore counts as
                // Other.
                if (hit.collider.tag == "Enemy")
                {
                    if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        CombatRayFouund = CombatRayFoundType.Enemy;
                    }

                    if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                    {
                        CombatRayFouund = CombatRayFoundType.Boss;
                    }

                    if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                    {
                        FoundOther = hit.collider.gameObject;
                        CombatRayFouund = CombatRayFoundType.Other;
                    }
                }

                if (hit.collider.tag == "Shield")
                {
                    CombatRayFouund = CombatRayFoundType.Shield;
                }

                // Any other tag becomes NonCombatant, which MakeAttackOnFrameM routes to
                // CheckEnemyStateForMissFought like an empty swing.
                if ((hit.collider.tag != "Enemy") && (hit.collider.tag != "Shield"))
                {
                    CombatRayFouund = CombatRayFoundType.NonCombatant;
                }
            }
            else
            {
                // No ray hit, so the result falls back on TouchedEnemy. Only the KnightPiece and
                // TheEndsMan bosses still count as Boss, and the Boss damage branch reads
                // TouchedEnemy rather than hit, so those two can be struck without ray contact.
                // Every other case becomes None.
                CastedHit = false;


                if (TouchedEnemy != null)
                {
                    if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                    {
                        switch (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
                        {
                            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                                CombatRayFouund = CombatRayFoundType.Boss;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                                CombatRayFouund = CombatRayFoundType.Boss;
                                break;
                        }
                    }
                    else
                    {
                        CombatRayFouund = CombatRayFoundType.None;

                    }

                }
                else
                {
                    CombatRayFouund = CombatRayFoundType.None;

                }

            }


        }
        else
        {
            // HammerFramer ends up holding the index of the ray that hit, and MakeAttackOnFrameM
            // lowers the hammer's strike frame by that amount.
            HammerFramer = 0;
            bool Stopper = false;
            // Sweeps RoundToInt(HammerRays)+1 directions from flat to steep. With HammerRays 4, i
            // = 0..4 gives y = 0, 0.25, 0.5, 0.75 and 1, while x stays RayRight.x. The first ray
            // that hits anything ends the loop.
            for (int i = 0; i <= Mathf.RoundToInt(HammerRays); i++)
            {
                HammerFramer = i;
                Vector3 CurrVectorHammer = new Vector3(RayRight.x, Mathf.Lerp(0, 1, Mathf.InverseLerp(0, HammerRays, i)));
                if (Physics.Raycast(transform.position, CurrVectorHammer, out hit, Values[41].ParamValue, EnemMask))
                {
                    if (hit.collider.tag == "Enemy")
                    {
                        if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                        {
                            CombatRayFouund = CombatRayFoundType.Enemy;
                        }

                        if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                        {
                            CombatRayFouund = CombatRayFoundType.Boss;
                        }

                        if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                        {
                            FoundOther = hit.collider.gameObject;
                            CombatRayFouund = CombatRayFoundType.Other;
                        }
                    }

                    if (hit.collider.tag == "Shield")
                    {
                        CombatRayFouund = CombatRayFoundType.Shield;
                    }

                    if ((hit.collider.tag != "Enemy") && (hit.collider.tag != "Shield"))
                    {
                        CombatRayFouund = CombatRayFoundType.NonCombatant;
                    }
                    // Stopper records that the loop ended on a hit, so the TouchedEnemy fallback
                    // below runs only when every ray missed.
                    CastedHit = true;
                    Stopper = true;
                    break;
                }

            }

            if (!Stopper)
            {
                CastedHit = false;
                // With no ray hit the strike frame is not shifted, and the same TouchedEnemy
                // fallback as the single-ray path applies.
                HammerFramer = 0;


                if (TouchedEnemy != null)
                {
                    if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                    {
                        switch (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
                        {
                            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                                CombatRayFouund = CombatRayFoundType.Boss;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                                CombatRayFouund = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                                CombatRayFouund = CombatRayFoundType.Boss;
                                break;
                        }
                    }
                    else
                    {
                        CombatRayFouund = CombatRayFoundType.None;

                    }

                }
                else
                {
                    CombatRayFouund = CombatRayFoundType.None;

                }
            }

        }

        // Both clips stay null. MakeAttackOnFrameM picks its clips from CharacterSounds rather
        // than from these parameters.
        AudioClip MissSoundToTransmit = null;
        AudioClip ShieldHurtSoundToTransmit = null;

        // Runs on every call of this method. Damage lands only once the clip reaches the weapon's
        // frame, and the ThrewSlingStone latch keeps it to one strike per swing.
        MakeAttackOnFrameM(CombatRayFouund, MissSoundToTransmit, ShieldHurtSoundToTransmit);

        // Registered again on each call. AttackCompleteDelgate removes itself when the clip
        // finishes.
        Animatrix.AnimationCompleted = AttackCompleteDelgate;
    }

    /// <summary>
    /// Decides what a swing that found no target means, based on TouchedEnemy. A touching enemy in
    /// a dodging state or type turns the swing into a visible miss, while other states and types
    /// leave it silent. With TouchedEnemy null nothing happens.
    /// </summary>
    private void CheckEnemyStateForMissFought()
    {
        if (TouchedEnemy != null)
        {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
                // A hammer swing that lands on nothing still plays the impact clip and raises dust
                // while the player is attacking.
                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer && Fight_States == Fighting_States.Attacking)
                {
                    AuSource1.PlayOneShot(CharacterSounds[39].Clip);
                    SpawnHammerDustM();
                }
                EnemyHealthPointsScript EnSript = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                // An enemy type not listed under its current state falls through with no effect.
                switch (EnSript.CurrEnemyState)
                {
                    //Grounded State
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        switch (EnSript.TypeOfEnemy)
                        {
                            //Types of Grounded Enems
                            case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                                // Aminowanas, like any Hiding enemy, gets MissFoughtMethod instead
                                // of the MakeMissM path the other types use.
                                MissFoughtMethod();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
                                // AntRovers dodge only while in one of the combat states that
                                // AntRoverDetectionM lists.
                                AntRoverDetectionM(EnSript);
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PolaDroid:
                                MothyDetectionM();
                                break;
                        }
                        break;

                    //Airborns State
                    case EnemyHealthPointsScript.EnemyStates.Airborne:

                        switch (EnSript.TypeOfEnemy)
                        {
                            //Types of Airborns Enems
                            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PolaDroid:
                                MothyDetectionM();
                                break;
                        }
                        break;

			
                    //Hiding State
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissFoughtMethod();
                        break;
                }
            }


            // Checked independently of the enemy block above, so an object holding both scripts
            // runs both. Among bosses only TheEndsMan turns the swing into MissFoughtMethod.
            if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
            {
                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer && Fight_States == Fighting_States.Attacking)
                {
                    AuSource1.PlayOneShot(CharacterSounds[39].Clip);
                    SpawnHammerDustM();
                }
                BossHealthPointsScript BoSs = TouchedEnemy.GetComponent<BossHealthPointsScript>();
                switch (BoSs.Boss)
                {
                    case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                        MissFoughtMethod();
                        break;
                }
            }
            else
            {
            }



        }

    }

    /// <summary>
    /// Any combat state other than these four, Stunned included, leaves the empty swing without a
    /// miss.
    /// </summary>
    private void AntRoverDetectionM(EnemyHealthPointsScript Scrrr)
    {
        if (Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired)
        {
            MakeMissM();
        }
    }

    /// <summary>
    /// Unconditional miss used for every listed enemy type except Aminowanas and AntRovers.
    /// MakeMissM still requires the Attacking state.
    /// </summary>
    private void MothyDetectionM()
    {
        MakeMissM();
    }

    private void MakeMissM()
    {
        // Only an ongoing attack shows the miss and resets the note sounds. In any other
        // Fight_States the call does nothing.
        if (Fight_States == Fighting_States.Attacking)
        {
            MissShowingM();
            NoteSoundsResetter();
        }
    }

    /// <summary>
    /// Strikes once the clip reaches the weapon's frame: Values[24] for the sword, Values[26] for
    /// the sling, and Values[25] minus HammerFramer for the hammer. With Values[25] at 10 and the
    /// third ray (index 2) hitting, the hammer lands from frame 8. A weapon outside these three
    /// never activates.
    /// </summary>
    private void MakeAttackOnFrameM(CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        bool Activate = false;
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Sword:
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[24].ParamValue))
                {
                    Activate = true;
                }
                break;
            case Attack_HUD_Objects.Hammer:
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[25].ParamValue) - HammerFramer)
                {
                    Activate = true;
                }
                break;
            case Attack_HUD_Objects.Slingshot:
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[26].ParamValue))
                {
                    Activate = true;
                }
                break;
        }

        // DaGame ends up true whenever the frame is reached, except when a ray result reports a
        // hit whose collider object is null. A None result and the ray-less boss fallback both
        // pass.
        bool DaGame = false;

        if (Activate)
        {
            if (FoundType != CombatRayFoundType.None)
            {
                if (CastedHit)
                {
                    if ((hit.collider.gameObject != null))
                    {
                        DaGame = true;
                    }
                    else if ((TouchedEnemy != null))
                    {
                    }
                }
                else
                {
                    DaGame = true;
                }
            }
            else
            {
                DaGame = true;
            }
        }

        if (DaGame)
        {
            // ThrewSlingStone is set after every weapon's strike, not only the sling's, so later
            // calls during the same clip skip this block.
            if (!ThrewSlingStone)
            {
                int TheDam = 0;
                switch (Attack_HUD_Select)
                {
                    case Attack_HUD_Objects.Sword:
                        TheDam = SwordDamageSetterM();
                        switch (FoundType)
                        {
                            case CombatRayFoundType.Enemy:
                                // Enemy damage goes to the script on the collider the ray hit.
                                // Boss damage goes to TouchedEnemy's BossHealthPointsScript, which
                                // matches the ray-less boss fallback.
                                NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[5].Clip, TheDam);
                                break;
                            case CombatRayFoundType.Boss:
                                NewBossHittingMethod(TouchedEnemy.GetComponent<BossHealthPointsScript>(), CharacterSounds[5].Clip, TheDam);
                                break;
                            case CombatRayFoundType.Shield:
                                ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[6].Clip, TheDam);
                                break;
                            case CombatRayFoundType.NonCombatant:
                                // Nothing was struck, so CheckEnemyStateForMissFought decides
                                // whether this counts as a dodge.
                                CheckEnemyStateForMissFought();
                                break;
                            case CombatRayFoundType.None:
                                CheckEnemyStateForMissFought();
                                break;
                            case CombatRayFoundType.Other:
                                // Only a DuroWallScr target takes damage here. It gets sparks and
                                // HurtTheWall with the same damage an enemy would take.
                                if (FoundOther.GetComponent<DuroWallScr>())
                                {
                                    SparksHitsMethod(FoundOther, CharacterSounds[6].Clip);
                                    FoundOther.GetComponent<DuroWallScr>().HurtTheWall(TheDam);
                                }
                                break;
                        }
                        break;

                    case Attack_HUD_Objects.Hammer:
                        // Hammer damage ignores the charge flags. It is PlayerPower times
                        // Values[35] rounded first: PlayerPower 3 with Values[35] 2.4 gives 3 × 2
                        // = 6.
                        TheDam = PlayerPower * Mathf.RoundToInt(Values[35].ParamValue);
                        switch (FoundType)
                        {
                            case CombatRayFoundType.Enemy:
                                // HammerFramer 0 means the flat ray hit, so the impact clip, dust
                                // and HammerSound fire now. A hit from a raised ray uses
                                // CharacterSounds[46] and leaves the impact clip to the block at
                                // the end of the method.
                                if (HammerFramer <= 0)
                                {
                                    NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[39].Clip, TheDam);
                                    SpawnHammerDustM();
                                    HammerSound = true;
                                }
                                else
                                {
                                    NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[46].Clip, TheDam);

                                }
                                break;
                            case CombatRayFoundType.Boss:
                                if (HammerFramer <= 0)
                                {
                                    NewBossHittingMethod(TouchedEnemy.GetComponent<BossHealthPointsScript>(), CharacterSounds[39].Clip, TheDam);
                                    SpawnHammerDustM();
                                    HammerSound = true;
                                }
                                else
                                {
                                    NewBossHittingMethod(TouchedEnemy.GetComponent<BossHealthPointsScript>(), CharacterSounds[46].Clip, TheDam);

                                }
                                break;
                            case CombatRayFoundType.Shield:
                                // Shields get the same clip on both paths, and only a flat-ray hit
                                // adds dust. HammerSound stays false either way, so the closing
                                // block adds the impact clip once the unshifted frame is reached.
                                if (HammerFramer <= 0)
                                {
                                    ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[34].Clip, TheDam);
                                    SpawnHammerDustM();
                                }
                                else
                                {
                                    ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[34].Clip, TheDam);

                                }
                                break;

                            case CombatRayFoundType.NonCombatant:
                                CheckEnemyStateForMissFought();
                                break;
                            case CombatRayFoundType.None:
                                CheckEnemyStateForMissFought();
                                break;
                            case CombatRayFoundType.Other:
                                if (FoundOther.GetComponent<DuroWallScr>())
                                {
                                    SparksHitsMethod(FoundOther, CharacterSounds[6].Clip);
                                    FoundOther.GetComponent<DuroWallScr>().HurtTheWall(TheDam);
                                }
                                break;
                        }
                        // Every hammer strike, hit or miss, shakes the camera with Values[70],
                        // Values[71] and CombatDamageCurve.
                        Trackingtong.ShakeTheCamM(Values[70].ParamValue, Values[71].ParamValue, CombatDamageCurve);
                        break;

                    case Attack_HUD_Objects.Slingshot:
                        // The sling throws a stone whatever FoundType is, and no damage is
                        // computed at this point.
                        SlingStoneThrowM();
                        break;
                }

                ThrewSlingStone = true;
            }
        }



        // Runs on every call after the strike. For a hammer whose strike came early from a raised
        // ray, or did not set HammerSound, the impact clip and dust play once the clip reaches the
        // unshifted Values[25] frame. HammerSound then stops a repeat.
        if (HammerSound == false && ThrewSlingStone)
        {
            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
            {
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[25].ParamValue))
                {
                    Trackingtong.Testtem(AuSource1, CharacterSounds[39].Clip);
                    SpawnHammerDustM();
                    HammerSound = true;
                }
            }
        }
    }

    /// <summary>
    /// Stuns TouchedEnemy after a hammer blow when both CanStunner and HammerCanStun are set.
    /// TouchedEnemy must be assigned before the call, because it is read without a null check. An
    /// already stunned enemy and any Volcanoid are left alone.
    /// </summary>
    private void CheckHammerStunM()
    {
        if ((CanStunner) && (HammerCanStun))
        {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
                EnemyHealthPointsScript EnemST = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();

                if (EnemST.CurrCombatState != EnemyHealthPointsScript.CombatStates.Stunned)
                {
                    if (EnemST.TypeOfEnemy != EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                    {
                        EnemST.StunTheEnemyM();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds sword damage from PlayerPower. Uncharged keeps it as is, ChargedSword1 alone
    /// multiplies by Values[89], and both flags multiply by Values[90]. ChargedSword2 without
    /// ChargedSword1 adds nothing. Power 4 with Values[89] at 1.5 gives 6. Mathf.RoundToInt rounds
    /// halves to even, so 4.5 becomes 4.
    /// </summary>
    private int SwordDamageSetterM()
    {
        float Deems = PlayerPower;

        if (ChargedSword1)
        {
            if (!ChargedSword2)
            {
                Deems *= Values[89].ParamValue;
            }
        }

        if (ChargedSword1)
        {
            if (ChargedSword2)
            {
                Deems *= Values[90].ParamValue;
            }
        }

        return Mathf.RoundToInt(Deems);
    }

    private void SlingStoneThrowM()
    {
        // If neither EnemyRight nor EnemyLeft is set, VecTo keeps its zero default and the stone
        // spawns at the world origin.
        Vector3 VecTo = new Vector3();

        if (EnemyRight)
        {
            // Offsets Values[7] sideways toward the enemy and Values[8] up, with z set 0.001 below
            // the player's.
            VecTo = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);

        }
        else if (EnemyLeft)
        {
            VecTo = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);

        }

        AuSource1.PlayOneShot(CharacterSounds[9].Clip);
        ObjectPool.Spawn(SlingStones, VecTo);

    }

    /// <summary>
    /// Public variant that always throws to the player's right, without reading EnemyRight or
    /// EnemyLeft.
    /// </summary>
    public void SlingStoneThrowM2()
    {
        Vector3 VecTo = new Vector3();

        VecTo = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);

        AuSource1.PlayOneShot(CharacterSounds[9].Clip);
        ObjectPool.Spawn(SlingStones, VecTo);

    }

    /// <summary>
    /// Escape command that needs at least one inventory entry with ItemID 2. Without one nothing
    /// happens. With one, the escape coroutine starts, a single such entry is removed and the
    /// swing-complete callback is registered.
    /// </summary>
    private void CombatRunAwayMethod()
    {

        RunnersCounter = 0;

        // RunnersCounter works as a found flag: any match sets it to 1 and it never counts higher.
        for (int yy = 0; yy < PInventory.Inventory.Count; yy++)
        {
            if (PInventory.Inventory[yy].ItemID == 2)
            {
                RunnersCounter = 1;
            }
        }

        if (RunnersCounter > 0)
        {
            StartCoroutine(RunAwayTime());

            for (int ii = 0; ii < PInventory.Inventory.Count; ii++)
            {
                if (PInventory.Inventory[ii].ItemID == 2)
                {
                    // Spent lets only the first match be removed. Removing shifts the next entry
                    // into index ii, which the loop then skips, but Spent already blocks further
                    // removals.
                    if (Spent == false)
                    {
                        PInventory.Inventory.Remove(PInventory.Inventory[ii]);
                        Spent = true;
                    }
                }
            }
            // Spent is also used by CombatPotionMethod, so it has to be false again before the
            // next item use.
            Spent = false;

            Animatrix.AnimationCompleted = AttackCompleteDelgate;
        }
        else
        {

        }
    }

    /// <summary>
    /// The escape started by CombatRunAwayMethod: after the same short wait PlayerResetter uses,
    /// the player is back to exploring, which ends the fight for the enemy as well.
    /// </summary>
    private System.Collections.IEnumerator RunAwayTime()
    {
        yield return new WaitForSeconds(0.35f);
        Over_State = Player_States.Exploring;
    }

    /// <summary>
    /// Completion callback of a strike clip (set by NewMainFightCommandMethod and
    /// MainFightCommandMethod): the swing is over, its latches clear, the sling goes away and the
    /// player can choose again.
    /// </summary>
    private void AttackCompleteDelgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Cleared first so the handler runs once per swing. The fight commands register it again
        // on their next call.
        Animatrix.AnimationCompleted = null;
        ThrewSlingStone = false;
        HammerSound = false;
        CastedHit = false;
        IsAttacking = false;
        ChargedSword1 = false;
        ChargedSword2 = false;
        if (SlingObjts.activeInHierarchy)
        {
            SlingObjts.SetActive(false);
        }
        Fight_States = Fighting_States.Selecting;
    }

    /// <summary>
    /// A sling stone (SlingStoneScr) or a projectile the shield sent back (AntRoverRockScr on a
    /// counter) hits an enemy: the enemy takes Damage and the hit effects show at the impact point.
    /// </summary>
    public void DeflectedProjectileDamagerM(GameObject HittedEnemy, int Damage, Vector3 ImpactPoint)
    {
        // HittedEnemy must carry EnemyHealthPointsScript. HP is lowered with no floor here, and
        // the hit effects use whichever weapon Attack_HUD_Select currently holds.
        EnemyHealthPointsScript EnemScr = HittedEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemScr.HP -= Damage;
        EnemScr.MakeThemHurtM();
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[5].Clip);
        AttackEffectsMethod(HittedEnemy, ImpactPoint, Attack_HUD_Select, true);
    }

    /// <summary>
    /// The same for a spit sent back by the shield (ItzySpitFabScr). The spit's type changes
    /// nothing on an enemy: enemies carry no status.
    /// </summary>
    public void DeflectedItzyProjectileDamagerM(GameObject HittedEnemy, int Damage, ItzySpitFabScr.Typers SpitType, Vector3 ImpactPoint)
    {
        DeflectedProjectileDamagerM(HittedEnemy, Damage, ImpactPoint);
    }

    /// <summary>
    /// Applies a pickup's healing and caps it at MaxHealth: 7 of 10 plus 5 gives 10. Returns true
    /// only when the player was below MaxHealth and got healed. At full health it plays the
    /// full-health sound and FullHp letters and returns false.
    /// </summary>
    public bool LifePickupM(int Restorer)
    {
        bool Stopp = false;

        if (Lifer.CurrentHealth < Lifer.MaxHealth)
        {
            if (Lifer.CurrentHealth + Restorer > Lifer.MaxHealth)
            {
                Lifer.CurrentHealth = Lifer.MaxHealth;
            }
            else
            {
                Lifer.CurrentHealth += Restorer;
            }

            SpawnHealingPaticlesM();

            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[3].Clip);

            Stopp = true;
        }


        if (Stopp == false)
        {
            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[25].Clip);
            Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.FullHp);
        }

        return Stopp;
    }


    /// <summary>
    /// Gives the same full-health feedback that LifePickupM gives at full health, without any
    /// health check.
    /// </summary>
    public void CallFullHp()
    {
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[25].Clip);
        Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.FullHp);
    }

    /// <summary>
    /// Potion command in combat, which needs an entry with ItemID 0 and health below MaxHealth. It
    /// heals half of MaxHealth (MaxHealth 10 heals 5, so 7 becomes 10 after capping), refills
    /// stamina, sets the status back to Normal, removes one potion and moves Fight_States to
    /// Healing. With a potion but full health nothing happens, and with no potion
    /// NotEnoughStaminaShowM runs.
    /// </summary>
    public void CombatPotionMethod()
    {
        PotionCounter = 0;

        for (int yy = 0; yy < PInventory.Inventory.Count; yy++)
        {
            if (PInventory.Inventory[yy].ItemID == 0)
            {
                PotionCounter = 1;
            }
        }

        if (PotionCounter > 0)
        {
            if (Lifer.CurrentHealth < Lifer.MaxHealth)
            {
                // Picks the drink clip by side. If both EnemyLeft and EnemyRight are true, the
                // later Play of Anims[17] wins, and with neither set no clip starts.
                if (EnemyLeft == true)
                {
                    Animatrix.Play(Anims[16].Text);
                }

                if (EnemyRight == true)
                {
                    Animatrix.Play(Anims[17].Text);
                }


                // Half of MaxHealth, made a whole number by Mathf.RoundToInt.
                int Fracc = Mathf.RoundToInt((float)(Lifer.MaxHealth / 2));

                if (Lifer.CurrentHealth + Fracc > Lifer.MaxHealth)
                {
                    Lifer.CurrentHealth = Lifer.MaxHealth;
                }
                else
                {
                    Lifer.CurrentHealth += Fracc;
                }

                CurrStamina = MaxStamina;

                SpawnHealingPaticlesM();

                // Antidote particles appear only when the player was Poisoned, but the status is
                // set to Normal in every case.
                if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
                {
                    SpawnAntidotePaticlesM();
                }
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);

                for (int ii = 0; ii < PInventory.Inventory.Count; ii++)
                {
                    if (PInventory.Inventory[ii].ItemID == 0)
                    {
                        if (Spent == false)
                        {
                            PInventory.Inventory.Remove(PInventory.Inventory[ii]);
                            Spent = true;
                        }
                    }
                }
                Spent = false;

                // Enables AmountOfPotionsGetter on Poisontier after the potion has been taken out
                // of the inventory.
                Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;

                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[3].Clip);

                // Leaves the fight in Healing rather than Selecting.
                Fight_States = Fighting_States.Healing;
            }
        }
        else
        {
            NotEnoughStaminaShowM();
        }
    }

    /// <summary>
    /// Variant that always plays the right-facing clip Anims[17] and does not look for a potion
    /// first. It removes one through PInventory.RemoveItem(0) and leaves Fight_States unchanged. At
    /// full health it does nothing.
    /// </summary>
    public void CombatPotionMethod2()
    {

        if (Lifer.CurrentHealth < Lifer.MaxHealth)
        {
      
            Animatrix.Play(Anims[17].Text);


            int Fracc = Mathf.RoundToInt((float)(Lifer.MaxHealth / 2));

            if (Lifer.CurrentHealth + Fracc > Lifer.MaxHealth)
            {
                Lifer.CurrentHealth = Lifer.MaxHealth;
            }
            else
            {
                Lifer.CurrentHealth += Fracc;
            }

            CurrStamina = MaxStamina;

            SpawnHealingPaticlesM();

            if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
            {
                SpawnAntidotePaticlesM();
            }
            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);

            Spent = false;
            PInventory.RemoveItem(0);

            Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[3].Clip);

        }
        
 
    }


    /// <summary>
    /// Runs the player right for one frame. It is blocked while Lefty is set, it sets Righty, and
    /// none of the movement methods here clears either flag. From rest, x jumps to Movement_Speed/4
    /// × StartMoveMult, is capped at Movement_Speed, then gains Movement_Speed/MoveFracAddMult per
    /// second.
    /// </summary>
    public void GroundMovementMethodRight()
    {
        if (Lefty == false)
        {
            Animatrix.Play(Anims[19].Text);

            if (WaterBottom == false)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = Movement_Speed / 4f * StartMoveMult;

                }

                // The cap is applied before the add, so speed settles just above it.
                // Movement_Speed 8, MoveFracAddMult 4 and deltaTime 0.02 leave 8 + 0.04 = 8.04
                // after the frame.
                if (MovementVector.x >= Movement_Speed)
                {
                    MovementVector.x = Movement_Speed;
                }

                if (MovementVector.x >= 0)
                {
                    MovementVector.x += Movement_Speed / MoveFracAddMult * 1 * Time.deltaTime;
                }
                else
                {
                    // Negative x means the player is still sliding left, so RepiqueBooster scales
                    // the acceleration while turning around.
                    MovementVector.x += Movement_Speed / MoveFracAddMult * RepiqueBooster * Time.deltaTime;
                }

                // A rightward run spawns LeftDust, and the leftward run spawns RightDust.
                SpawnDustersM(Dusters.LeftDust, true);
            }

            //At moments where player manages to go on water Bottom floor *balancing
            if (WaterBottom == true)
            {
                // On a water bottom the start speed halves and the cap becomes Movement_Speed/2,
                // written as /4 × 2. Acceleration is divided by MoveFracAddMult + Values[98]: with
                // 8, 4 and Values[98] at 4, that is 1 per second.
                if (MovementVector.x == 0)
                {
                    MovementVector.x = (Movement_Speed / 4f) * (StartMoveMult / 2f);

                }

                if (MovementVector.x >= (Movement_Speed / 4f) * 2f)
                {
                    MovementVector.x = (Movement_Speed / 4f) * 2f;
                }

                if (MovementVector.x >= 0)
                {
                    MovementVector.x += Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * 1 * Time.deltaTime;
                }
                else
                {
                    MovementVector.x += Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * RepiqueBooster * Time.deltaTime;
                }

                SpawnDustersM(Dusters.LeftDust, true);

            }

            right = true;
            left = false;
            Righty = true;
        }
    }

    /// <summary>
    /// Walking version of the right run. Every start, cap and forward acceleration term is scaled
    /// by Values[76], no dust spawns and Anims[107] plays. The RepiqueBooster turn-around term is
    /// not scaled by Values[76].
    /// </summary>
    private void GroundMovementMethodWalkRight()
    {
        if (Lefty == false)
        {
            Animatrix.Play(Anims[107].Text);

            if (WaterBottom == false)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = Movement_Speed / 4f * StartMoveMult * Values[76].ParamValue;

                }

                if (MovementVector.x >= (Movement_Speed * Values[76].ParamValue))
                {

                    if (OnIce == false)
                    {
                         MovementVector.x = Movement_Speed * Values[76].ParamValue;
                    }
                    else
                    {
                        MovementVector.x = Movement_Speed * Values[76].ParamValue;
                    }
                }

                if (MovementVector.x >= 0)
                {
                    MovementVector.x += Movement_Speed / MoveFracAddMult * 1 * Values[76].ParamValue * Time.deltaTime;
                }
                else
                {
                    MovementVector.x += Movement_Speed / MoveFracAddMult * RepiqueBooster * Time.deltaTime;
                }

            }

            //At moments where player manages to go on water Bottom floor *balancing
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = (Movement_Speed / 4f) * (StartMoveMult / 2f) * Values[76].ParamValue;

                }

                if (MovementVector.x >= ((Movement_Speed / 4f) * 2f) * Values[76].ParamValue)
                {
                    MovementVector.x = ((Movement_Speed / 4f) * 2f) * Values[76].ParamValue;
                }

                if (MovementVector.x >= 0)
                {
                    MovementVector.x += Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * 1 * Values[76].ParamValue * Time.deltaTime;
                }
                else
                {
                    MovementVector.x += Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * RepiqueBooster * Time.deltaTime;
                }

            }

            right = true;
            left = false;
            Righty = true;
        }
    }

    /// <summary>
    /// Mirror of the right walk with negative x. It is blocked while Righty is set, plays
    /// Anims[106] and sets Lefty.
    /// </summary>
    private void GroundMovementMethodWalkLeft()
    {
        if (Righty == false)
        {
            Animatrix.Play(Anims[106].Text);

            if (WaterBottom == false)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = -(Movement_Speed / 4f * StartMoveMult * Values[76].ParamValue);

                }

                if (MovementVector.x <= -(Movement_Speed * Values[76].ParamValue))
                {
                    if (OnIce == false)
                    {
                        MovementVector.x = -Movement_Speed * Values[76].ParamValue;
                    }
                    else
                    {
                        MovementVector.x = -Movement_Speed * Values[76].ParamValue;
                    }
                   
                }

                // Here x <= 0 means the player is already moving left, so subtracting speeds them
                // up. A positive x is a turn out of rightward motion and uses RepiqueBooster.
                if (MovementVector.x <= 0)
                {
                    MovementVector.x -= Movement_Speed / MoveFracAddMult * 1 * Values[76].ParamValue * Time.deltaTime;
                }
                else
                {
                    MovementVector.x -= Movement_Speed / MoveFracAddMult * RepiqueBooster * Time.deltaTime;
                }

            }

            //At moments where player manages to go on water Bottom floor *balancing
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = -(Movement_Speed / 4f) * (StartMoveMult / 2f) * Values[76].ParamValue;

                }

                if (MovementVector.x <= ((Movement_Speed / 4f) * -2f) * Values[76].ParamValue)
                {
                    MovementVector.x = ((Movement_Speed / 4f) * -2f) * Values[76].ParamValue;
                }

                if (MovementVector.x <= 0)
                {
                    MovementVector.x -= Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * 1 * Values[76].ParamValue * Time.deltaTime;
                }
                else
                {
                    MovementVector.x -= Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * RepiqueBooster * Time.deltaTime;
                }

            }

            left = true;
            right = false;
            Lefty = true;
        }
    }


    /// <summary>
    /// Mirror of GroundMovementMethodRight. It caps at -Movement_Speed, spawns RightDust, plays
    /// Anims[18] and sets Lefty, and it is blocked while Righty is set.
    /// </summary>
    private void GroundMovementMethodLeft()
    {
        if (Righty == false)
        {
            Animatrix.Play(Anims[18].Text);

            if (WaterBottom == false)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = -(Movement_Speed / 4f * StartMoveMult);
                }

                if (MovementVector.x <= -Movement_Speed)
                {
                    MovementVector.x = -Movement_Speed;
                }

                if (MovementVector.x <= 0)
                {
                    MovementVector.x -= Movement_Speed / MoveFracAddMult * 1 * Time.deltaTime;
                }
                else
                {
                    MovementVector.x -= Movement_Speed / MoveFracAddMult * RepiqueBooster * Time.deltaTime;
                }

                SpawnDustersM(Dusters.RightDust, true);
            }

            //At moments where player manages to go on water Bottom floor *balancing
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0)
                {
                    MovementVector.x = -(Movement_Speed / 4f) * (StartMoveMult / 2f);
                }

                // The water cap is -Movement_Speed/2: with Movement_Speed 8, x is held at -4
                // before this frame's subtraction.
                if (MovementVector.x <= ((Movement_Speed / 4f) * -2f))
                {
                    MovementVector.x = ((Movement_Speed / 4f) * -2f);
                }

                if (MovementVector.x <= 0)
                {
                    MovementVector.x -= Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * 1 * Time.deltaTime;
                }
                else
                {
                    MovementVector.x -= Movement_Speed / (MoveFracAddMult + Values[98].ParamValue) * RepiqueBooster * Time.deltaTime;
                }

                SpawnDustersM(Dusters.RightDust, true);
            }

            left = true;
            right = false;
            Lefty = true;
        }
    }
}
