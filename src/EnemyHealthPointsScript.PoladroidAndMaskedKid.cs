/*
 * Runs the per-frame combat behaviour of two enemy kinds, the masked kid and the Poladroid, and
 * adds a few public hooks for other enemies and a capsule-sizing routine. MaskedKidCombatM and
 * PoladroidCombatM dispatch on CurrCombatState once per frame. Handlers move on by assigning
 * CurrCombatState, or by setting a tk2d AnimationCompleted callback that fires when the current
 * clip ends. Timing and tuning live in the shared Values array. Values[0] is the time the next
 * attack or stun end is due and Values[1] the time that wait began; for the masked kid, Values[10]
 * is stamina and Values[16] the recorded ground height. Shields, sling stones and bombs are
 * located by their prefab name plus "(Clone)", the name Unity gives instantiated copies.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Plays the stun clip each frame the Poladroid is stunned; leaving the state is left to
    /// HurtingRecoveryM.
    /// </summary>
    private void PoladroidStunnedM()
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
        HurtingRecoveryM();
    }
    /// <summary>
    /// Same as PoladroidStunnedM, but with the hurt clip in Anims[3].
    /// </summary>
    private void PoladroidHurtingM()
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
        HurtingRecoveryM();
    }

    /// <summary>
    /// Once a ground height has been recorded by GroundCastingM, pins the kid's y to it so grounded
    /// states cannot drift vertically.
    /// </summary>
    private void KeepMaskedKidAtCorrectY()
    {
        if (CheckedGround)
        {
            transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
        }
    }
    
    /// <summary>
    /// Runs while falling back from a jump (MovingIn); the fall speed is updated before the landing
    /// test.
    /// </summary>
    private void MaskedKidJumpDescendM()
    {
        MaskedKidDescendSpeedM();
        // LampBounds is this frame's downward ray result, so landing is detected the first frame
        // the ground is within CollsDiffer.
        if (LampBounds)
        {
            // Lands at the recorded ground height raised by the Values[22] offset, the same
            // placement MaskedKidHurtingM uses on the ground.
            transform.position = new Vector3(transform.position.x, Values[16].ParamValue + Values[22].ParamValue, transform.position.z);
            GetComponentInChildren<EnemMkDusterScr>().SpawnDustersM(Explore_Movement.Dusters.Both, false);
            Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
            
            // The landing ends the jump: the kid returns to preparing with a fresh attack delay.
            MakeMaskedKidCombatPrepM(true);
        }

        else if (Player.GetComponent<Explore_Movement>().InWater)
        {
            // Physics.gravity.y is normally negative, so subtracting it times the player's
            // Values[62] factor pushes vy upward and slows the fall while the player is in water.
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y - Physics.gravity.y * Player.GetComponent<Explore_Movement>().Values[62].ParamValue * Time.deltaTime * 1, GetComponent<Rigidbody>().velocity.z);
        }
             
        // The jump-fall clip is started only when neither side's version is playing, so calling
        // this every frame does not restart it.
        if (!EnemyAnimator.IsPlaying(Anims[8].Text) && !EnemyAnimator.IsPlaying(Anims[9].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[9].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[8].Text);
            }
        }
    }

    /// <summary>
    /// Caps the fall speed at Values[15]. For example, with a cap of 5 and vy of -6, velocity
    /// becomes (0, -5, 0); with vy of -3, scaled gravity is added instead.
    /// </summary>
    private void MaskedKidDescendSpeedM()
    {
        // Setting the whole vector also zeroes x and z, matching FreezeMaskedKidVelocityX.
        if (GetComponent<Rigidbody>().velocity.y < -Values[15].ParamValue)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, -Values[15].ParamValue, 0);
        }
        else
        {
            // Values[14] scales gravity for the kid; the same factor is used on the way up in
            // MaskedKidAscendSpeedM.
            GetComponent<Rigidbody>().velocity += (Physics.gravity * Values[14].ParamValue * Time.deltaTime);
        }
    }

    /// <summary>
    /// Runs while rising from a jump (MovingOut) and hands over to the fall once upward speed is
    /// gone.
    /// </summary>
    private void MaskedKidJumpAscendM()
    {
        MaskedKidAscendSpeedM();
        // MaskedKidAscendSpeedM has just zeroed the velocity if vy was not positive, so reaching
        // the top switches to MovingIn; MkGroundStateSettingM may then land it in the same frame
        // if the ground is still within reach.
        if (GetComponent<Rigidbody>().velocity.y <= 0)
        {
            CurrCombatState = CombatStates.MovingIn;
        }
        else if (Player.GetComponent<Explore_Movement>().InWater)
        {
            // Same water slowdown as the fall, applied only while still rising.
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y - Physics.gravity.y * Player.GetComponent<Explore_Movement>().Values[62].ParamValue * Time.deltaTime, GetComponent<Rigidbody>().velocity.z);
        }
        
        if (!EnemyAnimator.IsPlaying(Anims[6].Text) && !EnemyAnimator.IsPlaying(Anims[7].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[7].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[6].Text);
            }
        }
    }

    /// <summary>
    /// Decelerates the rise with scaled gravity. Once vy is zero or less, the velocity is zeroed so
    /// the apex is a clean stop rather than an overshoot into falling.
    /// </summary>
    private void MaskedKidAscendSpeedM()
    {
        if (GetComponent<Rigidbody>().velocity.y > 0)
        {
            GetComponent<Rigidbody>().velocity += (Physics.gravity * Values[14].ParamValue * Time.deltaTime);
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Clears x and z but keeps vertical speed, for the two jump states, which move only
    /// vertically.
    /// </summary>
    void FreezeMaskedKidVelocityX()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
    }
    private void FreezeMaskedKidVelocity()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    /// <summary>
    /// Makes the spawned shield visible again, but only while it is Floating and not already
    /// Showed, so repeated calls do nothing.
    /// </summary>
    private void MakeShieldUnhideM()
    {
        // GameObject.Find matches the first active object with that exact name, so this acts on
        // one shield clone.
        if (GameObject.Find((ShieldPrefab.name) + "(Clone)") && GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>())
        {
            ShieldScript Shelder = GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>();
            if (Shelder.CurrState == ShieldScript.Staters.Floating && Shelder.HideState != ShieldScript.HideStaters.Showed)
            {
                Shelder.HideState = ShieldScript.HideStaters.Showed;
            }
        }
    }
    /// <summary>
    /// Hides the floating shield while the kid is friendly or preparing. It is skipped while the
    /// player is in OtherFigthing, so the shield stays as it is during that state.
    /// </summary>
    private void MaskedKidShieldHiddingM()
    {
        if (Player.GetComponent<Explore_Movement>().Fight_States != Explore_Movement.Fighting_States.OtherFigthing && GameObject.Find((ShieldPrefab.name) + "(Clone)") && GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>())
        {
            ShieldScript Shelder = GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>();
            if (Shelder.CurrState == ShieldScript.Staters.Floating && Shelder.HideState != ShieldScript.HideStaters.Hidden)
            {
                Shelder.HideState = ShieldScript.HideStaters.Hidden;
            }
        }
    }
    /// <summary>
    /// Response to a hammer. CurrHideState was rolled by MakeMaskedKidWaitAttackM, and the hammer
    /// roll never offers DecoyHide, so that case does nothing.
    /// </summary>
    private void MaskedKidAwaitingHammerM()
    {
        MaskedKidIdleAnimsM();
        Explore_Movement MoveScript = Player.GetComponent<Explore_Movement>();
        switch (CurrHideState)
        {
            case HideStates.Outside:
                // Outside means the kid chose to parry; the parry fires as soon as the player's
                // attack is actually swinging.
                if(MoveScript.Fight_States == Explore_Movement.Fighting_States.Attacking && MoveScript.IsAttacking)
                {
                    MaskedKidParryM();
                }
                break;
            case HideStates.Hidden:
                // Called every frame while blocking; MakeShieldUnhideM ignores calls once the
                // shield is shown.
                MakeShieldUnhideM();

                // The block is held until the player's fight state returns to Selecting.
                if (MoveScript.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    MakeMaskedKidCombatPrepM(true);
                }
                break;
            case HideStates.DecoySet:
                // The interrupt punch waits for the player's attack clip to reach its midpoint
                // using integer division. For example, a 12-frame clip triggers at frame 6 and an
                // 11-frame clip at frame 5.
                if (MoveScript.Animatrix.CurrentFrame >= MoveScript.Animatrix.CurrentClip.frames.Length/2 && MoveScript.Fight_States == Explore_Movement.Fighting_States.Attacking) 
                {
                    MakeMaskedKidInmeadiatePunchM();
                    
                }
                break;
            case HideStates.DecoyHide:
                break;
        }
    }

    /// <summary>
    /// Ducking under a sling stone. It stays ducked until no stone exists or the stone has fully
    /// passed the kid's collider toward the far side.
    /// </summary>
    private void MaskedKidDuckedM()
    {
        Explore_Movement MoveScript = Player.GetComponent<Explore_Movement>();
        if(!GameObject.Find((MoveScript.SlingStones.name) + "(Clone)") )
        {
            MakeMaskedKidCombatPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                // With the player on the left, the stone travels right, so it has passed once its
                // left edge is beyond the kid's right edge plus 0.0025.
                if (GameObject.Find((MoveScript.SlingStones.name) + "(Clone)").GetComponent<Collider>().bounds.min.x > GetComponent<Collider>().bounds.max.x + 0.0025f)
                {
                    MakeMaskedKidCombatPrepM(true);
                }
            }
            if (PlayerRight)
            {
                // Mirror test for a player on the right: the stone's right edge must be left of
                // the kid's left edge minus 0.0025.
                if (GameObject.Find((MoveScript.SlingStones.name) + "(Clone)").GetComponent<Collider>().bounds.max.x < GetComponent<Collider>().bounds.min.x - 0.0025f)
                {
                    MakeMaskedKidCombatPrepM(true);
                }
            }
        }
        // The duck clip and its sound start together only when no duck clip is playing, so the
        // sound is not repeated every frame.
        if (!EnemyAnimator.IsPlaying(Anims[10].Text) && !EnemyAnimator.IsPlaying(Anims[11].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[11].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[10].Text);
            }
            Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
        }
    }
    /// <summary>
    /// Response to a sword. Unlike the hammer case, the interrupt punch is not held until mid-clip,
    /// and DecoyHide dodges by jumping once the player attacks.
    /// </summary>
    private void MaskedKidAwaitingSwordM()
    {
        MaskedKidIdleAnimsM();
        Explore_Movement MoveScript = Player.GetComponent<Explore_Movement>();
        switch (CurrHideState)
        {
            case HideStates.Outside:
                if (MoveScript.Fight_States == Explore_Movement.Fighting_States.Attacking && MoveScript.IsAttacking)
                {
                    MaskedKidParryM();
                }
                break;
            case HideStates.Hidden:
                MakeShieldUnhideM();

                if (MoveScript.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    MakeMaskedKidCombatPrepM(true);
                }
                break;
            case HideStates.DecoySet:
                if (MoveScript.Animatrix.CurrentFrame >= 0)
                {
                    MakeMaskedKidInmeadiatePunchM();
                }
                break;
            case HideStates.DecoyHide:
                if (MoveScript.Fight_States == Explore_Movement.Fighting_States.Attacking)
                {
                    MakeMaskedKidJumpM();
                }
                break;
        }
    }
    /// <summary>
    /// Starts a vertical jump at Values[13] speed; MaskedKidJumpAscendM then brakes it each frame
    /// until the apex.
    /// </summary>
    private void MakeMaskedKidJumpM()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, Values[13].ParamValue, 0);
        Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        GetComponentInChildren<EnemMkDusterScr>().SpawnDustersM(Explore_Movement.Dusters.Both, false);
        CurrCombatState = CombatStates.MovingOut;
    }

    /// <summary>
    /// Response to a sling. The sling roll offers only DecoySet and DecoyHide, so the Outside and
    /// Hidden cases cannot come from that roll.
    /// </summary>
    private void MaskedKidAwaitingSlingM()
    {
        MaskedKidIdleAnimsM();
        Explore_Movement MoveScript = Player.GetComponent<Explore_Movement>();
        switch (CurrHideState)
        {
            case HideStates.Outside:
                break;
            case HideStates.Hidden:
                MakeShieldUnhideM();

                if (MoveScript.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    MakeMaskedKidCombatPrepM(true);
                }
                break;
            case HideStates.DecoySet:
                if (MoveScript.Animatrix.CurrentFrame >= 0)
                {
                    MakeMaskedKidInmeadiatePunchM();
                }
                break;
            case HideStates.DecoyHide:
                // The dodge waits until a stone clone exists, then ducks in SecondaryIdle, where
                // MaskedKidDuckedM tracks the stone.
                if (GameObject.Find((MoveScript.SlingStones.name) + "(Clone)"))
                {
                    CurrCombatState = CombatStates.SecondaryIdle;
                }
                break;
        }
    }

    /// <summary>
    /// A successful parry: flash, feedback letters on the player, particles aimed at the player and
    /// placed at the shield, and stamina gained by Values[20].
    /// </summary>
    private void MaskedKidParryM()
    {
        Trackington.MakeWhiteFlash();
        Trackington.MakeLetters(Player, NumberersSpawnerScr.AdditActs.BadParry);
        MakeShieldUnhideM();
        if (PlayerLeft)
        {
            // The particles are yawed -90 or 90 degrees to face the player's side.
            BlowParticles.transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
        if (PlayerRight)
        {
            BlowParticles.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        if (GameObject.Find((ShieldPrefab.name) + "(Clone)"))
        {
            BlowParticles.transform.position = GameObject.Find((ShieldPrefab.name) + "(Clone)").transform.position;
            // Nudges the particles slightly along negative z from the shield's position.
            BlowParticles.transform.position += new Vector3(0, 0, -0.0025f);
        }
        BlowParticles.GetComponent<Light>().intensity = Values[21].ParamValue;
        BlowParticles.GetComponent<ParticleSystem>().Play();
        // The parry restores stamina; MaskedKidTireDetectM clamps any excess to MaxStamina on its
        // next call.
        Values[10].ParamValue += Values[20].ParamValue;
        Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
        Player.GetComponent<Explore_Movement>().MakeBloodSuckM();
        MakeMaskedKidCombatPrepM(true);
    }

    /// <summary>
    /// Hurt state. On the ground it sits at the ground height plus the Values[22] offset; in the
    /// air it keeps rising or falling with the jump physics while the hurt clip plays.
    /// </summary>
    private void MaskedKidHurtingM()
    {
        if (LampBounds)
        {
            transform.position = new Vector3(transform.position.x, Values[16].ParamValue + Values[22].ParamValue, transform.position.z);
            if (!EnemyAnimator.IsPlaying(Anims[12].Text) && !EnemyAnimator.IsPlaying(Anims[13].Text))
            {
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[13].Text);
                }
                else
                {
                    EnemyAnimator.Play(Anims[12].Text);
                }
            }
        }
        else
        {
            // Chooses braking or falling by the sign of vy, so a hit mid-jump finishes the arc
            // instead of freezing in the air.
            if (GetComponent<Rigidbody>().velocity.y > 0)
            {
                MaskedKidAscendSpeedM();
            }
            else
            {
                MaskedKidDescendSpeedM();
            }
            if (!EnemyAnimator.IsPlaying(Anims[12].Text) && !EnemyAnimator.IsPlaying(Anims[13].Text))
            {
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[13].Text);
                }
                else
                {
                    EnemyAnimator.Play(Anims[12].Text);
                }
            }
        }
        // Recovery from the hurt state is decided by HurtingRecoveryM, which is called every frame
        // in either branch.
        HurtingRecoveryM();

    }
    /// <summary>
    /// Stun after the player countered a punch; Values[0] holds the stun end that
    /// MaskedKidPunchingM set from StunTimes.
    /// </summary>
    private void MaskedKidStunnedM()
    {
        if (!EnemyAnimator.IsPlaying(Anims[16].Text) && !EnemyAnimator.IsPlaying(Anims[17].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[17].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[16].Text);
            }
        }
        if (Time.time > Values[0].ParamValue)
        {
            MakeMaskedKidCombatPrepM(true);
        }
    }
    /// <summary>
    /// Only the tired clip is played here; leaving Tired is decided in MaskedKidTireDetectM.
    /// </summary>
    private void MaskedKidTiredM()
    {
        if (!EnemyAnimator.IsPlaying(Anims[18].Text) && !EnemyAnimator.IsPlaying(Anims[19].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[19].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[18].Text);
            }
        }
    }

    /// <summary>
    /// Runs every frame before the state switch. Values[10] is stamina, Values[11] the per-call
    /// regeneration (not scaled by deltaTime), and Values[19] the threshold for becoming and
    /// ceasing to be tired.
    /// </summary>
    private void MaskedKidTireDetectM()
    {
        // Clamps stamina at MaxStamina; in this branch no regeneration or tired test runs that
        // frame.
        if (Values[10].ParamValue >= MaxStamina)
        {
            Values[10].ParamValue = MaxStamina;
        }
        else
        {
            // No regeneration while winding up or punching, so the punch's cost in
            // MakeMaskedKidInmeadiatePunchM is not immediately refunded.
            if (CurrCombatState != CombatStates.Hinting && CurrCombatState != CombatStates.Attacking)
            {
                Values[10].ParamValue += Values[11].ParamValue;
            }
            if (CurrCombatState == CombatStates.Prepping)
            {
                // Tiredness is only entered from Prepping. For example, with a threshold of 30 and
                // stamina at 25 after a punch, the next prepping frame switches to Tired.
                if (Values[10].ParamValue < Values[19].ParamValue)
                {
                    CurrCombatState = CombatStates.Tired;
                }
            }
            else if (CurrCombatState == CombatStates.Tired && Values[10].ParamValue >= Values[19].ParamValue)
            {
                MakeMaskedKidCombatPrepM(true);
            }

        }
    }
    /// <summary>
    /// Starts a punch at once. It pays Attacks[0]'s stamina cost and re-arms AttackLimiter so
    /// MaskedKidPunchingM resolves the hit exactly once.
    /// </summary>
    private void MakeMaskedKidInmeadiatePunchM()
    {
        AttackLimiter = 0;
        Values[10].ParamValue -= Attacks[0].StaminaConsume;
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].AttackAnimLeft);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].AttackAnimRight);
        }
        Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[6].Clip);
        CurrCombatState = CombatStates.Attacking;
    }

    /// <summary>
    /// Resolves the punch once, on the first frame at or after the attack's damage frame.
    /// AttackLimiter then blocks further resolution until the next punch re-arms it.
    /// </summary>
    private void MaskedKidPunchingM()
    {
        if (AttackLimiter == 0)
        {
            AttackNumber = 0; // Ensures that the limiter person starts smoothly from the beginning
            if (EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
            {
                bool CanHit = false;
                Explore_Movement Movester = Player.GetComponent<Explore_Movement>();
                // The punch connects only if the player's current battle state is one of the
                // attack's listed hit areas.
                for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i ++)
                {
                    if (Movester.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                    {
                        CanHit = true;
                        break;
                    }
                }
                if (CanHit)
                {
                    if (Movester.Countering)
                    {
                        Values[1].ParamValue = Time.time;
                        // A counter stuns the kid: Values[0] becomes now plus a random StunTimes
                        // span, and MaskedKidStunnedM waits for it.
                        Values[0].ParamValue = (Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]));
                        ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
                        Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
                        CurrCombatState = CombatStates.Stunned;
                    }
                    else if (!Movester.Defending) 
                    {
                        ComplexDamageM(); 
                        Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[6].Clip);
                    }
                    else
                    {
                        // A defended hit goes to the player's shield instead, and BeatableGhost is
                        // set.
                        ShieldDamagingM(Attacks[AttackNumber].Damage);
                        BeatableGhost = true;
                    }
                }
                else
                {
                    // A miss regenerates the player's stamina by the attack's StaminaRegenOnMiss.
                    AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }
                AttackLimiter = 1;
            }
        }
        // Assigned every frame, so the handler is in place when the punch clip ends and returns
        // the kid to preparing.
        EnemyAnimator.AnimationCompleted = MaskedKidPunchingDelgator;
    }
    private void MaskedKidPunchingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeMaskedKidCombatPrepM(true);
    }
    /// <summary>
    /// The wind-up clip started in MaskedKidPreppingM plays out; its end starts the punch.
    /// </summary>
    private void MaskedKidHintingM()
    {
        EnemyAnimator.AnimationCompleted = MaskedKidHintingDelgator;
    }
    private void MaskedKidHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeMaskedKidInmeadiatePunchM();
    }

    /// <summary>
    /// Attacks when the delay in Values[0] expires. Until then it idles and rolls each frame for a
    /// response to the player's weapon, which can switch state before the attack comes.
    /// </summary>
    private void MaskedKidPreppingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].PreAttackAnimLeft);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].PreAttackAnimRight);
            }
            Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);
            CurrCombatState = CombatStates.Hinting;
        }
        else
        {
            MaskedKidIdleAnimsM();
            MaskedKidCombatDetectingM();
        }
    }

    /// <summary>
    /// Rolls, once per call, whether the kid reacts and how. Each allowed option adds a random
    /// weight from its Values pair to total and 100 to already, so the chance is about
    /// total/already. For example, parry and block with draws 50 and 40 give 90/300, a 30% chance
    /// per frame.
    /// </summary>
    private void MakeMaskedKidWaitAttackM(bool CanParry, bool CanBlock, bool CanInterrupt, bool CanDodge, CombatStates ToState)
    {

        List<HideStates> CanChoose = new List<HideStates>();
        float total = 0;
        // already starts at 100, so even full weights on every option never give a certain
        // reaction.
        float already = 100;

        if (CanParry)
        {
            CanChoose.Add(HideStates.Outside);
            total += Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            already += 100;
        }
        if (CanBlock)
        {
            CanChoose.Add(HideStates.Hidden);
            total += Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            already += 100;
        }
        if (CanInterrupt)
        {
            CanChoose.Add(HideStates.DecoySet);
            total += Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            already += 100;
        }
        if (CanDodge)
        {
            CanChoose.Add(HideStates.DecoyHide);
            total += Random.Range(Values[17].ParamValue, Values[18].ParamValue);
            already += 100;
        }

        // With no option allowed, total is 0 and a draw from 0 upward never falls below it, so the
        // empty list below is never indexed.
        if (total*100 > Random.Range(0f, already * 100))
        {
            // The int overload of Random.Range excludes its maximum, so each allowed option is
            // equally likely once the reaction is chosen.
            CurrHideState = CanChoose[Random.Range(0, CanChoose.Count)];
            CurrCombatState = ToState;
        }
    }
    
    /// <summary>
    /// Maps the player's readied weapon to the allowed responses and the state that handles them.
    /// Parry is allowed only while a shield clone exists with Hp above zero, and a sling allows
    /// only interrupt or dodge.
    /// </summary>
    private bool MaskedKidCombatDetectingM()
    {
        bool Bloody = false;
        Explore_Movement MoveScript = Player.GetComponent<Explore_Movement>();

        if(MoveScript.Fight_States == Explore_Movement.Fighting_States.PreppingSword || MoveScript.Fight_States == Explore_Movement.Fighting_States.HoldingSword)
        {
            if (GameObject.Find((ShieldPrefab.name)+ "(Clone)"))
            {
                if (GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>().Hp > 0)
                {
                    MakeMaskedKidWaitAttackM(true, true, true, true, CombatStates.SecondResponding);
                }
                else
                {
                    MakeMaskedKidWaitAttackM(false, true, true, true, CombatStates.SecondResponding);
                }
            }
            else
            {
                MakeMaskedKidWaitAttackM(false, true, true, true, CombatStates.SecondResponding);
            }
            
        }
        else if(MoveScript.Fight_States == Explore_Movement.Fighting_States.PreppingHammer || MoveScript.Fight_States == Explore_Movement.Fighting_States.HoldingHammer)
        {
            if (GameObject.Find((ShieldPrefab.name) + "(Clone)"))
            {
                if (GameObject.Find((ShieldPrefab.name) + "(Clone)").GetComponent<ShieldScript>().Hp > 0)
                {
                    MakeMaskedKidWaitAttackM(true, true, true, false, CombatStates.Responding);
                }
                else
                {
                    MakeMaskedKidWaitAttackM(false, true, true, false, CombatStates.Responding);
                }
            }
            else
            {
                MakeMaskedKidWaitAttackM(false, true, true, false, CombatStates.Responding);
            }
        }
        else if(MoveScript.Fight_States == Explore_Movement.Fighting_States.PreppingSling || MoveScript.Fight_States == Explore_Movement.Fighting_States.HoldingSling)
        {
            MakeMaskedKidWaitAttackM(false, false, true, true, CombatStates.SecondMoveIn);
        }
        return Bloody;
    }

    /// <summary>
    /// Friendly idling also runs the response roll, so a player who readies a weapon can draw a
    /// reaction before combat proper.
    /// </summary>
    private void FriendlyMaskedKidM()
    {
        if (AttackLimiter == 0)
        {
            if (MaskedKidCombatDetectingM())
            {
                AttackLimiter = 1;
            }
        }
        MaskedKidIdleAnimsM();
    }
    
    /// <summary>
    /// Keeps the facing idle clip running without restarting it every frame.
    /// </summary>
    private void MaskedKidIdleAnimsM()
    {
        if (!EnemyAnimator.IsPlaying(Anims[0].Text) && !EnemyAnimator.IsPlaying(Anims[1].Text))
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[0].Text);
            }
        }
    }
    
    /// <summary>
    /// Common return to preparing: facing idle clip, and with Resetti a new attack time a random
    /// AttackTimes span after now. If neither side flag is set, no clip is started.
    /// </summary>
    private void MakeMaskedKidCombatPrepM(bool Resetti)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }
        if (Resetti)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = (Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]));
        }
        CurrCombatState = CombatStates.Prepping;
    }
    
    /// <summary>
    /// Runs after the state handler. It lands the kid if it is within ground reach when entering
    /// MovingIn, and keeps it at ground height while hurt on the ground.
    /// </summary>
    private void MkGroundStateSettingM()
    {
        if (LampBounds)
        {
            if (CurrCombatState == CombatStates.Hurting)
            {
                transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
            }
            else if (CurrCombatState == CombatStates.MovingIn)
            {
                transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
                MakeMaskedKidCombatPrepM(true);
            }

        }
    }
    
    /// <summary>
    /// Casts from the enemy's position and accepts only the four floor-like tags. The hit is stored
    /// in the shared hits field, and for the masked kid the current y is recorded as its ground
    /// height.
    /// </summary>
    private bool GroundCastingM(float Distance, Vector3 Direction)
    {
        bool Grounding = false;
        if (Physics.Raycast(transform.position, Direction, out hits, Distance))
        {
            if (hits.collider.tag == "Floor" || hits.collider.tag == "Platform" || hits.collider.tag == "BackPlane" || hits.collider.tag == "BackPlatform")
            {
                Grounding = true;
            }
            else
            {
                Grounding = false;
            }
        }
        else
        {
            Grounding = false;
        }
        if (Grounding && TypeOfEnemy == TypesOfEnemies.MaskedKid)
        {
            // The ground height is the kid's own y at the time of the hit, not the hit point, so
            // KeepMaskedKidAtCorrectY pins it to where it stood.
            Values[16].ParamValue = transform.position.y;
            CheckedGround = true;
        }
        return Grounding;
    }
    /// <summary>
    /// Sizes the capsule collider by state. Values[14] and Values[15] are the normal height and
    /// center y, and Values[16] and Values[17] the OtherAttacking ones; MovingOut and MovingIn
    /// blend between them along the current clip.
    /// </summary>
    private void VolcanoidCapsManagerM()
    {

        if (CurrCombatState != CombatStates.MovingOut && CurrCombatState != CombatStates.MovingIn
            && CurrCombatState != CombatStates.OtherAttacking)
        {
            MakeVolkerCapM(Values[14].ParamValue, Values[15].ParamValue);
        }
        else
        {
            float Timmer = 0;
            switch (CurrCombatState)
            {
                case CombatStates.MovingOut:
                    // Progress is frame index over clip length. For example, in a 10-frame clip,
                    // frame 5 gives 0.5 and the last frame gives 0.9, so the blend stops just
                    // short of the end shape.
                    Timmer = Mathf.InverseLerp(0, EnemyAnimator.CurrentClip.frames.Length, EnemyAnimator.CurrentFrame);
                    MakeVolkerCapM(Mathf.Lerp(Values[14].ParamValue, Values[16].ParamValue, Timmer), Mathf.Lerp(Values[15].ParamValue, Values[17].ParamValue, Timmer));
                    break;
                case CombatStates.OtherAttacking:
                    MakeVolkerCapM(Values[16].ParamValue, Values[17].ParamValue);
                    break;
                case CombatStates.MovingIn:
                    // The reverse blend: MovingIn starts near the attacking shape and shrinks back
                    // toward normal.
                    Timmer = 1- Mathf.InverseLerp(0, EnemyAnimator.CurrentClip.frames.Length, EnemyAnimator.CurrentFrame);
                    MakeVolkerCapM(Mathf.Lerp(Values[14].ParamValue, Values[16].ParamValue, Timmer), Mathf.Lerp(Values[15].ParamValue, Values[17].ParamValue, Timmer));
                    break;
            }
        }
    }
    /// <summary>
    /// Height and center change together, and only when the height differs. A center change alone
    /// with an unchanged height is not applied.
    /// </summary>
    private void MakeVolkerCapM(float Sizter, float Hister)
    {
        if (CapsCap.height != Sizter)
        {
            CapsCap.center = new Vector3(CapsCap.center.x, Hister, CapsCap.center.z);
            CapsCap.height = Sizter;
        }
    }

    /// <summary>
    /// While the laser hint plays, the end of the clip drops the bomb. If no bomb clone exists, the
    /// Poladroid drops back to preparing instead, which also clears the handler.
    /// </summary>
    private void PoladroidFlashingM()
    {
        EnemyAnimator.AnimationCompleted = PoladroidFlashingDelgator;
        if(!GameObject.Find((ProjectilePrefab.name) + "(Clone)") )
        {
            MakeCombatPoladroidPrepM(true);
        }
    }

    /// <summary>
    /// Clip-end handler: spawns the secondary projectile from the pool at the Poladroid's position
    /// and starts the wait in MakePoladroidAwaitBombM.
    /// </summary>
    void PoladroidFlashingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Spawn(SecondaryProjectileFab, transform.position);
        Trackington.PlayOneShotOnSecondary(Sounds[2].Clip);
        MakePoladroidAwaitBombM();
    }

    /// <summary>
    /// Waits beside its bomb. It returns to preparing if Charging is set or the bomb is gone, and
    /// pulls back once the clock passes the time stored in Values[14].
    /// </summary>
    private void PoladroidBombingM()
    {
        if (Charging)
        {
            MakeCombatPoladroidPrepM(true);
        }
        else
        {
            if (!GameObject.Find((ProjectilePrefab.name) + "(Clone)"))
            {
                MakeCombatPoladroidPrepM(true);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
            }

            if (Values[2].ParamValue > Values[14].ParamValue)
            {
                Trackington.PlayOneShotOnSecondary(Sounds[1].Clip);
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
                CurrCombatState = CombatStates.MovingOut;
            }
        }
    }

    /// <summary>
    /// Values[2] was set to Time.time at the start of this frame, so this compares now with the
    /// choice time in Values[0].
    /// </summary>
    private void PoladroidPreppingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakePoladroidChooseM();
        }
    }

    /// <summary>
    /// Plays Sounds[4] on the Poladroid's own AudioSource.
    /// </summary>
    public void PlayPoladroidShootingLaserSound()
    {
        Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);
    }

    /// <summary>
    /// If a bomb is already out, it always points the laser. Otherwise Trackington.RandomizerMethod
    /// picks between pointing the laser (0) and dropping a new bomb at the pointer's position (1).
    /// </summary>
    void MakePoladroidChooseM()
    {
        if (GameObject.Find((ProjectilePrefab.name) + "(Clone)"))
        {
            BlowParticles.GetComponent<PoladroidBombLaserPointScr>().ActivateMeM();
            Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
            CurrCombatState = CombatStates.Hinting;
        }
        else
        {
            switch (Trackington.RandomizerMethod(2, 0, 2000, 0))
            {
                case 0:
                    BlowParticles.GetComponent<PoladroidBombLaserPointScr>().ActivateMeM();
                    Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
                    CurrCombatState = CombatStates.Hinting;
                    break;
                case 1:
                    Charging = false;
                    // The bomb spawns at BlowParticles' position, which holds the laser pointer
                    // component used by the other branch.
                    ObjectPool.Spawn(ProjectilePrefab, BlowParticles.transform.position);
                    Trackington.PlayOneShotOnSecondary(Sounds[5].Clip);
                    CurrCombatState = CombatStates.OtherAttacking;
                    break;
            }
        }
    }

    /// <summary>
    /// Public, so other code can also start the wait. Values[14] becomes now plus a random span
    /// between Values[15] and Values[16]; PoladroidBombingM compares the clock against it.
    /// </summary>
    public void MakePoladroidAwaitBombM()
    {
        Values[14].ParamValue = Values[2].ParamValue + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        CurrCombatState = CombatStates.MovingIn;
    }

    /// <summary>
    /// The masked kid's combat states. Ground is cast every frame (LampBounds) down CollsDiffer,
    /// the 0.38 default OnEnable keeps for the kid, and stamina is regenerated and checked before
    /// the state runs. On the ground the kid is held at its ground height and its velocity is
    /// cleared; while jumping only the sideways velocity is cleared.
    /// </summary>
    private void MaskedKidCombatM()
    {
        // The ground cast runs first so every handler this frame sees the current LampBounds and
        // ground height.
        LampBounds = GroundCastingM(CollsDiffer, Vector3.down);
        // Stamina runs before the switch, so a change into or out of Tired takes effect in this
        // frame's handler.
        MaskedKidTireDetectM();

        switch (CurrCombatState)
        {
            case CombatStates.Friendly:
                PlayerSidesSetterM();
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidShieldHiddingM();
                FriendlyMaskedKidM();
                break;
            case CombatStates.Prepping:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidShieldHiddingM();
                MaskedKidPreppingM();
                break;
            case CombatStates.Hinting:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidHintingM();
                break;
            case CombatStates.Attacking:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidPunchingM();
                break;
            case CombatStates.Responding:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidAwaitingHammerM();
                break;
            case CombatStates.SecondResponding:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidAwaitingSwordM();
                break;
            case CombatStates.SecondMoveIn:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidAwaitingSlingM();
                break;
            case CombatStates.SecondaryIdle:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidDuckedM();
                break;
            case CombatStates.MovingOut:
                // The jump states skip KeepMaskedKidAtCorrectY, which would otherwise pin them to
                // the ground height.
                FreezeMaskedKidVelocityX();
                MaskedKidJumpAscendM();
                break;
            case CombatStates.MovingIn:
                FreezeMaskedKidVelocityX();
                MaskedKidJumpDescendM();
                break;
            case CombatStates.Hurting:
                MaskedKidHurtingM();
                break;
            case CombatStates.Stunned:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidStunnedM();
                break;
            case CombatStates.Tired:
                KeepMaskedKidAtCorrectY();
                FreezeMaskedKidVelocity();
                MaskedKidTiredM();
                break;
        }

        // Must follow the switch: it reacts to the state the handler just set, such as MovingIn
        // from MaskedKidJumpAscendM.
        MkGroundStateSettingM();
    }

    /// <summary>
    /// The Poladroid's combat states. Values[2] is its clock: the choice, bomb and move-out
    /// times in Values[0] and Values[14] are compared with it.
    /// </summary>
    private void PoladroidCombatM()
    {
        // Every Poladroid time comparison in this frame reads this stored clock rather than
        // Time.time.
        Values[2].ParamValue = Time.time;

        switch (CurrCombatState)
        {
            case CombatStates.Friendly:
                PlayerSidesSetterM();
                // A friendly Poladroid goes straight to preparing with a fresh delay, after facing
                // the player.
                MakeCombatPoladroidPrepM(true);
                break;
            case CombatStates.Prepping:
                PoladroidPreppingM();
                break;
            case CombatStates.Hinting:
                PoladroidFlashingM();
                break;
            case CombatStates.MovingIn:
                PoladroidBombingM();
                break;
            case CombatStates.MovingOut:
                PoladroidMovingOutM();
                break;
            case CombatStates.Hurting:
                PoladroidHurtingM();
                break;
            case CombatStates.Stunned:
                PoladroidStunnedM();
                break;
        }
    }

    /// <summary>
    /// The Poladroid's counterpart of MakeMaskedKidCombatPrepM: idle clip and, with Resetti, the
    /// next choice a random AttackTimes span after now.
    /// </summary>
    private void MakeCombatPoladroidPrepM(bool Resetti)
    {
        // A handler left from the state it leaves (the flash's, when no bomb was out) must not
        // fire at the end of the hover clip.
        EnemyAnimator.AnimationCompleted = null;
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
        if (Resetti)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = (Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]));
        }
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// The pull-back clip started by PoladroidBombingM plays out, then the Poladroid prepares
    /// again.
    /// </summary>
    private void PoladroidMovingOutM()
    {
        EnemyAnimator.AnimationCompleted = PoladroidMovingOutDelgator;
    }

    private void PoladroidMovingOutDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeCombatPoladroidPrepM(true);
    }

    /// <summary>
    /// Out of combat the Poladroid hovers in its idle clip and drifts back to the spot Start kept
    /// in Values[25] (x) and Values[24] (y).
    /// </summary>
    private void PoladroidIdleFlyingM()
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
        // The velocity is proportional to the remaining offset, so the drift slows as it nears
        // home. For example, offset (2, -1) with ReturnSpeed 0.5 gives (1, -0.5).
        MovementVector = new Vector3(Values[25].ParamValue - transform.position.x, Values[24].ParamValue - transform.position.y, 0f) * ReturnSpeed;
    }

    /// <summary>
    /// A hit on El Duro's eye knocks it down: it lies in SecondaryIdle, the one state in which
    /// sword and hammer damage it, until StunnerWaiter sends it back to preparing.
    /// </summary>
    public void ElDuroMakeFallM()
    {
        AttackLimiter = 0;
        // Both coroutines are stopped before the stun timer is restarted, so an earlier timer or
        // pending attack cannot act during this fall.
        StopCoroutine(AttackerRutine);
        StopCoroutine(StunnerRutine);
        StunnerRutine = StunnerWaiter();
        StartCoroutine(StunnerRutine);
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[11].Text);
        }
        else if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[10].Text);
        }
        CurrCombatState = CombatStates.SecondaryIdle;
    }

    /// <summary>
    /// A hit on Volcarilla's rear: it turns to the side the player now stands on and is hurt.
    /// </summary>
    public void MakeVolcarillaAssHurtM()
    {
        PlayerSidesSetterM();
        MakeThemHurtM();
    }

    /// <summary>
    /// A strike that missed the ghost counts as dodged; it answers by Responding, and the end of
    /// its current clip sends it back to preparing.
    /// </summary>
    public void MakeBlowieDodgeM()
    {
        CurrCombatState = CombatStates.Responding;
    }

    /// <summary>
    /// A strike that missed the larva turns it round, the same side switch a Mothy makes after a
    /// tackle.
    /// </summary>
    public void TurnTheLarvieM()
    {
        // Both flags are toggled, so opposite side flags stay opposite after the turn.
        PlayerLeft = !PlayerLeft;
        PlayerRight = !PlayerRight;
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        else if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }
    }
}
