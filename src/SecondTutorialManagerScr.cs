/*
 * Runs a scripted tutorial fight as a state machine stepped once per frame. Start reads the
 * EnablingPref flag and either caches the enemy, dialog and camera references or deactivates the
 * object. Update calls UberM, which runs the handler for CurrState. Each handler waits for one
 * condition (a dialog closing, an input, the limiter bar collapsing, an animation finishing), then
 * loads the next dialog or action and advances CurrState. The path goes from finding the player
 * through talk, potion, enemy attack, healing and bribe lessons to a final dialog. Holding a skip
 * input during combat jumps straight to the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondTutorialManagerScr : MonoBehaviour {
 
    /// <summary>
    /// PlayerPrefs key; 1 makes Start run the tutorial. Both the final dialog and the skip path
    /// write 0, so the tutorial runs once.
    /// </summary>
    public string EnablingPref; 

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;

    /// <summary>
    /// Source of the enemy health script, its animator, its own DialogScript lines (used after the
    /// talk input) and its EnemyBribeScr.
    /// </summary>
    public GameObject TutorialEnemy;
    private EnemyHealthPointsScript EnemScr;
    private tk2dSpriteAnimator EnemMinator;

    /// <summary>
    /// Kept midway between player and enemy during combat so the camera can follow it.
    /// </summary>
    public GameObject AnchorObjt;
    private Character_Follow CameraMan; 

    /// <summary>
    /// Every dialog step loads a Dialogs list into this object's DialogScript and enables it. The
    /// talking states then wait until the component is disabled again before moving on.
    /// </summary>
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    /// <summary>
    /// Read by stage at indices 0 to 7: 0 intro, 1 talk command, 5 after the enemy's lines, 2
    /// provocation, 3 potion, 6 bribe intro, 7 bribe, 4 final, so at least eight entries are
    /// needed.
    /// </summary>
    public List <DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public GameObject PointAtBribeObjt;

    public CombatLimitersManagerScr LimitersManager;
    /// <summary>
    /// Index 0 offsets the arrow pointing at the talk control, index 1 the arrow pointing at the
    /// potion control.
    /// </summary>
    public  Vector2 [] ArrowPosOffsets;

    /// <summary>
    /// Timer slots for the hurt pause: 4 holds the current time, 2 the attack end time, 5 the pause
    /// length and 3 the deadline. For example, an attack ending at t=10 with slot 5 at 1.5 gives a
    /// deadline of 11.5.
    /// </summary>
    public List <FloatsBuilder> Values = new List<FloatsBuilder> ();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();


    /// <summary>
    /// Radius around the enemy inside which the player's dialog is muted before combat starts.
    /// </summary>
    private  float DisterFromEnem = 0.9f; 
    /// <summary>
    /// Remembers the muted state so the restore call runs only once, when the player leaves the
    /// radius.
    /// </summary>
    private bool MutedPlayer;

    /// <summary>
    /// Time at which a held skip input takes effect, set on the first frame of the hold.
    /// </summary>
    private float SkipTimeHolder; 
    private float SkipTime = 3f;
    private bool PressedSkip; 


  /// <summary>
  /// Public, so it can be set in the inspector; a Start that finds the flag at 1 overwrites it with
  /// FindingPlayer.
  /// </summary>
  public Staters CurrState;
  /// <summary>
  /// The numbers do not follow the sequence (AfterEnemyDialog is 17 but runs between 6 and 7).
  /// Unity serializes enum fields by their numbers, so renumbering changes values already saved in
  /// scenes.
  /// </summary>
  public enum Staters
    {
        FindingPlayer = 0,
        AwaitingCombat = 1,
        AwaitingInCombat = 2,
        IntroductionDialog = 3,
        TalkAppearing = 4,
        TalkInputting = 5,
        EnemyDialog = 6,
        AfterEnemyDialog = 17,
        PotionAppearing = 7,
        ProvocationDialog = 8,
        AminowanaHinting1 = 9,
        AminowanaAttacking = 10,
        PlayerHurting = 11,
        PotionDialog = 12,
        PotionInputting = 13,
        Healing = 14,
        FinalDialog = 15,
        DialogoDeMierda = 16,
        BribeIntroDialog = 18,
        BribeAppearing = 19,
        BribeDialog = 20,
        BribeInputting = 21,
        Bribbing = 22 
    }
    /// <summary>
    /// Makes the enemy hit deal damage only once per attack animation; cleared again in the potion
    /// and bribe input states.
    /// </summary>
    private bool Limiter; 
    public Vector2 BribePointOffset;

    void Start()
    {
        // GetInt returns 0 for a missing key, so a key that was never written deactivates the
        // tutorial.
        if (PlayerPrefs.GetInt(EnablingPref) == 1)
        {
            UnUsedBootM();
        }
        else
        { 
            UsedBootM();
        }
}
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Exactly one state handler runs per frame, and the skip check runs after it on every frame
    /// whatever the state.
    /// </summary>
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
            case Staters.TalkAppearing:
                TalkAppearingM();
                break;
            case Staters.DialogoDeMierda:
                MierdaTalkingM();
                break;
            case Staters.TalkInputting:
                TalkInputtingM();
                break;
            case Staters.EnemyDialog:
                EnemyTalkingM();
                break;
            case Staters.AfterEnemyDialog:
                AfterEnemTalkM();
                break;
            case Staters.PotionAppearing:
                PotionAppearingM();
                break;
            case Staters.ProvocationDialog:
                ProvocationTalkingM();
                break;
            case Staters.AminowanaHinting1:
                AttackHintingM();
                break;
            case Staters.AminowanaAttacking:
                AminoAttacking();
                break;
            case Staters.PlayerHurting:
                PlayerHurtingM();
                break;
            case Staters.PotionDialog:
                PotionTalkingM();
                break;
            case Staters.PotionInputting:
                PotionPressM();
                break;
            case Staters.Healing:
                HealingM();
                break;
            case Staters.BribeIntroDialog:
                BribeIntroTalkingM();
                break;
            case Staters.BribeAppearing:
                BribeAppearingM();
                break;
            case Staters.BribeDialog:
                BribeTalkingM();
                break;
            case Staters.BribeInputting:
                BribeInputtingM();
                break;
                case Staters.Bribbing:
                BribbingM();
                break;
                case Staters.FinalDialog:
                FinalTalkingM();
                break; 
        }
        SkipTutM();
    }


    /// <summary>
    /// Mutes through the tracking helper when the player comes within DisterFromEnem of the enemy,
    /// and restores once the distance goes past it. MutedPlayer keeps either call from repeating
    /// each frame.
    /// </summary>
    void DialogDisablerCheckM()
    {
        if (MutedPlayer == false)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem))
            {
                MutedPlayer = true;
            }
        }
        else
        {
            if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem )
            {
                Trackingtong.RestorePlayerDialogAndLizaM();
                MutedPlayer = false;
            }
        }

    }

    /// <summary>
    /// Counts only while the player is fighting, the enemy is in combat and the sequence is past
    /// its waiting states. On the first frame of a hold it sets a deadline SkipTime ahead, and
    /// releasing clears it. Pressing at t=5 and still holding after t=8 calls SkipItM.
    /// </summary>
    void SkipTutM()
    {
        if (CurrState != Staters.AwaitingCombat && CurrState != Staters.AwaitingCombat && CurrState != Staters.FindingPlayer && Explorer.Over_State == Explore_Movement.Player_States.Fighting && EnemScr.InCombat == true)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.PcController:
                    if (Input.GetButton("joystick button 7"))
                    {
                        if (PressedSkip == false)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if (PressedSkip == true)
                        {
                            PressedSkip = false;
                        }
                    }

                    break;
                case Explore_Movement.InputType.MouseAndKey:
                    if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Return))
                    {
                        if (PressedSkip == false)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if (PressedSkip == true)

                        {
                            PressedSkip = false;
                        }
                    }
                    break;
            }

            if (PressedSkip == true)
            {
                if (Time.time > SkipTimeHolder)
                {
                    SkipItM();
                }
            }
        }
    }

    /// <summary>
    /// Grants everything the tutorial would unlock (bribe preference, both limiter controls, talk,
    /// potion and bribe use), closes the dialog and arrow, and returns camera, enemy and player to
    /// normal before deactivating.
    /// </summary>
    void SkipItM()
    {
        PlayerPrefs.SetInt("CanUseBribe", 1);
        PlayerS.GetComponent<BribeGuiManagerScr>().CurrState 
            = BribeGuiManagerScr.Staters.StandByFadeIn;
        LimitersManager.ActivateOne(LimitersManager.PotionAbler, 0);
        LimitersManager.ActivateOne(LimitersManager.TalkAbler, 1);
        Explorer.CanTalkUse = true;
        Explorer.CanPotionUse = true;
        Explorer.CanBribeUse = true;
        PlayerPrefs.SetInt(EnablingPref,0);
        Dialogger.MakeDialogLeaveEnd();
        Trackingtong.TutArrowStopperAtM(); 
        // Only detaches the callback if it is one of this script's handlers, so an animation
        // finishing after deactivation does not run tutorial code. Delegate equality compares
        // target and method.
        if (PlayerMinator.AnimationCompleted == BribbingDelgator || PlayerMinator.AnimationCompleted == HealingDelgator)
        { PlayerMinator.AnimationCompleted = null; }

        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// The normal exit once the last dialog closes; unlike the skip path, it also calls the enemy's
    /// MakeAminoPrepM.
    /// </summary>
    void FinalTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            EnemScr.MakeAminoPrepM();
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits until the enemy has received any bribe, then opens the final dialog. The completion
    /// handler is reassigned each frame until then.
    /// </summary>
    void BribbingM()
    {
        if (TutorialEnemy.GetComponent<EnemyBribeScr>().BribeSoFar > 0)
        {
            Dialogger.Dialogs = Dialogs [4].Dialogs; 
            Dialogger.enabled = true;
            CurrState = Staters.FinalDialog;
        }
        PlayerMinator.AnimationCompleted = BribbingDelgator;
    }

    /// <summary>
    /// Runs when the player's bribe animation ends, removes itself so it fires once, and puts both
    /// characters back on clip index 1.
    /// </summary>
    void BribbingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.AnimationCompleted = null;
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        PlayerMinator.Play(Explorer.Anims[1].Text);
        EnemMinator.Play(EnemScr.Anims[1].Text);
    }

    /// <summary>
    /// In mouse and keyboard mode it also accepts B, Escape or controller button 6; in controller
    /// mode only button 6.
    /// </summary>
    void BribeInputtingM()
    {
        Limiter = false;
        bool Cond = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("joystick button 6"))
                {
                    Cond = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (Input.GetButtonDown("joystick button 6"))
                {
                    Cond = true;
                }
                break;
        }
        if (Cond == true)
        {
            Trackingtong.TutArrowStopperAtM();
            // Performs the real combat bribe action, so the tutorial uses the same path as normal
            // play.
            Explorer.PublicCombatBribeInputPressM();
            CurrState = Staters.Bribbing;
        }
    }

    void BribeTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CurrState = Staters.BribeInputting;

        }
    }

    /// <summary>
    /// Waits for the bribe GUI, whose fade-in BribeIntroTalkingM started, to reach StandBy before
    /// pointing the arrow at it.
    /// </summary>
    void BribeAppearingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        if (PlayerS.GetComponent<BribeGuiManagerScr> ().CurrState ==

            BribeGuiManagerScr.Staters.StandBy)
        {
            Trackingtong.TutArrowPointAtM(PointAtBribeObjt, BribePointOffset);
            Dialogger.Dialogs = Dialogs [7].Dialogs; 
            Dialogger.enabled = true; 
            CurrState = Staters.BribeDialog;
        }
    }

    /// <summary>
    /// Player and enemy are held under manual control every frame while the intro dialog is open.
    /// </summary>
    void BribeIntroTalkingM()
    {
        KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt("CanUseBribe", 1);
            PlayerS.GetComponent<BribeGuiManagerScr>().CurrState

                = BribeGuiManagerScr.Staters.StandByFadeIn;
            // Refreshes the combat options so the newly allowed bribe is offered.
            Explorer.CombatUseRefreshM();
            CurrState = Staters.BribeAppearing;
        }
    }

    /// <summary>
    /// Only registers the completion handler; the state stays Healing until the potion animation
    /// started in PotionPressM finishes.
    /// </summary>
    void HealingM()
    {
         
        PlayerMinator.AnimationCompleted = HealingDelgator;
    }

    /// <summary>
    /// Fires once when the potion animation ends and opens the bribe intro dialog at the player's
    /// position.
    /// </summary>
    void HealingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.AnimationCompleted = null;
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        PlayerMinator.Play(Explorer.Anims [1].Text);
        EnemMinator.Play(EnemScr.Anims [1].Text);
        DialogObjt.transform.position = PlayerS.transform.position;
        Dialogger.Dialogs = Dialogs [6].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.BribeIntroDialog;
    }

    /// <summary>
    /// Both input modes use the same test: the Combat X axis below -0.5.
    /// </summary>
    void PotionPressM()
    {
        Limiter = false; 
        bool Cond = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetAxis("Combat X") <-0.5f)
                {
                    Cond = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (Input.GetAxis("Combat X") <-0.5f)
                {
                    Cond = true;
                }
                break;
        }
        if (Cond == true)
        {
            Trackingtong.TutArrowStopperAtM();
            Explorer.CombatPotionMethod2();
            CurrState = Staters.Healing;
        }
    }

    void PotionTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CurrState = Staters.PotionInputting;

        }
    }

    /// <summary>
    /// Waits until the current time passes the deadline AttackingDelgator stored in slot 3, then
    /// returns both characters to clip index 1 and opens the potion dialog.
    /// </summary>
    void PlayerHurtingM()
    {
        Values [4].ParamValue = Time.time; 
        if (Values [4].ParamValue > Values [3].ParamValue)
        {
            PlayerMinator.Play(Explorer.Anims[1].Text);
            EnemMinator.Play(EnemScr.Anims[1].Text);
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.PotionDialog;
        }
    }

    /// <summary>
    /// When the enemy animation reaches the attack's damage frame, it deals that attack's damage
    /// once but never lowers health below 1. Health 10 with damage 4 leaves 6; health 3 with damage
    /// 5 leaves 1.
    /// </summary>
    void AminoAttacking()
    {
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks [0].AnimDamageFrame && Limiter == false)
        {
            PlayerHeatlhScript PHScr = PlayerS.GetComponent<PlayerHeatlhScript>();
        
               int Deber = EnemScr.Attacks[0].Damage;
                if (PHScr.CurrentHealth > Deber)
                {
                    PHScr.CurrentHealth -= Deber;
                }
                else if (PHScr.CurrentHealth <= Deber)
                {
                    PHScr.CurrentHealth = 1;
                }
            

            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].AttackSound);
            PlayerMinator.Play(Explorer.Anims[39].Text);

            Explorer.PlayRandomDamageSound(); 
            Limiter = true;
        }
        // Reassigned every frame; the state changes when the attack animation completes.
        EnemMinator.AnimationCompleted = AttackingDelgator;
    }

    /// <summary>
    /// Stores the hurt deadline as attack end time plus the pause in slot 5, then hands over to
    /// PlayerHurting.
    /// </summary>
    void AttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        EnemMinator.Play(EnemScr.Anims [1].Text);
        Values [4].ParamValue = Time.time;
        Values [2].ParamValue = Values [4].ParamValue;
        Values [3].ParamValue = Values [2].ParamValue + Values [5].ParamValue;
        CurrState = Staters.PlayerHurting;
    }

    /// <summary>
    /// The enemy's pre-attack animation, started in ProvocationTalkingM, finishes first, and the
    /// handler then starts the real attack.
    /// </summary>
    void AttackHintingM()
    {
        EnemMinator.AnimationCompleted = AttackHintingDelgator;
    }
    void AttackHintingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        EnemMinator.Play(EnemScr.Attacks [0].AttackAnimLeft);
        CurrState = Staters.AminowanaAttacking;
     }

    /// <summary>
    /// Once the provocation dialog closes, it plays the enemy's pre-attack animation and hint sound
    /// to warn the player.
    /// </summary>
    void ProvocationTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            EnemMinator.Play(EnemScr.Attacks[0].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].HintSound, 0.9f);
            CurrState = Staters.AminowanaHinting1;
        }   
    }

    /// <summary>
    /// ActivateOne collapses the limiter bar first; the arrow and dialog wait for FullyColapsed so
    /// they point at the control in its final place.
    /// </summary>
    void PotionAppearingM()
    {
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.FullyColapsed)
        {
            Trackingtong.TutArrowPointAtM(LimitersManager.PotionAbler.TargetObjt, ArrowPosOffsets [1]);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.ProvocationDialog;
        }
    }

    void AfterEnemTalkM()
    {
        if (Dialogger.enabled == false)
        {
            // Gives the player inventory item 0 before the potion lesson.
            PlayerS.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(0);
            EnemMinator.Play(EnemScr.Anims [1].Text);
            LimitersManager.ActivateOne(LimitersManager.PotionAbler);
            CurrState = Staters.PotionAppearing;
        }
    }

    void EnemyTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // Every dialog is placed at the player's current position before it is enabled.
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            PlayerMinator.Play(Explorer.Anims[1].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.AfterEnemyDialog;
        }
    } 

    /// <summary>
    /// The talk input is the Combat X axis above 0.5 in either mode; the potion input uses the
    /// opposite direction.
    /// </summary>
    void TalkInputtingM()
    {
        bool Diger = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetAxis("Combat X") > 0.5f)
                {
                    Diger = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (Input.GetAxis("Combat X") > 0.5f)
                {
                    Diger = true;
                }
                break;
        }
        if (Diger == true)
        {
            Trackingtong.TutArrowStopperAtM();
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds [43].Clip);
            DialogObjt.transform.position = PlayerS.transform.position;
            // Loads the enemy's own DialogScript lines instead of an entry from Dialogs.
            Dialogger.Dialogs = TutorialEnemy.GetComponent<DialogScript>().Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.EnemyDialog;
        }
    }

    void MierdaTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            PlayerMinator.Play(Explorer.Anims[1].Text);
            CurrState = Staters.TalkInputting;

        }
        
    }

    /// <summary>
    /// The talk arrow and dialog wait until the limiter bar activated in FirstTalkingM has fully
    /// collapsed.
    /// </summary>
    void TalkAppearingM()
    {
       
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.FullyColapsed)
        {
              Trackingtong.TutArrowPointAtM( LimitersManager.TalkAbler.TargetObjt,  ArrowPosOffsets [0] );
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl); 
            PlayerMinator.Play(Explorer.Anims[1].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.DialogoDeMierda;
        }
    }

    /// <summary>
    /// Holds player and enemy under manual control until the intro dialog closes, then unlocks the
    /// talk control.
    /// </summary>
    void FirstTalkingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);  
        if (Dialogger.enabled == false)
        {
            LimitersManager.ActivateOne(LimitersManager.TalkAbler);
            CurrState = Staters.TalkAppearing;

        }

    }

    /// <summary>
    /// Each frame keeps the camera on the midpoint and the enemy under manual control, waiting for
    /// the player's first attack, which starts the intro dialog.
    /// </summary>
    void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[1].Text);
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            // Casts the player's hit to the right before taking over control.
            Explorer.CastHitM(Vector3.right);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            PlayerMinator.Play( Explorer.Anims [1].Text );
            DialogObjt.transform.position = PlayerS.transform.position;
          
            Dialogger.Dialogs = Dialogs [0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }


    /// <summary>
    /// Runs the mute check until the enemy reports it is in combat.
    /// </summary>
    void AwaitingCombatM()
    {
        DialogDisablerCheckM();
        if (EnemScr.InCombat == true)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    /// <summary>
    /// Takes at least three frames: one to find the player object, one to cache its animator and
    /// movement script, and one to advance.
    /// </summary>
    void FindingPlayerM()
    {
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

    /// <summary>
    /// Lerp at 0.5 gives the midpoint: player at (0,0,0) and enemy at (4,2,0) put the anchor at
    /// (2,1,0). The camera target is switched only if it is not already following another object.
    /// </summary>
    void KeepAnchorAtMidM()
    {
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);  
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther; 
        }
    }

    /// <summary>
    /// Writes only when the state differs, so a state that is already set is not assigned again
    /// every frame.
    /// </summary>
    void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        if (EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }
    }

void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep )
    {
        if (Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep; 
        }
    }


    /// <summary>
    /// Only enemy, dialog and camera references are cached here; player references are filled in
    /// later by FindingPlayerM.
    /// </summary>
    void UnUsedBootM()
    {
        EnemScr = TutorialEnemy.GetComponent < EnemyHealthPointsScript > ();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.FindingPlayer; 
    }

    void UsedBootM()
    {
        this.gameObject.SetActive(false);
    }


}
