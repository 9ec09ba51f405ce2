/*
 * Runs a boss encounter as nested state machines that Update polls every frame through UberM.
 * First comes a talk-and-feed sequence on StartSalserissimo, driven by NonCombatStates; once
 * StartFightM marks that Done, a fight follows in which a back body, a side body and a tail take
 * turns rising, attacking and descending, with door phases in which the player is teleported away
 * and later brought back. Timed steps run through coroutines and tk2d AnimationCompleted
 * callbacks, which write the next state into the same fields UberM switches on. Values, Anims and
 * Sounds are read by fixed index, and health is one pool mirrored across all AppendagesHealthScrs
 * and clamped by inside stage. Music playback time from the music box opens dance windows that
 * cancel the running attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expects a DialogScript and a SalserissimoCountdownScr on its own GameObject, and at least three
/// BoxColliders on BackSalserissimo; Start fetches all of these once, so they must exist before the
/// first frame. MakeTalkM, MakeEatingM, PlayerSpewingM, SlashDetectionM, SpawnLifeDrop,
/// StopSmokingM, StartCountdownM and the public damage methods are entry points that nothing inside
/// this class calls.
/// </summary>
public class SalserissimoManagerScr : MonoBehaviour
{
    //The list for all the numbers floating times and stuffs
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //The list for the animation names of the enemy states
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    //The list for the offset values for the shooting of debris
    public List<FloatsBuilder> DebrisShootingOffsets = new List<FloatsBuilder>();
    //Prefs List
    [SerializeField]
    private List<StringsBuilder> PrefList = new List<StringsBuilder>();
    //List for Dialogs for Enemy to play in different conditions
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    //THe list for sound clips to play during enemy actions and abilities;
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Raised by SpewingPlayerM when a door visit ends with health at or below that visit's
    /// threshold. Above 1 it turns on BackSmokeManager when the player returns, and above 2
    /// StartCountdownM sets an 82 second timer.
    /// </summary>
    public int FightDamageLevel = 0;
    /// <summary>
    /// Inclusive range of n for the WorldEnemy{n} and WorldEnemy{n}Bribed PlayerPrefs keys that
    /// FinalTalkingM sets to zero; with 3 and 5, the keys for 3, 4 and 5 are reset.
    /// </summary>
    public int EnemyPrefStartNumber;
    public int EnemyPrefEndNumber;
    public GameObject TitleObjt;

    public GameObject StartSalserissimo;
    private tk2dSpriteAnimator StartMinator;
    public GameObject StartSmoker;
    public GameObject SideSalserissimo;
    private tk2dSprite SideSpritter;
    private tk2dSpriteAnimator SideMinator;
    public GameObject BackSalserissimo;
    private tk2dSprite BackSpritter;
    private tk2dSpriteAnimator BackMinator;
    public GameObject SalserissimoTail;
    private tk2dSpriteAnimator TailMinator;
    /// <summary>
    /// All appendages share one health value: HealthEqualizerM copies a change on any one of them
    /// into SalserissimoHealth and writes it back to all of them. EnterAbleM expects each appendage
    /// to have a tk2dSpriteAnimator.
    /// </summary>
    public BossHealthPointsScript[] AppendagesHealthScrs;
    /// <summary>
    /// Set in the inspector as the starting health, which Start also records as MaxHealth; during
    /// combat it follows the appendages' CurrentHp through HealthEqualizerM.
    /// </summary>
    public int SalserissimoHealth;
    /// <summary>
    /// One third of the starting health by integer division, used as the stage boundary: with 100
    /// health it is 33, so the stages split at 66 and 33.
    /// </summary>
    private int HealthFracts;
    private int MaxHealth;
    private Vector3 BackSalseroSpecificPos;
    /// <summary>
    /// The id MakeTalkM compares against. Passing it leads to the sinking sequence that starts the
    /// fight, while any other positive id leads back to talking.
    /// </summary>
    public int IdOfWant;
    public enum NonCombatStates { NonCombatIdle, NonCombatTalking, NonCombatEating, NonCombatAfterEat, NonCombatSinking,Done};
    public NonCombatStates CurrNonCombatState=NonCombatStates.NonCombatIdle;
    /// <summary>
    /// State queued for when the current dialog closes. NonCombatTalkM applies it once and then
    /// sets it to Done, and Done means return to idle.
    /// </summary>
    private NonCombatStates TalkNonCombatState=NonCombatStates.NonCombatIdle;
    /// <summary>
    /// State that AfterEatingDelgatorM enters when the after-eating animation ends:
    /// NonCombatSinking for the wanted id, NonCombatTalking for other positive ids.
    /// </summary>
    private NonCombatStates TargetNonCombatState = NonCombatStates.NonCombatIdle;
    public enum OverCombatStates { AwaitingStart, Choosing, BackActive, SideActive, TailHitting,Insided,Done, FinalFalling,FinalTalkingM,AfterRiseTalking };
    public OverCombatStates OverCombatState = OverCombatStates.AwaitingStart;
    public enum BackCombatStates { Rising, Descending,Choosing,Dancing, PreppingSlashV, SlashingV, PreppingSlashH,SlashingH,PreppingEruption,Erupting,PreppingSpewing,Spewing,Eating,Hurting,Falling,Enterable,Inactive,Waiting,SpewingPlayer,Insided,Healing }
    public BackCombatStates CurrBackState= BackCombatStates.Rising;
    /// <summary>
    /// Back state chosen in advance. WaitToBackAttack copies it into CurrBackState when its delay
    /// ends, so the body stays in Waiting or Inactive until then.
    /// </summary>
    private BackCombatStates TargetCombatState = BackCombatStates.Rising;
    public enum BackSpewingSides {AtLeft,AtRight };
    public BackSpewingSides BackSpewSide=BackSpewingSides.AtLeft;
    public enum SideCombatStates { Rising,Descending,FlamerPrepping,Flaming,Hidding,Inactive };
    public SideCombatStates CurrSideState= SideCombatStates.Rising;
    public enum TailCombatStates { Ascending,Descending,Upping,Downing,Tracking,Inactive};
    public TailCombatStates CurrTailState=TailCombatStates.Ascending;
    public enum BackSalserissimoFollowModes { None,Following,Tracking,MovingToSpecific};
    public BackSalserissimoFollowModes BackSalseroFollow;
    public enum CameraStates { Normal,InBigCombat,Inside}
    public CameraStates CameraMode = CameraStates.Normal;
    public enum InsidesStates { Outside,FirstIn,SecondIn,ThirdIn,FirstIn2}
    public InsidesStates CurrInsideState = InsidesStates.Outside;
    /// <summary>
    /// Selects the health floor that LifeRetainerM and HealthEqualizerM enforce, and this class
    /// only reads it. CurrInsideState is the stage that DamageDetectingM and SpewingPlayerM use.
    /// </summary>
    public InsidesStates PreInsideState = InsidesStates.Outside;
    public enum AttackModes { None,CuttingV,CuttingH,Erupting,BackSpewing,SideSpewing,Tailing};
    /// <summary>
    /// Last attack chosen. CheckIfNotPrevAttack refuses the same mode twice in a row, and
    /// BackChoosingM and ChoosingModeM share this field, so a side or tail choice also counts as
    /// the previous attack.
    /// </summary>
    public AttackModes PrevAttack = AttackModes.None;
    /// <summary>
    /// Assigned in Start from BackSalserissimo's BoxColliders by position (0, 1, 2), so the
    /// component order on that object decides which trigger is which.
    /// </summary>
    private BoxCollider VerticalSlashTrigger;
    private BoxCollider HorizontalSlashTrigger;
    private BoxCollider EatingTrigger;
    /// <summary>
    /// False until MakeVictoryMusicM has started the victory intro; it selects which of that
    /// method's two phases runs.
    /// </summary>
    private bool MadeMusic = false;
    /// <summary>
    /// Time.time at which MakeVictoryMusicM swaps from the intro to the looping victory clip.
    /// </summary>
    private float VictIntroTime;
    //The Special Objts
    public GameObject StartBlocker;
    public GameObject SinkingAnchor;
    public GameObject BackTrackingObjt;
    public GameObject ArenaCenterObjt;
    public GameObject FinalTurnOff;
    public ParticleSystem BackSpewParticles;
    public Component DebrisPrefab;
    public Component DebrisParticles;
    public Component LifeDebriDrop;
    public GameObject SideParticlesObjt;
    private ParticleSystem SideParticler;
    /// <summary>
    /// Next Time.time at which MakeBoomsM may spawn an explosion; BoomTimeOffset sets the spacing.
    /// </summary>
    private float BoomTime = 0;
    /// <summary>
    /// Limits DefeaterFallingM's first PermaDropPlayerFromBandM call to a single run.
    /// </summary>
    private bool KilledBands = false;
    private bool Downed = false;
    public GameObject VerticalShine;
    public GameObject HorizontalShine;

    public GameObject ConveyorBeltObjt;
    private PlatformScript ConveyorBeltPlatScr;
    public GameObject SmokedParticler;
    //Special Effects
    public Component DeathBooms;
    public GameObject WinLeftMeausreObjt;
    public GameObject WinRightBlocker;
    public GameObject FinalConvoMeasureObjt;
    public SalseroGateScr GateScr;
    public GameObject FrontSmokeManager;
    public GameObject BackSmokeManager;
    public GameObject ElTerryble;
    public GameObject EscapingFabObjt;
    [SerializeField]
    private GameObject MusicBoxObjt;
    public MusicBoxScript MusicBoxScr;
    private AudioSource MusicBoxSource;
    [SerializeField]
    private GameObject OtherBoxObjt;
    [SerializeField]
    private GameObject EnterDoorObjt;
    private SalserisimoEnterDoorScr EnterDoorScr;
    private SalserissimoCountdownScr CountDowner;
    private GameObject PlayerS;
    public Explore_Movement Explorer;
    [SerializeField]
    private LocalLavaManager LavaManager;
    [SerializeField]
    private SalserissimoStringsScr StringsSpawner;
    [SerializeField]
    private Character_Follow CameraMan;
    private DialogScript Dialogger;
    public AudioClip VictoryIntro;
    public AudioClip VictoryLoop;

    /// <summary>
    /// Seconds between explosions while the defeated back body sinks, which gives about five per
    /// second.
    /// </summary>
    private float BoomTimeOffset = 0.2f;
    /// <summary>
    /// Number of thrusts for the current tail turn, rolled in MakeTailTrackM; TailThrustersCounter
    /// counts the thrusts already started.
    /// </summary>
    private int MaxTailThrusters;
    private int TailThrustersCounter = 0;
    /// <summary>
    /// Length in music seconds of one dance slice: the dance window divided by DancingFractioner.
    /// </summary>
    private float TimeFract = 0;
    /// <summary>
    /// Number of dance slices and the length of DanceOption.
    /// </summary>
    private int DancingFractioner = 8;
    /// <summary>
    /// One move selector per slice, rolled in DancingDetectionM and read by DancingM through
    /// MakeDanceM.
    /// </summary>
    private int[] DanceOption;
    private int EatedID;
    private int MouthOpens = 0;
    /// <summary>
    /// Minimum number of moves with selector 4 or higher that DancingDetectionM guarantees in
    /// DanceOption.
    /// </summary>
    private int MinDanceOpens = 2;
    private float DancingTime;
    private float StartDanceTime;
    private float EndDanceTime;
    /// <summary>
    /// Debris already fired in the current eruption, compared with MaxProjectiles in DebrisWaiterR.
    /// </summary>
    private int ProjectilesCounter = 0;
    private int MaxProjectiles;
    /// <summary>
    /// Set when the debris chain ends or is interrupted; EruptingM then waits for the explosions to
    /// clear before choosing again.
    /// </summary>
    private bool FinishedErupting = false;
    /// <summary>
    /// Handle of the current debris coroutine, so a new eruption can stop the previous chain before
    /// starting its own.
    /// </summary>
    private IEnumerator DebrisSpawningRutine;
    private float ArenaCenter;
    /// <summary>
    /// Spewing bounds set in Start as ArenaCenter minus and plus Values[24]. SpewingM stops at
    /// them, and BackChoosingM keeps a margin from them.
    /// </summary>
    private float MinSpewingPosX;
    private float MaxSpewingPosX;
    /// <summary>
    /// Limits SlashDetectionM to one hit per slash; cleared when a slash animation starts.
    /// </summary>
    private bool Slashed = false;
    /// <summary>
    /// X offset from the player that the back body aims for while Following; only
    /// PreppingVerticalSlashM sets it to a nonzero value.
    /// </summary>
    private float FollowOffsetActX = 0;
    private bool SlashHitter = false;
    /// <summary>
    /// Handle of the pending WaitToBackAttack, so a new choice or a dance can cancel the old delay.
    /// </summary>
    private IEnumerator BackWaiterRutine;

    /// <summary>
    /// One flag per back attack in the current back turn, sized from Values[18] in Start.
    /// AddBackCounterM sets the flags in order, and BackChoosingM descends once the last one is
    /// set.
    /// </summary>
    private bool[] BackCounters;
    private bool DiffAttacked = false;
    private PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
    /// <summary>
    /// False until ChoosingModeM runs for the first time; that first run always raises the back
    /// body and shows TitleObjt.
    /// </summary>
    private bool FirstAppeareace = false;
    /// <summary>
    /// Set when a dance interrupts the side body or the tail, so the next ChoosingModeM call raises
    /// the back body; cleared when a body finishes its normal descent.
    /// </summary>
    private bool MakeBackUp;
    /// <summary>
    /// Set by MakeOverChoosingM(true) after the back body descends, so ChoosingModeM then picks
    /// only the side body or the tail.
    /// </summary>
    private bool JustHidBack;
    /// <summary>
    /// Set by WaitToDropM; SinkingM moves the start body down only while it is true.
    /// </summary>
    private bool Dropping;
    /// <summary>
    /// Limits PlayerDamageAndToss2 to one hit per tail tracking round; MakeTailTrackM clears it.
    /// </summary>
    private bool TailHitter;
    /// <summary>
    /// StartedSpew limits PlayerSpewingM's setup to one run and Spewed limits SpewingPlayerM's
    /// return setup to one run; FightFallingDelgatorM clears both before the next door phase.
    /// </summary>
    private bool StartedSpew;
    private bool Spewed;
    private bool InCombated;
    /// <summary>
    /// Camera follow speed that PlayerSpewingM saves before forcing it to 1, and that
    /// SpewingPlayerM restores.
    /// </summary>
    private float SpeedHolder;
    private RaycastHit Hitts;
    /// <summary>
    /// Switch under the player that a band drop disabled; ConveyorBeltBackOn re-enables it when
    /// FoundSwitch is set.
    /// </summary>
    private GameObject SwitchObjt;
    private bool FoundSwitch;
    private void Start()
    {
        // MaxHealth must be captured before anything changes SalserissimoHealth, because it caps
        // healing in BackHealingDelgatorM. HealthFillerM then pushes the starting value into every
        // appendage's MaxHp and enables the appendages.
        MaxHealth = SalserissimoHealth;
        HealthFracts = SalserissimoHealth / 3;
        HealthFillerM(SalserissimoHealth);
        StartMinator = StartSalserissimo.GetComponent<tk2dSpriteAnimator>();
        SideSpritter = SideSalserissimo.GetComponent<tk2dSprite>();
        SideMinator = SideSalserissimo.GetComponent<tk2dSpriteAnimator>();
        BackSpritter = BackSalserissimo.GetComponent<tk2dSprite>();
        BackMinator = BackSalserissimo.GetComponent<tk2dSpriteAnimator>();
        EnterDoorScr = EnterDoorObjt.GetComponent<SalserisimoEnterDoorScr>();
        TailMinator = SalserissimoTail.GetComponent<tk2dSpriteAnimator>();
        // Rounded from a float setting: with Values[18] at 4, the back body makes four attacks and
        // descends on the fifth choice. The value must round to at least 1, because BackChoosingM
        // reads the last element.
        BackCounters = new bool[Mathf.RoundToInt(Values[18].ParamValue)];
        Dialogger = GetComponent<DialogScript>();
        // The three triggers are taken by position, so the first three BoxColliders on the back
        // body must be in the order vertical slash, horizontal slash, eating.
        BoxCollider[] AL = BackSalserissimo.GetComponents<BoxCollider>();
        VerticalSlashTrigger = AL[0];
        HorizontalSlashTrigger = AL[1];
        EatingTrigger = AL[2];
        ArenaCenter = ArenaCenterObjt.transform.position.x;
        // These pools are created before any Spawn call; DeathBooms alone is pooled later, in
        // MakeFinalDescendM.
        ObjectPool.CreatePool(DebrisPrefab);
        ObjectPool.CreatePool(DebrisParticles);
        ObjectPool.CreatePool(LifeDebriDrop);
        SideParticler = SideParticlesObjt.GetComponent<ParticleSystem>();
        CountDowner = GetComponent<SalserissimoCountdownScr>();
        
        // With the arena centre at 0 and Values[24] at 8, spewing is confined to x between -8 and
        // 8.
        MinSpewingPosX=ArenaCenter - Values[24].ParamValue;
        MaxSpewingPosX = ArenaCenter + Values[24].ParamValue;
        MusicBoxScr = MusicBoxObjt.GetComponent<MusicBoxScript>();
        MusicBoxSource = MusicBoxObjt.GetComponent<AudioSource>();
        // The start body begins with its idle clip and looping sound, which MakeTalkM and the
        // eating sequence later replace.
        Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
        Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[0].Clip);
        ConveyorBeltPlatScr = ConveyorBeltObjt.GetComponent<PlatformScript>();
        // Slots 0 and 1 take the camera's current exploration distance and height, so
        // CameraHeighSetterM's Normal mode reproduces them every frame.
        Values[0].ParamValue = CameraMan.Explore_Distance;
        Values[1].ParamValue = CameraMan.Heigh_for_Explore;
        // Slot 6 becomes the midpoint between the two camera height limits, for example 5 for
        // limits 0 and 10; InBigCombat mode measures from this midpoint.
        Values[6].ParamValue = (Values[4].ParamValue + Values[5].ParamValue) / 2;
    }

    void Update()
    {
        UberM();
    }
    private void UberM()
    {
        // Nothing else runs until the player object is found, and the lookup is retried each frame
        // while PlayerS is null.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            // Explorer can be assigned in the inspector; it is fetched from the player only while
            // it is still empty.
            if (Explorer==null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            // The camera height is updated every frame in both phases, before any state logic
            // runs.
            CameraHeighSetterM();
            // The talk and feeding states run until StartFightM sets Done; from then on the combat
            // branch runs instead.
            if (CurrNonCombatState != NonCombatStates.Done)
            {
                switch (CurrNonCombatState)
                {
                    case NonCombatStates.NonCombatIdle:
                        break;
                    case NonCombatStates.NonCombatTalking:
                        NonCombatTalkM();
                        break;
                    case NonCombatStates.NonCombatEating:
                        // The player is forced back to Interacting every frame while the start
                        // body eats.
                        KeepPlayerInteractingM();
                        NonCombatEatingM();
                        break;
                    case NonCombatStates.NonCombatAfterEat:
                        NonCombatAfterEatingM();
                        break;
                    case NonCombatStates.NonCombatSinking:
                        SinkingM();
                        break;
                }
            }
            else
            {
                // Health is clamped to the current stage's floor before HealthEqualizerM syncs it
                // with the appendages, and the back body is moved by its follow mode before this
                // frame's state logic runs.
                LifeRetainerM();
                HealthEqualizerM();
                BackSalserissimoFollowingM();
                switch (OverCombatState)
                {
                    case OverCombatStates.AwaitingStart:
                        AwaitingCombatStartM();
                        break;
                    case OverCombatStates.AfterRiseTalking:
                        AfterSalsaRiseTalkingM();
                        break; 
                    case OverCombatStates.Choosing:
                        ChoosingModeM();
                        break;
                    case OverCombatStates.BackActive:
                        // In the states that also call DancingDetectionM, a dance window in the
                        // music interrupts the state. The slashing, eating, hurting, falling, door
                        // and healing states run without that check.
                        switch (CurrBackState)
                        {
                            case BackCombatStates.Rising:
                                BackRisingM();
                                break;
                            case BackCombatStates.Descending:
                                BackDescendingM();
                                break;
                            case BackCombatStates.Choosing:
                                DancingDetectionM();
                                BackChoosingM();
                                break;
                            case BackCombatStates.PreppingSlashV:
                                DancingDetectionM();
                                PreppingVerticalSlashM();
                                break;
                            case BackCombatStates.SlashingV:
                                VerticalSlashingM();
                                break;
                            case BackCombatStates.PreppingSlashH:
                                DancingDetectionM();
                                PreppingHorizontalSlashM();
                                break;
                            case BackCombatStates.SlashingH:
                                HorizontalSlashingM();
                                break;
                            case BackCombatStates.PreppingSpewing:
                                DancingDetectionM();
                                SpewingPreppingM();
                                break;
                            case BackCombatStates.Spewing:
                                DancingDetectionM();
                                SpewingM();
                                break;
                            case BackCombatStates.PreppingEruption:
                                DancingDetectionM();
                                EruptionPreppingM();
                                break;
                            case BackCombatStates.Erupting:
                                DancingDetectionM();
                                EruptingM();
                                break;
                            case BackCombatStates.Dancing:
                                DancingM();
                                break;
                            case BackCombatStates.Eating:
                                EatingM();
                                break;
                            case BackCombatStates.Hurting:
                                FightHurtingM();
                                break;
                            case BackCombatStates.Falling:
                                FightFallingM();
                                break;
                            case BackCombatStates.Enterable:
                                EnterAbleM();
                                break;
                            case BackCombatStates.SpewingPlayer:
                                SpewingPlayerM();
                                break;
                            case BackCombatStates.Insided:
                                InsidedMoverM();
                                DamageDetectingM();
                                break;
                            // Waiting does nothing else here: the WaitToBackAttack coroutine ends
                            // it by writing TargetCombatState into CurrBackState.
                            case BackCombatStates.Waiting:
                                DancingDetectionM();
                                break;
                            case BackCombatStates.Healing:
                                BackHealingM();
                                break;
                        }
                        break;
                    case OverCombatStates.SideActive:
                        // Only Rising and FlamerPrepping watch for a dance window. Hidding and
                        // Inactive have no case here; a coroutine ends Hidding and MakeSideActiveM
                        // ends Inactive.
                        switch (CurrSideState)
                        {
                            case SideCombatStates.Rising:
                                SideDancingDetectionM();
                                SideRisingM();
                                break;
                            case SideCombatStates.Descending:
                                SideDescendingM();
                                break;
                            case SideCombatStates.FlamerPrepping:
                                SideDancingDetectionM();
                                SideFlamePreppingM();
                                break;
                            case SideCombatStates.Flaming:
                                SideFlamingM();
                                break;
                        }
                        break;
                    case OverCombatStates.TailHitting:
                        // Ascending and Tracking watch for a dance window, while thrusting and
                        // receding always run to completion.
                        switch (CurrTailState)
                        {
                            case TailCombatStates.Ascending:
                                TailDancingDetectionM();
                                TailRisingM();
                                break;
                            case TailCombatStates.Descending:
                                TailDescendingM();
                                break;
                            case TailCombatStates.Upping:
                                TailThrustingM();
                                break;
                            case TailCombatStates.Downing:
                                TailRecedingM();
                                break;
                            case TailCombatStates.Tracking:
                                TailDancingDetectionM();
                                TailTrackingM();
                                break;
                        }
                        break;
                    case OverCombatStates.FinalFalling:
                        // The victory music is advanced every frame alongside the falling
                        // sequence.
                        MakeVictoryMusicM();
                        DefeaterFallingM();
                        break;
                    case OverCombatStates.FinalTalkingM:
                        FinalTalkingM();
                        break;
                    case OverCombatStates.Done:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Only after the third stage is beaten (health 0 in ThirdIn), the right blocker and the back
    /// body are pinned each frame to fixed coordinates from Values 56 to 58; the blocker keeps the
    /// player's z.
    /// </summary>
    private void InsidedMoverM()
    {
        if (CurrInsideState == InsidesStates.ThirdIn && SalserissimoHealth<=0)
        {
            WinRightBlocker.transform.position = new Vector3(Values[57].ParamValue, Values[58].ParamValue, PlayerS.transform.position.z);
            Vector3 Poser = BackSalserissimo.transform.position;
            BackSalserissimo.transform.position = new  Vector3(Values[56].ParamValue,Poser.y,Poser.z);
        }
    }
    /// <summary>
    /// Works in two phases keyed on MadeMusic. First it requests a muted scene type and waits until
    /// the music box volume has faded to 0.01 or less, then stops all three music sources and plays
    /// the intro on the secondary source. Second, once VictIntroTime has passed, it restarts the
    /// music sources with the loop clip and sets the scene type back to Normal. Both
    /// MakeFinalDescendM and every FinalFalling frame call it, so each call only advances whichever
    /// phase is due.
    /// </summary>
    private void MakeVictoryMusicM()
    {
        if (!MadeMusic)
        {
            if (MusicBoxScr.SceneType == MusicBoxScript.SceneTypes.Muted)
            {
                if (MusicBoxSource.volume <= 0.01f)
                {
                    MusicBoxScr.BeatSoul.Stop();
                    MusicBoxScr.BattleSoul.Stop();
                    MusicBoxSource.Stop();
                    Trackingtong.PlayMusicSingleInSecondary(VictoryIntro);
                    // The loop takes over Values[59] seconds before the intro ends: a 10 second
                    // intro with 0.5 switches 9.5 seconds later.
                    VictIntroTime = Time.time + (VictoryIntro.length - Values[59].ParamValue);
                    MadeMusic = true;
                }
            }
            else
            {
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            }
        }
        else
        {
            // This check repeats every frame until SceneType equals the enum's first (default)
            // value; the swap to the loop happens on the first frame after VictIntroTime.
            if (MusicBoxScr.SceneType != default(MusicBoxScript.SceneTypes))
            {
                if (Time.time > VictIntroTime)
                {
                    MusicBoxScr.BeatSoul.Play();
                    MusicBoxScr.BattleSoul.Play();
                    MusicBoxSource.Play();
                    Trackingtong.StopMusicLoopedInSecondary();
                    MusicBoxScr.BeatSoul.clip = VictoryLoop;
                    MusicBoxScr.BattleSoul.clip = VictoryLoop;
                    MusicBoxSource.clip = VictoryLoop;
                    Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0.0f);
                }
            }
        }
    }
    /// <summary>
    /// Spawns from the life drop pool created in Start, always with identity rotation.
    /// </summary>
    public void SpawnLifeDrop(Vector3 Pooser)
    {
        ObjectPool.Spawn(LifeDebriDrop, Pooser, Quaternion.Euler(Vector3.zero));
    }
    private void BackHealingM()
    {
        // The completion callback is re-assigned every frame; it fires when the heal animation
        // started by FightEatingDelgatorM finishes.
        BackMinator.AnimationCompleted = BackHealingDelgatorM;
    }
    private void BackHealingDelgatorM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Heals by Values[48] only when the result stays within MaxHealth; otherwise there is no
        // healing at all, so with a maximum of 90, health 80 and a heal of 15, health stays 80.
        // Only the appendages are written here, and HealthEqualizerM copies the new value into
        // SalserissimoHealth on the next frame.
        Trackingtong.PlayOneShotOnSecondary(Sounds[17].Clip);
        if (SalserissimoHealth + Mathf.RoundToInt(Values[48].ParamValue) <= MaxHealth)
        {
            HealthFillerM2(SalserissimoHealth + Mathf.RoundToInt(Values[48].ParamValue));
        }
        // After healing, the body goes to Dancing; if the music time is outside the last recorded
        // dance window, DancingM sends it on to Choosing.
        CurrBackState = BackCombatStates.Dancing;
    }

    //End of fight talking
    private void FinalTalkingM()
    {
        // Runs once the final dialog closes. It swaps the music objects, stores the defeat flags
        // and the escape countdown value in PlayerPrefs, and zeroes the enemy keys in the
        // configured range. It then enables the escape object and its CameraCountDownScr when
        // present, and stops the state machine at Done.
        if (!Dialogger.enabled)
        {
            MusicBoxObjt.SetActive(false);
            OtherBoxObjt.SetActive(true);
            PlayerPrefs.SetInt("SalserissimoDefeated", 1);
            PlayerPrefs.SetInt("SalserissimoDefeatedSequence", 1);
            PlayerPrefs.SetFloat("CameraCountdownVal", Values[49].ParamValue);
            for (int i = EnemyPrefStartNumber; i <= EnemyPrefEndNumber; i++)
            {
                PlayerPrefs.SetInt("WorldEnemy" + i, 0);
                PlayerPrefs.SetInt("WorldEnemy" + i + "Bribed", 0);
            }
            if (EscapingFabObjt!= null)
            {
                if (EscapingFabObjt.GetComponent<CameraCountDownScr>())
                {
                    EscapingFabObjt.GetComponent<CameraCountDownScr>().enabled = true;
                }
            }
            Trackingtong.ObjectCheckEnabler(EscapingFabObjt);
            OverCombatState = OverCombatStates.Done;
        }
    }
    /// <summary>
    /// Each frame it sinks the defeated back body, then lowers the lava, and starts the final
    /// conversation once both are done. The first call drops the player from the band permanently.
    /// </summary>
    private void DefeaterFallingM()
    {
        if (!KilledBands)
        {
            PermaDropPlayerFromBandM();
            KilledBands = true;
        }
        // SalserissimoDefeatDescendM runs first and returns true only when the body has reached
        // Values[17]; only then does LavaFinalDownerM press the lava down.
        if (LavaFinalDownerM(SalserissimoDefeatDescendM()))
        {
            StartFinalConvoM();
        }
        // Values[64] is the deadline set in MakeFinalDescendM. After it passes, every part is
        // switched off and the conversation is attempted each frame regardless of the lava.
        if (Time.time > Values[64].ParamValue)
        {
            PermaDropPlayerFromBandM();
            KilledBands = true;
            SideSalserissimo.SetActive(false);
            SalserissimoTail.SetActive(false);
            BackSalserissimo.SetActive(false);
            FinalTurnOff.SetActive(false);
            StartFinalConvoM();
        }
    }
    private void StartFinalConvoM()
    {
        // Starts only when the player is left of FinalConvoMeasureObjt and grounded while
        // exploring; otherwise it returns and is tried again on the next call from
        // DefeaterFallingM.
        if (PlayerS.transform.position.x < FinalConvoMeasureObjt.transform.position.x)
        {
            if (Explorer.Over_State== Explore_Movement.Player_States.Exploring && Explorer.Exp_State== Explore_Movement.Exploring_States.Grounded)
            {
                Explorer.GetComponent<DialogScript>().EndItM();
                GateScr.CurrState = SalseroGateScr.Staters.Upping;
                CameraMode = CameraStates.Inside;
                Trackingtong.ShakeTheCamM2();
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                transform.position = PlayerS.transform.position;
                Dialogger.Dialogs = Dialogs[4].Dialogs;
                Dialogger.enabled = true;
                // Switching to FinalTalkingM ends further calls, because DefeaterFallingM only
                // runs in FinalFalling.
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                OverCombatState = OverCombatStates.FinalTalkingM;
            }

        }
    }
    private bool SalserissimoDefeatDescendM()
    {
        // Returns false while the back body is above Values[17], moving it down at 0.3 times
        // Values[13] per second and spawning explosions; the smoke managers are hidden on every
        // call.
        bool result = true;
        if (FrontSmokeManager.activeInHierarchy)
        {
            FrontSmokeManager.SetActive(false);
        }
        if (BackSmokeManager.activeInHierarchy)
        {
            BackSmokeManager.SetActive(false);
        }
        if (BackSalserissimo.transform.position.y> Values[17].ParamValue)
        {
            result = false;
            MakeBoomsM();
            BackSalserissimo.transform.Translate(Vector3.down * Values[13].ParamValue*0.3f * Time.deltaTime);
        }
        return result;
    }
    private void MakeBoomsM()
    {
        // Spawns at most one explosion per BoomTimeOffset, at a random point within Values[46]
        // horizontally and Values[47] vertically of the back body, with z reduced by 0.001.
        if (BoomTime<Time.time)
        {
            ObjectPool.Spawn(DeathBooms, new Vector3(BackSalserissimo.transform.position.x + Random.Range(-Values[46].ParamValue, Values[46].ParamValue), BackSalserissimo.transform.position.y + Random.Range(-Values[47].ParamValue, Values[47].ParamValue), BackSalserissimo.transform.position.z-0.001f));
            BoomTime = Time.time + BoomTimeOffset;
        }
        
    }
    private bool LavaFinalDownerM(bool CanLower)
    {
        // At level 2 the lava is pressed down at once. At level 1 it is pressed down only when the
        // player stands at or left of WinLeftMeausreObjt, which also returns the camera to Normal.
        // The result is true whenever the lava is at level 0 or below and idle, whatever CanLower
        // says.
        bool Downs = false;
        if (CanLower)
        {
            if (LavaManager.CurrSalsaState== LocalLavaManager.SalsaStates.Idle)
            {
                switch (LavaManager.CurrSalsaLevel)
                {
                    case 2:
                        LavaManager.DownSwitchPressM(0, false, false);
                        break;
                    case 1:
                        if (PlayerS.transform.position.x <= WinLeftMeausreObjt.transform.position.x)
                        {
                            LavaManager.DownSwitchPressM(0, false, false);
                            CameraMode = CameraStates.Normal;
                        }
                        break;

                }
            }
        }
        if (LavaManager.CurrSalsaLevel <= 0 && LavaManager.CurrSalsaState== LocalLavaManager.SalsaStates.Idle)
        {
            Downs = true;
        }
        return Downs;
    }
    private void LavaUpperDownerM()
    {
        // Below two thirds of the starting health, each call swaps the lava between levels 1 and
        // 2: level 2 is pressed down and level 1 is pressed up. Above that threshold, or at any
        // other level, nothing is pressed.
        if (SalserissimoHealth<= HealthFracts * 2)
        {
            switch (LavaManager.CurrSalsaLevel)
            {
                case 2:
                    LavaManager.DownSwitchPressM(0, false, false);
                    break;
                case 1:
                    LavaManager.UpSwitchPressM(0, false, false);
                    break;
            }
        }
    }
    private void TailTrackingM()
    {
        // Moves the tail by the fixed fraction Values[44] of the x gap each frame: with 0.1, a 5
        // unit gap shrinks to 4.5, then to 4.05.
        SalserissimoTail.transform.position = Vector3.Lerp(SalserissimoTail.transform.position, new Vector3(PlayerS.transform.position.x, SalserissimoTail.transform.position.y, SalserissimoTail.transform.position.z),Values[44].ParamValue);
    }
    private void TailRecedingM()
    {
        // The rest height depends on the lava level: Values[36] at level 1 and Values[37] at level
        // 2. At rest the tail either starts another tracking round without resetting the thrust
        // count or, once the count reaches MaxTailThrusters, descends with MakeBackUp cleared.
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[36].ParamValue))
                {
                    if (TailThrustersCounter<MaxTailThrusters)
                    {
                        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
                        MakeTailTrackM(false);
                    }
                    else
                    {
                        MakeBackUp = false;
                        CurrTailState = TailCombatStates.Descending;
                    }
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[37].ParamValue))
                {
                    if (TailThrustersCounter < MaxTailThrusters)
                    {
                        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
                        MakeTailTrackM(false);
                    }
                    else
                    {
                        MakeBackUp = false;
                        CurrTailState = TailCombatStates.Descending;
                    }
                }
                break;
        }
    }
    private void TailThrustingM()
    {
        // Thrusts up at speed Values[39] to Values[38] above the rest height; MakeTailRedeM then
        // turns the collider off, so the receding tail cannot hit.
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[39].ParamValue, Values[36].ParamValue+ Values[38].ParamValue))
                {
                    MakeTailRedeM();
                }
                    break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[39].ParamValue, Values[37].ParamValue + Values[38].ParamValue))
                {
                    MakeTailRedeM();
                }
                    break;
        }
    }
    private void MakeTailRedeM()
    {
        SalserissimoTail.GetComponent<Collider>().enabled = false;
        CurrTailState = TailCombatStates.Downing;
    }
    private void TailDescendingM()
    {
        // At either lava level the tail sinks to Values[17], stops its sound and returns to
        // ChoosingModeM without JustHidBack; at any other level the tail stays where it is.
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[17].ParamValue))
                {
                    Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
                    MakeOverChoosingM(false);
                }
                    break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[17].ParamValue))
                {
                    Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
                    MakeOverChoosingM(false);
                }
                    break;
        }
    }

    private IEnumerator TrackingTailTimer(float Timer)
    {
        // After the random tracking delay, the thrust is counted, the tail's collider is enabled
        // and the thrust sound plays. The counter rises when a thrust starts, so TailRecedingM
        // compares the number of thrusts already made.
        yield return new WaitForSeconds(Timer);
        TailThrustersCounter++;
        SalserissimoTail.GetComponent<Collider>().enabled = true;
        Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
        Trackingtong.PlayOneShotOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[8].Clip);
        CurrTailState = TailCombatStates.Upping;
    }
    private void MakeTailTrackM(bool ResetCounter)
    {
        // ResetCounter is true only for the first round after rising. The count is a float roll
        // that gets rounded, so Values 40 and 41 at 2 and 4 give 2 to 4 thrusts. Because the check
        // happens after each thrust, a count of 3 gives three thrusts and a count of 0 still gives
        // one.
        if (ResetCounter)
        {
            MaxTailThrusters = Mathf.RoundToInt(Random.Range(Values[40].ParamValue, Values[41].ParamValue));
            TailThrustersCounter = 0;
        }
        // Clearing TailHitter lets PlayerDamageAndToss2 hit once more during the coming thrust.
        TailHitter = false;
        StartCoroutine(TrackingTailTimer(Random.Range(Values[42].ParamValue, Values[43].ParamValue)));
        CurrTailState = TailCombatStates.Tracking;
    }
    private void TailRisingM()
    {
        // Rises at Values[13] to the current level's rest height, then starts tracking with a
        // fresh thrust count.
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[13].ParamValue, Values[36].ParamValue))
                {
                    MakeTailTrackM(true);
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[13].ParamValue, Values[37].ParamValue))
                {
                    MakeTailTrackM(true);
                }
                break;

        }
    }
    private bool TransformInY_M(GameObject ToTrans,Vector3 TransVect,float TransSpeed,float TargetTrans)
    {
        // Moves ToTrans along TransVect at TransSpeed per second until it reaches TargetTrans, and
        // returns true from the first frame its y reaches or passes that target; any vector with a
        // y of 0 or more counts as upward. At speed 5 and 0.02 second frames, going from 0 to 2
        // takes 20 frames, and the last step may overshoot. Translate moves along local axes, so
        // the world y check matches the movement when the object is unrotated.
        bool Deds = false;
        Deds = false;
        if (TransVect.y>=0)
        {
            if (ToTrans.transform.position.y < TargetTrans)
            {
                ToTrans.transform.Translate(TransVect * TransSpeed * Time.deltaTime);
            }
            else
            {
                Deds = true;
            }
        }
        else
        {
            if (ToTrans.transform.position.y > TargetTrans)
            {
                ToTrans.transform.Translate(TransVect * TransSpeed * Time.deltaTime);
            }
            else
            {
                Deds = true;
            }
        }
        return Deds;
    }
    private void EnterAbleM()
    {
        // Runs every frame in Enterable but acts only while the door is inactive: it resets the
        // inside stage to Outside, shows the smoke, puts every appendage on its idle clip and
        // activates the door. PlayerSpewingM is what moves the state out of Enterable.
        if (!EnterDoorObjt.activeInHierarchy)
        {
            CurrInsideState = InsidesStates.Outside;
            SmokedParticler.SetActive(true);
            for (int i = 0; i < AppendagesHealthScrs.Length; i++)
            {
                Trackingtong.MakeAnimPlay(AppendagesHealthScrs[i].GetComponent<tk2dSpriteAnimator>(), "Appendage Idle");
            }
            EnterDoorObjt.SetActive(true);
        }
    }
    private void SpewingPlayerM()
    {
        // && binds tighter than ||, so this reads: the door is spewing the player while the stage
        // is Outside, or the door is in FadingOut or OutFadingOut while the stage is one of the
        // inside ones.
        if (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.SpewingPlayer && CurrInsideState == InsidesStates.Outside || ((EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.FadingOut && CurrInsideState != InsidesStates.Outside) || (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.OutFadingOut && CurrInsideState != InsidesStates.Outside)))
        {
            // Spewed limits this return setup to one run per door phase: music restarts from zero
            // if the boss is alive, water movement flags are cleared, and smoke is shown according
            // to health and damage level.
            if (!Spewed)
            {
                if (SalserissimoHealth > 0)
                {
                    MusicBoxScr.StartAtZeroM();
                }
                if (Explorer.InWater)
                {
                    Explorer.WaterRestrict = false;
                    Explorer.WaterDescend = false;
                    Explorer.WaterBottom = false;
                    Explorer.WaterAscend = false;
                    Explorer.DoGroundChecks = true;
                    Explorer.InWater = false;
                }
                Spewed = true;
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    FrontSmokeManager.SetActive(true);
                }
                if (FightDamageLevel > 1)
                {
                    BackSmokeManager.SetActive(true);
                }
            }
        }
        // Once the door is idle again (the player tossed out), the visit is scored. Reaching the
        // phase threshold while inside raises FightDamageLevel. Then the back body resumes choosing.
        if (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.Idling)
        {
            if (SalserissimoHealth > 0)
            {
                for (int i = 0; i < AppendagesHealthScrs.Length; i++)
                {
                    AppendagesHealthScrs[i].Defending = false;
                }
                switch (CurrInsideState)
                {
                    case InsidesStates.Outside:
                        break;
                    case InsidesStates.FirstIn:
                        // With HealthFracts 30, a FirstIn visit raises FightDamageLevel only if
                        // health is 60 or less when the door goes idle.
                        if (SalserissimoHealth <= (HealthFracts * 2))
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                    case InsidesStates.SecondIn:
                        if (SalserissimoHealth <= HealthFracts)
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                    case InsidesStates.ThirdIn:
                        if (SalserissimoHealth <= 0)
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                }
                EnterDoorObjt.SetActive(false);
                Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                // Restores the camera speed that PlayerSpewingM saved.
                CameraMan.spped = SpeedHolder;
                CurrBackState = BackCombatStates.Choosing;
               
            }
            else
            {
                // At zero health, a ThirdIn visit ends the fight; the earlier stages still score
                // and resume choosing in the same way as the branch above.
                if (CurrInsideState == InsidesStates.ThirdIn)
                {

                    MakeFinalDescendM();
                }
                else
                {
                    for (int i = 0; i < AppendagesHealthScrs.Length; i++)
                    {
                        AppendagesHealthScrs[i].Defending = false;
                    }

                    switch (CurrInsideState)
                    {
                        case InsidesStates.Outside:
                            break;
                        case InsidesStates.FirstIn:
                            if (SalserissimoHealth <= (HealthFracts * 2))
                            {
                                FightDamageLevel += 1;
                            }
                            break;
                        case InsidesStates.SecondIn:
                            if (SalserissimoHealth <= HealthFracts)
                            {
                                FightDamageLevel += 1;
                            }
                            break;
                    }
                    EnterDoorObjt.SetActive(false);
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                    CameraMan.spped = SpeedHolder;
                    CurrBackState = BackCombatStates.Choosing;

                }
            }
        }
    }
    private void MakeFinalDescendM()
    {
        // Starts the first phase of the victory music and creates the explosion pool that
        // MakeBoomsM spawns from. It hides the tracking object and every appendage, then stores a
        // deadline Values[63] seconds ahead in Values[64], after which DefeaterFallingM forces the
        // ending; for example, 20 sets the deadline 20 seconds from now.
        MakeVictoryMusicM();
        ObjectPool.CreatePool(DeathBooms);
        BackTrackingObjt.SetActive(false);
        for (int i = 0; i < AppendagesHealthScrs.Length; i++)
        {
            AppendagesHealthScrs[i].gameObject.SetActive(false);
        }
        Trackingtong.MakeAnimPlay(BackMinator, Anims[23].Text);
        Values[64].ParamValue = Time.time + Values[63].ParamValue;
        OverCombatState = OverCombatStates.FinalFalling;
    }
    private void SideFlamingM()
    {
        // The flame particles start once the flame animation is past its first frame and are not
        // restarted while they play; WaitToStopFlaming stops them.
        if (SideMinator.CurrentFrame > 0 && !SideParticler.isPlaying)
        {
            SideParticler.Play();
        }
    }
    private void SideFlamePreppingM()
    {
        // Re-assigned every frame; the callback fires when the preparation clip started by
        // SideRisingM ends.
        SideMinator.AnimationCompleted=SideFlamePreppingDelgatorM;
    }
    private void SideFlamePreppingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Mirrors the flame emitter to the body's facing: flipped makes its local x positive with
        // a yaw of 90, while unflipped makes it negative and sets a yaw of -90 when it mirrors the
        // position.
        Trackingtong.MakeAnimPlay(SideMinator, Anims[6].Text);
        if (SideSpritter.FlipX)
        {
            if (SideParticlesObjt.transform.localPosition.x < 0)
            {
                SideParticlesObjt.transform.localPosition = new Vector3(-SideParticlesObjt.transform.localPosition.x, SideParticlesObjt.transform.localPosition.y, SideParticlesObjt.transform.localPosition.z);
            }
            SideParticlesObjt.transform.rotation = Quaternion.Euler(-8, 90, -90);
        }
        else
        {
            if (SideParticlesObjt.transform.localPosition.x>0)
            {
                SideParticlesObjt.transform.localPosition = new Vector3(-SideParticlesObjt.transform.localPosition.x, SideParticlesObjt.transform.localPosition.y, SideParticlesObjt.transform.localPosition.z);
                SideParticlesObjt.transform.rotation = Quaternion.Euler(-8, -90, -90);
            }
        }
        StartCoroutine(WaitToStopFlaming());
        Trackingtong.PlayLoopedOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[6].Clip);
        CurrSideState = SideCombatStates.Flaming;
    }
    private IEnumerator WaitToStopFlaming()
    {
        // The flame lasts Values[33] seconds; then the side body shows its first clip and waits
        // Values[34] more seconds in Hidding before descending.
        yield return new WaitForSeconds(Values[33].ParamValue);
        SideParticler.Stop();
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        Trackingtong.AuSourceStopper(SideMinator.GetComponent<AudioSource>());
        CurrSideState = SideCombatStates.Hidding;
        StartCoroutine(WaitToHideSide());
    }
    private IEnumerator WaitToHideSide()
    {
        yield return new WaitForSeconds(Values[34].ParamValue);
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        // The collider goes off before the side body sinks, and clearing MakeBackUp lets the next
        // ChoosingModeM call roll among all modes.
        SideSalserissimo.GetComponent<Collider>().enabled = false;
        MakeBackUp = false;
        CurrSideState = SideCombatStates.Descending;
    }
    private void SideDescendingM()
    {
        // Sinks at Values[13] per second until at or below Values[17], then hands control back to
        // ChoosingModeM.
        if (SideSalserissimo.transform.position.y>Values[17].ParamValue)
        {
            SideSalserissimo.transform.Translate(Vector3.down * Values[13].ParamValue * Time.deltaTime);
        }
        else
        {
            MakeOverChoosingM(false);
        }
    }
    private void SideRisingM()
    {
        // Rises to Values[11] at lava level 1 or Values[12] at level 2 while drifting toward the
        // player. At the top it plays the flame preparation clip, turns its collider on and waits
        // for that clip to end.
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (SideSalserissimo.transform.position.y < Values[11].ParamValue)
                {
                    SideSalserissimo.transform.Translate(Vector3.up * Values[13].ParamValue * Time.deltaTime);
                    SideRiserMoverXM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(SideMinator, Anims[5].Text);
                    Trackingtong.PlayOneShotOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                    SideSalserissimo.GetComponent<Collider>().enabled = true;
                    CurrSideState = SideCombatStates.FlamerPrepping;
                }
                break;
            case 2:
                if (SideSalserissimo.transform.position.y < Values[12].ParamValue)
                {
                    SideSalserissimo.transform.Translate(Vector3.up * Values[13].ParamValue * Time.deltaTime);
                    SideRiserMoverXM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(SideMinator, Anims[5].Text);
                    Trackingtong.PlayOneShotOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                    SideSalserissimo.GetComponent<Collider>().enabled = true;
                    CurrSideState = SideCombatStates.FlamerPrepping;
                }
                break;
        }
    }
    private void SideRiserMoverXM()
    {
        // Keeps the side body Values[32] beside the player on its own half: a flipped body follows
        // only while that point is left of ArenaCenter, and an unflipped body only while it is
        // right of it. The 0.02 Lerp closes 2 percent of the gap each frame.
        if (SideSpritter.FlipX)
        {
            if (PlayerS.transform.position.x - Values[32].ParamValue < ArenaCenter)
            {
                SideSalserissimo.transform.position = Vector3.Lerp(SideSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x - Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z), 0.02f);
            }
        }
        else
        {
            if (PlayerS.transform.position.x + Values[32].ParamValue > ArenaCenter)
            {
                SideSalserissimo.transform.position = Vector3.Lerp(SideSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z), 0.02f);
            }
        }
    }
    private void FightFallingM()
    {
        BackMinator.AnimationCompleted=FightFallingDelgatorM;
    }
    private void FightFallingDelgatorM(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
    {
        // After the fall the camera shakes, and the door-phase flags are cleared so that the next
        // PlayerSpewingM and SpewingPlayerM setups run again.
        Trackingtong.ShakeTheCamM();
        StartedSpew = false;
        Spewed = false;
        CurrBackState = BackCombatStates.Enterable;
    }
    private void FightHurtingM()
    {
        BackMinator.AnimationCompleted=FightHurtingDelgatorM;
    }
    private void FightHurtingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // When the hurt clip ends, the fall clip and sound start, and FightFallingM in turn waits
        // for that clip to end.
        Trackingtong.MakeAnimPlay(BackMinator, Anims[12].Text);
        Trackingtong.PlayOneShotOnSecondary(Sounds[16].Clip);
        CurrBackState = BackCombatStates.Falling;
    }
    private void EatingM()
    {
        BackMinator.AnimationCompleted= FightEatingDelgatorM;
    }
    private void FightEatingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Id 54 hurts the boss and starts the hurt, fall and door sequence. Every other id plays
        // the eat sound and calls InstaKillM on whichever of SalseroPosionScr or SalseroBurntScr
        // is enabled; ids 48 to 53 then start healing, and any other id leaves CurrBackState at
        // Eating.
        if (EatedID== 54)
        {
            Trackingtong.MakeAnimPlay(BackMinator, Anims[11].Text);
            Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[15].Clip);
            CurrBackState = BackCombatStates.Hurting;
        }
        else
        {
            Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[14].Clip);
            if (BackSalserissimo.GetComponent<SalseroPosionScr>().enabled)
            {
                BackSalserissimo.GetComponent<SalseroPosionScr>().InstaKillM();
            }
            if (BackSalserissimo.GetComponent<SalseroBurntScr>().enabled)
            {
                BackSalserissimo.GetComponent<SalseroBurntScr>().InstaKillM();
            }
            switch (EatedID)
            {
                case 48:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 49:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 50:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 51:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 52:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 53:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;

            }
        }
    }
    public void MakeEatingM(int EatedObjtId)
    {
        // Receives the id of what was eaten. The eating trigger is disabled so nothing else is
        // taken during the animation, and ElTerryble stays hidden until the next dance move.
        EatedID = EatedObjtId;
        CurrBackState = BackCombatStates.Eating;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[10].Text);
        Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[1].Clip);
        EatingTrigger.enabled = false;
        ElTerryble.SetActive(false);
    }
    private void DancingM()
    {
        // Driven by the music box playback time, not by frame time. While that time is inside
        // [StartDanceTime, EndDanceTime), it centres the body, plays the move for the current
        // slice and keeps the eating trigger on and facing the body's direction; outside that
        // range it returns to Choosing.
        bool Destories = true;
        float TimeVal = MusicBoxSource.time;
        if (TimeVal < EndDanceTime && TimeVal >= StartDanceTime)
        {
             DanceCenteringM();
            // Slices run from StartDanceTime in steps of TimeFract for indexes 0 to 6. With a
            // start of 62 and a TimeFract of 2, a music time of 65 falls in slice 1 (64 to 66) and
            // plays DanceOption[1].
            for (int i = 0; i < DancingFractioner-1; i++)
            {
                if (TimeVal >= StartDanceTime + TimeFract * i && TimeVal < StartDanceTime + TimeFract * (i + 1))
                {
                    MakeDanceM(DanceOption[i]);
                }
            }
            if (!EatingTrigger.enabled)
            {
                EatingTrigger.enabled = true;
            }
            // The eating trigger's centre x is negative for an unflipped body and positive for a
            // flipped one.
            if (!BackSpritter.FlipX)
            {
                if (EatingTrigger.center.x > 0)
                {
                    EatingTrigger.center = new Vector3(-EatingTrigger.center.x, EatingTrigger.center.y, EatingTrigger.center.z);
                }
            }
            else
            {
                if (BackSpritter.FlipX == Destories)
                {
                    if (EatingTrigger.center.x < 0)
                    {
                        EatingTrigger.center = new Vector3(-EatingTrigger.center.x, EatingTrigger.center.y, EatingTrigger.center.z);
                    }
                }

            }
        }
        else
        {
            Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
            CurrBackState = BackCombatStates.Choosing;
            ElTerryble.SetActive(false);
        }
    }
    private void DanceCenteringM()
    {
        // Keeps the dancing body between Values[52] and Values[53], aiming Values[55] inside
        // whichever edge it crossed: with edges -5 and 5 and a margin of 1, a body at -7 is sent
        // toward -4. Inside the range the follow mode is set to None.
        if (BackSalserissimo.transform.position.x < Values[52].ParamValue)
        {
            MakeSalseroDanceMovingM(Values[52].ParamValue + Values[55].ParamValue);
        }
        else if (BackSalserissimo.transform.position.x > Values[53].ParamValue)
        {
            MakeSalseroDanceMovingM(Values[53].ParamValue - Values[55].ParamValue);
        }
        else
        {
            if (BackSalseroFollow != BackSalserissimoFollowModes.None)
            {
                BackSalseroFollow = BackSalserissimoFollowModes.None;
            }
        }
    }
    private void MakeSalseroDanceMovingM(float Xer)
    {
        // Only x changes, since y and z are taken from the body's current position;
        // BackSalserissimoFollowingM Lerps toward this point each frame.
        BackSalseroSpecificPos = new Vector3(Xer, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z);
        if (BackSalseroFollow!= BackSalserissimoFollowModes.MovingToSpecific)
        {
            BackSalseroFollow = BackSalserissimoFollowModes.MovingToSpecific;
        }
    }
    private void MakeDanceM(int Selektor)
    {
        // Called every frame of a slice. Even selectors face unflipped and odd ones face flipped;
        // 0 and 1 use Anims[7], 2 and 3 use Anims[8], and 4 to 7 use Anims[9]. The sound and a
        // rope line are triggered only when the clip is not already playing or the facing changes,
        // so each slice produces them once.
        if (!ElTerryble.activeInHierarchy)
        {
            ElTerryble.SetActive(true);
        }
        switch (Selektor)
        {
            case 0:
                if (!BackMinator.IsPlaying(Anims[7].Text)|| BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[7].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 1:
                if (!BackMinator.IsPlaying(Anims[7].Text) || !BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[7].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 2:
                if (!BackMinator.IsPlaying(Anims[8].Text) || BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[8].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 3:
                if (!BackMinator.IsPlaying(Anims[8].Text) || !BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[8].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 4:
                if (!BackMinator.IsPlaying(Anims[9].Text) || BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 5:
                if (!BackMinator.IsPlaying(Anims[9].Text) || !BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 6:
                if (!BackMinator.IsPlaying(Anims[9].Text) || BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 7:
                if (!BackMinator.IsPlaying(Anims[9].Text) || !BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
        }
    }
    private void SoundItDance2M()
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[12].Clip);
    }
    private void SoundItDanceM()
    {
        // Picks one of three clips from the result of RandomizerMethod; the switch handles results
        // 0 to 2.
        switch (Trackingtong.RandomizerMethod(3, 0, 6000, 0))
        {
            case 0:
                Trackingtong.PlayOneShotOnSecondary(Sounds[11].Clip);
                break;
            case 1:
                Trackingtong.PlayOneShotOnSecondary(Sounds[12].Clip);
                break;
            case 2:
                Trackingtong.PlayOneShotOnSecondary(Sounds[13].Clip);
                break;
        }
    }
    private void TailDancingDetectionM()
    {
        // A dance window is a music time between Values[30] and Values[31] while the music is
        // playing. When one is detected, StopAllCoroutines cancels the pending tail thrust timer
        // along with every other coroutine of this component, the tail descends, and MakeBackUp
        // makes the next choice raise the back body.
        float TimeVal = MusicBoxSource.time;
        bool DetectedMusic = false;
        if (TimeVal >= Values[30].ParamValue && TimeVal <= Values[31].ParamValue && MusicBoxSource.isPlaying)
        {
            DetectedMusic = true;
        }
        if (DetectedMusic)
        {
            StopAllCoroutines();
            MakeBackUp = true;
            Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
            CurrTailState = TailCombatStates.Descending;
            RopeSpawningM();
        }
    }
    private void SideDancingDetectionM()
    {
        // Uses the same window test; here StopAllCoroutines cancels the flame and hide timers
        // before the side body is sent down.
        float TimeVal = MusicBoxSource.time;
        bool DetectedMusic = false;
        if (TimeVal >= Values[30].ParamValue && TimeVal <= Values[31].ParamValue && MusicBoxSource.isPlaying)
        {
            DetectedMusic = true;
        }
        if (DetectedMusic)
        {
            StopAllCoroutines();
            MakeBackUp = true;
            Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
            Trackingtong.AuSourceStopper(SideMinator.GetComponent<AudioSource>());
            CurrSideState = SideCombatStates.Descending;
            RopeSpawningM();
        }
    }
    private void DancingDetectionM()
    {
        // Records the dance window and switches the back body out of any attack. The start is the
        // current music time, but the slice length uses the whole window: for a window of 60 to 76
        // detected at 62, DancingTime is 16, TimeFract is 2 and EndDanceTime is 76, so only slices
        // that start before 76 are reached.
        float TimeVal = MusicBoxSource.time;
        bool DetectedMusic=false;
        if (TimeVal>= Values[30].ParamValue && TimeVal <= Values[31].ParamValue && MusicBoxSource.isPlaying)
        {
            DancingTime = Values[31].ParamValue - Values[30].ParamValue;
            StartDanceTime = TimeVal;
            EndDanceTime = Values[31].ParamValue;
            TimeFract = DancingTime / DancingFractioner;
            DetectedMusic = true;
        }
        if (DetectedMusic)
        {
            // Cancels every coroutine of this component, including debris chains, shine timers and
            // ConveyorBeltBackOn; without the SetActive below, a conveyor turned off by a band
            // drop would stay off.
            StopAllCoroutines();
            Trackingtong.AuSourceStopper(BackMinator.GetComponent<AudioSource>());
            if (BackSpewParticles.isPlaying)
            {
                BackSpewParticles.Stop();
            }
            if (BackSpritter.FlipX)
            {
                BackSpritter.FlipX = false;
            }
            TargetCombatState = BackCombatStates.Dancing;
            BackSalseroFollow = BackSalserissimoFollowModes.None;
            if (BackWaiterRutine!=null)
            {
                StopCoroutine(BackWaiterRutine);
                BackWaiterRutine = null;
            }
            // The dance starts after 2.5 times Values[15]. Until then the body is Inactive, which
            // keeps this detection from firing again.
            BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue * 2.5f);
            StartCoroutine(BackWaiterRutine);
            FollowOffsetActX = 0;
            if (!ConveyorBeltObjt.activeInHierarchy)
            {
                ConveyorBeltObjt.SetActive(true);
            }
            CurrBackState = BackCombatStates.Inactive;
            Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
            // The last MinDanceOpens+1 slots (5 to 7 here) guarantee at least MinDanceOpens
            // selectors of 4 or higher: if slots 0 to 4 have none, slots 5 and 6 are forced to 6
            // and slot 7 is rolled freely.
            DanceOption = new int[DancingFractioner];
            for (int i = 0; i < DanceOption.Length; i++)
            {
                if (i>= DanceOption.Length- (MinDanceOpens+1))
                {
                    int CountInstances = 0;
                    for (int j = 0; j < i; j++)
                    {
                        if (DanceOption[j] >= 4)
                        {
                            CountInstances++;
                        }
                    }
                    if (CountInstances < MinDanceOpens)
                    {
                        DanceOption[i] = 6;
                    }
                    else
                    {
                        DanceOption[i] = Trackingtong.RandomizerMethod(8, 0, 16000, DanceOption[i]);
                    }
                }
                else
                {
                    DanceOption[i] = Trackingtong.RandomizerMethod(8, 0, 16000, DanceOption[i]);
                }
            }
            RopeSpawningM();
        }
    }
    private void EruptingM()
    {
        // After the debris chain ends, waits until no object tagged Explosion is left in the scene
        // before choosing again; the tag search runs every frame.
        if (FinishedErupting)
        {
            GameObject[] Explosions = GameObject.FindGameObjectsWithTag("Explosion");
            if (Explosions.Length == 0)
            {
                CurrBackState = BackCombatStates.Choosing;
            }
        }
    }
    private void EruptionPreppingM()
    {
        // Called every frame in PreppingEruption. The delegator switches to Erupting on its first
        // call, so this state lasts one frame and the preparation clip is replaced at once.
        EruptionPreppingDelgatorM();
    }
    private IEnumerator DebrisWaiterR(float Waiter)
    {
        // Each link waits a random time, fires one debris piece, then schedules the next link
        // while the back body is still erupting. The spawn comes before the count check, so a
        // MaxProjectiles of 2 fires four pieces: counts 0, 1 and 2 reschedule, and the fourth link
        // finishes the chain.
        yield return new WaitForSeconds(Waiter);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[5].Clip);
        // Random.Range with ints excludes the upper bound, so the x offset comes from index 1, 2
        // or 3.
        ObjectPool.Spawn(DebrisPrefab,new Vector3(BackSalserissimo.transform.position.x + DebrisShootingOffsets[Random.Range(1, 4)].ParamValue, BackSalserissimo.transform.position.y + DebrisShootingOffsets[0].ParamValue, BackSalserissimo.transform.position.z + DebrisShootingOffsets[5].ParamValue));
        if (CurrBackState == BackCombatStates.Erupting && OverCombatState == OverCombatStates.BackActive)
        {
            if (ProjectilesCounter <= MaxProjectiles)
            {
                StopCoroutine(DebrisSpawningRutine);
                ProjectilesCounter++;
                DebrisSpawningRutine = DebrisWaiterR(Random.Range(Values[28].ParamValue, Values[29].ParamValue));
                StartCoroutine(DebrisSpawningRutine);
            }
            else
            {
                Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                FinishedErupting = true;
            }
        }
        else
        {
            // If the body has left Erupting or BackActive, the chain stops after this piece, which
            // lets EruptingM finish.
            FinishedErupting = true;
        }


    }
    private void EruptionPreppingDelgatorM()
    {
        // The state guard makes repeated calls do nothing. It rolls the debris count between
        // Values[26] and Values[27], stops any previous chain and starts a new one with a delay
        // between Values[28] and Values[29].
        if (CurrBackState==BackCombatStates.PreppingEruption)
        {
            ProjectilesCounter = 0;
            MaxProjectiles = Mathf.RoundToInt(Random.Range(Values[26].ParamValue,Values[27].ParamValue));
            Trackingtong.MakeAnimPlay(BackMinator, Anims[14].Text);
            if (DebrisSpawningRutine!=null)
            {
                StopCoroutine(DebrisSpawningRutine);
                DebrisSpawningRutine = null;
            }
            DebrisSpawningRutine = DebrisWaiterR(Random.Range(Values[28].ParamValue, Values[29].ParamValue));
            CurrBackState = BackCombatStates.Erupting;
            StartCoroutine(DebrisSpawningRutine);
        }
    }
    //Spewing
    private void SpewingM()
    {
        // Moves the spewing body toward BackSpewSide at Values[25] per second, and stops at
        // MinSpewingPosX or MaxSpewingPosX or when the random duration runs out. Passing the
        // player by more than Values[51] reverses the direction: with the player at 0 and
        // Values[51] at 3, a leftward spew turns once x is below -3.
        switch (BackSpewSide)
        {
            case BackSpewingSides.AtLeft:
                if (BackSalserissimo.transform.position.x > MinSpewingPosX)
                {
                    if (!BackSpewParticles.isPlaying)
                    {
                        // Starting the particles sets the spew deadline in Values[62], Values[60]
                        // to Values[61] seconds ahead, and resets the SalseroSpewScr counter.
                        // After a direction change the particles are still playing, so the same
                        // deadline still applies.
                        Values[62].ParamValue = Time.time + Random.Range(Values[60].ParamValue, Values[61].ParamValue);
                        if (BackSpewParticles.GetComponent<SalseroSpewScr>())
                        {
                            BackSpewParticles.GetComponent<SalseroSpewScr>().Counter = 0;
                        }
                        BackSpewParticles.Play();
                    }
                    else
                    {
                        if (Time.time > Values[62].ParamValue)
                        {
                            EndTheSpewM();
                        }
                    }
                    BackSalserissimo.transform.Translate(Vector3.left * Values[25].ParamValue * Time.deltaTime);
                    if (BackSalserissimo.transform.position.x< PlayerS.transform.position.x- Values[51].ParamValue)
                    {
                        BackSpewSide = BackSpewingSides.AtRight;
                    }
                }
                else
                {
                    EndTheSpewM();
                }
                break;
            case BackSpewingSides.AtRight:
                if (BackSalserissimo.transform.position.x < MaxSpewingPosX)
                {
                    if (!BackSpewParticles.isPlaying)
                    {
                        Values[62].ParamValue = Time.time + Random.Range(Values[60].ParamValue, Values[61].ParamValue);
                        if (BackSpewParticles.GetComponent<SalseroSpewScr>())
                        {
                            BackSpewParticles.GetComponent<SalseroSpewScr>().Counter = 0;
                        }
                        BackSpewParticles.Play();
                    }
                    else
                    {
                        if (Time.time > Values[62].ParamValue)
                        {
                            EndTheSpewM();
                        }
                    }
                    BackSalserissimo.transform.Translate(Vector3.right * Values[25].ParamValue * Time.deltaTime);
                    if (BackSalserissimo.transform.position.x > PlayerS.transform.position.x + Values[51].ParamValue)
                    {
                        BackSpewSide = BackSpewingSides.AtLeft;
                    }
                }
                else
                {
                    EndTheSpewM();
                }
                break;
        }
    }
    public void EndTheSpewM()
    {
        // Ends a spew in either direction by stopping the particles and the looped sound and
        // returning to Choosing. It is public, and SpewingM also calls it at a bound or at the
        // deadline.
        BackSpewParticles.Stop();
        Trackingtong.MakeAnimPlay(BackMinator,Anims[15].Text);
        Trackingtong.AuSourceStopper(BackMinator.GetComponent<AudioSource>());
        CurrBackState = BackCombatStates.Choosing;
    }
    private void SpewingPreppingM()
    {
        BackMinator.AnimationCompleted = SpewingPreppingDelgator;
    }
    private void SpewingPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The spew heads toward the player: right when the player is at or right of the body,
        // otherwise left.
        if (PlayerS.transform.position.x>=BackSalserissimo.transform.position.x)
        {
            BackSpewSide = BackSpewingSides.AtRight;
        }
        else
        {
            BackSpewSide = BackSpewingSides.AtLeft;
        }
        Trackingtong.MakeAnimPlay(BackMinator, Anims[21].Text);
        Trackingtong.PlayLoopedOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[6].Clip);
        CurrBackState = BackCombatStates.Spewing;
    }
    //Back Following stuff
    private void BackSalserissimoFollowingM()
    {
        // Applies the back body's follow mode on every combat frame. Tracking snaps its x to the
        // player, which keeps the hidden body under the player between turns. Following Lerps
        // toward the player plus FollowOffsetActX, but only in the states listed. MovingToSpecific
        // Lerps toward the point DanceCenteringM set.
        switch (BackSalseroFollow)
        {
            case BackSalserissimoFollowModes.None:
                break;
            case BackSalserissimoFollowModes.Tracking:
                BackSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z);
                break;
            case BackSalserissimoFollowModes.Following:
                switch (CurrBackState)
                {
                    case BackCombatStates.Choosing:
                        // The per-frame fraction is Values[14] divided by 3 here and in
                        // PreppingSpewing and Waiting, and by 2 while preparing a slash or an
                        // eruption; with 0.3, that is 0.1 or 0.15 of the gap per frame.
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x+ FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z),Values[14].ParamValue/3);
                        break;
                    case BackCombatStates.PreppingEruption:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue/2);
                        break;
                    case BackCombatStates.PreppingSlashH:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue/2);
                        break;
                    case BackCombatStates.PreppingSlashV:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 2);
                        break;
                    case BackCombatStates.PreppingSpewing:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue/3);
                        break;
                    case BackCombatStates.Waiting:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 3);
                        break;

                }
                break;
            case BackSalserissimoFollowModes.MovingToSpecific:
                BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, BackSalseroSpecificPos, Values[54].ParamValue);

                break;
        }

    }
    private void HorizontalSlashingM()
    {
        // The hit trigger is on only during animation frame Values[21], rounded; with 4, the
        // player can be hit only while frame 4 is shown.
        if (BackMinator.CurrentFrame == Mathf.RoundToInt(Values[21].ParamValue))
        {
            if (!HorizontalSlashTrigger.enabled)
            {
                HorizontalSlashTrigger.enabled = true;
            }
        }
        else
        {
            if (HorizontalSlashTrigger.enabled)
            {
                HorizontalSlashTrigger.enabled = false;
            }
        }
        BackMinator.AnimationCompleted = HorizontalSlashDelgator;
    }
    private void HorizontalSlashDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Ending a slash resets the facing to unflipped and resumes following before the next
        // choice.
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        if (BackSpritter.FlipX)
        {
            BackSpritter.FlipX = false;
        }
        BackSalseroFollow = BackSalserissimoFollowModes.Following;
        CurrBackState = BackCombatStates.Choosing;
    }
    private void PreppingHorizontalSlashM()
    {
        
        // The callback is set every frame, and the trigger centre is mirrored to the facing:
        // negative x when unflipped, positive when flipped. This slash uses no follow offset.
        BackMinator.AnimationCompleted = HorizontalSlashPrepDelgator;
        bool Destroys = true;
        if (!BackSpritter.FlipX)
        {
            if (HorizontalSlashTrigger.center.x > 0)
            {
                HorizontalSlashTrigger.center = new Vector3(-HorizontalSlashTrigger.center.x, HorizontalSlashTrigger.center.y, HorizontalSlashTrigger.center.z);
            }
        }
        else
        {
            if (BackSpritter.FlipX == Destroys)
            {
                if (HorizontalSlashTrigger.center.x < 0)
                {
                    HorizontalSlashTrigger.center = new Vector3(-HorizontalSlashTrigger.center.x, HorizontalSlashTrigger.center.y, HorizontalSlashTrigger.center.z);
                }
            }

        }
    }
    private void HorizontalSlashPrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Slashed is cleared so SlashDetectionM can land one hit, and following stops so the body
        // stays in place during the swing.
        Slashed = false;
        BackSalseroFollow= BackSalserissimoFollowModes.None;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[17].Text);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[10].Clip);
        CurrBackState = BackCombatStates.SlashingH;
    }
    private void VerticalSlashingM()
    {
        if (BackMinator.CurrentFrame == Mathf.RoundToInt(Values[20].ParamValue))
        {
            if (!VerticalSlashTrigger.enabled)
            {
                VerticalSlashTrigger.enabled = true;
            }
        }
        else
        {
            if (VerticalSlashTrigger.enabled)
            {
                VerticalSlashTrigger.enabled = false;
            }
        }
        BackMinator.AnimationCompleted = VerticalSlashDelgator;
    }
    private void VerticalSlashDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        if (BackSpritter.FlipX)
        {
            BackSpritter.FlipX = false;
        }
        BackSalseroFollow = BackSalserissimoFollowModes.Following;
        CurrBackState = BackCombatStates.Choosing;
    }
    private void PreppingVerticalSlashM()
    {
        // Aims the body Values[19] to the right of the player when unflipped and to the left when
        // flipped, and mirrors the trigger centre the same way as the horizontal slash does.
        bool Destroys = true;
        if (!BackSpritter.FlipX)
        {
            FollowOffsetActX = Values[19].ParamValue;
            if (VerticalSlashTrigger.center.x > 0)
            {
                VerticalSlashTrigger.center = new Vector3(-VerticalSlashTrigger.center.x, VerticalSlashTrigger.center.y, VerticalSlashTrigger.center.z);
            }
        }
        else
        {
            if (BackSpritter.FlipX == Destroys)
            {
                FollowOffsetActX = -Values[19].ParamValue;
                if (VerticalSlashTrigger.center.x < 0)
                {
                    VerticalSlashTrigger.center = new Vector3(-VerticalSlashTrigger.center.x, VerticalSlashTrigger.center.y, VerticalSlashTrigger.center.z);
                }
            }

        }
        BackMinator.AnimationCompleted = VerticalSlashPrepDelgator;

    }
    private void VerticalSlashPrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Slashed = false;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[19].Text);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[10].Clip);
        CurrBackState = BackCombatStates.SlashingV;
    }
    //Attack choosing
    bool CheckIfNotPrevAttack(AttackModes Comparert,ref bool Modder)
    {
        // Returns true and records the new mode only when it differs from PrevAttack. Modder is
        // set to true in that case and left unchanged otherwise.
        bool result = false;
        if (PrevAttack!=Comparert)
        {
            Modder = true;
            result = true;
            PrevAttack = Comparert;
        }
        return result;
    }
    private void BackChoosingM()
    {
        // Once the last BackCounters flag is set, the back body descends instead of attacking.
        if (BackCounters[BackCounters.Length-1])
        {
            CurrBackState = BackCombatStates.Descending;
            BackSalseroFollow = BackSalserissimoFollowModes.None;
        }
        else
        {
            DiffAttacked = false;
            int AttackMode = 0;
            int SubAttack = 0;
            // The switch handles results 0 to 5: 0 and 4 give a horizontal slash at lava level 1
            // and a vertical one otherwise, 1 and 5 give a vertical slash, 2 an eruption and 3 a
            // spew. When CheckIfNotPrevAttack refuses, or the spew position test fails,
            // TargetCombatState keeps its earlier value and the waiter enters that state again.
            AttackMode = Trackingtong.RandomizerMethod(6, 0, 12000, AttackMode);
            switch (AttackMode)
            {
                case 0:
                    if (LavaManager.CurrSalsaLevel==1)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingH, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashH;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            // The sub-roll picks the facing for the slash: 0 flips the sprite and
                            // 1 unflips it.
                            SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                            switch (SubAttack)
                            {
                                case 0:
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashV;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                            switch (SubAttack)
                            {
                                case 0:
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case 1:
                    if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingSlashV;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        SlashHitter = false;
                        SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                        switch (SubAttack)
                        {
                            case 0:
                                if (!BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = true;
                                }
                                break;
                            case 1:
                                if (BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = false;
                                }
                                break;
                        }
                    }
                    break;
                case 2:
                    if (CheckIfNotPrevAttack(AttackModes.Erupting, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingEruption;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        FinishedErupting = false;
                    }
                    break;
                case 3:
                    if (CheckIfNotPrevAttack(AttackModes.BackSpewing, ref DiffAttacked))
                    {
                        // Spewing needs room on both sides: with bounds of -8 and 8 and a
                        // Values[50] of 2, the body must be strictly between -6 and 6.
                        if (BackSalserissimo.transform.position.x > MinSpewingPosX + Values[50].ParamValue)
                        {
                            if (BackSalserissimo.transform.position.x < MaxSpewingPosX - Values[50].ParamValue)
                            {
                                TargetCombatState = BackCombatStates.PreppingSpewing;
                                BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            }
                        }
                    }
                    break;
                case 4:
                    if (LavaManager.CurrSalsaLevel == 1)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingH, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashH;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                            switch (SubAttack)
                            {
                                case 0:
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashV;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                            switch (SubAttack)
                            {
                                case 0:
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case 5:
                    if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingSlashV;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        SlashHitter = false;
                        SubAttack = Trackingtong.RandomizerMethod(2, 0, 2000, AttackMode);
                        switch (SubAttack)
                        {
                            case 0:
                                if (!BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = true;
                                }
                                break;
                            case 1:
                                if (BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = false;
                                }
                                break;
                        }
                    }
                    break;
            }
            // Every back choice also swaps the lava level once the boss is below two thirds of its
            // health, and counts one attack toward the turn limit.
            LavaUpperDownerM();
            AddBackCounterM();
            if (BackWaiterRutine!=null)
            {
                StopCoroutine(BackWaiterRutine);
                BackWaiterRutine = null;
            }
            // A spew waits 2.5 times the normal Values[15] delay before it starts; the old waiter
            // is stopped first, so only one delay is pending.
            if (TargetCombatState == BackCombatStates.PreppingSpewing)
            {
                BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue * 2.5f);
            }
            else
            {
                BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue);
            }
            StartCoroutine(BackWaiterRutine);
            FollowOffsetActX = 0;
            CurrBackState = BackCombatStates.Waiting;
        }
    }
    private void ResetBackCounter()
    {
        // Clears every flag so that a new back turn gets the full attack count.
        for (int i = 0; i < BackCounters.Length; i++)
        {
            BackCounters[i] = false;
        }
    }
    private void AddBackCounterM()
    {
        // Sets the first unset flag: with three flags, successive calls set indexes 0, 1 and 2,
        // and further calls change nothing.
        for (int i = 0; i < BackCounters.Length; i++)
        {
            if (!BackCounters[i])
            {
                BackCounters[i] = true;
                break;
            }
        }
    }
    private IEnumerator WaitToBackAttack(float Waiter)
    {
        // After the delay it starts the preparation clip for the target, schedules the slash
        // shine, drops the player off the band if the player is above VerticalShine, and enters
        // the target state. Dancing has no case here, so that state is entered with the current
        // clip still playing.
        yield return new WaitForSeconds(Waiter);
        switch (TargetCombatState)
        {   
            case BackCombatStates.PreppingSlashH:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[16].Text);
                StartCoroutine(WaitToTurnShine(HorizontalShine));
                break;
            case BackCombatStates.PreppingSlashV:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[18].Text);
                StartCoroutine(WaitToTurnShine(VerticalShine));
                break;
            case BackCombatStates.PreppingEruption:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[13].Text);
                break;
            case BackCombatStates.PreppingSpewing:
                // The spew sound plays only when the spew preparation clip is not already running.
                if (!BackMinator.IsPlaying(Anims[20].Text))
                {
                    Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[20].Text);
                break;
        }
        DropPlayerFromBandM(VerticalShine);
        CurrBackState = TargetCombatState;
    }
    private void BackDescendingM()
    {
        // At the bottom it passes true, so the next ChoosingModeM call picks only the side body or
        // the tail.
        if (BackSalserissimo.transform.position.y > Values[17].ParamValue)
        {
            BackSalserissimo.transform.Translate(Vector3.down * Values[13].ParamValue * Time.deltaTime);
        }
        else
        {
            MakeBackUp = false;
            MakeOverChoosingM(true);
        }
    }
    private void BackRisingM()
    {
        // Rises to Values[10]; at the top the attack flags are reset for a fresh turn.
        if (BackSalserissimo.transform.position.y < Values[10].ParamValue)
        {
            BackSalserissimo.transform.Translate(Vector3.up*Values[13].ParamValue*Time.deltaTime);
        }
        else
        {
            ResetBackCounter();
            DropPlayerFromBandM(VerticalShine);
            CurrBackState = BackCombatStates.Choosing;
        }
    }
    private void ChoosingModeM()
    {
        // The first call always raises the back body. After that, a dance interruption forces the
        // back body; otherwise a roll of 0 to 3 picks the back body for 0 and 1, the side body for
        // 2 and the tail for 3, or only the side body and tail right after the back body has
        // hidden. A refused repeat leaves OverCombatState at Choosing, so the roll is retried on
        // the next frame.
        bool Destoy = true;
        if (FirstAppeareace)
        {
            if (MakeBackUp)
            {
                MakeBackActiveM();
            }
            else
            {
                int ModeSelector = 0;
                if (!JustHidBack)
                {
                    ModeSelector = Trackingtong.RandomizerMethod(4, 0, 8000, ModeSelector);
                    switch (ModeSelector)
                    {
                        case 0:
                            MakeBackActiveM();
                            break;
                        case 1:
                            MakeBackActiveM();
                            break;
                        case 2:
                            if (CheckIfNotPrevAttack(AttackModes.SideSpewing, ref DiffAttacked))
                            {
                                MakeSideActiveM();
                            }
                            break;
                        case 3:
                            if (CheckIfNotPrevAttack(AttackModes.Tailing, ref DiffAttacked))
                            {
                                MakeTailActiveM();
                            }
                            break;
                    }
                }
                else if (JustHidBack == Destoy)
                {
                    ModeSelector = Trackingtong.RandomizerMethod(2, 0, 4000, ModeSelector);
                    switch (ModeSelector)
                    {
                        case 0:
                            if (CheckIfNotPrevAttack(AttackModes.SideSpewing, ref DiffAttacked))
                            {
                                MakeSideActiveM();
                            }
                            break;
                        case 1:
                            if (CheckIfNotPrevAttack(AttackModes.Tailing, ref DiffAttacked))
                            {
                                MakeTailActiveM();
                            }
                            break;
                    }
                }

            }
        }
        else
        {
            MakeBackActiveM();
            TitleObjt.SetActive(true);
            FirstAppeareace = true;
        }

    }
    private void MakeOverChoosingM(bool MakeJustHid)
    {
        // Takes every body out of action and has the hidden back body track the player's x while
        // the next mode is chosen.
        CurrBackState = BackCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.Tracking;
        CurrSideState = SideCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        JustHidBack = MakeJustHid;
        OverCombatState = OverCombatStates.Choosing;
    }
    private void MakeTailActiveM()
    {
        // Also clears JustHidBack, drops the player from the band if the player is high up, and
        // swaps the lava level when below two thirds of health.
        CurrBackState = BackCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        CurrSideState = SideCombatStates.Inactive;
        if (JustHidBack)
        {
            JustHidBack = false;
        }
        DropPlayerFromBandM(VerticalShine);
        CurrTailState = TailCombatStates.Ascending;
        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
        LavaUpperDownerM();
        OverCombatState = OverCombatStates.TailHitting;
    }
    private void MakeSideActiveM()
    {
        // Places the side body Values[32] to the right of the player, unflipped, when the player
        // is at or right of ArenaCenter, and otherwise to the left and flipped, so it appears on
        // the player's side away from the centre.
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        CurrBackState = BackCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        if (PlayerS.transform.position.x >= ArenaCenter)
        {
            SideSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x + Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z);
            if (SideSpritter.FlipX)
            {
                SideSpritter.FlipX = false;
            }
        }
        else
        {
            SideSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x - Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z);
            if (!SideSpritter.FlipX)
            {
                SideSpritter.FlipX = true;
            }
        }
        DropPlayerFromBandM(VerticalShine);
        CurrSideState = SideCombatStates.Rising;
        if (JustHidBack)
        {
            JustHidBack = false;
        }
        LavaUpperDownerM();
        OverCombatState = OverCombatStates.SideActive;
    }
    private void MakeBackActiveM()
    {
        // Starts the rise from the neutral clip with following turned off.
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        CurrBackState = BackCombatStates.Rising;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        CurrSideState = SideCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        OverCombatState = OverCombatStates.BackActive;

    }
    private void AfterSalsaRiseTalkingM()
    {
        // When the rise dialog closes, it releases the player, restores normal dialog progress,
        // switches the camera to combat mode and restarts the music, then lets ChoosingModeM start
        // the first turn.
        if (!Dialogger.enabled)
        {
            Explorer.LizaRetained = false;
            Dialogger.ProgressType = DialogScript.DialogProgressTypes.NormalPress;
            CameraMode = CameraStates.InBigCombat;
            OverCombatState = OverCombatStates.Choosing;
            CurrBackState = BackCombatStates.Inactive;
            MusicBoxScr.StartAtZeroM();
        }
    }
    private void AwaitingCombatStartM()
    {
        // Waits for the lava to settle at level 1, which WaitToRiseSalsa requested, then plays the
        // auto-advancing dialog 5 and holds the player, first ending any dialog the player has
        // open.
        if (LavaManager.CurrSalsaLevel==1 && LavaManager.CurrSalsaState== LocalLavaManager.SalsaStates.Idle)
        {
            Dialogger.ProgressType = DialogScript.DialogProgressTypes.AutoDialog;
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            if (PlayerS.GetComponent<DialogScript>() && PlayerS.GetComponent<DialogScript>().enabled)
            {
                PlayerS.GetComponent<DialogScript>().EndItM();
            }
            Explorer.LizaRetained = true;
            OverCombatState = OverCombatStates.AfterRiseTalking;
        }
    }
    //Personal cameraman 
    private void CameraHeighSetterM()
    {
       float PoserReplacer = 0;
        // Normal mode uses the stored exploration distance and height. InBigCombat offsets the
        // height by Values[3], scaled by how far the camera is from the midpoint Values[6] toward
        // either limit: with limits 0 and 10, a midpoint of 5 and a Values[3] of 2, a camera at
        // 7.5 gets -1 and one at 2.5 gets +1. Inside has no case, so the camera is left alone.
        switch (CameraMode)
        {
            case CameraStates.Normal:
                CameraMan.Explore_Distance = Values[0].ParamValue;
                PoserReplacer = Values[1].ParamValue;
                CameraMan.MakeHeighHolder1(PoserReplacer);
                break;
            case CameraStates.InBigCombat:
                CameraMan.Explore_Distance = Values[2].ParamValue;
                if (CameraMan.transform.position.y>=Values[6].ParamValue)
                {
                    PoserReplacer = -Values[3].ParamValue * Mathf.InverseLerp(Values[6].ParamValue, Values[5].ParamValue, CameraMan.transform.position.y);
                }
                else
                {
                    PoserReplacer = Values[3].ParamValue * Mathf.InverseLerp(Values[6].ParamValue, Values[4].ParamValue, CameraMan.transform.position.y);
                }
                CameraMan.MakeHeighHolder1(PoserReplacer);
                break;
        }
    }
    private void StartFightM()
    {
        // Ends the non-combat phase: stops the sinking sound, removes the start blocker, frees the
        // player, sets the normal camera height to 0.1 and schedules the lava rise after Values[9]
        // seconds.
        Trackingtong.StopLoopedInSecondary();
        StartBlocker.SetActive(false);
        Values[1].ParamValue = 0.1f;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CameraMan.CurrentStates= Character_Follow.CameraStates.FollowingPlayer;
        StartSalserissimo.SetActive(false);
        StartCoroutine(WaitToRiseSalsa());
        CurrNonCombatState = NonCombatStates.Done;
    }
    private IEnumerator WaitToRiseSalsa()
    {
        yield return new WaitForSeconds(Values[9].ParamValue);
        LavaManager.UpSwitchPressM(0, false, false);
    }
    private void SinkingM()
    {
        // The start body sinks only after WaitToDropM sets Dropping. Once it is below Values[8],
        // StartFightM runs and sets Done, so UberM stops reaching this method.
        if (Dropping)
        {
            StartSalserissimo.transform.Translate(Vector3.down * Values[7].ParamValue * Time.deltaTime);
        }
        if (StartSalserissimo.transform.position.y<Values[8].ParamValue)
        {
            StartFightM();
        }
    }
    private IEnumerator WaitToDropM()
    {
        // A fixed 4 second pause before the sinking loop sound and movement begin.
        yield return new WaitForSeconds(4);
        Trackingtong.PlayLoopedInSecondary(Sounds[4].Clip);
        Dropping = true;
    }
    //After eating
    private bool BlnkSound = false;
    private void NonCombatAfterEatingM()
    {
        // The sound plays once each time the sprite named Salserissimo Side hurt 1 appears, and
        // BlnkSound re-arms when a different sprite shows; the callback is set every frame.
        StartMinator.AnimationCompleted = AfterEatingDelgatorM;
        tk2dSprite spriter = StartSalserissimo.GetComponent<tk2dSprite>();
        
        if (!BlnkSound)
        {
            if (spriter.CurrentSprite.name== "Salserissimo Side hurt 1")
            {
                Trackingtong.PlayOneShotOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[2].Clip);
                BlnkSound = true;
            }
        }
        else
        {
            if (spriter.CurrentSprite.name != "Salserissimo Side hurt 1")
            {
                BlnkSound = false;
            }
        }
        
    }
    private void AfterEatingDelgatorM(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
    {
        // Sinking hands the camera to SinkingAnchor, starts the sinking clip, loop sound and
        // smoke, holds the player, lowers the gate and starts WaitToDropM. Talking resumes the
        // idle sound and clip and opens dialog 3. In either case the state becomes
        // TargetNonCombatState.
        switch (TargetNonCombatState)
        {
            case NonCombatStates.NonCombatSinking:
                CameraMan.OtherToFollow = SinkingAnchor;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Trackingtong.MakeAnimPlay(StartMinator, Anims[4].Text);
                Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[3].Clip);
                StartSmoker.SetActive(true);
                Explorer.LizaRetained = true;
                GateScr.CurrState = SalseroGateScr.Staters.Downing;
                StartCoroutine(WaitToDropM());
                break;
            case NonCombatStates.NonCombatTalking:
                Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[0].Clip);
                Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                Dialogger.Dialogs =Dialogs[3].Dialogs;
                Dialogger.enabled = true;
                break;
        }
        CurrNonCombatState = TargetNonCombatState;
    }
    private void NonCombatEatingM()
    {
        // Waits for the eating clip started by NonCombatTalkM; the callback then plays the
        // after-eating clip and moves on to NonCombatAfterEat.
        StartMinator.AnimationCompleted = EatingDelgatorM;
    }
    private void EatingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrNonCombatState = NonCombatStates.NonCombatAfterEat;
        Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
        Trackingtong.MakeAnimPlay(StartMinator, Anims[3].Text);
    }

    private void NonCombatTalkM()
    {
        // Acts when the dialog closes. With nothing queued it returns to idle; otherwise it enters
        // the queued state, starting the eating clip and sound for NonCombatEating, and marks the
        // queue Done so that the next dialog end returns to idle.
        if (!Dialogger.enabled)
        {
            if (TalkNonCombatState== NonCombatStates.Done)
            {
                Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                CurrNonCombatState = NonCombatStates.NonCombatIdle;
            }
            else
            {
                if (TalkNonCombatState != NonCombatStates.Done)
                {
                    if (TalkNonCombatState == NonCombatStates.NonCombatEating)
                    {
                        Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                        Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[1].Clip);
                        Trackingtong.MakeAnimPlay(StartMinator, Anims[2].Text);
                    }
                    else if (TalkNonCombatState == NonCombatStates.NonCombatIdle)
                    {
                        Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                    }
                    CurrNonCombatState = TalkNonCombatState;
                    TalkNonCombatState = NonCombatStates.Done;
                }
            }
        }
    }
    public void MakeTalkM(int PassedOnId)
    {
        // Chooses the conversation from the id passed. On the very first talk it uses dialog 0 and
        // returns to idle whatever the id; later, id 0 gives dialog 1 and idle, and any other id
        // gives dialog 2 followed by eating. The wanted id then leads to sinking and any other
        // positive id to talking, each recorded in a PlayerPrefs key; a negative id that is not
        // IdOfWant keeps the previous target.
        if (PlayerPrefs.GetInt(PrefList[0].Text) == 0)
        {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            TalkNonCombatState = NonCombatStates.NonCombatIdle;
            TargetNonCombatState = NonCombatStates.NonCombatIdle;
            PlayerPrefs.SetInt(PrefList[0].Text, 1);
        }
        else
        {
            if (PassedOnId==0)
            {
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                TalkNonCombatState = NonCombatStates.NonCombatIdle;
                TargetNonCombatState = NonCombatStates.NonCombatIdle;
            }
            else
            {
                Dialogger.Dialogs = Dialogs[2].Dialogs;
                TalkNonCombatState = NonCombatStates.NonCombatEating;
                if (PassedOnId == IdOfWant)
                {
                    PlayerPrefs.SetInt(PrefList[1].Text, 1);
                    TargetNonCombatState = NonCombatStates.NonCombatSinking;
                }
                else if (PassedOnId>0 && PassedOnId!= IdOfWant)
                {
                    PlayerPrefs.SetInt(PrefList[2].Text, 1);
                    TargetNonCombatState = NonCombatStates.NonCombatTalking;
                }
            }
        }
        // The player is held in Interacting, facing right, for the length of the dialog.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        Dialogger.enabled = true;
        Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
        CurrNonCombatState = NonCombatStates.NonCombatTalking;
    }
    private void KeepPlayerInteractingM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }
    //Slash trigger
    public void SlashDetectionM()
    {
        bool Destoy = true;
        // Slashed allows only one hit per swing. A horizontal slash pushes the player right when
        // unflipped and left when flipped, while a vertical slash always pushes right; damage is
        // Values[22] and force is Values[23], both rounded. In any other state the call still sets
        // Slashed.
        if (!Slashed)
        {
            switch (CurrBackState)
            {
                case BackCombatStates.SlashingH:
                    bool Trisalts = BackSpritter.FlipX;
                    if (!Trisalts)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(),Mathf.RoundToInt(Values[22].ParamValue), new Vector3(1, 0.75f,0), Mathf.RoundToInt(Values[23].ParamValue));
                    }
                    else
                    {
                        if (Trisalts == Destoy)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[22].ParamValue), new Vector3(-1, 0.75f, 0), Mathf.RoundToInt(Values[23].ParamValue));
                        }
                    }
                    break;
                case BackCombatStates.SlashingV:
                    PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[22].ParamValue), new Vector3(1, 0.75f, 0), Mathf.RoundToInt(Values[23].ParamValue));
                    break;
            }
            Slashed = true;
        }
    }
    private void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        // Ignores a player who is already Tossed, so overlapping hits count once until the player
        // leaves that state. Otherwise it freezes rotation and z, zeroes velocity, subtracts the
        // damage and applies PushVector times PushForce as an impulse: a push of (1, 0.75, 0) at
        // force 10 gives an impulse of (10, 7.5, 0).
        if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Health.CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        }
    }
    //damage And tossor
    public void PlayerDamageAndToss(int Damage, Vector3 PushVector, float PushForce)
    {
        // The same toss as the private overload, applied to the cached player and player health.
        if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        }
    }
    ///Per Frame tail hit
    public void PlayerDamageAndToss2(int Damage, Vector3 PushVector, float PushForce)
    {
        // TailHitter adds a second limit: at most one hit per tail tracking round, even after the
        // player leaves Tossed.
        if (!TailHitter)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
            {
                PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                Explorer.Over_State = Explore_Movement.Player_States.Tossed;
                PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
                TailHitter = true;
            }
        }
    }
    public void SpawnDebrisParticlesM(Vector3 SpawnPoint)
    {
        // Spawns from the particle pool created in Start.
        ObjectPool.Spawn(DebrisParticles,SpawnPoint);
    }
    private void HealthFillerM(int ToFill)
    {
        // Sets every appendage's MaxHp and enables any disabled appendage script; Start calls it
        // once.
        for (int i = 0; i < AppendagesHealthScrs.Length; i++)
        {
            AppendagesHealthScrs[i].MaxHp = ToFill;
            if(AppendagesHealthScrs[i].enabled == false)
            {
                AppendagesHealthScrs[i].enabled = true;
            }
        }
    }
    private void HealthFillerM2(int ToFill)
    {
        // Writes the shared current health into every appendage.
        for (int i = 0; i < AppendagesHealthScrs.Length; i++)
        {
            AppendagesHealthScrs[i].CurrentHp = ToFill;
        }
    }
    private void HealthEqualizerM()
    {
        
        // An appendage whose CurrentHp differs from the shared value is treated as hit: the hurt
        // sound plays, its value is adopted, clamped to the stage floor and written to all
        // appendages, so the later appendages in the loop then match. With HealthFracts 30 in
        // FirstIn, an appendage dropping to 55 sets every appendage to 59.
        for (int i = 0; i < AppendagesHealthScrs.Length; i++)
        {
            if (AppendagesHealthScrs[i].CurrentHp != SalserissimoHealth)
            {
                Trackingtong.PlayOneShotOnSecondary( Sounds[18].Clip);
                SalserissimoHealth = AppendagesHealthScrs[i].CurrentHp;
                switch (PreInsideState)
                {
                    case InsidesStates.Outside:
                        if (SalserissimoHealth <= 0)
                        {
                            SalserissimoHealth = 1;
                        }
                        break;
                    case InsidesStates.FirstIn:
                        if (SalserissimoHealth <= HealthFracts*2)
                        {
                            SalserissimoHealth = (HealthFracts*2)-1;
                        }
                        break;
                    case InsidesStates.FirstIn2:
                        if (SalserissimoHealth <= HealthFracts * 2)
                        {
                            SalserissimoHealth = (HealthFracts * 2) - 1;
                        }
                        break;
                    case InsidesStates.SecondIn:
                        if (SalserissimoHealth <= HealthFracts)
                        {
                            SalserissimoHealth = HealthFracts - 1;
                        }
                        break;
                    case InsidesStates.ThirdIn:
                        if (SalserissimoHealth <=0)
                        {
                            SalserissimoHealth = 0;
                        }
                        break;
                }
                HealthFillerM2(SalserissimoHealth);
                
            }
        }
    }
    private void LifeRetainerM()
    {
        // Floors health by PreInsideState: 1 when Outside, 2×HealthFracts−1 in FirstIn and
        // FirstIn2, HealthFracts−1 in SecondIn and 0 in ThirdIn. Any value at or below a threshold
        // becomes exactly that floor, so with HealthFracts 30 in SecondIn, a health of 20 becomes
        // 29.
        switch (PreInsideState)
        {
            case InsidesStates.Outside:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 1;
                }
                break;
            case InsidesStates.FirstIn:
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                }
                break;
            case InsidesStates.FirstIn2:
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                }
                break;
            case InsidesStates.SecondIn:
                if (SalserissimoHealth <= HealthFracts)
                {
                    SalserissimoHealth = HealthFracts - 1;
                }
                break;
            case InsidesStates.ThirdIn:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 0;
                }
                break;
        }
        // When the player is fighting without a target, the nearest appendage within 1000 units
        // becomes the target; if none is that close, the first appendage is used.
        if (Explorer.Over_State== Explore_Movement.Player_States.Fighting && Explorer.TouchedEnemy==null)
        {
            float Magnitude = 1000;
            int ToReplace = 0;
            for (int i = 0; i < AppendagesHealthScrs.Length; i++)
            {
                if (Vector3.Distance(PlayerS.transform.position, AppendagesHealthScrs[i].gameObject.transform.position)<Magnitude)
                {
                    ToReplace=i;
                    Magnitude = Vector3.Distance(PlayerS.transform.position, AppendagesHealthScrs[i].gameObject.transform.position);
                }
            }
            if (Explorer.TouchedEnemy != AppendagesHealthScrs[ToReplace].gameObject)
            {
                Explorer.TouchedEnemy = AppendagesHealthScrs[ToReplace].gameObject;
            }
        }
    }
    //Damage detecting while inside
    private bool Halved = false;
    private void DamageDetectingM()
    {
        // Runs while the back body is in Insided. The music drops to LowerNormal, Halved re-arms
        // once the player stops attacking, and health at or below the current stage's threshold is
        // pinned just under it while each new attack halves the countdown.
        if (MusicBoxScr.SceneType != MusicBoxScript.SceneTypes.LowerNormal)
        {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
        }
        if (Halved)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                Halved = false;
            }
            else if (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.Fight_States == default(Explore_Movement.Fighting_States))
            {
                Halved = false;
            }
        }
        switch (CurrInsideState)
        {
            case InsidesStates.Outside:
                break;
            case InsidesStates.FirstIn:
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                    HalveCountdownOnHitM();
                }
                break;
            case InsidesStates.SecondIn:
                if (SalserissimoHealth <= HealthFracts)
                {
                    SalserissimoHealth = HealthFracts - 1;
                    HalveCountdownOnHitM();
                }
                break;
            case InsidesStates.ThirdIn:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 0;
                    HalveCountdownOnHitM();
                }
                break;
        }
    }
    private void HalveCountdownOnHitM()
    {
        // Halves the countdown at most once per attack, only while the player is in the attacking
        // fight state, and shows the player's power as damage numbers on the touched enemy.
        if (!Halved && Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.IsAttacking)
        {
            CountDowner.HalfTheTimeM();
            if (Explorer.TouchedEnemy != null)
            {
                Trackingtong.MakeDamageNumbers(Explorer.TouchedEnemy, Explorer.PlayerPower.ToString());
            }
            Halved = true;
        }
    }
    public void PlayerSpewingM()
    {
        // Starts a door phase. Anims[14] plays on every call, but the setup runs once per phase:
        // it saves and replaces the camera speed, pauses the countdown, freezes and holds the
        // player, makes the appendages defend, and teleports the player to the debris offset point
        // by the back body. On a beaten third stage it also mutes the music and moves the body to
        // Values[56].
        EnterDoorScr.ToLights = SalserisimoEnterDoorScr.TransitionerLights.NormalLights;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[14].Text);
        if (!StartedSpew)
        {
            SpeedHolder = CameraMan.spped;
            CameraMan.OtherToFollow = PlayerS;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            CameraMan.spped = 1;
            CountDowner.enabled = false;
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            for (int i = 0; i < AppendagesHealthScrs.Length; i++)
            {
                AppendagesHealthScrs[i].Defending = true;
            }
            EnterDoorScr.MakeTeleportation(new Vector3(BackSalserissimo.transform.position.x + DebrisShootingOffsets[Random.Range(1, 4)].ParamValue, BackSalserissimo.transform.position.y + DebrisShootingOffsets[0].ParamValue, PlayerS.transform.position.z), SalserisimoEnterDoorScr.TransitionerLights.NormalLights);
            if (CurrInsideState == InsidesStates.ThirdIn && SalserissimoHealth <= 0)
            {
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                Vector3 Poser = BackSalserissimo.transform.position;
                BackSalserissimo.transform.position = new Vector3(Values[56].ParamValue, Poser.y, Poser.z);
            }
            CurrBackState = BackCombatStates.SpewingPlayer;
            StartedSpew = true;

        }
    }
    //Spawning of the rope lines
    private void RopeSpawningM()
    {
        // Spawns short strings at lava level 2, long strings at level 1, and none at any other
        // level.
        if (LavaManager.CurrSalsaLevel==2)
        {
            StringsSpawner.SpawnShortString();
        }
        else if(LavaManager.CurrSalsaLevel == 1)
        {
            StringsSpawner.SpawnLongString();
        }
    }
    //Countdown timer start
    public void StartCountdownM()
    {
        // After more than two damaging visits the timer is set to 82 seconds; otherwise the timer
        // keeps its existing value.
        if (FightDamageLevel>2)
        {
            CountDowner.TimerTime = 82;
        }
        CountDowner.enabled = true;
    }
    //Overriding
    public void StartCountdownM(float Timer)
    {
        // Sets an explicit timer regardless of FightDamageLevel.
        CountDowner.TimerTime = Timer;
        CountDowner.enabled = true;
    }
    private IEnumerator WaitToTurnShine(GameObject Shiner)
    {
        // Shows the given shine with a sound after Values[45] seconds; the StopAllCoroutines call
        // in a dance detection cancels it.
        yield return new WaitForSeconds(Values[45].ParamValue);
        Trackingtong.PlayOneShotOnSecondary(Sounds[7].Clip);
        Shiner.SetActive(true);
    }
    private void PermaDropPlayerFromBandM()
    {
        // Works like DropPlayerFromBandM but without the height check, the camera shake or
        // ConveyorBeltBackOn, so the conveyor and any switch under the player stay off.
        if (EatingTrigger.enabled)
        {
            EatingTrigger.enabled = false;
        }
        ConveyorBeltObjt.SetActive(false);
        ConveyorBeltPlatScr.PlayerOnThis = false;
        FoundSwitch = false;
        // The linecast runs from half a unit below the player up to the player, to find a
        // DropSwitchScr directly beneath; that switch's script and all its colliders are disabled.
        if (Physics.Linecast(PlayerS.transform.position+(Vector3.down*0.5f), PlayerS.transform.position, out Hitts))
        {
            if (Hitts.collider.gameObject.GetComponent<DropSwitchScr>())
            {
                SwitchObjt = Hitts.collider.gameObject;
                SwitchObjt.GetComponent<DropSwitchScr>().enabled = false;
                Collider[] Collids = SwitchObjt.GetComponents<Collider>();
                for (int i = 0; i < Collids.Length; i++)
                {
                    Collids[i].enabled = false;
                }
                FoundSwitch = true;
            }
        }
    }
    private void DropPlayerFromBandM(GameObject CompareObjt)
    {
        // Acts only when the player is above CompareObjt. It removes the conveyor under the
        // player, disables a switch found beneath, and schedules ConveyorBeltBackOn to restore
        // both after 3 seconds.
        if (PlayerS.transform.position.y> CompareObjt.transform.position.y)
        {
            if (EatingTrigger.enabled)
            {
                EatingTrigger.enabled = false;
            }
            Trackingtong.ShakeTheCamM();
            ConveyorBeltObjt.SetActive(false);
            ConveyorBeltPlatScr.PlayerOnThis = false;
            FoundSwitch = false;
            if (Physics.Linecast(PlayerS.transform.position + (Vector3.down * 0.5f), PlayerS.transform.position, out Hitts))
            {
                if (Hitts.collider.gameObject.GetComponent<DropSwitchScr>())
                {
                    SwitchObjt = Hitts.collider.gameObject;
                    SwitchObjt.GetComponent<DropSwitchScr>().enabled = false;
                    Collider[] Collids= SwitchObjt.GetComponents<Collider>();
                    for (int i = 0; i < Collids.Length; i++)
                    {
                        Collids[i].enabled = false;
                    }
                    FoundSwitch = true;
                }
            }
            StartCoroutine(ConveyorBeltBackOn());
        }
    }
    private IEnumerator ConveyorBeltBackOn()
    {
        // Re-enables the remembered switch only if one was found and it still exists, then turns
        // the conveyor back on.
        yield return new WaitForSeconds(3);
        if (FoundSwitch && SwitchObjt!=null)
        {
            SwitchObjt.GetComponent<DropSwitchScr>().enabled = true;
            Collider[] Collids = SwitchObjt.GetComponents<Collider>();
            for (int i = 0; i < Collids.Length; i++)
            {
                Collids[i].enabled = true;
            }
        }
        ConveyorBeltObjt.SetActive(true);
    }
    public void StopSmokingM()
    {
        // Hides the smoke that EnterAbleM shows.
        SmokedParticler.SetActive(false);
    }
}
