using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {
    void Update () {
        // Only the first connected joystick name is checked. With no joystick at all, input falls
        // back to keyboard.
        if (Input.GetJoystickNames().Length > 0) {
            if (Input.GetJoystickNames()[0].Equals("MotioninJoy Virtual Game Controller")) {
                CurrentInput = InputType.PcController;
            }
        } else if (Input.GetJoystickNames().Length == 0) {
            CurrentInput = InputType.MouseAndKey;
        }
        XInputter = Input.GetAxis("X axis");
        YInputter = Input.GetAxis("Y axis");
        if (BeatBox == null && GameObject.FindGameObjectWithTag("BeatBox")) {
            BeatBox = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>();
        }
        if (AfterPause == true && Time.time > AfterPauseTimeHolder) {
            AfterPause = false;
        }
        // Drawn prefabs are cleared only once per state change, and not when entering Other or
        // while the inventory is open.
        if (PrevOverState != Over_State) {
            if (DrawManagerScr.Drawer != null && Over_State != Player_States.Other && PInventory.enabled == false) {
                DrawManagerScr.Drawer.ClearThePrefabsM();
            }
            PrevOverState = Over_State;
        }
        Trackingtong.CheckIfControllerConnectedM (ref CurrentInput);
        GroundChecker ();
        StaminaChargeM ();
        Xlimittermethod ();
        TrailerAblerM ();
        // DoGroundChecks false means water physics. There the player counts as grounded only
        // outside rapid water, and a lack of ground means swimming rather than airborne.
        if(GroundBelow == true) {
            if (DoGroundChecks == true) {
                MakeExpStateM (Exploring_States.Grounded);
            }
            if (DoGroundChecks == false && InRapidWater == false) {
                MakeExpStateM(Exploring_States.Grounded);
            }
        }
        else {
            if (DoGroundChecks == true) {
                MakeExpStateM(Exploring_States.Airborne);
            }
            if (DoGroundChecks == false) {
                if(WaterBottom == true) {
                    WaterBottom = false;
                }
                MakeExpStateM(Exploring_States.Swinming);
            }
        }
        if(Over_State != Player_States.FacePlanting && Over_State != Player_States.Fighting && Over_State != Player_States.Other) {
            Trackingtong.ObjectCheckDisabler(StickedTapPresser);
        }
        // While exploring, all combat state, HUD selection and temporary flags are reset every
        // frame, so each fight starts from defaults.
        if(Over_State == Player_States.Exploring) {
            Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = false;
            DeactivateNumbers();
            Battle_HUD.SetActive(false);
            CurrBattleState = PlayerBattleStates.Grounded;
            Fight_States = Fighting_States.Selecting;
            Battle_HUD_Select = Battle_HUD_Objects.Attack;
            Battle_Attack_HUD.SetActive(false);
            Attack_HUD_Select = Attack_HUD_Objects.Sword;
            EnemyLeft = false;
            EnemyRight = false;
            TouchedEnemy = null;
            IsAttacking = false;
            CanBribe = false;
            Incorruptible = false;
            Faceplanted = false;
            DelegateOtherToInteract = false;
            BeatMult = 1.0f;
            if (PlayerShield.activeInHierarchy) {
                Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
            }
            if(InteractState != InteractingStates.Normal) {
                InteractState = InteractingStates.Normal;
            }
            if (SlingObjts.activeInHierarchy) {
                SlingObjts.SetActive(false);
            }
            CombatHudLockerUnlocker(false);
        }
        if (Over_State == Player_States.Fighting) {
            if(GroundBelow) {
                CombatHudLockerUnlocker(true);
            }
            if (TouchedEnemy != null && CanTalkUse == true) {
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
                    if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking ||
                        TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.ManualCOntrol) {
                        if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanTalk == false) {
                            Dialog.SetActive(false);
                            CanDialog = false;
                        }
                        else {
                            Dialog.SetActive(true);
                            CanDialog = true;
                        }
                    }
                    else {
                        Dialog.SetActive(false);
                        CanDialog = false;
                    }
                }
                else {
                    Dialog.SetActive(false);
                    CanDialog = false;
                }
            }
            // Count inventory items with ItemID 2. The text is written only when it changes, which
            // avoids redrawing the UI label every frame.
            RunCunt = 0;
            foreach (ItemAspects i in PInventory.Inventory) {
                if(i.ItemID == 2) {
                    RunCunt++;
                }
            }
            string s = RunCunt.ToString();
            if (RunnersText.text != s) {
                RunnersText.text = s;
            }
            BattleHudPositionerM ();
            BurstInputObjectAblerM ();
            BattleEndCheckM ();
            // While the fight is starting, jump physics keep running so the player can land on the
            // enemy.
            if (Fight_States == Fighting_States.Starting) {
                JumpSpeedM (); //i necesito esta speed y gravity para ya encima del enemigo
            }
        } else {
            TiredBalloonMakerM (false);
        }
        if(Over_State == Player_States.Interacting && Battle_HUD.activeInHierarchy == true) {
            Battle_Attack_HUD.SetActive(false);
            Battle_HUD.SetActive(false);
            DeactivateNumbers();
        }
        if (Over_State != Player_States.Fighting) {
            if(Exp_State == Exploring_States.Swinming) {
                // Runs once on entering the swimming state. Entering the water from the ground
                // without holding jump sets WaterRestrict.
                if(PreExpState != Exploring_States.Swinming) {
                    if(PreExpState == Exploring_States.Grounded) {
                        if (InWater) {
                            if (!Input.GetButton("joystick button 0")) {
                                WaterRestrict = true;
                            }
                        }
                    }
                    PreExpState = Exploring_States.Swinming;
                }
                Jumped = false;
                Falling = false;
                if (Over_State == Player_States.Exploring) {
                    SwimSpeedM ();
                }
                else if (Over_State == Player_States.Interacting) {
                    // Pull vertical speed toward a fixed target from both sides. Above the target
                    // it drops at the Values[65] rate and below it rises at the Values[67] rate,
                    // so it settles on gravity * AvityMult * Values[66].
                    if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                        MovementVector.y -= (JumpReductor * Values[65].ParamValue) * Time.deltaTime;
                    }
                    if (MovementVector.y < Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                        MovementVector.y += (JumpReductor * Values[67].ParamValue) * Time.deltaTime;
                    }
                }
                else {
                    // With CheckCompareForBelowY true, speed is only reduced and never raised.
                    // Otherwise it settles on a target scaled by Values[62].
                    if (CheckCompareForBelowY()) {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                            MovementVector.y -= (JumpReductor * Values[65].ParamValue) * Time.deltaTime;
                        }
                    }
                    else {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[62].ParamValue) {
                            MovementVector.y -= (JumpReductor * Values[64].ParamValue) * Time.deltaTime;
                        }
                        if (MovementVector.y < Physics.gravity.y * AvityMult * Values[62].ParamValue) {
                            MovementVector.y += (JumpReductor * Values[67].ParamValue) * Time.deltaTime;
                        }
                    }
                }
                CurWater = base.transform.position.y;
                // Swim direction comes from the change in y since the last frame. PreWater only
                // moves when y changes, so each comparison is against the last position that
                // differed.
                if (CurWater < PreWater) {
                    WaterDescend = true;
                    WaterAscend = false;
                    PreWater = CurWater;
                }
                else if (CurWater > PreWater) {
                    WaterDescend = false;
                    WaterAscend = true;
                    PreWater = CurWater;
                }
                else if (WaterDescend == false && WaterAscend == false) {
                    WaterDescend = true;
                    WaterAscend = false;
                    PreWater = CurWater;
                }
                // At the water bottom the baseline resets to the current height and both direction
                // flags clear. MaximunWater then sits WaterDiff above this point.
                if (WaterBottom == true) {
                    CurWater = base.transform.position.y;
                    PreWater = CurWater;
                    MaximunWater = base.transform.position.y + WaterDiff;
                    WaterAscend = false;
                    WaterDescend = false;
                }
            }
            if (Exp_State == Exploring_States.Airborne) {
                if (PreExpState != Exploring_States.Airborne) {
                    if (PreExpState == Exploring_States.Swinming) {
                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage) {
                            Jumped = true;
                            // Scale the exit speed by how fast the player was rising in the water.
                            // InverseLerp clamps to 0..1, so if the product of the three values is
                            // 10 and MovementVector.y is 5, f is 0.5 and the exit speed is
                            // Values[54] * 0.5. A downward speed gives f = 0.
                            float f = Mathf.InverseLerp(0, Values[54].ParamValue * Values[61].ParamValue * Values[73].ParamValue, MovementVector.y);
                            MovementVector.y = Values[54].ParamValue * f;
                            // Leaving the water without holding jump cancels all upward speed, so
                            // the player only hops out of the water while the button is held.
                            if (!Input.GetButton("joystick button 0")) {
                                MovementVector.y = 0;
                            }
                        }
                    }
                    else if (PreExpState == Exploring_States.Grounded) {
                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage) {
                            if (!GroundBelow) {
                                // Walking off an edge without holding jump zeroes upward speed and
                                // stores a deadline, now plus Values[95], in Values[94].
                                if (!Input.GetButton("joystick button 0")) {
                                    MovementVector.y = 0;
                                    Values[94].ParamValue = Time.time + Values[95].ParamValue;
                                }
                            }
                        }
                    }
                    // Platform edge checks wait PlatWallTime after each change into the airborne
                    // state.
                    PlatWallStuckTimeHolder = Time.time + PlatWallTime;
                    PreExpState = Exploring_States.Airborne;
                }
                CurAir = base.transform.position.y;
                WaterBottom = false;
                // PreAir follows only the rise, so it holds the peak height. Once y drops below
                // it, Falling latches on until landing clears it.
                if (CurAir >= PreAir) {
                    PreAir = CurAir;
                }
                else {
                    Falling = true;
                }
                if(Over_State == Player_States.Exploring) {
                    if(Time.time > PlatWallStuckTimeHolder) {
                        if(TouchedPlatform == null) {
                            // Look for a platform 0.2 units to either side, trying the facing side
                            // first. The probe runs twice so its result can be stored.
                            if (CheckIfPlatAtM(transform.position + (transform.right * 0.2f))) {
                                TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * 0.2f));
                            }
                            else if (CheckIfPlatAtM(transform.position + (transform.right * -0.2f))) {
                                TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * -0.2f));
                            }
                        }
                        if(TouchedPlatform != null) {
                            // Once the player's x is outside the platform collider's x bounds, the
                            // drop-through runs and the timer restarts so it does not fire again
                            // at once.
                            if (transform.position.x < TouchedPlatform.GetComponent<BoxCollider>().bounds.min.x
                                || transform.position.x > TouchedPlatform.GetComponent<BoxCollider>().bounds.max.x) {
                                JustPlatformDroppingMethod();
                                PlatWallStuckTimeHolder = Time.time + PlatWallTime;
                            }
                        }
                    }
                }
                if (Over_State == Player_States.Exploring) {
                    JumpSpeedM();
                }
                else if (Over_State == Player_States.LavaBoarding || Over_State == Player_States.LavaBoardingDamage) {
                    SkateJumpSpeedM();
                }
                else {
                    if(MovementVector.y > Physics.gravity.y * AvityMult) {
                        MovementVector.y -= JumpReductor * Time.deltaTime;
                    }
                }
                // Falling without having jumped, such as walking off a ledge, blocks jumping until
                // the next landing re-enables it through NoJump.
                if(Falling == true && Jumped == false) {
                    Jump_Enabler = false;
                    NoJump = true;
                }
                if(DroppedPlatform == true) {
                    Jumped = false;
                }
                // Clamp vertical speed so the fall never gets faster than gravity * AvityMult.
                if(MovementVector.y <= Physics.gravity.y * AvityMult) {
                    MovementVector.y = Physics.gravity.y * AvityMult;
                }
            }
            if (Exp_State == Exploring_States.Grounded) {
                if(PreExpState != Exploring_States.Grounded) {
                    if(PreExpState == Exploring_States.Airborne) {
                        if (Over_State != Player_States.LooseLess) {
                            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                            SpawnDustersM(Dusters.Both, false);
                            RumbleController(VibrationOn, .2f);
                        }
                    }
                    else if (PreExpState == Exploring_States.Swinming) {
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                        SpawnDustersM(Dusters.Both, false);
                        RumbleController(VibrationOn, .2f);
                    }
                    PreExpState = Exploring_States.Grounded;
                }
                NoLeftyRigtherMethod();
                InRapidWater = false;
                Falling = false;
                ChuteRelease = false;
                CurAir = base.transform.position.y;
                CurWater = base.transform.position.y;
                PreWater = base.transform.position.y;
                WaterAscend = false;
                WaterDescend = false;
                Jumped = false;
                // On a ramp with no horizontal speed, vertical speed is zeroed so the player does
                // not slide down.
                if(OnRamp == true && MovementVector.x == 0.0f) {
                    MovementVector.y = 0;
                }
                else if (OnRamp == true && MovementVector.x != 0.0f) {
                    // Going up a ramp (height not dropping), vertical speed stays zero unless one
                    // of the two listed animations is playing. Going down, gravity is applied to
                    // keep the player on the slope, and only half of it in water.
                    if (PreAir <= CurAir) {
                        if (!Animatrix.IsPlaying(Anims[25].Text) && !Animatrix.IsPlaying(Anims[24].Text)) {
                            MovementVector.y = 0;
                        }
                    } else {
                        if (!InWater) {

                            MovementVector.y = Physics.gravity.y;
                        } else if (InWater) {

                            MovementVector.y = Physics.gravity.y / 2;
                        } 
                    }
                }
                else if (InWater == false) {
                    MovementVector.y = Physics.gravity.y;
                }
                else if (InWater == true) {
                    MovementVector.y = (Physics.gravity.y / 2);
                }
                // PreAir keeps pace with the ground height so the next airborne frame measures the
                // fall from here.
                if (PreAir != CurAir) {
                    PreAir = CurAir;
                }
                if (Input.GetButtonUp ("joystick button 0")) {
                    Jump_Enabler = true;
                }
                // Undo the jump lock set by walking off a ledge.
                if(NoJump == true) {
                    Jump_Enabler = true;
                    NoJump = false;
                }
                // Standing in water marks the water bottom and lifts the swim restriction. On dry
                // ground the restriction is set again.
                if(InWater == true) {
                    WaterBottom = true;
                    WaterRestrict = false;
                }
                else {
                    WaterBottom = false;
                    WaterRestrict = true;
                }
            }
        }
        // Re-arm the toss sound so that the next toss plays it once more.
        if(Over_State != Player_States.Tossed && TossedSounder) {
            TossedSounder = !TossedSounder;
        }
        if(Over_State == Player_States.Climbing) {
            // PreAir sits just below CurAir, so the first airborne frame after the vine counts as
            // rising and not as falling.
            CurAir = base.transform.position.y;
            PreAir = base.transform.position.y - 0.005f;
            if(Falling) {
                Falling = false;
            }
        }
        PlayerFailSafeRestore ();
        InventoryDisplayer (Over_State);
        IdleTimeHolderM ();
        switch (Over_State) {
            #region Facepplanting
            case Player_States.FacePlanting:
                IdleAnimsFedM(Anims[114].Text, Anims[115].Text, Anims[114].Text, Anims[115].Text);
                FacePlantingMethod();
                ShieldFailsafeM ();
            break;
            #endregion
            #region Teleporting
            case Player_States.Teleporting:
                DeactivateNumbers();
                Battle_HUD.SetActive(false);
                ShieldFailsafeM ();
            break;
            #endregion
            #region Other
            case Player_States.Other:
                TimeHolderForNonIdleAnimM();
                // The completion callback is set again every frame while in these states.
                Animatrix.AnimationCompleted = OtherCompleteDelegate;
                ShieldFailsafeM ();
            break;
            #endregion
            #region Spawning
            case Player_States.Spawning:
                Animatrix.AnimationCompleted = OtherCompleteDelegate;
                break;
            #endregion
            #region Tossed
            case Player_States.Tossed:
                // The toss animation follows the sign of the horizontal velocity. At zero velocity
                // it follows the facing flags.
                if(base.GetComponent<Rigidbody>().velocity.x < 0) {
                    Animatrix.Play(Anims[4].Text);
                }
                if (base.GetComponent<Rigidbody>().velocity.x > 0) {
                    Animatrix.Play(Anims[3].Text);
                }
                if(base.GetComponent<Rigidbody>().velocity.x == 0) {
                    if (right == true) {
                        Animatrix.Play(Anims[4].Text);
                    }
                    if (left == true) {
                        Animatrix.Play(Anims[3].Text);
                    }
                }
                // The damage sound plays once per toss, not every frame.
                if(TossedSounder == false) {
                    PlayRandomDamageSound();
                    TossedSounder = true;
                }
                ShieldFailsafeM ();
            break;
            #endregion
            #region Paused
            case Player_States.Paused:
                PauseMenuOn ();
                MovementVector.x = 0;
                IdleAnimsMethod ();
                base.GetComponent<AudioSource> ().Stop ();
                ShieldFailsafeM ();
            break;
            #endregion
            #region Interacting
            case Player_States.Interacting:
                MovementVector.x = 0;
                IdleAnimsMethod ();
                base.GetComponent<AudioSource> ().Stop ();
                ShieldFailsafeM ();
            break;

            #endregion
            #region Exploring
            case Player_States.Exploring:
                PauseMenuOn ();
                switch (CurrentInput) {
                case InputType.MouseAndKey:
                    switch (Exp_State) {
                    case Exploring_States.Grounded:
                        if(IsHero == true) {
                            // The hero always runs and needs input past 0.65. Forced walk and
                            // keyboard walking only need input past 0.25, and holding Shift turns
                            // running into walking.
                            if(XInputter < -0.65f) {
                                GroundMovementMethodLeft();
                            }
                            if (XInputter > 0.65f) {
                                GroundMovementMethodRight();
                            }
                        }
                        else if (ForcedWalk == true) {
                            if (XInputter < -0.25f) {
                                GroundMovementMethodWalkLeft();
                            }
                            if(XInputter > 0.25f) {
                                GroundMovementMethodWalkRight();
                            }
                        }
                        else {
                            if (XInputter < -0.25f && Input.GetKey(KeyCode.LeftShift) == false && Input.GetKey(KeyCode.RightShift) == false) {
                                GroundMovementMethodLeft();
                            }
                            if (XInputter > 0.25f && Input.GetKey(KeyCode.LeftShift) == false  && Input.GetKey(KeyCode.RightShift) == false) {
                                GroundMovementMethodRight();
                            }
                            if (XInputter < -0.25f) {
                                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
                                    GroundMovementMethodWalkLeft();
                                }
                            }
                            if (XInputter > 0.25f) {
                                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
                                    GroundMovementMethodWalkRight();
                                }
                            }
                        }
                        // Both stop checks run inside the ±0.25 dead zone, and MakeIdle runs only
                        // inside it.
                        if (XInputter <= 0.25f) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= -0.25f) {
                            NoLeftGroundInput ();
                        }
                        if (XInputter <= 0.25f && XInputter >= -0.25f) {
                            MakeIdle ();
                        }
                        // Holding jump while CheckCompareForBelowY is true drops through the
                        // platform. Every jump call below is blocked in that case.
                        if (Input.GetButton("joystick button 0") && CheckCompareForBelowY()) {
                            PlatformDroppingMethod();
                        }
                        LookUpAndDownMethod();
                        RunningSoundsMethod ();
                        // Jumping and talking are blocked during forced walk and for a short time
                        // after unpausing.
                        if (ForcedWalk == false && AfterPause == false) {
                            if (InWater == true) {
                                if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                                    WaterJumpingPressMethod ();
                                }
                                if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                                    WaterJumpingMethod ();
                                }
                            }
                            else {
                                if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                                    GroundJumpingPressMethod ();
                                }
                                if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                                    JumpingHoldMethod ();
                                }
                            }
                            // Talking needs button 3 while none of the listed up or jump keys are
                            // held.
                            if (Input.GetButtonDown("joystick button 3") && Input.GetKey(KeyCode.W) == false
                            && Input.GetKey(KeyCode.Y) == false && Input.GetKey(KeyCode.Space) == false 
                            && Input.GetKey(KeyCode.UpArrow) == false) {
                                TalkToElizabethM ();
                            }
                        }
                        break;

                    case Exploring_States.Swinming:
                        // Horizontal swimming needs input past 0.5, and its direction follows the
                        // current ascend or descend flag.
                        if (XInputter > 0.5f) {
                            if (WaterDescend == true) {
                                WaterDescendMovementRight();
                            }
                        }
                        if (XInputter < -0.5f) {
                            if (WaterDescend == true) {
                                WaterDescendMovementLeft();
                            }
                        }
                        if (XInputter > 0.5f) {
                            if (WaterAscend == true) {
                                WaterAscendMovementRight();
                            }
                        }
                        if (XInputter < -0.5f) {
                            if (WaterAscend == true) {
                                WaterAscendMovementLeft();
                            }
                        }
                        if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                            WaterJumpingPressMethod();
                        }
                        if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                            WaterJumpingMethod();
                        }
                        if (Input.GetButtonUp("joystick button 0")) {
                            WaterJumpReleaseMethod ();
                        }
                        if (XInputter == 0) {
                            InWaterStopper ();
                        }
                        if (XInputter <= 0.25f) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= -0.25f) {
                            NoLeftGroundInput ();
                        }
                        //animating   

                        WaterAnimsManager ();
                        break;

                    case Exploring_States.Airborne:
                        // In the air, the stop calls use 0 as their threshold instead of a dead
                        // zone, while steering still needs input past 0.5.
                        if (XInputter <= 0) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= 0) {
                            NoLeftGroundInput ();
                        }
                        if (XInputter > 0.5f) {
                            AirRightMovementMethod ();
                        }
                        if (XInputter < -0.5f) {
                            AirLeftMovementMethod ();
                        }
                        if (Input.GetButton("joystick button 0")) {
                            JumpingHoldMethod ();
                        }
                        if (Input.GetButtonUp("joystick button 0")) {
                            JumpingReleaseMethod ();
                        }
                        if (XInputter == 0) {
                            AirNoMovingMethod ();
                        }
                        AirHoldForceMethod ();
                        JumpingAnimsControlMethod ();
                        JumpingChuteAblingM ();
                        ChuttingSoundsMethod ();
                        CoyoteJumpingM();
                        break;
                    }
                    break;
                case InputType.PcController:
                    switch (Exp_State) {
                    case Exploring_States.Grounded:
                        if (IsHero == true) {
                            if (XInputter < -0.65f) {
                                GroundMovementMethodLeft();
                            }
                            if (XInputter > 0.65f) {
                                GroundMovementMethodRight();
                            }
                        } else if (ForcedWalk == true) {
                            if (XInputter < -0.25f) {
                                GroundMovementMethodWalkLeft();
                            }
                            if (XInputter > 0.25f) {
                                GroundMovementMethodWalkRight();
                            }
                        }
                        else {
                            // Controller uses stick depth: past 0.65 runs, and from 0.25 to 0.65
                            // walks.
                            if (XInputter < -0.65f) {
                                GroundMovementMethodLeft();
                            }
                            if (XInputter > 0.65f) {
                                GroundMovementMethodRight();
                            }
                            if (XInputter < -0.25f && XInputter >= -0.65f) {
                                GroundMovementMethodWalkLeft();
                            }
                            if (XInputter > 0.25f && XInputter <= 0.65f) {
                                GroundMovementMethodWalkRight();
                            }
                        }
                        if (XInputter <= 0.25f) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= -0.25f) {
                            NoLeftGroundInput ();
                        }
                        if (XInputter <= 0.25f && XInputter >= -0.25f) {
                            MakeIdle ();
                        }
                        if (Input.GetButton("joystick button 0") && CheckCompareForBelowY()) {
                            PlatformDroppingMethod();
                        }
                        LookUpAndDownMethod();
                        RunningSoundsMethod ();
                        if (ForcedWalk == false && AfterPause == false) {
                            if (InWater == true) {
                                if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                                    WaterJumpingPressMethod ();
                                }
                                if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                                    WaterJumpingMethod ();
                                }
                            }
                            else {
                                if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                                    GroundJumpingPressMethod ();
                                }
                                if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                                    JumpingHoldMethod ();
                                }
                            }
                            // Controller talking uses the LT trigger past 0.75, and only while the
                            // DialogScript on this object is disabled.
                            if (Input.GetAxis("LT axis") > .75f && base.GetComponent<DialogScript>().enabled == false
                            && Input.GetKey(KeyCode.Y) == false && Input.GetKey(KeyCode.Space) == false
                            && Input.GetKey(KeyCode.UpArrow) == false) {
                                TalkToElizabethM ();
                            }
                        }
                        break;

                    case Exploring_States.Swinming:
                        if (XInputter > 0.5f) {
                            if (WaterDescend == true) {
                                WaterDescendMovementRight();
                            }
                        }
                        if (XInputter < -0.5f) {
                            if (WaterDescend == true) {
                                WaterDescendMovementLeft();
                            }
                        }
                        if (XInputter > 0.5f) {
                            if (WaterAscend == true) {
                                WaterAscendMovementRight();
                            }
                        }
                        if (XInputter < -0.5f) {
                            if (WaterAscend == true) {
                                WaterAscendMovementLeft();
                            }
                        }
                        if (Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()) {
                            WaterJumpingPressMethod();
                        }
                        if (Input.GetButton("joystick button 0") && !CheckCompareForBelowY()) {
                            WaterJumpingMethod();
                        }
                        if (Input.GetButtonUp("joystick button 0")) {
                            WaterJumpReleaseMethod ();
                        }
                        if (XInputter == 0) {
                            InWaterStopper ();
                        }
                        if (XInputter <= 0.25f) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= -0.25f) {
                            NoLeftGroundInput ();
                        }
                        //animating   

                        WaterAnimsManager ();
                        break;

                    case Exploring_States.Airborne:
                        if (XInputter <= 0) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= 0) {
                            NoLeftGroundInput ();
                        }
                        if (XInputter > 0.5f) {
                            AirRightMovementMethod ();
                        }
                        if (XInputter < -0.5f) {
                            AirLeftMovementMethod ();
                        }
                        if (Input.GetButton("joystick button 0")) {
                            JumpingHoldMethod ();
                        }
                        if (Input.GetButtonUp("joystick button 0")) {
                            JumpingReleaseMethod ();
                        }
                        if (XInputter == 0) {
                            AirNoMovingMethod ();
                        }
                        AirHoldForceMethod ();
                        JumpingAnimsControlMethod ();
                        JumpingChuteAblingM ();
                        ChuttingSoundsMethod ();
                        CoyoteJumpingM();
                        break;
                    }
                    break;
                }
                break;
            #endregion
            #region Combat
            case Player_States.Fighting:
                CombatOtherObjtsManagerM();
                switch (CurrBattleState) {
                case PlayerBattleStates.Grounded:
                        NonBurstOverCombatM();
                        break;
                case PlayerBattleStates.Ducking:
                        NonBurstOverCombatM();
                        break;
                case PlayerBattleStates.Airborne:
                        NonBurstOverCombatM();
                       break;
                case PlayerBattleStates.Damaged:
                        NonBurstOverCombatM();
                     break;
                case PlayerBattleStates.Bursting:
                        BurstingOverCombatM();
                        break;
                }
                break;
            #endregion
            #region Climbing
            case Player_States.Climbing:
                PauseMenuOn ();
                if(ClimbState == ClimbingStates.Switching) {
                    // While switching vines, vertical speed is held at zero.
                    MovementVector = new Vector3(MovementVector.x, 0, 0);
                }
                switch (CurrentInput) {
                case InputType.MouseAndKey:
                    
                    // Values[5] is the dead zone for the Y axis and Values[6] the one for the X
                    // axis. Pushing away from the vine while climbing holds the player in place
                    // instead.
                    if (Input.GetAxis("Y axis") > Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {
                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if(Input.GetAxis("X axis") > -Values[6].ParamValue) {
                                VineUppingMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if(Input.GetAxis("X axis") < Values[6].ParamValue) {
                                VineUppingMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        }
                    }
                    else if (Input.GetAxis("Y axis") < -Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {

                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if (Input.GetAxis("X axis") > -Values[6].ParamValue) {
                                VineDowningMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if(Input.GetAxis("X axis") < Values[6].ParamValue) {
                                VineDowningMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        }
                    }
                    else if (Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {
                        VineIdlingMethod ();
                    }
                    else if (Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState == ClimbingStates.Switching) {
                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if (Input.GetAxis("X axis") > Values[6].ParamValue) {
                                VineSwitchHoldM(Anims[34].Text, ClimbingStates.IdlingR, ClimbingSides.Right);
                            }
                            break;
                        case ClimbingSides.Right:
                            if (Input.GetAxis("X axis") < -Values[6].ParamValue) {
                                VineSwitchHoldM(Anims[35].Text, ClimbingStates.IdlingL, ClimbingSides.Left);
                            }
                            break;
                        }
                    }
                    if (Input.GetAxis("X axis") > Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch1 ();
                    }
                    if (Input.GetAxis("X axis") < -Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch2 ();
                    }
                    if (Input.GetButtonDown("joystick button 0")) {
                        GroundJumpingPressMethod2 ();
                    }
                    if (Input.GetButton("joystick button 0")) {
                        JumpingHoldMethod ();
                    }
                    break;
                case InputType.PcController:
                    if (Input.GetAxis("Y axis") > Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {
                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if (Input.GetAxis("X axis") > -Values[6].ParamValue) {
                                VineUppingMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if (Input.GetAxis("X axis") < Values[6].ParamValue) {
                                VineUppingMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        }
                    }
                    else if (Input.GetAxis("Y axis") < -Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {

                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if (Input.GetAxis("X axis") > -Values[6].ParamValue) {
                                VineDowningMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if (Input.GetAxis("X axis") < Values[6].ParamValue) {
                                VineDowningMethod();
                            }
                            else {
                                VineIdlingMethod();
                            }
                            break;
                        }
                    }
                    else if (Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState != ClimbingStates.Switching) {
                        VineIdlingMethod ();
                    }
                    else if (Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState == ClimbingStates.Switching) {
                        switch (ClimbSide) {
                        case ClimbingSides.Left:
                            if (Input.GetAxis("X axis") > Values[6].ParamValue) {
                                VineSwitchHoldM(Anims[34].Text, ClimbingStates.IdlingR, ClimbingSides.Right);
                            }
                            break;
                        case ClimbingSides.Right:
                            if (Input.GetAxis("X axis") < -Values[6].ParamValue) {
                                VineSwitchHoldM(Anims[35].Text, ClimbingStates.IdlingL, ClimbingSides.Left);
                            }
                            break;
                        }
                    }
                    if (Input.GetAxis("X axis") > Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch1 ();
                    }
                    if (Input.GetAxis("X axis") < -Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch2 ();
                    }
                    if (Input.GetButtonDown("joystick button 0")) {
                        GroundJumpingPressMethod2 ();
                    }
                    if (Input.GetButton("joystick button 0")) {
                        JumpingHoldMethod ();
                    }
                    break;
                }
                break;
            #endregion

            #region LavaSkating

            case Player_States.LavaBoarding:
                // The skate jump press is handled on the ground and the release in the air.
                if (GroundBelow == true) {
                    SkatingJumpPressM ();
                } else if (GroundBelow == false) {
                    SkatingJumpReleaseM ();
                }
                MovementVector = SkatingGroungSpeedM ();
                SkatingAnimsManagerM ();
                SkateRottingM ();
                break;

            case Player_States.LavaBoardingDamage:
                switch (SkateDirection) {
                case SkatingDirections.GoingRight:
                    if (Animatrix.IsPlaying(Anims[123].Text) == false) {
                        Trackingtong.AuSourceStopper(AuSource2);
                    }
                    Animatrix.Play(Anims[123].Text);
                    break;

                case SkatingDirections.GoingLeft:
                    if (Animatrix.IsPlaying(Anims[122].Text) == false) {
                        Trackingtong.AuSourceStopper(AuSource2);
                    }
                    Animatrix.Play(Anims[122].Text);
                    break;
                }
                // Values[18] holds the time when the damage state ends. Skating then resumes from
                // the current rigidbody velocity.
                if (Time.time >= Values[18].ParamValue) {
                    MovementVector = base.GetComponent<Rigidbody>().velocity;
                    Over_State = Player_States.LavaBoarding;
                }
                break;

            #endregion

            case Player_States.Dead:
                // Death turns off the collider, pins z at -3, clears the completion callback and
                // disables this script, so Update stops running after this frame.
                base.GetComponent<Collider>().enabled = false;
                Animatrix.Play(Anims[11].Text);
                Battle_HUD.SetActive(false);
                MovementVector = Vector3.zero;
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -3);
                Animatrix.AnimationCompleted = null;
                base.GetComponent<Explore_Movement>().enabled = false;
                break;
        }
    }
}
