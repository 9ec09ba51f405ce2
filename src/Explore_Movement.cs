/*
 * Runs the player character each frame. Update reads the axes and casts for ground, then picks an
 * exploring sub-state: Grounded, Airborne or Swinming, chosen from GroundBelow and DoGroundChecks.
 * Each sub-state shapes MovementVector.y. A switch on Over_State then calls the per-state methods
 * that set MovementVector.x, play clips and toggle HUD objects. FixedUpdate writes MovementVector
 * into the Rigidbody, except while Tossed or LavaBoardingDamage, when a force drives the body
 * instead. Collision and trigger callbacks only flip shared fields (Over_State, TouchedEnemy,
 * InWater, DoGroundChecks, WaterTop), which Update acts on in its next pass. The Values and Anims
 * lists are read by index, so their order in the inspector is part of the code's contract.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class Explore_Movement : MonoBehaviour {

    // Overall, exploring, fighting and interaction states.
    public Player_States Over_State, PrevState;
    /// <summary>
    /// Update sets Exp_State each frame from the ground cast. PreExpState keeps the sub-state seen
    /// on the last pass, so the Swinming, Airborne and Grounded blocks run their one-time entry
    /// code only on the frame the two differ.
    /// </summary>
    public Exploring_States Exp_State, PreExpState;
    /// <summary>
    /// A collision that starts a fight sets this to Starting. Every frame spent exploring resets it
    /// to Selecting.
    /// </summary>
    public Fighting_States Fight_States;
    /// <summary>
    /// Picks the combat handler in the Fighting case: Bursting goes to BurstingOverCombatM, and
    /// Grounded, Ducking, Airborne and Damaged all go to NonBurstOverCombatM.
    /// </summary>
    public PlayerBattleStates CurrBattleState;
    public OtherCombatStates CurrOtherCombatState;
    public InteractingStates InteractState;
    public ClimbingStates ClimbState;
    public ClimbingSides ClimbSide;
    /// <summary>
    /// Chooses the keyboard or the controller branch of Update. It is set from the joystick names
    /// at the top of Update and may then be changed by CheckIfControllerConnectedM on the same
    /// frame.
    /// </summary>
    public InputType CurrentInput;
    public Attack_HUD_Objects Attack_HUD_Select;
    public Battle_HUD_Objects Battle_HUD_Select;
    public PlayerRotts CurrRott;
    /// <summary>
    /// Selects which damage clip, Anims[123] or Anims[122], plays in the LavaBoardingDamage case.
    /// </summary>
    public SkatingDirections SkateDirection;

    // Inspector data: clip names, tuning values and sounds, read by index.
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning numbers read by index. Some entries also hold runtime deadlines: Update writes
    /// Time.time plus Values[95] into Values[94], and the lava-board damage state ends once
    /// Time.time reaches Values[18].
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// CharacterSounds[2] is the clip played on landing after being airborne or swimming.
    /// </summary>
    public List<AudioClipsBuilder> CharacterSounds = new List<AudioClipsBuilder>();
    public AudioClip[] NoteSounds;
    public Color[] NoteColors;
    public AudioClip Pause;
    public AnimationCurve CombatDamageCurve;

    // Components and helpers, found in Start.
    public tk2dSpriteAnimator Animatrix;
    public tk2dSprite Spritter;
    /// <summary>
    /// Created with the object rather than found in Start. Update uses it to stop sources, toggle
    /// objects, play one-shots on the secondary source and check the controller.
    /// </summary>
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public PlayerInventory PInventory;
    public PlayerShieldScr Shielder;
    public PlayerHeatlhScript Lifer;
    public PlayerDialogHolder ElizabethTalks;
    /// <summary>
    /// Filled lazily from the object tagged BeatBox in Update, so it stays null until such an
    /// object exists in the scene.
    /// </summary>
    public SpectrumDetektor BeatBox;
    /// <summary>
    /// AuSource1 is stopped when a fight begins. AuSource2 is stopped on the first frame a
    /// lava-board damage clip starts.
    /// </summary>
    public AudioSource AuSource1, AuSource2;

    // Movement tuning.
    public float Movement_Speed, StartMoveMult, MoveFracAddMult, RepiqueBooster, AirPiqueBooster;
    /// <summary>
    /// Physics.gravity.y times AvityMult gives the fastest fall Update allows while airborne.
    /// JumpReductor is the per-second rate at which vertical speed is pulled down or eased toward a
    /// limit.
    /// </summary>
    public float Jump_Speed, Jump_Time, JumpReductor, JumpDragger, AvityMult, FuerzaSuspension;
    public float GroundBrakes, AirBrakes, GroundZeroBrakeOffset, IceBraker, IceOffset;
    /// <summary>
    /// GroundDiff is the length of the ground ray. WaterDiff is added to the height at the water
    /// bottom to set MaximunWater. WaterTop comes from the bounds of the last water trigger
    /// entered.
    /// </summary>
    public float GroundDiff, WaterDiff, WaterTop, recoverDiff;
    /// <summary>
    /// PlatWallTime is the delay after entering the air, or after each platform drop, before Update
    /// probes beside the player for a platform again.
    /// </summary>
    public float PlatWallTime, FailSafeTime, NonIdleHoldTime, CombatJumpTime, CounterTimeWindow;
    public LayerMask GroundMask, EnemMask;
    public Vector3 ShieldOffset, GroundParticlersOffsit;

    // Movement state.
    public Vector3 MovementVector;
    /// <summary>
    /// PreAir follows CurAir only upward, so it keeps the peak height and a drop below it marks
    /// Falling. CurWater is compared with the private PreWater to set WaterAscend or WaterDescend.
    /// </summary>
    public float CurAir, PreAir, CurWater;
    public int ButtonPresses;
    /// <summary>
    /// left and right choose the toss clip when the body has no horizontal speed. IsHero runs only
    /// past 0.65. ForcedWalk walks only and blocks jumps and talk. Moving3D sends FixedUpdate to
    /// TestMove3D.
    /// </summary>
    public bool left, right, Lefty, Righty, IsHero, ForcedWalk, Moving3D;
    /// <summary>
    /// Jump_Enabler is re-armed on landing, either when the jump button is released or after a fall
    /// that began without a jump (NoJump).
    /// </summary>
    public bool GroundBelow, Falling, Jumped, Jump_Enabler, ChuteRelease, OnRamp, OnIce;
    /// <summary>
    /// DoGroundChecks is false inside a water trigger. That turns the no-ground case into Swinming
    /// instead of Airborne, and the ground case into Grounded only outside rapid water.
    /// </summary>
    public bool DoGroundChecks, InWater, InRapidWater, WaterRestrict, WaterBottom, WaterAscend, WaterDescend;
    /// <summary>
    /// While AfterPause is set, grounded jumps and talking are skipped. Update clears it once
    /// Time.time passes AfterPauseTimeHolder.
    /// </summary>
    public bool CantSwitchVine, AfterPause, PressedPause, ControlsCaseM;
    /// <summary>
    /// ActivateAll is consumed by CombatUseRefreshM, which Update calls while the flag is set.
    /// DelegateOtherToInteract is read and cleared by OtherCompleteDelegate.
    /// </summary>
    public bool NonIntroScenes, LizaRetained, VibrationOn, ActivateAll, DelegateOtherToInteract;
    /// <summary>
    /// TouchedPlatform is set by GroundChecker when standing on a PlatformScript object, or by the
    /// side probe while airborne.
    /// </summary>
    public GameObject TouchedPlatform, TouchedVine;

    // Combat tuning and state.
    public int PlayerPower, AttackStaminaConsume, NotesCounter;
    public float CurrStamina, MaxStamina, StaminaRegenSpeed, BurstStaminaConsumeSpeed, CurrBurstEnergy, MaxBurstEnergy;
    public float BeatMult, HammerRays, SparksXoff, SparksLightIntent, SwordChargeTime1, SwordChargeTime2;
    /// <summary>
    /// Ability gates for combat. CanBribeUse and CanBurstUse are re-read from PlayerPrefs on each
    /// refresh. CanTalkUse gates the Dialog visibility check while fighting.
    /// </summary>
    public bool CanSwordUse, CanHammerUse, CanSlingUse, CanShieldUse, CanPotionUse, CanTalkUse, CanBribeUse, CanBurstUse, CanDuckUse, CanJumpUse;
    /// <summary>
    /// CanBribe is true only when the touched enemy has an EnemyBribeScr. CanDialog tracks whether
    /// Dialog was last shown.
    /// </summary>
    public bool CanBribe, Incorruptible, CanDialog, UseBeat, CanStunner, HammerCanStun, CanChargeSword2, ChargedSword1, ChargedSword2;
    /// <summary>
    /// The enemy's side is set once when a fight begins, from the x positions, and both flags are
    /// cleared every exploring frame.
    /// </summary>
    public bool IsAttacking, Countering, Defending, EnemyLeft, EnemyRight;
    /// <summary>
    /// Cleared every frame the player is exploring, so it refers to an enemy only during a fight or
    /// another non-exploring state.
    /// </summary>
    public GameObject TouchedEnemy;

    // Scene objects the player carries: HUD pieces, shield, effects.
    public GameObject Battle_HUD, Battle_Attack_HUD, BurstInputObjt, Dialog, Poisontier, PlayerShield, SlingObjts;
    public GameObject StickedTapPresser, TiredBalloon, LeftDust, RightDust, TrailerRenderer;
    public GameObject LightObject, SparksEffect, Notes1Objt, Notes2Objt;
    public GameObject SwordParticleObjt, SwordBlueParticleObjt, SwordRedParticleObjt, HammerParticleObjt, SlingParticleObjt;
    public Light LightComp, SparkEffectLight;
    public Light[] LightObjts;
    public ParticleSystem Notes1Particles, Notes2Particles, SparksParticles;
    public Color SparksColor1, SparksColor2;
    /// <summary>
    /// During a fight this shows how many inventory entries have ItemID 2.
    /// </summary>
    public Text RunnersText;

    // Prefabs spawned through ObjectPool.
    public Component LeftDuster, RightDuster, LeftSnower, RightSnower, LeftSander, RightSander;
    public Component MissObjt, SlingStones, BribeCoins, HealingParticles, AntidoteParticles, SwordChargeParts;
    public Component[] BurstFabs;

    // Runtime bookkeeping: previous states, latches, deadlines and the last casts.
    private Player_States PrevOverState, FailSafeState;
    private FailsafeStates FailSafeStateMode;
    private PlayerBattleStates PreBatttleState;
    private InteractingStates PreInterState;
    /// <summary>
    /// XInputter and YInputter are read once at the top of Update for the exploring branches;
    /// climbing reads the axes directly. PreWater and MaximunWater are the water height
    /// bookkeeping.
    /// </summary>
    private float XInputter, YInputter, PreWater, MaximunWater;
    private float Max_Jump_Time, AfterPauseTimeHolder, PlatWallStuckTimeHolder, FailSafeRestoreTime, NonIdleTimeHolder, MaxDustRunTimer;
    private float StartCounterTime, EndCounterTime, SwordHoldTime;
    private int JumpHelper, HammerFramer, PotionCounter, RunnersCounter, RunCunt;
    /// <summary>
    /// NoJump marks a fall that began without a jump, so landing re-enables jumping. TossedSounder
    /// latches the damage sound to once per toss.
    /// </summary>
    private bool NoJump, ChuteSounded, DroppedPlatform, TopLeft, Faceplanted, recovering, TossedSounder;
    private bool CheckedIdleAnim, PlaySittingIdle, PressedInventory, XButtonLimitter;
    private bool CastedHit, ThrewSlingStone, HammerSound, CombatAxisLimiter, LimitedPadD, CombatJumped, CombatLocked, Seiked, SoundedSHieldBadPress, Spent;
    private GameObject FoundOther;
    /// <summary>
    /// Hitter receives the result of the downward ground cast in GroundChecker.
    /// </summary>
    private RaycastHit hit, Hitter;

    /// <summary>
    /// Caches the player's own components that Update uses, then reads the scene (intro scenes
    /// mute the companion) and the combat abilities the prefs allow. ScenePlayerSpawner does the
    /// last two itself for a player carried over from the previous scene.
    /// </summary>
    void Start () {
        // The components are looked up on this object, and the shield script is looked up on the
        // PlayerShield object.
        Animatrix = GetComponent<tk2dSpriteAnimator>();
        Spritter = GetComponent<tk2dSprite>();
        Lifer = GetComponent<PlayerHeatlhScript>();
        PInventory = GetComponent<PlayerInventory>();
        ElizabethTalks = GetComponent<PlayerDialogHolder>();
        // PlayerShield must be assigned in the inspector. If the reference is null, this line
        // throws and the scene and ability reads after it do not run.
        Shielder = PlayerShield.GetComponent<PlayerShieldScr>();
        CheckIfNotIntroSceneM();
        CombatUseRefreshM();
    }

    /// <summary>
    /// Moves the body with MovementVector, the velocity Update works out. While tossed or hurt on
    /// the lava board the body keeps its own velocity, because those states push it with a force
    /// (PlayerTrackingFunctions.PlayerDamageAndToss, LavaboardingPitfallScr) and read the velocity
    /// back. With Moving3D set (PlayerTriPosHandler) TestMove3D turns the vector to the facing.
    /// </summary>
    void FixedUpdate () {
        // Skipping the write in these two states lets the force-driven velocity stand. Otherwise
        // every physics step would overwrite it with the last MovementVector.
        if (Over_State != Player_States.Tossed && Over_State != Player_States.LavaBoardingDamage) {
            if (Moving3D) {
                TestMove3D();
            } else {
                // MovementVector is a velocity, so it is applied as is with no deltaTime scaling;
                // the value is the one from the latest Update.
                GetComponent<Rigidbody>().velocity = MovementVector;
            }
        }
    }

    /// <summary>
    /// Touching an enemy or a boss while exploring starts a fight with it: it becomes
    /// TouchedEnemy, the side flags say where it stands and the state turns to Fighting, starting
    /// in Starting so that a fight begun in the air lands first. An enemy joins at once, so that a
    /// script taking the player over on this frame (TutorialScr) finds it in combat.
    /// </summary>
    void OnCollisionEnter (Collision Bollision) {
        // Only an exploring player starts a fight, so touching a second enemy mid-fight or while
        // interacting leaves TouchedEnemy unchanged. Enemy-tagged objects with neither health
        // script are ignored.
        if (Over_State == Player_States.Exploring && Bollision.gameObject.tag == "Enemy") {
            if (Bollision.gameObject.GetComponent<EnemyHealthPointsScript>() || Bollision.gameObject.GetComponent<BossHealthPointsScript>()) {
                TouchedEnemy = Bollision.gameObject;
                // An enemy at exactly the player's x counts as standing on the right.
                if (TouchedEnemy.transform.position.x < transform.position.x) {
                    EnemyLeft = true;
                    EnemyRight = false;
                } else {
                    EnemyLeft = false;
                    EnemyRight = true;
                }
                // The footstep loop would otherwise keep playing through the fight.
                Trackingtong.AuSourceStopper(AuSource1);
                // An enemy that keeps count of bribes (EnemyBribeScr) takes them.
                CanBribe = TouchedEnemy.GetComponent<EnemyBribeScr>();
                // Only x is zeroed. y is kept, so the Starting state can keep applying jump speed
                // and gravity until the player lands.
                MovementVector.x = 0;
                Fight_States = Fighting_States.Starting;
                Over_State = Player_States.Fighting;
                // Only a regular enemy is told here that combat began; a boss has no such call in
                // this method.
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
                    TouchedEnemy.GetComponent<EnemyHealthPointsScript>().MakeCombatStartM();
                }
            }
        }
    }

    /// <summary>
    /// A "Water" volume turns the ground checks into water physics (Update: swimming where no
    /// ground is below, its bottom where there is) and gives the surface the swim clips read.
    /// Leaving it clears what the scripts that pull a player out of the water clear (PitfallScript,
    /// FactoryWorldWaterManager).
    /// </summary>
    void OnTriggerEnter (Collider Other) {
        // Entering water turns off the ground-state rules used on land. WaterTop takes the top of
        // whichever water volume was entered last.
        if (Other.gameObject.tag == "Water") {
            InWater = true;
            DoGroundChecks = false;
            WaterTop = Other.bounds.max.y;
        }
    }

    /// <summary>
    /// Leaving restores ground checks and clears the water and bottom flags. WaterRestrict and
    /// WaterTop keep their last values.
    /// </summary>
    void OnTriggerExit (Collider Other) {
        if (Other.gameObject.tag == "Water") {
            WaterBottom = false;
            DoGroundChecks = true;
            InRapidWater = false;
            InWater = false;
        }
    }

    /// <summary>
    /// Runs in a fixed order: input mode and axes, lookups and timers, the ground cast, the choice
    /// of exploring sub-state, HUD resets, the sub-state physics for non-fighting states, and
    /// finally the per-state switch.
    /// </summary>
    void Update () {
        // Controller mode is chosen here only when the first joystick name matches one exact
        // string. Any other name leaves CurrentInput as it was, and no joysticks at all sets
        // keyboard mode.
        if (Input.GetJoystickNames().Length > 0) {
            if (Input.GetJoystickNames()[0].Equals("MotioninJoy Virtual Game Controller")) {
                CurrentInput = InputType.PcController;
            }
        } else if (Input.GetJoystickNames().Length == 0) {
            CurrentInput = InputType.MouseAndKey;
        }
        // Both axes are read once here and reused by the exploring branches below, so every check
        // in a frame sees the same input.
        XInputter = Input.GetAxis("X axis");
        YInputter = Input.GetAxis("Y axis");
        // The spawner's failsafe sets ActivateAll after it refreshed a carried-over player.
        if (ActivateAll) {
            CombatUseRefreshM ();
        }
        // FindGameObjectWithTag runs every frame until a BeatBox is found, and then the cached
        // reference is used.
        if (BeatBox == null && GameObject.FindGameObjectWithTag("BeatBox")) {
            BeatBox = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>();
        }
        // AfterPause clears itself once the deadline in AfterPauseTimeHolder has passed.
        if (AfterPause == true && Time.time > AfterPauseTimeHolder) {
            AfterPause = false;
        }
        // On any change of Over_State, drawn prefabs are cleared unless the new state is Other or
        // the inventory component is enabled. PrevOverState is updated either way, so this runs
        // once per change.
        if (PrevOverState != Over_State) {
            if (DrawManagerScr.Drawer != null && Over_State != Player_States.Other && PInventory.enabled == false) {
                DrawManagerScr.Drawer.ClearThePrefabsM();
            }
            PrevOverState = Over_State;
        }
        // The ground cast must run before the sub-state choice below, so that MakeExpStateM sees
        // this frame's GroundBelow. StaminaChargeM and TrailerAblerM also run every frame,
        // whatever the state.
        Trackingtong.CheckIfControllerConnectedM (ref CurrentInput);
        GroundChecker ();
        StaminaChargeM ();
        Xlimittermethod ();
        TrailerAblerM ();
        // For example, ground below with DoGroundChecks false and InRapidWater true matches
        // neither inner test, so Exp_State keeps last frame's value. With no ground below in
        // water, the state becomes Swinming and any WaterBottom flag is dropped.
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
        // StickedTapPresser stays visible only in FacePlanting, Fighting and Other.
        if(Over_State != Player_States.FacePlanting && Over_State != Player_States.Fighting && Over_State != Player_States.Other) {
            Trackingtong.ObjectCheckDisabler(StickedTapPresser);
        }
        // Every exploring frame resets the combat leftovers. The next fight therefore begins with
        // no enemy, Selecting on the Attack HUD with the Sword chosen, BeatMult at 1, and the
        // shield hidden.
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
            // The shield is told to hide only while its object is active in the hierarchy.
            if (PlayerShield.activeInHierarchy) {
                Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
            }
            if(InteractState != InteractingStates.Normal) {
                InteractState = InteractingStates.Normal;
            }
            if (SlingObjts.activeInHierarchy) {
                SlingObjts.SetActive(false);
            }
            // While exploring, CombatHudLockerUnlocker gets false. In a fight it gets true only on
            // frames with ground below.
            CombatHudLockerUnlocker(false);
        }
        if (Over_State == Player_States.Fighting) {
            if(GroundBelow) {
                CombatHudLockerUnlocker(true);
            }
            // Dialog is shown only when the enemy has EnemyHealthPointsScript, its combat state is
            // Attacking or ManualCOntrol, and its CanTalk is set. Any other case with an enemy
            // hides it. With CanTalkUse false or no enemy, Dialog keeps whatever state it had.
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
            // The count is rebuilt from the inventory every fight frame. The text is assigned only
            // when it differs, so for example three entries with ItemID 2 write "3" once, and the
            // text is left alone until the count changes.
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
            // Starting is the state set when contact begins a fight, so a fight started in the air
            // keeps getting vertical speed until the player reaches the ground.
            if (Fight_States == Fighting_States.Starting) {
                JumpSpeedM (); //i necesito esta speed y gravity para ya encima del enemigo
            }
        } else {
            // Outside fights TiredBalloonMakerM is always told false.
            TiredBalloonMakerM (false);
        }
        // The HUD is hidden once on entering Interacting. The activeInHierarchy test keeps this
        // from repeating on every frame after that.
        if(Over_State == Player_States.Interacting && Battle_HUD.activeInHierarchy == true) {
            Battle_Attack_HUD.SetActive(false);
            Battle_HUD.SetActive(false);
            DeactivateNumbers();
        }
        // The sub-state blocks below only adjust vertical speed and flags. Horizontal movement is
        // done later, in the per-state switch.
        if (Over_State != Player_States.Fighting) {
            if(Exp_State == Exploring_States.Swinming) {
                // Entering water from the ground without holding the jump button sets
                // WaterRestrict.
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
                // Swimming cancels jump and fall status, so surfacing or landing starts with fresh
                // flags.
                Jumped = false;
                Falling = false;
                if (Over_State == Player_States.Exploring) {
                    SwimSpeedM ();
                }
                else if (Over_State == Player_States.Interacting) {
                    // While interacting, y is eased from both sides toward gravity times AvityMult
                    // times Values[66]. For example, with a limit of -5 and y at 0, y falls by
                    // JumpReductor times Values[65] per second until it passes -5, then rises at
                    // the Values[67] rate, and so hovers near the limit.
                    if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                        MovementVector.y -= (JumpReductor * Values[65].ParamValue) * Time.deltaTime;
                    }
                    if (MovementVector.y < Physics.gravity.y * AvityMult * Values[66].ParamValue) {
                        MovementVector.y += (JumpReductor * Values[67].ParamValue) * Time.deltaTime;
                    }
                }
                else {
                    // In other states, holding down only lets y sink toward the Values[66] limit.
                    // Without down held, y is eased from both sides toward the Values[62] limit.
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
                // Height compared with the last frame: lower sets descending, higher sets
                // ascending. When the height is unchanged and neither flag is set, descending is
                // the default, so the swim movement methods always have a direction to use.
                CurWater = base.transform.position.y;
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
                // At the bottom the height references are reset and MaximunWater becomes the
                // current height plus WaterDiff. Both direction flags are cleared, so the ascend
                // and descend side moves do not run.
                if (WaterBottom == true) {
                    CurWater = base.transform.position.y;
                    PreWater = CurWater;
                    MaximunWater = base.transform.position.y + WaterDiff;
                    WaterAscend = false;
                    WaterDescend = false;
                }
            }
            // The entry code runs once, on the frame the sub-state first becomes Airborne.
            if (Exp_State == Exploring_States.Airborne) {
                if (PreExpState != Exploring_States.Airborne) {
                    // When leaving water upward, Jumped is set and y is rescaled. f =
                    // InverseLerp(0, Values[54]*Values[61]*Values[73], y) is clamped to 0..1, and
                    // y becomes Values[54]*f. For example, a limit product of 10 and y of 5 give f
                    // = 0.5. Without jump held, y is zeroed instead.
                    if (PreExpState == Exploring_States.Swinming) {
                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage) {
                            Jumped = true;
                            float f = Mathf.InverseLerp(0, Values[54].ParamValue * Values[61].ParamValue * Values[73].ParamValue, MovementVector.y);
                            MovementVector.y = Values[54].ParamValue * f;
                            if (!Input.GetButton("joystick button 0")) {
                                MovementVector.y = 0;
                            }
                        }
                    }
                    else if (PreExpState == Exploring_States.Grounded) {
                        // Walking off an edge without jump held zeroes y and stores a deadline in
                        // Values[94], equal to Time.time plus Values[95], which the airborne
                        // helpers can read.
                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage) {
                            if (!GroundBelow) {
                                if (!Input.GetButton("joystick button 0")) {
                                    MovementVector.y = 0;
                                    Values[94].ParamValue = Time.time + Values[95].ParamValue;
                                }
                            }
                        }
                    }
                    // The side-probe timer restarts on each entry into the air.
                    PlatWallStuckTimeHolder = Time.time + PlatWallTime;
                    PreExpState = Exploring_States.Airborne;
                }
                // Falling turns on as soon as the height drops below the peak stored in PreAir; it
                // stays set until Grounded or Swinming clears it.
                CurAir = base.transform.position.y;
                WaterBottom = false;
                if (CurAir >= PreAir) {
                    PreAir = CurAir;
                }
                else {
                    Falling = true;
                }
                if(Over_State == Player_States.Exploring) {
                    // After PlatWallTime, if no platform is known, the probe looks 0.2 along
                    // transform.right and then 0.2 the other way. Once the player's x is outside
                    // the platform's BoxCollider x range, the platform is dropped through and the
                    // timer is rearmed. The platform needs a BoxCollider for this check.
                    if(Time.time > PlatWallStuckTimeHolder) {
                        if(TouchedPlatform == null) {
                            if (CheckIfPlatAtM(transform.position + (transform.right * 0.2f))) {
                                TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * 0.2f));
                            }
                            else if (CheckIfPlatAtM(transform.position + (transform.right * -0.2f))) {
                                TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * -0.2f));
                            }
                        }
                        if(TouchedPlatform != null) {
                            if (transform.position.x < TouchedPlatform.GetComponent<BoxCollider>().bounds.min.x
                                || transform.position.x > TouchedPlatform.GetComponent<BoxCollider>().bounds.max.x) {
                                JustPlatformDroppingMethod();
                                PlatWallStuckTimeHolder = Time.time + PlatWallTime;
                            }
                        }
                    }
                }
                // Vertical speed in the air: exploring uses JumpSpeedM, either lava-board state
                // uses SkateJumpSpeedM, and any other state just loses JumpReductor per second
                // down to the clamp below.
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
                // A fall that began without a jump disables jumping until landing, where NoJump
                // re-enables it.
                if(Falling == true && Jumped == false) {
                    Jump_Enabler = false;
                    NoJump = true;
                }
                if(DroppedPlatform == true) {
                    Jumped = false;
                }
                // y is never allowed below gravity times AvityMult in the air. For example, with
                // gravity -9.81 and AvityMult 2, y is held at -19.62 at most.
                if(MovementVector.y <= Physics.gravity.y * AvityMult) {
                    MovementVector.y = Physics.gravity.y * AvityMult;
                }
            }
            if (Exp_State == Exploring_States.Grounded) {
                if(PreExpState != Exploring_States.Grounded) {
                    // Landing from the air plays the landing sound, spawns dust on both sides and
                    // rumbles for 0.2, unless the state is LooseLess. Landing from water always
                    // does all three.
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
                // While grounded, the fall, jump, chute and water-direction flags are cleared and
                // the height references follow the body each frame.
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
                // On a ramp, standing still zeroes y so the player does not slide. Moving while
                // not losing height zeroes y unless Anims[24] or Anims[25] is playing. Moving
                // downhill pushes with full gravity, or half in water, to stay on the slope.
                if(OnRamp == true && MovementVector.x == 0.0f) {
                    MovementVector.y = 0;
                }
                else if (OnRamp == true && MovementVector.x != 0.0f) {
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
                    // On flat ground a constant downward push, full gravity or half in water,
                    // keeps the body pressed onto what the ground ray hits.
                    MovementVector.y = Physics.gravity.y;
                }
                else if (InWater == true) {
                    MovementVector.y = (Physics.gravity.y / 2);
                }
                // Keeping PreAir equal to the current height means the first airborne frame
                // measures its peak from where the player left the ground.
                if (PreAir != CurAir) {
                    PreAir = CurAir;
                }
                // Jumping is re-armed either by releasing button 0 on the ground or by landing
                // after a fall flagged NoJump.
                if (Input.GetButtonUp ("joystick button 0")) {
                    Jump_Enabler = true;
                }
                if(NoJump == true) {
                    Jump_Enabler = true;
                    NoJump = false;
                }
                // Standing on ground inside water means being at the water bottom. Out of water,
                // WaterRestrict is set again.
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
        // The toss sound latch resets once the player is no longer tossed, so the next toss plays
        // its sound again.
        if(Over_State != Player_States.Tossed && TossedSounder) {
            TossedSounder = !TossedSounder;
        }
        // While climbing, PreAir is kept just below the current height, so the first frame after
        // leaving the vine does not count as falling.
        if(Over_State == Player_States.Climbing) {
            CurAir = base.transform.position.y;
            PreAir = base.transform.position.y - 0.005f;
            if(Falling) {
                Falling = false;
            }
        }
        // The fail-safe restore, the inventory display and the idle timer run every frame, before
        // the per-state switch.
        PlayerFailSafeRestore ();
        InventoryDisplayer (Over_State);
        IdleTimeHolderM ();
        // Per-state behaviour. Any state without a case here only gets the shared work above.
        switch (Over_State) {
            #region Facepplanting
            case Player_States.FacePlanting:
                // FacePlanting feeds IdleAnimsFedM the same two clips, Anims[114] and Anims[115],
                // in both pairs.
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
                // The handler is assigned, not added, each frame, so while in Other or Spawning it
                // replaces any other completion callback on the animator.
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
                // The toss clip follows the sign of the body's x velocity: negative plays
                // Anims[4], positive plays Anims[3]. At exactly zero the facing flags choose, and
                // with neither flag set no clip call is made.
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
                // The damage sound plays on the first tossed frame only; TossedSounder blocks
                // repeats until the toss ends.
                if(TossedSounder == false) {
                    PlayRandomDamageSound();
                    TossedSounder = true;
                }
                ShieldFailsafeM ();
            break;
            #endregion
            #region Paused
            // Paused and Interacting both stop horizontal motion, play the idle clips and stop
            // this object's AudioSource. Only Paused checks the pause menu.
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
                // Keyboard and controller differ only in how grounded speed is chosen and how
                // talking is triggered. Swimming and airborne handling are the same in both.
                switch (CurrentInput) {
                case InputType.MouseAndKey:
                    switch (Exp_State) {
                    case Exploring_States.Grounded:
                        // IsHero only runs, and only past 0.65. A smaller tilt gives no move call
                        // and falls to the release checks below.
                        if(IsHero == true) {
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
                            // On keyboard, any tilt past 0.25 runs, or walks while either Shift
                            // key is held. For example, X of -0.5 with LeftShift walks left.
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
                        // In the dead zone, from -0.25 to 0.25, both release calls run and the
                        // player idles. A right tilt past 0.25 still runs NoLeftGroundInput, and a
                        // left tilt runs NoRightGroundInput.
                        if (XInputter <= 0.25f) {
                            NoRightGroundInput ();
                        }
                        if (XInputter >= -0.25f) {
                            NoLeftGroundInput ();
                        }
                        if (XInputter <= 0.25f && XInputter >= -0.25f) {
                            MakeIdle ();
                        }
                        // Holding jump while pressing down drops through a platform. The jump
                        // calls below require not pressing down, so the two never run on the same
                        // frame.
                        if (Input.GetButton("joystick button 0") && CheckCompareForBelowY()) {
                            PlatformDroppingMethod();
                        }
                        LookUpAndDownMethod();
                        RunningSoundsMethod ();
                        // Jumping and talking are skipped during ForcedWalk or just after a pause.
                        // In water the water-jump pair replaces the ground-jump pair.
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
                            // Button 3 talks only while none of W, Y, Space or UpArrow is held.
                            if (Input.GetButtonDown("joystick button 3") && Input.GetKey(KeyCode.W) == false
                            && Input.GetKey(KeyCode.Y) == false && Input.GetKey(KeyCode.Space) == false 
                            && Input.GetKey(KeyCode.UpArrow) == false) {
                                TalkToElizabethM ();
                            }
                        }
                        break;

                    case Exploring_States.Swinming:
                        // Swimming sideways needs a tilt past 0.5 and uses the ascend or descend
                        // variant set by the water tracking. At the bottom neither flag is set, so
                        // no side move runs. An exactly zero axis calls InWaterStopper.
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
                        // In the air the release tests use 0 rather than 0.25. Steering needs a
                        // tilt past 0.5, a tilt between 0 and 0.5 calls neither steering method,
                        // and an axis of exactly 0 also calls AirNoMovingMethod.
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
                        // These helpers run every airborne frame, in this order, whatever the
                        // input.
                        AirHoldForceMethod ();
                        JumpingAnimsControlMethod ();
                        JumpingChuteAblingM ();
                        ChuttingSoundsMethod ();
                        CoyoteJumpingM();
                        break;
                    }
                    break;
                // The controller scales grounded speed with stick depth instead of Shift: past
                // 0.65 runs, between 0.25 and 0.65 walks. For example, X of 0.4 walks right and
                // 0.8 runs right.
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
                            // Talking on a controller needs the LT axis past 0.75 and this
                            // object's DialogScript disabled. It reads a DialogScript component on
                            // this object, so one must be present.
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
            // CombatOtherObjtsManagerM runs on every fight frame before the handler chosen by the
            // battle state.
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
                // While switching sides, the vertical and depth parts of the movement are zeroed
                // each frame.
                if(ClimbState == ClimbingStates.Switching) {
                    MovementVector = new Vector3(MovementVector.x, 0, 0);
                }
                switch (CurrentInput) {
                case InputType.MouseAndKey:
                    
                    // Values[5] is the Y threshold and Values[6] the X threshold for vines.
                    // Pushing up climbs unless X is pushed past the threshold toward ClimbSide
                    // (left for Left, right for Right), which idles instead.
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
                        // With Y inside the threshold and no switch in progress, the player idles
                        // on the vine.
                        VineIdlingMethod ();
                    }
                    else if (Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState == ClimbingStates.Switching) {
                        // During a switch, pushing X toward the other side holds the switch with
                        // Anims[34] or Anims[35] and sets the new idle state and side.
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
                    // A side switch starts when X passes the threshold while Y stays below the
                    // upper threshold, unless CantSwitchVine is set. X cannot pass both thresholds
                    // at once, so at most one switch starts per frame.
                    if (Input.GetAxis("X axis") > Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch1 ();
                    }
                    if (Input.GetAxis("X axis") < -Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue && !CantSwitchVine) {
                        VineSwitch2 ();
                    }
                    // Jumping off a vine uses GroundJumpingPressMethod2 on the press, then the
                    // same hold method as ground jumps.
                    if (Input.GetButtonDown("joystick button 0")) {
                        GroundJumpingPressMethod2 ();
                    }
                    if (Input.GetButton("joystick button 0")) {
                        JumpingHoldMethod ();
                    }
                    break;
                // The controller climbing branch repeats the keyboard rules with the same
                // thresholds.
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

            // On the lava board, jump presses are handled only with ground below and releases only
            // in the air. MovementVector is then replaced whole by SkatingGroungSpeedM each frame.
            case Player_States.LavaBoarding:
                if (GroundBelow == true) {
                    SkatingJumpPressM ();
                } else if (GroundBelow == false) {
                    SkatingJumpReleaseM ();
                }
                MovementVector = SkatingGroungSpeedM ();
                SkatingAnimsManagerM ();
                SkateRottingM ();
                break;

            // AuSource2 is stopped only on the frame a damage clip starts playing, not while it
            // keeps playing.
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
                // Once the deadline in Values[18] is reached, MovementVector takes the body's
                // current velocity, so boarding resumes from the tossed speed instead of an old
                // value, and the state returns to LavaBoarding.
                if (Time.time >= Values[18].ParamValue) {
                    MovementVector = base.GetComponent<Rigidbody>().velocity;
                    Over_State = Player_States.LavaBoarding;
                }
                break;

            #endregion

            // Dying turns the collider off, plays Anims[11], hides the battle HUD, stops all
            // motion, moves to z -3 and clears the completion callback. It then disables this
            // component, so Update and FixedUpdate stop and this case runs only once.
            case Player_States.Dead:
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
    /// <summary>
    /// Keeps the player, and so its HUD pieces and companions, alive across scene loads
    /// (PlayerTrackingFunctions.ActivatePlayerDontDestroy, called by ScenePlayerSpawner).
    /// </summary>
    public void ActivateNonDestroyer () {
        // Unity keeps only root GameObjects across scene loads, so this relies on the player
        // sitting at the root of the hierarchy.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Casts down GroundDiff on GroundMask, the same ray the dust and lava-board tilt use.
    /// GroundBelow says whether ground was found; standing on a platform makes it TouchedPlatform
    /// (read by pitfalls and bosses), on other ground or in the air TouchedPlatform is cleared so
    /// the airborne probe in Update can look for the one beside the player. Ground also ends a
    /// platform drop, and a sloped normal sets OnRamp.
    /// </summary>
    void GroundChecker () {
        // The ray runs from the body's position along -transform.up, so it tilts with the player.
        // The normal test uses Unity's approximate Vector3 equality, so only a normal that is not
        // almost exactly up sets OnRamp.
        if (Physics.Raycast(transform.position, -transform.up, out Hitter, GroundDiff, GroundMask.value)) {
            GroundBelow = true;
            DroppedPlatform = false;
            OnRamp = Hitter.normal != Vector3.up;
            // Only ground carrying a PlatformScript becomes TouchedPlatform. Any other ground
            // under the player clears it on each cast.
            if (Hitter.collider.gameObject.GetComponent<PlatformScript>()) {
                TouchedPlatform = Hitter.collider.gameObject;
            } else {
                TouchedPlatform = null;
            }
        } else {
            GroundBelow = false;
            OnRamp = false;
            TouchedPlatform = null;
        }
    }

    /// <summary>
    /// Sets the exploring state. Update records the previous one in PreExpState itself; landing
    /// re-arms the one suspension push a fall may get (AirHoldForceMethod).
    /// </summary>
    void MakeExpStateM (Exploring_States ToState) {
        // Setting the same state again does nothing, so JumpHelper is reset only on an actual
        // change to Grounded.
        if (Exp_State != ToState) {
            Exp_State = ToState;
            if (ToState == Exploring_States.Grounded) {
                JumpHelper = 0;
            }
        }
    }

    /// <summary>
    /// Up or down on the Y axis past 0.5, whatever the X axis does (looking up and down, and the
    /// vine's "no input" test in VineToClimbScript).
    /// </summary>
    public bool CheckSimpleForAboveY () {
        return Input.GetAxis("Y axis") > 0.5f;
    }

    public bool CheckSimpleForBelowY () {
        return Input.GetAxis("Y axis") < -0.5f;
    }

    /// <summary>
    /// Down past 0.5 and further down than sideways, so a diagonal run does not count: dropping
    /// through platforms, ducking, diving and falling faster.
    /// </summary>
    public bool CheckCompareForBelowY () {
        float YAxis = Input.GetAxis("Y axis");
        float XAxis = Input.GetAxis("X axis");
        // For example, Y of -0.8 with X of 0.5 passes, since 0.8 beats both 0.5 and -0.5. Y of
        // -0.6 with X of 0.7 fails, because the sideways push is larger.
        return YAxis < -0.5f && -YAxis > XAxis && -YAxis > -XAxis;
    }

    /// <summary>
    /// The easy variants take the walking dead zone, 0.25, as the threshold; the axis still has to
    /// beat the X axis (grabbing vines, combat jump and duck on a pad, sinking in water).
    /// </summary>
    public bool EasyCheckCompareForAboveY () {
        float YAxis = Input.GetAxis("Y axis");
        float XAxis = Input.GetAxis("X axis");
        // For example, Y of 0.3 with X of 0.2 passes, while Y of 0.3 with X of 0.4 fails.
        return YAxis > 0.25f && YAxis > XAxis && YAxis > -XAxis;
    }

    public bool EasyCheckCompareForBelowY () {
        float YAxis = Input.GetAxis("Y axis");
        float XAxis = Input.GetAxis("X axis");
        return YAxis < -0.25f && -YAxis > XAxis && -YAxis > -XAxis;
    }

    /// <summary>
    /// The platform whose collider holds Pos, or null. Update probes 0.2 to each side of the
    /// player in the air, so a platform the player is stuck against can be dropped.
    /// </summary>
    GameObject CheckIfPlatAtM (Vector3 Pos) {
        GameObject Found = null;
        // A zero-radius sphere returns the colliders that contain the point. The first one in
        // array order with a PlatformScript is returned.
        Collider[] Colls = Physics.OverlapSphere(Pos, 0f);
        for (int i = 0; i < Colls.Length; i++) {
            if (Colls[i].gameObject.GetComponent<PlatformScript>()) {
                Found = Colls[i].gameObject;
                break;
            }
        }
        return Found;
    }

    /// <summary>
    /// Reads the combat abilities the prefs unlock (the tutorials set "CanUseBribe" and
    /// "CanUseBurst" before calling this). ActivateAll, set by
    /// PlayerTrackingFunctions.PlayerActivateAllFailsafeM, turns every ability on once.
    /// </summary>
    public void CombatUseRefreshM () {
        // PlayerPrefs.GetInt returns 0 for a missing key, so bribe and burst stay off until a key
        // is set to 1. The other abilities keep their inspector or spawner values.
        CanBribeUse = PlayerPrefs.GetInt("CanUseBribe") == 1;
        CanBurstUse = PlayerPrefs.GetInt("CanUseBurst") == 1;
        // Clearing ActivateAll here makes Update call this method only on the frame the flag was
        // set. Because the prefs are read first, the all-on branch wins for bribe and burst.
        if (ActivateAll) {
            CanSwordUse = true;
            CanHammerUse = true;
            CanSlingUse = true;
            CanShieldUse = true;
            CanPotionUse = true;
            CanTalkUse = true;
            CanBribeUse = true;
            CanBurstUse = true;
            CanDuckUse = true;
            CanJumpUse = true;
            ActivateAll = false;
        }
    }

    /// <summary>
    /// Completion callback while in Other or Spawning. A fight talk (CombatInputDetectM) sets
    /// DelegateOtherToInteract, so when its clip ends the player is handed to Interacting for the
    /// dialog.
    /// </summary>
    void OtherCompleteDelegate (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        // Completions without the flag are ignored, so Other and Spawning clips end without
        // changing state unless a fight talk asked for Interacting.
        if (DelegateOtherToInteract) {
            DelegateOtherToInteract = false;
            Over_State = Player_States.Interacting;
        }
    }

    /// <summary>
    /// The player's trail shows only while being tossed.
    /// </summary>
    public void TrailerAblerM () {
        // A missing trail object is simply skipped. Update calls this every frame, and the enabler
        // and disabler receive the object on each call.
        if (TrailerRenderer != null) {
            if (Over_State == Player_States.Tossed) {
                Trackingtong.ObjectCheckEnabler(TrailerRenderer);
            } else {
                Trackingtong.ObjectCheckDisabler(TrailerRenderer);
            }
        }
    }
}
