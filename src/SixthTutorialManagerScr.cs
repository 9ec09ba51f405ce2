/*
 * Runs a one-time combat tutorial for the burst ability as a state machine. Start switches the
 * object off unless the PlayerPrefs key named by EnablingPref holds 1. After that, Update calls
 * the handler for CurrState once per frame and then checks for a held skip. The states go in order
 * from finding the player, through waiting for combat with the tutorial enemy, a chain of dialogs
 * from Dialogs, arrow prompts and timed pauses, to button input that enters burst mode and a
 * counted run of attacks that loops back to input. Values is shared storage indexed by number, and
 * a normal finish or a skip writes 0 to EnablingPref, hands control back and deactivates this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SixthTutorialManagerScr : MonoBehaviour
{
    /// <summary>
    /// UberM picks the handler by name, so the order written here is not the order the states run:
    /// BurstEntering follows AwaitingBurstInput, and BurstExitting follows InBurstTalk2. Unity
    /// saves CurrState as the member's integer, so reordering members changes values already saved
    /// in scenes.
    /// </summary>
    public enum Staters
    {
        FindingPlayer,
        AwaitingCombat, AwaitingInCombat,
        IntroductionDialog, BurstAppearing, BurstTalking1, ShowingMeter, BurstTalking2,
        AwaitingBurstInput, InBurstTalk1, InBurstInput, BurstAttacking, InBurstTalk2,
        BurstEntering, BurstExitting,
        FinalTalk
    }

    /// <summary>
    /// Start runs the tutorial only when this PlayerPrefs key holds 1; a normal finish and a skip
    /// both set it to 0, so it runs once.
    /// </summary>
    public string EnablingPref;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;

    public GameObject TutorialEnemy;
    private EnemyHealthPointsScript EnemScr;
    private tk2dSpriteAnimator EnemMinator;

    public GameObject AnchorObjt;
    private Character_Follow CameraMan;

    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public CombatLimitersManagerScr LimitersManager;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Arrow offsets by index: 0 for the burst input, 1 for the burst meter and 2 for the sword
    /// target.
    /// </summary>
    public Vector2[] ArrowPosOffsets;
    public Staters CurrState;
    /// <summary>
    /// Slots by index: 0 deadline, 1 start time, 2 current time, 3 position tolerance, 4 and 10
    /// pause lengths, 5 and 6 button expiry times, 7 button window, 8 attack counter, 9 attack
    /// limit; the list needs at least 11 entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Enemy-to-player distance that DialogDisablerCheckM uses both to mute player dialog and to
    /// restore it.
    /// </summary>
    private float DisterFromEnem = 0.9f;
    private bool Limiter;

    /// <summary>
    /// True while dialog is muted, so each of the mute and restore calls happens once per crossing,
    /// not every frame.
    /// </summary>
    private bool MutedPlayer;

    /// <summary>
    /// Time.time at which a held skip fires, set once per press as now plus SkipTime, the hold
    /// length in seconds.
    /// </summary>
    private float SkipTimeHolder;
    private float SkipTime = 3f;
    private bool PressedSkip;



    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a save without the key leaves the tutorial
        // switched off.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
        { UsedBootM(); }
        else
        { UnUsedBootM(); }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                {
                    FindingPlayerM();
                    break;
                }
            case Staters.AwaitingCombat:
                {
                    AwaitingCombatM();
                    break;
                }
            case Staters.AwaitingInCombat:
                {
                    AwaitingInCombatM();
                    break;
                }
            case Staters.IntroductionDialog:
                {
                    FirstTalkingM();
                    break;
                }
            case Staters.BurstAppearing:
                {
                    BurstAppearingM();
                    break;
                }
            case Staters.BurstTalking1:
                {
                    BurstTalking1M();
                    break;
                }
            case Staters.ShowingMeter:
                {
                    ShowingBurstMeterM();
                    break;
                }
            case Staters.BurstTalking2:
                {
                    BurstTalking2M();
                    break;
                }
            case Staters.AwaitingBurstInput:
                {
                    BurstInputtingM();
                    break;
                }
            case Staters.BurstEntering:
                {
                    BurstEnteringM();
                    break;
                }
            case Staters.InBurstTalk1:
                {
                    InBurstTalking1M();
                    break;
                }
            case Staters.InBurstInput:
                {
                    InBurstInputtingM();
                    break;
                }
            case Staters.BurstAttacking:
                {
                    InBurstAttackingM();
                    break;
                }
            case Staters.InBurstTalk2:
                {
                    InBurstTalking2M();
                    break;
                }
            case Staters.BurstExitting:
                {
                    BurstEndingM();
                    break;
                }
            case Staters.FinalTalk:
                {
                    FinalTalkingM();
                    break;
                }
        }

        // Runs after the state handler on every frame, so a skip can cut in at any later step.
        SkipTutM();
    }
    private void DialogDisablerCheckM()
    {
        // While unmuted, asks Trackingtong to mute when the player is near the enemy; once muted,
        // it waits until the distance exceeds DisterFromEnem before restoring.
        if (MutedPlayer == false)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem) == true)
            { MutedPlayer = true; }
        }
        else if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            MutedPlayer = false;
        }
    }

    private void SkipTutM()
    {
        // The state tests come first, so Explorer, still null during FindingPlayer, is not read
        // there; a skip also needs the player fighting and the enemy in combat.
        if (CurrState != Staters.AwaitingCombat && CurrState != Staters.AwaitingCombat && CurrState != Staters.FindingPlayer
            && Explorer.Over_State == Explore_Movement.Player_States.Fighting && EnemScr.InCombat == true)
        {
            switch(Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.PcController:
                    {
                        if (Input.GetButton("joystick button 7"))
                        {
                            if (PressedSkip == false)
                            {
                                // The deadline is taken on the first held frame only. For example,
                                // a press at t=40 gives 43, and releasing before then clears
                                // PressedSkip so the next press starts over.
                                SkipTimeHolder = Time.time + SkipTime;
                                PressedSkip = true;
                            }
                        }
                        else if (PressedSkip == true)
                        { PressedSkip = false; }
                        break;
                    }
                case Explore_Movement.InputType.MouseAndKey:
                    {
                        if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Return))
                        {
                            if (PressedSkip == false)
                            {
                                SkipTimeHolder = Time.time + SkipTime;
                                PressedSkip = true;
                            }
                        }
                        else if (PressedSkip == true)
                        { PressedSkip = false; }
                        break;
                    }
            }
            

            if (PressedSkip == true && Time.time > SkipTimeHolder)
            { SkipItM(); }
        }
    }
    private void SkipItM()
    {
        // Grants burst use the same way the end of the intro dialog does, so skipping early still
        // unlocks it.
        PlayerPrefs.SetInt("CanUseBurst", 1);
        Explorer.CanBurstUse = true;
        Explorer.CombatUseRefreshM();
        Explorer.BurstInputObjt.SetActive(true);

        PlayerPrefs.SetInt(EnablingPref, 0);

        Dialogger.MakeDialogLeaveEnd();
        Trackingtong.TutArrowStopperAtM();
        // Clears the animation callback only when it is one of this class's handlers, leaving any
        // other handler in place.
        if (PlayerMinator.AnimationCompleted == BurstAttackingDelgator || PlayerMinator.AnimationCompleted == BurstEnteringDelgator)
        { PlayerMinator.AnimationCompleted = null; }

        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        // A skip leaves the enemy Friendly, whereas a normal finish in FinalTalkingM puts it in
        // Prepping.
        EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

        // Deactivating stops Update, which ends both the state machine and the skip check.
        this.gameObject.SetActive(false);
    }

    private void FinalTalkingM()
    {
        // Dialog 5 has ended once Dialogger is disabled; this class never disables it itself.
        if (Dialogger.enabled != true)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Prepping;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

            EnemScr.MakeSaltyPrepM();

            this.gameObject.SetActive(false);
        }
    }
    private void BurstEndingM()
    {
        // Refreshes Values[2] and compares it with the deadline that InBurstTalking2M set. For
        // example, if dialog 4 ends at t=30 with Values[10]=1, then Values[0]=31 and dialog 5
        // starts on the first frame after 31.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            EnemMinator.Play(EnemScr.Anims[0].Text);
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalTalk;
        }
    }
    private void InBurstTalking2M()
    {
        if (Dialogger.enabled != true)
        {
            PlayerMinator.Play(Explorer.Anims[1].Text);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            CurrState = Staters.BurstExitting;
        }
    }
    private void InBurstAttackingM()
    {
        // Set on every frame in this state; plain assignment replaces any other callback, and the
        // handler moves the state on when the attack clip completes.
        PlayerMinator.AnimationCompleted = BurstAttackingDelgator;
    }
    private void BurstAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Cleared first, so the completion of the clip played next does not call this handler
        // again.
        PlayerMinator.AnimationCompleted = null;
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        PlayerMinator.Play(Explorer.Anims[85].Text);
        // Values[8] starts at 0 on burst entry and rises by one after each attack that does not
        // end the loop. For example, with Values[9]=2 the checks see 0, 1 and 2, so the third
        // attack ends it and the two before it return to InBurstInput.
        if (Values[8].ParamValue >= Values[9].ParamValue)
        {
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowStopperAtM();
            CurrState = Staters.InBurstTalk2;
        }
        else
        {
            Values[8].ParamValue++;
            CurrState = Staters.InBurstInput;
        }
    }

    private void InBurstInputtingM()
    {
        bool AttackingM = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                {
                    if (Input.GetButtonDown("joystick button 2"))
                    {
                        AttackingM = true;
                    }
                    break;
                }
            case Explore_Movement.InputType.PcController:
                {
                    if (Input.GetButtonDown("joystick button 2"))
                    {
                        AttackingM = true;
                    }
                    break;
                }
        }
        
        if (AttackingM == true)
        {
            // Sword use and damage are applied at once; the state only moves on again when the
            // attack clip's completion calls BurstAttackingDelgator.
            Explorer.BurstSwordUseM();
            Explorer.BurstDamageProcessMethod();
            CurrState = Staters.BurstAttacking;
        }
    }
    private void InBurstTalking1M()
    {
        if (Dialogger.enabled != true)
        {
            // After dialog 3, the arrow moves to the sword target that LimitersManager exposes.
            Trackingtong.TutArrowPointAtM(LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[2]);
            CurrState = Staters.InBurstInput;
        }
    }
    private void BurstEnteringM()
    {
        PlayerMinator.AnimationCompleted = BurstEnteringDelgator;
    }
    private void BurstEnteringDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Unhooked first, as in BurstAttackingDelgator, before the next clip plays and dialog 3
        // starts.
        PlayerMinator.AnimationCompleted = null;
        PlayerMinator.Play(Explorer.Anims[85].Text);
        Dialogger.Dialogs = Dialogs[3].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.InBurstTalk1;
    }

    private void BurstInputtingM()
    {
        bool BurstEnterM = false;
        Values[2].ParamValue = Time.time;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                {
                    if (Input.GetButtonDown("joystick button 4"))
                    {
                        // Each press opens a window of Values[7] seconds, and burst entry needs
                        // both windows open at once. For example, with Values[7]=0.25, button 4 at
                        // t=20.0 gives 20.25 and button 5 at t=20.1 gives 20.35; both are still
                        // ahead at 20.1, so entry fires, but button 5 at 20.3 would be too late.
                        Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                    }
                    if (Input.GetButtonDown("joystick button 5"))
                    {
                        Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                    }
                    if (Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
                    {
                        BurstEnterM = true;
                    }
                    break;
                }
            case Explore_Movement.InputType.PcController:
                {
                    if (Input.GetButtonDown("joystick button 4"))
                    {
                        Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                    }
                    if (Input.GetButtonDown("joystick button 5"))
                    {
                        Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                    }
                    if (Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
                    {
                        BurstEnterM = true;
                    }
                    break;
                }
        }
        

        if (BurstEnterM)
        {
            Trackingtong.TutArrowStopperAtM();
            // Resets the attack counter that BurstAttackingDelgator compares with Values[9].
            Values[8].ParamValue = 0f;
            Explorer.BurstFabSpawningM();
            EnemMinator.Play(EnemScr.Anims[8].Text);
            PlayerMinator.Play(Explorer.Anims[83].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[22].Clip);
            CurrState = Staters.BurstEntering;
        }
    }
    private void BurstTalking2M()
    {
        if (Dialogger.enabled != true)
        {
            Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
            // Energy is filled to MaxBurstEnergy before burst input is awaited.
            Explorer.CurrBurstEnergy = Explorer.MaxBurstEnergy;
            CurrState = Staters.AwaitingBurstInput;
        }
    }
    private void ShowingBurstMeterM()
    {
        Values[2].ParamValue = Time.time;
        // Waits out the pause set by BurstTalking1M. For example, if dialog 1 ends at t=10 with
        // Values[4]=1.5, the meter arrow and dialog 2 appear on the first frame after 11.5.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackingtong.TutArrowPointAtM(PlayerS.GetComponent<PlayerBurstEnergyManagerScr>().MeterObjt, ArrowPosOffsets[1]);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BurstTalking2;
        }
    }
    private void BurstTalking1M()
    {
        if (Dialogger.enabled != true)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            CurrState = Staters.ShowingMeter;
        }
    }

    private void BurstAppearingM()
    {
        Vector3 CurrPos = Explorer.BurstInputObjt.transform.localPosition;
        Vector3 TargetPos = Explorer.BurstInputObjt.GetComponent<CombatHudPieceMoverScr>().EndPos;

        // Checks only the Y axis, within Values[3] either way of the HUD piece's EndPos. For
        // example, EndPos.y=2 and Values[3]=0.05 accept any local Y from 1.95 to 2.05.
        if (CurrPos.y >= TargetPos.y - Values[3].ParamValue && CurrPos.y <= TargetPos.y + Values[3].ParamValue)
        {
            Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BurstTalking1;
        }
    }

    private void FirstTalkingM()
    {
        // Re-applied on every frame of the intro dialog, so any change made elsewhere is undone
        // each frame.
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        
        if (Dialogger.enabled != true)
        {
            // Once dialog 0 ends, burst use is unlocked in PlayerPrefs and the burst input HUD is
            // shown.
            PlayerPrefs.SetInt("CanUseBurst", 1);
            Explorer.CombatUseRefreshM();
            Explorer.BurstInputObjt.SetActive(true);
            CurrState = Staters.BurstAppearing;
        }
    }

    private void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[0].Text);
        // Fires once the player's fight state is Selecting. The player is then locked to manual
        // control with the sword selected and the enemy marked on the right, and dialog 0 starts
        // at the player's position.
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            Explorer.CastHitM(Vector3.right);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;

            Explorer.EnemyLeft = false;
            Explorer.EnemyRight = true;

            PlayerMinator.Play(Explorer.Anims[1].Text);

            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }
    private void AwaitingCombatM()
    {
        DialogDisablerCheckM();
        // Player-dialog muting runs only in this state, before combat starts.
        if (EnemScr.InCombat)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    



    /// <summary>
    /// Takes at least three frames: one to find the player, one to cache its animator and
    /// Explore_Movement, and one to move on.
    /// </summary>
    private void FindingPlayerM()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            { Trackingtong.PlayerFindingMethod2(ref PlayerS); }
            else
            {
                PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        { CurrState = Staters.AwaitingCombat; }
    }
    private void KeepAnchorAtMidM()
    {
        // Lerp at 0.5 puts the anchor at the midpoint; the camera target is switched only when the
        // camera is not already following another object.
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }
    /// <summary>
    /// Writes only when the state differs; callers run it on every frame to hold a state in place.
    /// </summary>
    private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        if (EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }

    }
    private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if (Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep;
        }

    }
    private void UnUsedBootM()
    {
        // The enemy, dialog and camera components are cached only on this path, and the states and
        // the skip check depend on them.
        EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.FindingPlayer;
    }
    private void UsedBootM()
    {
        this.gameObject.SetActive(false);
    }
}
