/*
 * Runs the player's side of a fight one frame at a time, along with its sounds, dust and HUD
 * effects. NonBurstOverCombatM switches on Fight_States. In Selecting it calls
 * PlayerBattleStatesSetter, which turns ground contact, the Combat Y axis and the jump button into
 * CurrBattleState, then applies gravity and plays the clip facing the enemy through
 * CombatLeftRightAnimer. The hurt and held states share one deadline, Values[10], which is set
 * from Values[9] and read to hand control back. PreBatttleState records which state was already
 * entered, so entry effects run once. Ground effects raycast down for a FloorTypeScr to pick
 * pooled dust, snow or sand at the LeftDust and RightDust points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public partial class Explore_Movement : MonoBehaviour {

    public enum Exploring_States { Grounded,Airborne,Swinming };
    /// <summary>
    /// Fight_States holds one of these, and NonBurstOverCombatM has a case for every value.
    /// </summary>
    public enum Fighting_States {Selecting,Attacking,PreppingSling,HoldingSling,PreppingHammer,HoldingHammer,PreppingSword,HoldingSword,Hurting,OtherFigthing,Healing,Starting,Bribing}
    public enum InteractingStates {Normal,Scared,Shocked,Nodding,TalkingToLiza,FacePlanting,InmeaditeLiza,Yay,Greeting,Laughing,NullHolding}
    /// <summary>
    /// CurrRott holds one of these; TestMove3D maps each to a yaw of 0, 90, 180 or 270 degrees and
    /// to a world direction for the velocity.
    /// </summary>
    public enum PlayerRotts { Normal0, Left90, Back180, Right270 }
    public enum ClimbingStates { UppingL, DowningL, IdlingL, UppingR, DowningR, IdlingR, Switching }
    public enum SkatingDirections { GoingRight,GoingLeft}
    /// <summary>
    /// CurrBattleState and PreBatttleState take these values. PlayerBattleStatesSetter decides the
    /// state first and then acts on it.
    /// </summary>
    public enum PlayerBattleStates { Grounded, Airborne, Ducking, Damaged,Bursting,ManualControl }
    public enum Attack_HUD_Objects { Slingshot, Sword, Hammer, NoAttack };
    public enum Battle_HUD_Objects { Run, Attack, Potion };
    /// <summary>
    /// Over_State holds one of these. The code here only sets Exploring (at a battle's end and in
    /// PlayerResetter) and only tests for Fighting.
    /// </summary>
    public enum Player_States { Exploring, Fighting, Dying, Dead,Interacting,Paused,Tossed,Other,Spawning,LooseLess,FacePlanting,Climbing,Teleporting,LavaBoarding,LavaBoardingDamage,Held,Idling};
    /// <summary>
    /// Picks which foot points get a ground effect: LeftDust, RightDust or both.
    /// </summary>
    public enum Dusters {LeftDust, RightDust,Both };
    /// <summary>
    /// OtherCombatStateMakerM stores one of these in CurrOtherCombatState; the Make methods below
    /// set Fallen, CoveredInShit, WebStuck and BloodSucked.
    /// </summary>
    public enum OtherCombatStates {SpitStuck,SpitReleasing,BloodSucked,BloodSuckRelease,WebStuck,WebReleasing,Fallen,CoveredInShit,HoldBlocked,HoldHurting,HoldBurnt}
    public enum LefterRighterter {Left,Right }
    public enum CombatRayFoundType{Enemy,Shield,Boss,NonCombatant,None,Other}
    /// <summary>
    /// CurrentInput selects which input checks apply in the battle-state and stagger switches. A
    /// value with no case there, such as PsController, sets neither duck nor jump from input.
    /// </summary>
    public enum InputType{MouseAndKey,PcController,PsController}
    /// <summary>
    /// The ground effects below switch on FloorTypeScr.SoilTypes, not on this enum.
    /// </summary>
    public enum SoilTypes{Carpet,Grass,Wood,Snow,Ice,Sand,Rock}

    /// <summary>
    /// Runs in the Selecting state. A first pass decides CurrBattleState from GroundBelow and
    /// input. A second switch on that result applies gravity and picks the clip. Ducking and
    /// jumping each need their unlock flag and at least 3 stamina. Ducking wins when both are asked
    /// for, because every jump test requires that no duck was set.
    /// </summary>
    private void PlayerBattleStatesSetter() {
        if (GroundBelow)
        {
            // Only against the TheEndsMan boss: if the player's pivot is below the bottom of that
            // boss's collider bounds, MissFoughtMethod runs before the usual ground handling.
            if (TouchedEnemy != null && TouchedEnemy.GetComponent<BossHealthPointsScript>() && TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheEndsMan)
            {
                if (transform.position.y < TouchedEnemy.GetComponent<Collider>().bounds.min.y)
                {
                    MissFoughtMethod();
                }
            }

            // Marks PreBatttleState as Ducking up front. The jump branch below keeps that value,
            // and the grounded branch replaces it with Grounded.
            CombattingPreStateMaker(PlayerBattleStates.Ducking);
            bool NeedsToBeDucking=false, NeedsToBeJumping=false;
            switch (CurrentInput) {
                case InputType.PcController:
                    // On a pad, the stick below -0.5 or EasyCheckCompareForBelowY asks to duck. A
                    // jump is weighed only when no duck was set, from button 0 or
                    // EasyCheckCompareForAboveY.
                    if (Input.GetAxis("Combat Y") < -0.5f||EasyCheckCompareForBelowY()) {
                        if (CanDuckUse && CurrStamina >= 3) { NeedsToBeDucking = true; } else {  }
                    }
                    if (!NeedsToBeDucking && (Input.GetButtonDown("joystick button 0")||EasyCheckCompareForAboveY())) {
                        if (CanJumpUse && CurrStamina >= 3) { NeedsToBeJumping = true; } else {  }
                    }
                break;
                case InputType.MouseAndKey:
                    // On mouse and keyboard, the duck test already includes the unlock and stamina
                    // checks. A duck request without stamina therefore falls through to the jump
                    // test in the else, where Combat Y above 0.5 also counts as a jump.
                    if (Input.GetAxis("Combat Y") < -0.5f && CanDuckUse && CurrStamina >= 3) {
                        NeedsToBeDucking = true;
                    }else
                    if (Input.GetButtonDown("joystick button 0") || Input.GetAxis("Combat Y") > 0.5f) {
                        if (CanJumpUse && CurrStamina >= 3)
                        {
                            NeedsToBeJumping = true;
                        }
                        else
                        {
                            
                        }
                    }
                break;
            }
            // Both the duck and the jump outcome also need CheckCombatJumpingInputsM to return
            // true. When it returns false, the grounded branch runs instead.
            if (NeedsToBeDucking && !NeedsToBeJumping && CheckCombatJumpingInputsM()) {
                // CharacterSounds[31] plays only on the frame the state turns to Ducking, not on
                // every frame the duck is held.
                if (CurrBattleState != PlayerBattleStates.Ducking)
                {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[31].Clip);
                    CurrBattleState = PlayerBattleStates.Ducking;
                }
                CombattingPreStateMaker(PlayerBattleStates.Ducking);
                // Clearing CombatJumped here lets the next jump input launch again after a duck.
                CombatJumped = false;
            }else if(!NeedsToBeDucking&&NeedsToBeJumping&&!CombatJumped&&CheckCombatJumpingInputsM()) {
                if (!InWater)
                {
                    // The launch speed is Values[68] on land and Values[69] in water. The Airborne
                    // case then eats it away with JumpReductor.
                    MovementVector.y = Values[68].ParamValue;
                }
                else
                {
                    MovementVector.y = Values[69].ParamValue;
                }
                SpawnDustersM(Dusters.Both, false);
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[31].Clip);
                // CurrBattleState is not changed here; it turns Airborne on a later frame, once
                // GroundBelow reads false.
                CombatJumped = true;
            }else  {
                // Landing from Airborne plays CharacterSounds[2] and both dust puffs once. Any
                // other non-Grounded state settles silently.
                if(CurrBattleState != PlayerBattleStates.Grounded) {
                    if (CurrBattleState == PlayerBattleStates.Airborne) {
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                        SpawnDustersM(Dusters.Both, false);
                    }
                    CurrBattleState = PlayerBattleStates.Grounded;
                }
                CombattingPreStateMaker(PlayerBattleStates.Grounded);
                // Both axes must be at or below 0.5, so holding up keeps CombatJumped set and a
                // held stick does not jump again on landing.
                if (Input.GetAxis("Combat Y") <= 0.5f && Input.GetAxis("Y axis") <= 0.5f) {
                    CombatJumped = false;
                }
            }

        }
        else {
            // Off the ground, whatever state was current becomes Airborne before the switch below
            // reads it.
            if (CurrBattleState != PlayerBattleStates.Airborne) {
                
                CurrBattleState = PlayerBattleStates.Airborne;
            }
            CombattingPreStateMaker(PlayerBattleStates.Airborne);
        }
        // Acts on the state just decided: gravity while in the air, and the clip that faces the
        // enemy.
        switch (CurrBattleState) {
            case PlayerBattleStates.Damaged:
                if (GroundBelow) {
                    CombatLeftRightAnimer(Anims[38].Text, Anims[39].Text);
                }
                else {
                    CombatLeftRightAnimer(Anims[3].Text, Anims[4].Text);
                    if (!InWater)
                    {
                        // The upward or falling speed drops by JumpReductor per second until it
                        // passes Physics.gravity.y times AvityMult, which serves as a floor. In
                        // water the floor is scaled by Values[66] and the rate by Values[64].
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * Time.deltaTime;
                        }
                    }
                    else {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                            MovementVector.y -= JumpReductor * Values[64].ParamValue * Time.deltaTime;
                        }
                    }
                }
                // StaggerMethod sets the Damaged deadline on entry and moves the state on once it
                // passes.
                StaggerMethod();
                break;
            case PlayerBattleStates.Grounded:
                // While a cure clip still plays, CombatHealDelgator is set to run at its end and
                // go back to idle. Otherwise the idle clip plays unless an attack is running.
                if (Animatrix.IsPlaying("R Cure")|| Animatrix.IsPlaying("L Cure"))
                {
                    // This is an assignment, so it replaces any completion handler set before
                    // rather than adding to it.
                    Animatrix.AnimationCompleted = CombatHealDelgator;
                }else if (!IsAttacking) {
                    IdleAnimM();
                }
                break;
            case PlayerBattleStates.Ducking:
                // The duck clip is kept out while attacking or defending, so those clips are not
                // cut off.
                if (!IsAttacking&&!Defending) {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[36].Text))
                        {
                            Animatrix.Play(Anims[36].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Ducking)
                            {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                    else if (EnemyRight) {
                        if (!Animatrix.IsPlaying(Anims[37].Text)) {
                            Animatrix.Play(Anims[37].Text);
                        }
                        else {
                            if(CurrBattleState != PlayerBattleStates.Ducking) {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                }
                break;
            case PlayerBattleStates.Airborne:
                // Holding down in the air makes the fall faster. On land the rate becomes
                // JumpReductor times (Values[64] + 1); in water it uses Values[65] against the
                // same scaled floor.
                if (Input.GetAxis("Combat Y") < -0.5f||CheckCompareForBelowY()) {
                    if (!InWater) {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            // Worked example: with JumpReductor 10, Values[64] at 1 and a 0.02 s
                            // frame, y drops by 10 × 2 × 0.02 = 0.4 per frame. That is twice the
                            // 0.2 of the branch without down held.
                            MovementVector.y -= JumpReductor * (Values[64].ParamValue + 1) * Time.deltaTime;
                        }
                    }
                    else {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                            MovementVector.y -= JumpReductor * Values[65].ParamValue * Time.deltaTime;
                        }
                    }
                }
                else {
                    if (!InWater)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * Time.deltaTime;
                        }
                    }
                    else {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                            MovementVector.y -= JumpReductor * Values[64].ParamValue * Time.deltaTime;
                        }
                    }
                }
                // A speed above -0.005 counts as rising or at the peak and shows clips 24/25; a
                // faster fall shows 26/27. The water and land branches pick the same clips.
                if (MovementVector.y > -0.005f) {
                    if (!InWater) {
                        CombatLeftRightAnimer(Anims[24].Text, Anims[25].Text);
                    }else {
                        CombatLeftRightAnimer(Anims[24].Text, Anims[25].Text);
                    }
                }
                else {
                    if (!InWater)
                    {
                        CombatLeftRightAnimer(Anims[26].Text, Anims[27].Text);
                    }
                    else {
                        CombatLeftRightAnimer(Anims[26].Text, Anims[27].Text);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Body of the Hurting state. On the ground it shows hurt clip 38/39; in the air it shows 3/4
    /// and applies gravity. NewStaggerMethod runs in both cases and returns Fight_States to
    /// Selecting once the deadline passes.
    /// </summary>
    private void FightStaterHurtingM()
    {
        if (GroundBelow)
        {
            CombatLeftRightAnimer(Anims[38].Text, Anims[39].Text);
            NewStaggerMethod();
        }
        else
        {
            CombatLeftRightAnimer(Anims[3].Text, Anims[4].Text);
            if (!InWater)
            {
                if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * 1f * Time.deltaTime;
                }
            }
            else
            {
                // In water the vertical speed is set outright each frame instead of being slowed
                // step by step. With a gravity of -9.81 that is about -8.18.
                MovementVector.y = Physics.gravity.y / 1.2f;
            }
            NewStaggerMethod();
        }
    }
    /// <summary>
    /// Picks the idle clip facing the enemy from three tiers. Tired in a fight is 132/133, tired
    /// outside a fight is 96/97, and the normal idle is 0/1. Tired means health under
    /// Lifer.MinLifeForTired or stamina under 3. When neither EnemyLeft nor EnemyRight is set, no
    /// clip starts.
    /// </summary>
    private void IdleAnimM() {
        if (Lifer.CurrentHealth < Lifer.MinLifeForTired || CurrStamina < 3)
        {
            if (Over_State == Player_States.Fighting)
            {
                // The tired balloon shows only when stamina is below Values[20], the same value
                // BurstSwordUseM takes as the sword's cost. Low health alone does not raise it.
                if (CurrStamina < Values[20].ParamValue) {
                    TiredBalloonMakerM(true);
                }
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[132].Text))
                    {
                        Animatrix.Play(Anims[132].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[133].Text))
                    {
                        Animatrix.Play(Anims[133].Text);
                    }
                }
            }
            else {
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[96].Text))
                    {
                        Animatrix.Play(Anims[96].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[97].Text))
                    {
                        Animatrix.Play(Anims[97].Text);
                    }
                }
            }
        }
        else {
            // Leaving the tired tier hides the balloon, but only in a fight; outside one, the
            // balloon is left as it is.
            if (Over_State == Player_States.Fighting) {
                TiredBalloonMakerM(false);
            }
            if (EnemyLeft)
            {
                if (!Animatrix.IsPlaying(Anims[0].Text))
                {
                    Animatrix.Play(Anims[0].Text);
                }
            }
            else if (EnemyRight)
            {
                if (!Animatrix.IsPlaying(Anims[1].Text))
                {
                    Animatrix.Play(Anims[1].Text);
                }
            }
        }
    }
    private void HurtingStateDelgatorM() {

    }
    private void PlayerUberFightingM() {
        
    }
    /// <summary>
    /// Its signature matches the animator's AnimationCompleted callback. It stops the animator and
    /// starts the normal idle, 0 or 1, facing the enemy.
    /// </summary>
    private void CombatHealDelgator(tk2dSpriteAnimator Mination, tk2dSpriteAnimationClip Clipper) {
        Animatrix.Stop();
        if (EnemyLeft)
        {
            Animatrix.Play(Anims[0].Text);
        }
        else if (EnemyRight)
        {
            Animatrix.Play(Anims[1].Text);
        }
    }
    /// <summary>
    /// Takes crouch and jump flags as parameters. While not CombatJumped, it plays the duck or idle
    /// clip, and a jump flag sets the deadline Max_Jump_Time. While CombatJumped, it holds the
    /// vertical speed at Jump_Speed, or at Movement_Speed / 4 × 4.2 in water. For example, a
    /// Movement_Speed of 4 gives 4.2.
    /// </summary>
    private void GroundCombattingM(bool CrouchInput,bool JumpInput) {
        if (!CombatJumped)
        {
            if (CrouchInput)
            {
                if (!IsAttacking && !Defending)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[36].Text))
                        {
                            Animatrix.Play(Anims[36].Text);
                        }
                        else
                        {
                            // The state switches only on a later frame, once the clip is already
                            // playing. On the frame the duck starts, the old state still stands.
                            if (CurrBattleState != PlayerBattleStates.Ducking)
                            {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[37].Text))
                        {
                            Animatrix.Play(Anims[37].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Ducking)
                            {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                }
            }
            else
            {
                if (!IsAttacking)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[0].Text))
                        {
                            // Starts the idle clip that faces the enemy.
                            Animatrix.Play(Anims[0].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Grounded)
                            {
                                CurrBattleState = PlayerBattleStates.Grounded;
                            }
                        }
                    }
                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[1].Text))
                        {
                            Animatrix.Play(Anims[1].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Grounded)
                            {
                                CurrBattleState = PlayerBattleStates.Grounded;
                            }
                        }
                    }
                    if (JumpInput)
                    {
                        if (!InWater)
                        {
                            // Worked example: with CombatJumpTime 0.5 at Time.time 10, the
                            // deadline is 10.5 on land and 10.7 in water, where the window is 1.4
                            // times longer.
                            Max_Jump_Time = Time.time + CombatJumpTime;
                        }
                        else {
                            Max_Jump_Time = Time.time + CombatJumpTime*1.4f;
                        }
                    }
                }
            }

        }
        else
        {
            if (!InWater)
            {
                // The whole vector is rebuilt only when y differs, and x and z are carried over.
                if (MovementVector.y != Jump_Speed)
                {
                    MovementVector = new Vector3(MovementVector.x, Jump_Speed, MovementVector.z);
                }
            }
            else {
                if (MovementVector.y != (Movement_Speed / 4f) * 4.2f) {
                    MovementVector = new Vector3(MovementVector.x, (Movement_Speed / 4f) * 4.2f, MovementVector.z);
                }
            }
        }
    }
    /// <summary>
    /// Plays LeftAnim when EnemyLeft is set, otherwise RightAnim when EnemyRight is set, and never
    /// restarts a clip that is already playing. EnemyLeft takes precedence when both are set, and
    /// nothing plays when neither is.
    /// </summary>
    private void CombatLeftRightAnimer(string LeftAnim,string RightAnim) {
        if (EnemyLeft)
        {
            if (!Animatrix.IsPlaying(LeftAnim))
            {
                Animatrix.Play(LeftAnim);
            }
        }
        else if (EnemyRight)
        {
            if (!Animatrix.IsPlaying(RightAnim))
            {
                Animatrix.Play(RightAnim);
            }
        }
    }
    /// <summary>
    /// Locking pins the battle HUD's height through its FixInY at 0.168 above the player; unlocking
    /// releases it. CombatLocked makes repeated calls with the same argument do nothing, so the
    /// height is captured once, at the moment of locking.
    /// </summary>
    private void CombatHudLockerUnlocker(bool WannaLock) {
        if (WannaLock) {
            if (!CombatLocked) {
                FixInY FixY = Battle_HUD.GetComponent<FixInY>();
                FixY.Posy = transform.position.y+0.168f;
                FixY.Fixeed = true;
                CombatLocked = true;
            }
        }else {
            if (CombatLocked) {
                FixInY FixY = Battle_HUD.GetComponent<FixInY>();
                FixY.Fixeed = false;
                CombatLocked = false;
            }
        }
    }
    /// <summary>
    /// The comparison only skips a redundant write; the result is the same as assigning
    /// StateToMake.
    /// </summary>
    private void CombattingPreStateMaker(PlayerBattleStates StateToMake) {
        if (PreBatttleState != StateToMake) {
            PreBatttleState = StateToMake;
        }
    }
    /// <summary>
    /// Entry into Damaged is detected through PreBatttleState. The first call sets the deadline
    /// Values[10] to now plus Values[9], plays the hurt sound and marks Damaged. After the
    /// deadline, the state goes to Ducking or Grounded by input, or Airborne in the air. Example:
    /// with Values[9] at 0.6 and a hit at 12, the player leaves Damaged on the first frame after
    /// 12.6.
    /// </summary>
    private void StaggerMethod() {
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
            Values[10].ParamValue = Time.time + Values[9].ParamValue;
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[10].Clip);
            PreBatttleState = PlayerBattleStates.Damaged;
        }
        if (Time.time > Values[10].ParamValue)
        {
            if (GroundBelow)
            {
                switch (CurrentInput)
                {
                    case InputType.PcController:
                        // Only the pad path also honours CheckCompareForBelowY; mouse and keyboard
                        // look at the Combat Y axis alone.
                        if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                    case InputType.MouseAndKey:
                        if (Input.GetAxis("Combat Y") < -0.5f)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                }
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
        }
    }
    /// <summary>
    /// The stagger used by the Hurting state. On entry it stops both audio sources, starts the
    /// combat spasm, puts the sling away and releases an active shield, all before the hurt sound.
    /// Seiked is cleared so that the camera shake can fire once during this stagger.
    /// </summary>
    private void NewStaggerMethod() {
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
           
            Trackingtong.AuSourceStopper(AuSource1);
            Trackingtong.AuSourceStopper(AuSource2);
            Trackingtong.MakeCombatSpasmM();
            
            Seiked = false;
            Values[10].ParamValue = Time.time + Values[9].ParamValue;
            if (SlingObjts.activeInHierarchy)
            {
                SlingObjts.SetActive(false);
            }
            if (PlayerShield.activeInHierarchy)
            {
                ShieldReleaseM();
            }
            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[10].Clip);
            PreBatttleState = PlayerBattleStates.Damaged;
        }
        // Unlike StaggerMethod, leaving the stagger here also returns Fight_States to Selecting,
        // which ends the Hurting state.
        if (Time.time > Values[10].ParamValue)
        {
            if (GroundBelow)
            {
                switch (CurrentInput)
                {
                    case InputType.PcController:
                        if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                    case InputType.MouseAndKey:
                        if (Input.GetAxis("Combat Y") < -0.5f)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                }
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
            Fight_States = Fighting_States.Selecting;
        }else {
            // Until the deadline, each frame retries until MakeCombatSpasmPlayerM returns true.
            // The camera then shakes with Values[42], Values[43] and CombatDamageCurve, and Seiked
            // blocks any further shake.
            if (!Seiked) {
                if (Trackingtong.MakeCombatSpasmPlayerM()) {
                    Trackingtong.ShakeTheCamM(Values[42].ParamValue, Values[43].ParamValue, CombatDamageCurve);
                    Seiked = true;
                }
            }
        }
    }
    /// <summary>
    /// A coroutine, so it only runs when started with StartCoroutine. It waits 0.35 s of scaled
    /// time and then sets the player back to exploring.
    /// </summary>
    public IEnumerator PlayerResetter() {
        yield return new WaitForSeconds(0.35f);
        Over_State = Player_States.Exploring;
    }
    /// <summary>
    /// With CheckTime set, spawns are throttled to one per Values[19] seconds through
    /// MaxDustRunTimer. For example, with Values[19] at 0.25, a spawn at 3.0 blocks the next until
    /// 3.25. Without CheckTime there is no throttle, and the timer is left untouched.
    /// </summary>
    public void SpawnDustersM(Dusters ToSpawn,bool CheckTime) {
        if (CheckTime)
        {
            if (Time.time >= MaxDustRunTimer)
            {
                SpawnGroundEffectFab(ToSpawn);
                MaxDustRunTimer = Time.time + Values[19].ParamValue;
            }
        }
        else
        {
            SpawnGroundEffectFab(ToSpawn);
        }
    }
    /// <summary>
    /// Uses the same MaxDustRunTimer as SpawnDustersM, so the player's timed dust and the other
    /// object's timed dust share one rate limit.
    /// </summary>
    public void SpawnDustersForOtherM(Dusters ToSpawn, bool CheckTime,GameObject OtherObjt)
    {
        if (CheckTime)
        {
            if (Time.time >= MaxDustRunTimer)
            {
                SpawnGroundEffectForOtherFab(ToSpawn,OtherObjt);
                MaxDustRunTimer = Time.time + Values[19].ParamValue;
            }
        }
        else
        {
            SpawnGroundEffectForOtherFab(ToSpawn, OtherObjt);
        }
    }
    /// <summary>
    /// Casts down from the player up to GroundDiff on GroundMask and picks the effect pair from the
    /// hit floor's soil. Normal gives dust, while Snow and Sand go through FinalGroundEffect2M with
    /// an offset. No hit, or no FloorTypeScr, falls back to dust. A soil type with no case spawns
    /// nothing.
    /// </summary>
    private void SpawnGroundEffectFab(Dusters ToSpawnist) {
        if (Physics.Raycast(transform.position, -transform.up, out Hitter, GroundDiff, GroundMask.value))
        {
            if (Hitter.collider.gameObject.GetComponent<FloorTypeScr>())
            {
                switch (Hitter.collider.gameObject.GetComponent<FloorTypeScr>().SoilType)
                {
                    case FloorTypeScr.SoilTypes.Normal:
                        FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
                        break;
                    case FloorTypeScr.SoilTypes.Snow:
                        FinalGroundEffect2M(ToSpawnist, LeftSnower, RightSnower);
                        break;
                    case FloorTypeScr.SoilTypes.Sand:
                        FinalGroundEffect2M(ToSpawnist, LeftSander, RightSander);
                        break;
                }
            }
            else {
                FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
            }
        }else {
            FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
        }
    }
    /// <summary>
    /// The soil is read from the floor under the player, not under OtherObjt. Unlike the player's
    /// version, snow and sand get no extra offset here.
    /// </summary>
    private void SpawnGroundEffectForOtherFab(Dusters ToSpawnist,GameObject OtherObjt)
    {
        if (Physics.Raycast(transform.position, -transform.up, out Hitter, GroundDiff, GroundMask.value))
        {
            if (Hitter.collider.gameObject.GetComponent<FloorTypeScr>())
            {
                switch (Hitter.collider.gameObject.GetComponent<FloorTypeScr>().SoilType)
                {
                    case FloorTypeScr.SoilTypes.Normal:
                        FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster,OtherObjt);
                        break;
                    case FloorTypeScr.SoilTypes.Snow:
                        FinalGroundEffectForOtherM(ToSpawnist, LeftSnower, RightSnower, OtherObjt);
                        break;
                    case FloorTypeScr.SoilTypes.Sand:
                        FinalGroundEffectForOtherM(ToSpawnist, LeftSander, RightSander, OtherObjt);
                        break;
                }
            }
            else
            {
                FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster,OtherObjt);
            }
        }
        else
        {
            FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster, OtherObjt);
        }
    }
    /// <summary>
    /// Nothing spawns while this object's Renderer is disabled.
    /// </summary>
    private void FinalGroundEffectM(Dusters Spawnist,Component Lefter,Component Righter) {
        if (GetComponent<Renderer>().enabled) {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    SpawnCOmpAtObtPosM(Lefter,LeftDust.transform.position);
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position);
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                    break;
            }
        }
    }
    /// <summary>
    /// The foot points' offsets from the player are reapplied at OtherObjt. Example: LeftDust at
    /// (1.8, 0.2, 0) with the player at (2, 1, 0) gives an offset of (-0.2, -0.8, 0), added to
    /// OtherObjt's position. Spawning still depends on the player's own Renderer.
    /// </summary>
    private void FinalGroundEffectForOtherM(Dusters Spawnist, Component Lefter, Component Righter,GameObject OtherObjt)
    {
        Vector3 SpawnOffestForLeft = LeftDust.transform.position-transform.position;
        Vector3 SpawnOffestForRight = RightDust.transform.position-transform.position;
        if (GetComponent<Renderer>().enabled)
        {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    SpawnCOmpAtObtPosM(Lefter, OtherObjt.transform.position+SpawnOffestForLeft);
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, OtherObjt.transform.position + SpawnOffestForRight);
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, OtherObjt.transform.position + SpawnOffestForLeft);
                    SpawnCOmpAtObtPosM(Righter, OtherObjt.transform.position + SpawnOffestForRight);
                    break;
            }
        }
    }
    /// <summary>
    /// GroundParticlersOffsit is mirrored on x: the left point gets +x and the right point gets -x,
    /// with the same y. With (0.1, 0.05), the left moves by (0.1, 0.05, 0) and the right by (-0.1,
    /// 0.05, 0).
    /// </summary>
    private void FinalGroundEffect2M(Dusters Spawnist, Component Lefter, Component Righter)
    {
        if (GetComponent<Renderer>().enabled)
        {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position+new Vector3(GroundParticlersOffsit.x,GroundParticlersOffsit.y,0));
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position + new Vector3(GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    break;
            }
        }
    }
    /// <summary>
    /// Takes a pooled copy at the given position, using the player's rotation.
    /// </summary>
    private void SpawnCOmpAtObtPosM(Component ToSpawn,Vector3 Poster) {
        ObjectPool.Spawn(ToSpawn, Poster, transform.rotation);
    }
    /// <summary>
    /// Builds a centre ahead of the player by Values[27] on the enemy's side, raised by Values[28]
    /// and moved in z by Values[29], then puts one puff Values[30] to each side of it. Example:
    /// player x at 5, Values[27] at 0.3, Values[30] at 0.1 and the enemy to the right give puffs at
    /// x 5.2 and 5.4. When neither flag is set, the centre stays at (0, 0, 0); when both are, the
    /// left side wins because it is written last.
    /// </summary>
    private void SpawnHammerDustM() {
        Vector3 HammerDustPos = new Vector3();
        if(EnemyRight)
            HammerDustPos = new Vector3(transform.position.x + Values[27].ParamValue, transform.position.y + Values[28].ParamValue, transform.position.z + Values[29].ParamValue);
        if(EnemyLeft)
            HammerDustPos = new Vector3(transform.position.x - Values[27].ParamValue, transform.position.y + Values[28].ParamValue, transform.position.z + Values[29].ParamValue);
        ObjectPool.Spawn(LeftDuster, new Vector3(HammerDustPos.x - Values[30].ParamValue, HammerDustPos.y, HammerDustPos.z), transform.rotation);
        ObjectPool.Spawn(RightDuster, new Vector3(HammerDustPos.x + Values[30].ParamValue, HammerDustPos.y, HammerDustPos.z), transform.rotation);
    }
    /// <summary>
    /// Applies MovementVector as the Rigidbody's velocity for one of four facings. The yaw is
    /// snapped to the facing, and the world axis across the view is frozen: Z at 0 and 180, X at 90
    /// and 270. Local x is then mapped to world space: to -z at Left90, to -x at Back180, and to +z
    /// at Right270.
    /// </summary>
    private void TestMove3D() {
        float Test = transform.rotation.eulerAngles.y;
        switch (CurrRott) 
        {
            case PlayerRotts.Normal0:
                KeepPlayerRottAt(0);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                GetComponent<Rigidbody>().velocity = MovementVector;
                break;
            case PlayerRotts.Left90:
                KeepPlayerRottAt(90);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
                GetComponent<Rigidbody>().velocity = new Vector3(MovementVector.z, MovementVector.y, -MovementVector.x);
                break;
            case PlayerRotts.Back180:
                KeepPlayerRottAt(180);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                GetComponent<Rigidbody>().velocity = new Vector3(-MovementVector.x, MovementVector.y, MovementVector.z);
                break;
            case PlayerRotts.Right270:
                KeepPlayerRottAt(270);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
                GetComponent<Rigidbody>().velocity = new Vector3(MovementVector.z, MovementVector.y, MovementVector.x);
                break;
        }
    }
    /// <summary>
    /// Sets only the yaw, zeroes x and keeps z. The float comparison is exact, so any drift away
    /// from KeepAt triggers a rewrite.
    /// </summary>
    private void KeepPlayerRottAt(float KeepAt) {
        if (transform.rotation.eulerAngles.y != KeepAt)
        {
            transform.rotation = Quaternion.Euler(0, KeepAt, transform.rotation.eulerAngles.z);
        }
    }
    /// <summary>
    /// Switches every entry of LightObjts on or off together.
    /// </summary>
    public void TurnLightsM(bool ToMake) {
        for (int i = 0; i < LightObjts.Length; i++) {
            LightObjts[i].gameObject.SetActive(ToMake);
        }
    }
    /// <summary>
    /// Spawns the miss marker at the touched enemy and plays CharacterSounds[30]. Two enemy types
    /// also react: DavidBlowie dodges and Larvies turn.
    /// </summary>
    public void MissShowingM() {
        ObjectPool.Spawn(MissObjt, TouchedEnemy.transform.position);
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[30].Clip);
        if (TouchedEnemy != null && TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
        {
            EnemyHealthPointsScript InEnemy = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            switch (InEnemy.TypeOfEnemy) {
                case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                    InEnemy.MakeBlowieDodgeM();
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
                    InEnemy.TurnTheLarvieM();
                    break;
            }
        }
    }
    /// <summary>
    /// Spawns 0.11 below the player's position, with x rotated 270 degrees.
    /// </summary>
    public void SpawnHealingPaticlesM() {
        ObjectPool.Spawn(HealingParticles, transform.position + new Vector3(0, -0.11f, 0), Quaternion.Euler(270f, 0, 0));
    }
    public void SpawnAntidotePaticlesM()
    {
        ObjectPool.Spawn(AntidoteParticles, transform.position + new Vector3(0, -0.11f, 0), Quaternion.Euler(270f, 0, 0));
    }
    /// <summary>
    /// For a non-hero, once Jumped is set and Time.time is past Values[94], a fresh press of button
    /// 0 sets ChuteRelease. It stays set until the button is let go. A press made before that time
    /// is ignored, because GetButtonDown is true only on its first frame.
    /// </summary>
    private void JumpingChuteAblingM() {
        if (!IsHero)
        {
            if (Jumped && Time.time > Values[94].ParamValue)
            {
                if (!ChuteRelease)
                {
                    if (Input.GetButtonDown("joystick button 0"))
                    {
                        ChuteRelease = true;
                    }
                }
                else
                {
                    if (!Input.GetButton("joystick button 0"))
                    {
                        ChuteRelease = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// One frame of a fight outside burst mode, by Fight_States. Starting waits for the landing.
    /// Selecting runs the battle movement (PlayerBattleStatesSetter), the commands
    /// (CombatInputDetectM) and the shield (OverShieldFightingM, CounterAndDefenseM). A weapon is
    /// prepped, held while its button stays down and struck when it is let go; the strike runs
    /// NewMainFightCommandMethod every frame until AttackCompleteDelgate hands back to Selecting.
    /// Hurting staggers, Healing and Bribing wait for their clip, and OtherFigthing waits out the
    /// hold an enemy put on the player.
    /// </summary>
    private void NonBurstOverCombatM() {
        // Runs on every frame before the state switch, whatever the fight state is.
        NewCombatAttackDetectM();
        switch (Fight_States) {
            case Fighting_States.Starting:
                if (GroundBelow) {
                    Fight_States = Fighting_States.Selecting;
                }
                break;
            case Fighting_States.Selecting:
                PlayerBattleStatesSetter();
                CombatInputDetectM();
                OverShieldFightingM();
                CounterAndDefenseM();
                break;
            case Fighting_States.PreppingSling:
                // Each frame reassigns AnimationCompleted, so the weapon's prep delegator runs
                // when the current clip ends. Fight_States stays here until then.
                Animatrix.AnimationCompleted = SlingPreppingDelgator;
                break;
            case Fighting_States.PreppingSword:
                Animatrix.AnimationCompleted = SwordPreppingDelgator;
                break;
            case Fighting_States.PreppingHammer:
                Animatrix.AnimationCompleted = HammerPreppingDelgator;
                break;
            case Fighting_States.HoldingSling:
                // The sling uses button 3, the sword button 2 and the hammer button 1. Each
                // release picks that weapon's left or right strike clip.
                CombatReleaseM("joystick button 3", Anims[46].Text, Anims[49].Text);
                break;
            case Fighting_States.HoldingSword:
                SwordChargingM();
                CombatReleaseM("joystick button 2", Anims[52].Text, Anims[55].Text);
                break;
            case Fighting_States.HoldingHammer:
                // Only the hammer plays a sound at the moment of release.
                if (CombatReleaseM("joystick button 1", Anims[58].Text, Anims[61].Text)) {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[38].Clip);
                }
                break;
            case Fighting_States.Attacking:
                NewMainFightCommandMethod();
                break;
            case Fighting_States.Hurting:
                FightStaterHurtingM();
                break;
            case Fighting_States.Healing:
                // Anims[16] and [17] are the cure clips CombatPotionMethod plays.
                if (Animatrix.IsPlaying(Anims[16].Text) || Animatrix.IsPlaying(Anims[17].Text)) {
                    // The handler returns to idle when the cure ends. The next frame sees no cure
                    // clip and returns to Selecting.
                    Animatrix.AnimationCompleted = CombatHealDelgator;
                }
                else {
                    Fight_States = Fighting_States.Selecting;
                }
                break;
            case Fighting_States.Bribing:
                // Anims[116] and [117] are the bribe clips CombatBribeInputPressM plays.
                if (!Animatrix.IsPlaying(Anims[116].Text) && !Animatrix.IsPlaying(Anims[117].Text)) {
                    Fight_States = Fighting_States.Selecting;
                }
                break;
            case Fighting_States.OtherFigthing:
                OtherFightingM();
                break;
        }
    }
    /// <summary>
    /// Lets a held weapon go once its button is up: the strike clip facing the enemy starts and
    /// the state turns to Attacking. Returns whether it struck.
    /// </summary>
    private bool CombatReleaseM(string Button, string LeftAnim, string RightAnim) {
        // The release is found by polling GetButton each frame, so it fires on the first frame the
        // button reads up. When neither side flag is set, no clip starts, but the state still
        // turns to Attacking.
        bool Released = false;
        if (!Input.GetButton(Button)) {
            if (EnemyLeft) {
                Animatrix.Play(LeftAnim);
            }
            else if (EnemyRight) {
                Animatrix.Play(RightAnim);
            }
            Fight_States = Fighting_States.Attacking;
            Released = true;
        }
        return Released;
    }
    /// <summary>
    /// Enemy holds that take the player out of the fight for a while: a banana slip and being
    /// soiled (MonkanProjectileScr), a web (ItzySpitFabScr), a Masked Kid's parry
    /// (EnemyHealthPointsScript). Each sets its OtherCombatStates value, which StaminaChargeM and
    /// PlayerShieldScr read, for the stagger time in Values[9].
    /// </summary>
    public void MakeCombatFallM() {
        OtherCombatStateMakerM(OtherCombatStates.Fallen);
    }
    public void MakeShitCoveredM() {
        OtherCombatStateMakerM(OtherCombatStates.CoveredInShit);
    }
    public void MakeWebStuckM() {
        OtherCombatStateMakerM(OtherCombatStates.WebStuck);
    }
    /// <summary>
    /// Goes through the same path and deadline as the holds above.
    /// </summary>
    public void MakeBloodSuckM() {
        OtherCombatStateMakerM(OtherCombatStates.BloodSucked);
    }
    private void OtherCombatStateMakerM(OtherCombatStates ToState) {
        // Values[10] is the same deadline the stagger methods use.
        Values[10].ParamValue = Time.time + Values[9].ParamValue;
        // Once Fight_States is OtherFigthing, each following frame goes to OtherFightingM until
        // the deadline.
        CurrOtherCombatState = ToState;
        Fight_States = Fighting_States.OtherFigthing;
    }
    /// <summary>
    /// While held, the player shows the hurt clip for the ground or the air and falls as when
    /// hurt; once the deadline passes the player can choose again.
    /// </summary>
    private void OtherFightingM() {
        if (GroundBelow) {
            CombatLeftRightAnimer(Anims[38].Text, Anims[39].Text);
        }
        else {
            CombatLeftRightAnimer(Anims[3].Text, Anims[4].Text);
            // Uses the land rate and floor whether or not InWater is set.
            if (MovementVector.y > Physics.gravity.y * AvityMult) {
                MovementVector.y -= JumpReductor * Time.deltaTime;
            }
        }
        // The wait is Values[9] seconds from the Make call. Another Make call during the wait
        // pushes the deadline back.
        if (Time.time > Values[10].ParamValue) {
            Fight_States = Fighting_States.Selecting;
        }
    }
    /// <summary>
    /// One frame of burst mode. Stamina runs out at BurstStaminaConsumeSpeed a frame (what
    /// StaminaChargeM gives back meanwhile is matched by PlayerStaminaManagerScr) and the mode
    /// ends with it. The sword button strikes at once (BurstSwordUseM, BurstDamageProcessMethod);
    /// between the entry and strike clips the burst idle plays (84 left, 85 right).
    /// </summary>
    private void BurstingOverCombatM() {
        // Drains a fixed amount per call, so the rate per second depends on the frame rate. For
        // example, 0.1 per frame at 60 fps is 6 per second.
        CurrStamina -= BurstStaminaConsumeSpeed;
        // Clamped to 0 before burst mode ends, so no negative stamina is left.
        if (CurrStamina <= 0f) {
            CurrStamina = 0f;
            EndBurstModeM();
        }
        else {
            // IsAttacking follows only the burst strike clips, 80 and 81. Busy also covers 82 and
            // 83, and while it is true neither input nor the idle clip is handled.
            IsAttacking = Animatrix.IsPlaying(Anims[80].Text) || Animatrix.IsPlaying(Anims[81].Text);
            bool Busy = IsAttacking || Animatrix.IsPlaying(Anims[82].Text) || Animatrix.IsPlaying(Anims[83].Text);
            if (!Busy) {
                // A press made while Busy is dropped, not queued, since GetButtonDown is true only
                // on the frame the button goes down.
                if (Input.GetButtonDown("joystick button 2")) {
                    BurstSwordUseM();
                    BurstDamageProcessMethod();
                }
                else {
                    CombatLeftRightAnimer(Anims[84].Text, Anims[85].Text);
                }
            }
        }
    }
    /// <summary>
    /// A burst strike: the burst sword clip (80 left, 81 right) with the sword's cost kept
    /// pending, to be paid only if the strike misses the beat (BurstStaminaPenaltyM).
    /// </summary>
    public void BurstSwordUseM() {
        Attack_HUD_Select = Attack_HUD_Objects.Sword;
        // Mathf.RoundToInt rounds halves to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
        AttackStaminaConsume = Mathf.RoundToInt(Values[20].ParamValue);
        if (EnemyLeft) {
            Animatrix.Play(Anims[80].Text);
        }
        else if (EnemyRight) {
            Animatrix.Play(Anims[81].Text);
        }
    }
    /// <summary>
    /// Burst mode's effects around the player: the aura, light and particle fabs in BurstFabs
    /// (NotesEffectsMethod finds the particle one by its clone name).
    /// </summary>
    public void BurstFabSpawningM() {
        // One spawn per entry at the player's position, with no rotation passed.
        for (int i = 0; i < BurstFabs.Length; i++) {
            ObjectPool.Spawn(BurstFabs[i], transform.position);
        }
    }
    /// <summary>
    /// Leaves burst mode, when stamina runs out or a boss phase ends it (MrStitchesSackFigthScr):
    /// back on the ground or in the air, the burst notes start over and the player can choose
    /// again.
    /// </summary>
    public void EndBurstModeM() {
        if (GroundBelow) {
            CurrBattleState = PlayerBattleStates.Grounded;
        }
        else {
            CurrBattleState = PlayerBattleStates.Airborne;
        }
        // Resetting the note count and beat multiplier makes the next burst start its notes from
        // scratch.
        NotesCounter = 0;
        BeatMult = 1f;
        IsAttacking = false;
        Fight_States = Fighting_States.Selecting;
    }
    /// <summary>
    /// The sling stays in hand only while it is held or thrown.
    /// </summary>
    private void CombatOtherObjtsManagerM() {
        // Outside HoldingSling, and outside an Attacking state with the slingshot selected, the
        // sling objects are switched off every frame.
        if (Fight_States != Fighting_States.HoldingSling && !(Fight_States == Fighting_States.Attacking && Attack_HUD_Select == Attack_HUD_Objects.Slingshot)) {
            Trackingtong.ObjectCheckDisabler(SlingObjts);
        }
    }
    /// <summary>
    /// The battle HUD shows once the player stands in the fight, as TutorialScr does on landing;
    /// CombatHudLockerUnlocker then pins its height.
    /// </summary>
    private void BattleHudPositionerM() {
        // The HUD is only ever enabled here, once GroundBelow holds. Leaving the air again does
        // not hide it.
        if (GroundBelow) {
            Trackingtong.ObjectCheckEnabler(Battle_HUD);
        }
    }
    /// <summary>
    /// The burst prompt shows only once burst is unlocked.
    /// </summary>
    private void BurstInputObjectAblerM() {
        // Checked each call, so unlocking burst mid-fight shows the prompt on the next frame.
        if (CanBurstUse) {
            Trackingtong.ObjectCheckEnabler(BurstInputObjt);
        }
        else {
            Trackingtong.ObjectCheckDisabler(BurstInputObjt);
        }
    }
    /// <summary>
    /// The fight is over once the touched enemy has no HP left: its DeadEnemyScript (the battle's
    /// end, kept off until now) plays the death and gives the drops and, as Defeated, the
    /// experience; the camera's victory effect runs, as ItormonHelperScr starts it, and the
    /// player explores again. The enemy leaves combat when it sees that (EnemyHealthPointsScript.Update).
    /// </summary>
    private void BattleEndCheckM() {
        if (TouchedEnemy != null && TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().HP <= 0) {
                // A factory enemy's ItormonHelperScr ends its own defeat (experience, drops, effect).
                if (!TouchedEnemy.GetComponent<ItormonHelperScr>()) {
                    TouchedEnemy.GetComponent<DeadEnemyScript>().Defeated = true;
                    TouchedEnemy.GetComponent<DeadEnemyScript>().enabled = true;
                    GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;
                }
                // A world enemy's pref ("WorldEnemy" + i, 1 alive) is the one its PrefEnabler hides it by: 0 is beaten.
                if (TouchedEnemy.GetComponent<PrefEnabler>()) {
                    PlayerPrefs.SetInt(TouchedEnemy.GetComponent<PrefEnabler>().PrefToCheck, 0);
                }
                // The player goes back to exploring on the same frame the enemy's HP reaches zero
                // or below, for both kinds of enemy.
                Over_State = Player_States.Exploring;
            }
        }
    }
    /// <summary>
    /// One of the two hurt voices at random, as PlayerTrackingFunctions.SoundPlayerDamageM picks
    /// them.
    /// </summary>
    public void PlayRandomDamageSound() {
        // The result is switched on 0 and 1 only; any other value plays no sound.
        switch (Trackingtong.RandomizerMethod(2, 0, 2000, 0)) {
            case 0:
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[10].Clip);
                break;
            case 1:
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[29].Clip);
                break;
        }
    }
}
