/*
 * Runs a one-time hammer tutorial as a state machine that Update advances every frame through
 * UberM. Start reads the EnablingPref player pref: unless it equals 1 the object deactivates
 * itself; otherwise it caches the enemy, dialog and camera components and begins by searching for
 * the player. The states then wait for combat, keep the camera anchored between player and enemy,
 * play dialogs, enable the hammer limiter, read a press-hold-release hammer input, strike the
 * enemy, and finish with a final dialog. At the end the pref is set to 0 so the tutorial does not
 * run again. After each state step, SkipTutM can end the tutorial early once combat has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class FifthTutorialManagerScr : MonoBehaviour
{
    /// <summary>
    /// The enum order follows the normal progression, and every state handler only ever moves
    /// CurrState forward.
    /// </summary>
    public enum Staters { FindingPlayer, AwaitingCombat, AwaitingInCombat, IntroductionDialog, HammerAppearing, HammerTalking, HammerInputting, HammerPrepping, HammerHolding, HammerAttacking, EnemyHurting, FinalDialog  }
    public Staters CurrState;
    public string EnablingPref;
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;


    public GameObject TutorialEnemy;
    EnemyHealthPointsScript EnemScr;
    tk2dSpriteAnimator EnemMinator;

    public GameObject AnchorObjt;
    Character_Follow CameraMan;

    public GameObject DialogObjt;
    DialogScript Dialogger;

    public CombatLimitersManagerScr LimitersManager;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    /// <summary>
    /// Indices 2 to 5 are used as timing slots: 2 is the hit time, 3 is when the hurt pause ends, 4
    /// is the current time, and 5 is the configured pause length.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Distance in world units. While the state is waiting for combat, the player's dialog is muted
    /// whenever the player is within this distance of the enemy.
    /// </summary>
    float DisterFromEnem = 0.9f;

    /// <summary>
    /// Ensures the hammer hit is applied only once per swing, even though HammerAttackingM runs
    /// every frame. HammerInputtingM resets it when a new swing starts.
    /// </summary>
    bool Limiter = false;
    bool MutedPlayer = false;

    /// <summary>
    /// Time at which a held skip input takes effect. It is set SkipTime seconds after the hold
    /// begins.
    /// </summary>
    float SkipTimeHolder;
    bool PressedSkip = false;
    float SkipTime = 3;

    public Vector2 ArrowPosOffset;
	void Start()
	{
        // PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial only runs when the pref
        // has been set to 1 elsewhere.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
        {
            UsedBootM();
        }
        else UnUsedBootM();
	}


	 void Update()
	{
       UberM();
	}

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;
            case Staters.AwaitingCombat:
                AwaitingCombatM();
                break;
            case Staters.AwaitingInCombat:
                AwaitingInCombatM();
                break;
            case Staters.IntroductionDialog:
                FirstTalkingM();
                break;
            case Staters.HammerAppearing:
                HammerAppearingM();
                break;
            case Staters.HammerTalking:
                HammerTalkingM();
                break;
            case Staters.HammerInputting:
                HammerInputtingM();
                break;
            case Staters.HammerPrepping:
                HammerPreppingM();
                break;
            case Staters.HammerHolding:
                HammerHoldingM();
                break;
            case Staters.HammerAttacking:
                HammerAttackingM();
                break;
            case Staters.EnemyHurting:
                EnemyHurtingM();
                break;
            case Staters.FinalDialog:
                FinalTalkingM();
                break;
        }

        // Runs after the state handler every frame, so a skip can take effect in any state that
        // passes its conditions.
        SkipTutM();
        
    }

    void DialogDisablerCheckM ()
    {
        // MutedPlayer makes the mute and restore calls happen only once each. Dialog is muted when
        // the player comes near the enemy and restored only after the player moves beyond
        // DisterFromEnem again.
        if (MutedPlayer == false)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem) == true)
            {
                MutedPlayer = true;
            }
        }
        else
        {
            if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem)
            {
                Trackingtong.RestorePlayerDialogAndLizaM();
                MutedPlayer = false;
            }
        }
    }

    void SkipTutM()
    {
        // A skip is only accepted after the finding and awaiting states, while the player is in
        // the Fighting state and the enemy is in combat.
        if (CurrState != Staters.AwaitingCombat && CurrState != Staters.AwaitingCombat
            && CurrState != Staters.FindingPlayer && Explorer.Over_State == Explore_Movement.Player_States.Fighting && EnemScr.InCombat == true)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.PcController:

                    if (Input.GetButton("joystick button 7"))
                    {
                        if (!PressedSkip)
                        {
                            // The timer starts on the first held frame. Pressing at t=10 skips
                            // once time passes 13. Releasing clears PressedSkip, so the input must
                            // be held without interruption.
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else if (PressedSkip)
                    {
                        PressedSkip = false;
                    }


                    break;
                case Explore_Movement.InputType.MouseAndKey:

                    if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Return))
                    {
                        if (!PressedSkip)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else if (PressedSkip)
                    {
                        PressedSkip = false;
                    }
                    break;
            }

            if (PressedSkip && Time.time > SkipTimeHolder)
            {
                SkipItM();
            }
        }
    }


    /// <summary>
    /// Leaves the game in the same state as a normal finish, but also grants hammer use and removes
    /// the tutorial arrow. It then deactivates this object, which stops Update.
    /// </summary>
    void SkipItM()
    {
        LimitersManager.ActivateOne(LimitersManager.HammerAbler);
        Explorer.CanHammerUse = true;
        PlayerPrefs.SetInt(EnablingPref, 0);
        Dialogger.MakeDialogLeaveEnd();
        Trackingtong.TutArrowStopperAtM();
        // Removes only this script's own completion callbacks, so they cannot fire after the
        // object is disabled; any other handler is left in place.
        if (PlayerMinator.AnimationCompleted == HammerAttackingDelgator || PlayerMinator.AnimationCompleted == HammerPreppingDelgator)
        { PlayerMinator.AnimationCompleted = null; }
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;

        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        gameObject.SetActive(false);

    }


    void FinalTalkingM ()
    {
        // The end of the dialog is detected by DialogScript being disabled. HammerTalkingM uses
        // the same check.
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            EnemScr.MakeAminoPrepM();
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;

            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            gameObject.SetActive(false);
        }
    }


    void EnemyHurtingM ()
    {
        // Compares the current time with the end time set at the hit. A hit at t=20 with
        // Values[5]=1.5 moves to the final dialog once time passes 21.5.
        Values[4].ParamValue = Time.time;
        if (Values[4].ParamValue > Values[3].ParamValue)
        {
            EnemMinator.Play(EnemScr.Anims[0].Text);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalDialog;
        }
    }

    void HammerAttackingM ()
    {
        // Frame 20 of the swing animation is where the hit lands. Limiter prevents the frames
        // after it from hitting again. Damage is PlayerPower multiplied by Values[35] rounded.
        if (PlayerMinator.CurrentFrame >= 20 && Limiter == false)
        {
            EnemMinator.Play(EnemScr.Anims[14].Text);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
            Explorer.NewEnemyHammerHittingMethod(EnemScr, Explorer.CharacterSounds[39].Clip, Explorer.PlayerPower * Mathf.RoundToInt(Explorer.Values[35].ParamValue));
            Trackingtong.ShakeTheCamM();

            Values[2].ParamValue = Time.time;
            Values[3].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
            Limiter = true;
        }


        // The callback is reassigned every frame. It fires when the swing animation completes.
        PlayerMinator.AnimationCompleted = HammerAttackingDelgator;
    }

    void HammerAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Clearing the callback first keeps it from firing again when the idle animation started
        // on the next line completes.
        PlayerMinator.AnimationCompleted = null;
        PlayerMinator.Play(Explorer.Anims[0].Text);
        CurrState = Staters.EnemyHurting;
    }

    void HammerHoldingM ()
    {
        bool IsPressed = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // Both input types read joystick button 1. IsPressed becomes true when the button
                // is no longer held, so the attack is triggered on release.
                if (!Input.GetButton("joystick button 1")) IsPressed = true;
                break;
            case Explore_Movement.InputType.PcController:
                if (!Input.GetButton("joystick button 1")) IsPressed = true;
                break;
        }

        // Waiting until the hold animation reaches frame 2 sets a minimum hold time before a
        // release counts.
        if (IsPressed == true && PlayerMinator.CurrentFrame >= 2)
        {

            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;

            PlayerMinator.Play(Explorer.Anims[58].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[38].Clip);

            CurrState = Staters.HammerAttacking;
        }
    }
    void HammerPreppingM()
    {
        // Reassigned every frame while prepping. When the prep animation finishes,
        // HammerPreppingDelgator switches to the hold animation and state.
        PlayerMinator.AnimationCompleted = HammerPreppingDelgator;
    }

    void HammerPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.AnimationCompleted = null;
        PlayerMinator.Play(Explorer.Anims[57].Text);
        CurrState = Staters.HammerHolding;
    }

    void HammerInputtingM()
    {
        bool IsPressed = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // GetButtonDown is true only on the frame the button goes down, so one press
                // starts exactly one swing.
                if (Input.GetButtonDown("joystick button 1")) IsPressed = true;
                break;
            case Explore_Movement.InputType.PcController:
                if (Input.GetButtonDown("joystick button 1")) IsPressed = true;
                break;
        }

        if (IsPressed == true)
        {
            Trackingtong.TutArrowStopperAtM();
            Limiter = false;
            // The swing costs stamina equal to Values[22] of the player.
            Explorer.CurrStamina -= Explorer.Values[22].ParamValue;

            PlayerMinator.Play(Explorer.Anims[56].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);
            
            CurrState = Staters.HammerPrepping;
        }
    }

    void HammerTalkingM()
    {
        if (Dialogger.enabled == false)
        {

            CurrState = Staters.HammerInputting;
        }
    }

    void HammerAppearingM ()
    {
        // The arrow and dialog wait until the limiter manager has fully collapsed after
        // HammerAbler was activated in FirstTalkingM.
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.FullyColapsed)
        {
            Trackingtong.TutArrowPointAtM(LimitersManager.HammerAbler.TargetObjt, ArrowPosOffset);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.HammerTalking;
        }
    }

    void FirstTalkingM ()
    {
        // Both states are reapplied every frame so that neither combat AI takes over while the
        // introduction dialog is showing.
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

        if (Dialogger.enabled == false)
        {
           LimitersManager.ActivateOne(LimitersManager.HammerAbler);
            CurrState = Staters.HammerAppearing;
        }
    }

    void AwaitingInCombatM ()
    {

        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

        EnemMinator.Play(EnemScr.Anims[0].Text);

        // Waits until the player reaches the Selecting fight state. It then sets the player to
        // face an enemy on the left, selects the hammer, and opens the first dialog at the
        // player's position.
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            Explorer.CastHitM(Vector3.left);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
            Explorer.EnemyLeft = true;
            Explorer.EnemyRight = false;
            PlayerMinator.Play(Explorer.Anims[0].Text);
            DialogObjt.transform.position = Explorer.gameObject.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }

    void AwaitingCombatM ()
    {
        DialogDisablerCheckM();
        if (EnemScr.InCombat == true)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    void FindingPlayerM()
    {

        // Needs at least three frames: the player is searched for until found, its components are
        // cached on the next frame, and the state advances on the frame after that.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            CurrState = Staters.AwaitingCombat;
        }
    }

    void KeepAnchorAtMidM ()
    {

        // Keeps the anchor at the midpoint between player and enemy. The camera follows the anchor
        // so both stay in view.
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }

    void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        // Writes only when the value differs; the player version below does the same.
        if (EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }
    }

    void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if (Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep;
        }
    }

    /// <summary>
    /// Runs only when the pref is 1. It requires an object tagged MainCamera that has
    /// Character_Follow.
    /// </summary>
    void UnUsedBootM()
    {
        EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.FindingPlayer;

    }

    void UsedBootM ()
    {
        gameObject.SetActive(false);
    }
}
