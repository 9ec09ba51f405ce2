/*
 * Drives a boss that switches between an intangible ghost mode and a physical zombie mode. The
 * switch depends on a candle-carrying helper object and on how far the player is from the boss.
 * Each frame, Update refreshes touchability, picks the mode, and runs that mode's state machine.
 * The state machines write a horizontal speed into MovingVector, and FixedUpdate applies it to the
 * rigidbody. Deadlines live in the Values list as absolute Time.time values: Values[18] for
 * look-back, Values[19] for backing up and Values[21] for combat. Attack hits are resolved on the
 * frame named "Ghost Von Gregory Swing 2", and tk2d AnimationCompleted callbacks move the state
 * on.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Requires BossHealthPointsScript, tk2dSprite, tk2dSpriteAnimator, CapsuleCollider, BoxCollider,
/// Rigidbody, Collider and AudioSource on the same object. Anims needs at least 11 entries and
/// AuClips at least 7. Values is indexed up to 23, so it needs 24 entries.
/// </summary>
public class GhostGregFightScript : MonoBehaviour {

    //Anim[0]: Idle/walk exc/ look back
    //Anim[1]: Look back/walk exc/ look back
    //Anim[2]: Prebatt/combat/slash 1/after battle
    //Anim[3]: Pushback
    //Anim[4]: Sleeping
    //Anim[5]: Walk slash
    //Anim[6]: Battle
    //Anim[7]: Ghost Summoning
    //Anim[8]: Ghost Slash
    //Anim[9]: Walk
    //Anim[10]: Holding

    //Values[0]: Walk Speed
    //Value[1]: Flipping back from Look back delay
    //Value[2]: Battle sign wait time
    //Value[3]: Damage
    //Value[4]: Push back horizontal
    //Value[5]: Push back vertical
    //Value[6]: Battle sign wait time if player is in front
    //Value[7]: X distance to player from sword to check whether to hit him
    //Value[8]: Dust spacing X offset
    //Value[9]: Dust look forward - X Offset
    //Value[10]: Dust look back - X Offset
    //Value[11]: Delay between look back and walking at the player at exclamation signing from platform
    //Value[12]: Minimum Spawn X position
    //Value[13]: Max Spawn X Position
    //Value[14]: Spawn Offset from player
    //Value[15]: x seconds To know if idling in cut mode for time IN SECONDS
    //Value[16]: Will Summon after x seconds IN SECONDS
    //Value[17]: Will idlely look back for x seconds. IN SECONDS
    //Value[18]: Will idlely look back for x seconds MAIN TIMER IN SECONDS
    //Value[19]: Walk back time IN SECONDS
    //Value[20]: Delay between touching leaves and backing off IN SECONDS
    //Value[21]: Time at which the combat wait ends. MAIN TIMER IN SECONDS
    //Value[23]: Distance from the boss boundaries the player must pass to switch to zombie mode

    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Animation clip names, indexed as in the table above and passed to MakeAnimPlay or the
    /// animator directly.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning numbers plus three runtime deadlines: indexes 18, 19 and 21 are overwritten with
    /// Time.time plus a duration while the fight runs.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Helper instance used for player lookup, bounds tests, random picks and sound playback.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Sprite names during which WalkExceptFor and WalkBackExceptFor hold the horizontal speed at
    /// zero. WalkingMethod also reads entries 0 and 2 as dust frames.
    /// </summary>
    public string[] StopingPrits;
    /// <summary>
    /// Animation that combat returns to after a pushback. It is Anims[0] when the player met the
    /// boss from the front and Anims[6] when from behind.
    /// </summary>
    private string TempCAnim;
    public GameObject PlatformObject;
    /// <summary>
    /// Offset setter on PlatformObject, whose OffsetZ is zeroed during ghost summons and restored
    /// otherwise.
    /// </summary>
    private GregBladePlatSetter LancePlat;
    private PlatformScript PlatScr;
    /// <summary>
    /// The platform's original OffsetZ, captured in Start so it can be put back after summons set
    /// it to 0.
    /// </summary>
    private float LancePlatOffZ;
    /// <summary>
    /// Latches once per landing of the player on the platform, so the stop and exclamation fire
    /// only on the first frame of contact.
    /// </summary>
    private bool AngryLance;
    public GameObject ExclamationSign;
    public Component SwooshFab;
    public Vector2 SwooshOffset;
    public GameObject[] DustObjects;
    public LightStarterScript[] LampStarters;
    public GameObject ShootingFire;
    public GameObject GhostManager;
    /// <summary>
    /// Animators of DustObjects, in the same order. DustPlayerMethod uses entries 0 and 1, so at
    /// least two dust objects are required.
    /// </summary>
    private tk2dSpriteAnimator[] DustAmminators;
    private IEnumerator Summoner;

    private BossHealthPointsScript BossHealth;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Amminator;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private GameObject HandyHandy;
    private MrHandyCharacterScript HandyMan;
    private CapsuleCollider CapCaps;
    private BoxCollider BoxerBox;
    /// <summary>
    /// Guards one damage check per swing: set true on the swing frame and cleared before the next
    /// slash can hit.
    /// </summary>
    public bool Attacked;
    /// <summary>
    /// Becomes true the first time zombie mode is entered. From then on, reaching MaxAttacks resets
    /// the ghost attack counter.
    /// </summary>
    private bool FirstLit;
    /// <summary>
    /// Counts ghost attacks picked by StandBySelector. At MaxAttacks the next pick is forced to the
    /// fire rain.
    /// </summary>
    private int AttacksCounter;
    public int MaxAttacks;
    public OverStates OverGregState;
    /// <summary>
    /// Last mode applied by StateSwitchingMethod. Start sets it to ZombieMode while OverGregState
    /// starts as GhostMode, so the first ghost frame still applies the trigger colliders.
    /// </summary>
    private OverStates PreOverState;
    public GhostGregStates CurrGhostState;
    /// <summary>
    /// Ghost state chosen while faded out, entered once the fade-in and relit lamps finish.
    /// </summary>
    private GhostGregStates StandByGhost;
    public GhostMovingStates CurrFade;
    public AttackModes PrevAttack;
    public ZombieGregStates CurrGregState;
    public WalkStates CurrWalkState;
    /// <summary>
    /// Only x is used; FixedUpdate copies it into the rigidbody velocity each physics step.
    /// </summary>
    private Vector3 MovingVector;
    /// <summary>
    /// Set by StandBySelector when a valid next attack was picked. While false, the fade-out keeps
    /// retrying the pick each frame.
    /// </summary>
    private bool DiffAttacked;
    /// <summary>
    /// True after a hit against a wall of leaves; NewWalkingMethod then walks backwards until the
    /// Values[19] deadline.
    /// </summary>
    private bool BackingUp;
    /// <summary>
    /// Guards the delayed turn so only one WaitToTurn coroutine or MaxTimer countdown runs at a
    /// time.
    /// </summary>
    private bool StartedFlip;
    /// <summary>
    /// Deadline for the timed turn in SlowSpriteFlipMethod2, set to Time.time plus Values[15].
    /// </summary>
    private float MaxTimer;
    /// <summary>
    /// Handle to the FrontCombatWait coroutine, kept so AngryLanceMethod can stop it when the
    /// player leaves the platform.
    /// </summary>
    private IEnumerator Temper;
    /// <summary>
    /// True while the boss must stay in ghost mode. It is set by HandyManMethod from the helper's
    /// presence and candle time.
    /// </summary>
    public bool UnTouchable = true;
    /// <summary>
    /// Lets the candle-expired branch in HandyManMethod make the boss untouchable once, instead of
    /// every frame.
    /// </summary>
    private bool CandleOffer;

    /// <summary>
    /// Last ghost attack kind, used to stop the fire rain or ghost party from being chosen twice in
    /// a row.
    /// </summary>
    public enum AttackModes
    {
        None,
        Cutting,
        Ghosting,
        Firing,
    }

    /// <summary>
    /// Top-level mode: ghost is intangible and teleports, zombie walks and fights physically.
    /// </summary>
    public enum OverStates
    {
        GhostMode,
        ZombieMode,
    }

    public enum GhostGregStates
    {
        Waiting,
        Moving,
        Cutting,
        SummoningParty,
        SummoningRain,
    }

    /// <summary>
    /// Zombie-mode states; Idle is read by PlatformObjectAblerMethod but has no branch in
    /// ZombieControlMethod.
    /// </summary>
    public enum ZombieGregStates
    {
        Waiting,
        Walking,
        Slashing,
        InCombat,
        Idle,
        Tired,
        HoldingSlash,
    }

    /// <summary>
    /// Sub-states of zombie walking: moving, stopped after the player lands on the platform, or
    /// swinging at the player on it.
    /// </summary>
    public enum WalkStates
    {
        Walking,
        Stopped,
        Angry,
    }

    /// <summary>
    /// Direction of the ghost fade: alpha going down before a teleport, or going up after it.
    /// </summary>
    public enum GhostMovingStates
    {
        Fading,
        Unfading,
    }

    /// <summary>
    /// Alpha change per frame during a fade, so a full fade from 1 to 0 takes about 20 frames.
    /// </summary>
    private float FaderSpeeds = 0.05f;

    void OnCollisionEnter(Collision Detektor)
    {
        // Local true used for the else-if comparisons on FlipX.
        bool HoldDetekt = true;
        // Contact with the player starts combat only when the player isn't standing on a platform.
        // The side the player is on decides the wait time and the animation returned to after
        // pushbacks.
        if (Detektor.gameObject == PlayerS && Explorer.TouchedPlatform == null)
        {
            // Grounded contact cancels pending coroutines, such as a delayed turn, before
            // switching to combat.
            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                StopAllCoroutines();
                if (Spritter.FlipX == false)
                {
                    // With FlipX false the boss walks left, so a player at a smaller x is ahead of
                    // it. The boss then defends and waits Values[2]. For example, Time.time 10
                    // with Values[2] 1.5 ends combat at 11.5.
                    if (PlayerS.transform.position.x < transform.position.x)
                    {
                        BossHealth.Defending = true;
                        Values[21].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                    }
                    else
                    {
                        BossHealth.Defending = false;
                        Values[21].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                    }
                }
                else if (Spritter.FlipX == HoldDetekt)
                {
                    // Mirror of the branch above: with FlipX true the boss walks right, so ahead
                    // means a larger x.
                    if (PlayerS.transform.position.x > transform.position.x)
                    {
                        BossHealth.Defending = true;
                        Values[21].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                    }
                    else
                    {
                        BossHealth.Defending = false;
                        Values[21].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                    }
                }
            }
            else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                // An airborne player landing on the boss from the front gets ChuteRelease cleared.
                // Contact from behind does nothing.
                if (Spritter.FlipX == false)
                {
                    if (PlayerS.transform.position.x < transform.position.x)
                    {
                        Explorer.ChuteRelease = false;
                    }
                    else
                    {

                    }
                }
                else if (Spritter.FlipX == HoldDetekt)
                {
                    if (PlayerS.transform.position.x > transform.position.x)
                    {
                        Explorer.ChuteRelease = false;
                    }
                    else
                    {

                    }
                }
            }
        }
        else if (Detektor.gameObject.tag == "ForestLeaves")
        {
            StopAllCoroutines();
            if (Spritter.FlipX == false)
            {
                if (Detektor.contacts[0].point.x < transform.position.x)
                {
                    Spritter.FlipX = true;
                }
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                if (Detektor.contacts[0].point.x > transform.position.x)
                {
                    Spritter.FlipX = false;
                }
            }
        }
        else
        {
            // Any other collision freezes the rigidbody so the boss is not shoved by it.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    void OnCollisionStay(Collision Detektor)
    {
        bool HoldDetekt = true;
        // Same combat start as in OnCollisionEnter, but only while walking, so staying pressed
        // against the boss restarts combat after it resumes walking.
        if (Detektor.gameObject == PlayerS && CurrGregState == ZombieGregStates.Walking && Explorer.TouchedPlatform == null && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            StopAllCoroutines();
            if (Spritter.FlipX == false)
            {
                if (PlayerS.transform.position.x < transform.position.x)
                {
                    BossHealth.Defending = true;
                    Values[21].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;
                }
                else
                {
                    BossHealth.Defending = false;
                    Values[21].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;
                }
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                if (PlayerS.transform.position.x > transform.position.x)
                {
                    BossHealth.Defending = true;
                    Values[21].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;
                }
                else
                {
                    BossHealth.Defending = false;
                    Values[21].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;
                }
            }
        }
        else
        {
            // Continuing contact with anything else, including the player in other states, keeps
            // the body frozen.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

	// Use this for initialization
	void Start () {

        // The initial states put the boss in ghost mode, waiting, with the zombie sub-state ready
        // to walk once the mode flips.
        PrevAttack = AttackModes.None;
        BossHealth = GetComponent<BossHealthPointsScript>();
        UnTouchable = true;
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();

        // Pre-creates the pool that SpawnSwooshM draws from.
        ObjectPool.CreatePool(SwooshFab);

        OverGregState = OverStates.GhostMode;
        PreOverState = OverStates.ZombieMode;
        CurrGhostState = GhostGregStates.Waiting;
        CurrFade = GhostMovingStates.Fading;
        CurrGregState = ZombieGregStates.Walking;
        MovingVector.x = 0;
        StartedFlip = false;
        AngryLance = false;
        FirstLit = false;
        LancePlat = PlatformObject.GetComponent<GregBladePlatSetter>();
        PlatScr = PlatformObject.GetComponent<PlatformScript>();
        // Read after the platform components are fetched, so PlatformObject must carry
        // GregBladePlatSetter and PlatformScript.
        LancePlatOffZ = LancePlat.OffsetZ;
        CapCaps = GetComponent<CapsuleCollider>();
        BoxerBox = GetComponent<BoxCollider>();
        DustAmminators = new tk2dSpriteAnimator[DustObjects.Length];
        for (int i = 0; i < DustObjects.Length; ++i )
        {
            DustAmminators[i] = DustObjects[i].GetComponent<tk2dSpriteAnimator>();
        }
        CurrFade = GhostMovingStates.Fading;
	}

    void FixedUpdate()
    {
        // Only x is driven by the state machines. Vertical velocity is kept from physics, and z is
        // forced to 0 to keep the boss on the 2D plane.
        GetComponent<Rigidbody>().velocity = new Vector3(MovingVector.x, GetComponent<Rigidbody>().velocity.y, 0);
    }

	// Update is called once per frame
	void Update () {
        OverControlMethod();
	}

    void OverControlMethod()
    {
        // Touchability must be refreshed before the mode is chosen, because ModeSelektorMethod
        // reads UnTouchable in the same frame.
        HandyManMethod();
        ModeSelektorMethod();

        switch (OverGregState)
        {
            case OverStates.ZombieMode:
                ZombieControlMethod();
                break;
            case OverStates.GhostMode:
                GhostControlMethod();
                break;
        }
    }

    void OverWalkerM()
    {
        // Rigidbody constraints are set first, then the walk sub-state moves or stops the boss.
        WalkCOnstraintsM();

        switch (CurrWalkState)
        {
            case WalkStates.Walking:
                NewWalkingMethod();
                break;
            case WalkStates.Stopped:
                WalkStopM();
                break;
            case WalkStates.Angry:
                AngrySlashingM();
                break;
        }
    }

    /// <summary>
    /// Swing used while the player stands on the platform: it plays the walking slash, drops the
    /// player off the platform flag, and on the swing frame hits a player within reach.
    /// </summary>
    void AngrySlashingM()
    {
        bool AngleSlasher = true;
        MakeAnimPlay(Anims[5].Text);
        // Clearing the flag stops WalkStopM and NewAngryLanceMethod from seeing the player as
        // still on the platform after the swing.
        if (PlatScr.PlayerOnThis)
        {
            PlatScr.PlayerOnThis = false;
        }
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX == false)
            {
                // Reach test: with FlipX false the player must be right of boss x minus Values[7].
                // This also counts a player behind the boss.
                if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
                {
                    // When leaves block the player's push direction, the toss is mostly upward
                    // with Values[5] instead of backward with Values[4].
                    bool BackingPlayer = CheckPlayerWalls();
                    if (BackingPlayer == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (BackingPlayer == AngleSlasher)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
            else if (Spritter.FlipX == AngleSlasher)
            {
                if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
                {
                    bool BackingPlayer = CheckPlayerWalls();
                    if (BackingPlayer == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (BackingPlayer == AngleSlasher)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        // When the clip ends, SlashDelegator returns the boss to walking.
        Amminator.AnimationCompleted = SlashDelegator;
    }

    void ExclamateM()
    {
        ExclamationSign.SetActive(true);
    }

    /// <summary>
    /// Stopped state: the boss stands idle and, after the Values[18] deadline, either resumes
    /// walking or swings, depending on whether the player is still on the platform.
    /// </summary>
    void WalkStopM()
    {
        bool HoldDetekt = true;
        MakeAnimPlay(Anims[0].Text);
        if (MovingVector.x != 0)
        {
            MovingVector.x = 0;
        }
        if (PlatScr.PlayerOnThis == false)
        {
            // Walking resumes only once the player has passed the platform's far edge on the side
            // the boss faces. With FlipX true that is beyond bounds.max.x.
            if (Time.time > Values[18].ParamValue)
            {
                bool CombatSwitch = false;
                if (Spritter.FlipX)
                {
                    if (PlayerS.transform.position.x > PlatformObject.GetComponent<Collider>().bounds.max.x)
                    {
                        CombatSwitch = true;
                    }
                }
                else
                {
                    if (PlayerS.transform.position.x < PlatformObject.GetComponent<Collider>().bounds.min.x)
                    {
                        CombatSwitch = true;
                    }
                }
                if (CombatSwitch)
                {
                    CurrWalkState = WalkStates.Walking;
                    AngryLance = false;
                }
            }
        }
        else if (PlatScr.PlayerOnThis == HoldDetekt)
        {
            // Still on the platform after the look-back time: clear Attacked so the angry swing
            // can hit, and switch to Angry.
            if (Time.time > Values[18].ParamValue)
            {
                Attacked = false;
                CurrWalkState = WalkStates.Angry;
            }
            AngryLance = false;
        }
        
    }

    /// <summary>
    /// While walking, the boss can move along x only. It is fully frozen if an airborne player
    /// overlaps its bounds, and also when stopped or swinging.
    /// </summary>
    void WalkCOnstraintsM()
    {
        switch (CurrWalkState)
        {
            case WalkStates.Walking:
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
                {
                    Vector3 TempPlayPos = PlayerS.transform.position;
                    // Several points of the player's collider bounds are tested against the boss's
                    // bounds through IfObjectInBounds. Any one passing counts as overlap.
                    if (Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.max.x, PlayerS.GetComponent<Collider>().bounds.max.y, TempPlayPos.z),
                        GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x, PlayerS.GetComponent<Collider>().bounds.max.y, TempPlayPos.z),
                        GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x, PlayerS.GetComponent<Collider>().bounds.min.y, TempPlayPos.z),
                        GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x, PlayerS.GetComponent<Collider>().bounds.min.y, TempPlayPos.z),
                        GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y))
                    {
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else
                    {
                        GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
                    }
                }
                else
                {
                    GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
                }
                break;
            case WalkStates.Stopped:
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                break;
            case WalkStates.Angry:
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                break;
        }
    }

    /// <summary>
    /// Forward or backward walk with footstep dust, after checking whether the player just landed
    /// on the platform.
    /// </summary>
    void NewWalkingMethod()
    {
        bool HoldDetekt = true;
        // Dust and step sounds fire on the walk frames 3 and 7.
        DustPlayerMethod("Ghost Von Gregory Walk 3", "Ghost Von Gregory Walk 7");
        NewAngryLanceMethod();
        if (BackingUp == false)
        {
            // Switching between the forward and backward clips keeps the current frame, so the
            // stride does not restart.
            if (Amminator.CurrentClip.name == Anims[9].Text)
            {
                MakeAnimPlay(Anims[1].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[1].Text);
            }
            if (Spritter.FlipX == false)
            {
                // FlipX false walks left, so forward uses the negative speed.
                WalkExceptFor(-Values[0].ParamValue, StopingPrits);
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                WalkExceptFor(Values[0].ParamValue, StopingPrits);
            }
        }
        else if (BackingUp == HoldDetekt)
        {
            if (Amminator.CurrentClip.name == Anims[1].Text)
            {
                MakeAnimPlay(Anims[9].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[9].Text);
            }
            if (Spritter.FlipX == false)
            {
                // Backing up reverses the sign, moving away from the leaves that blocked the last
                // toss.
                WalkBackExceptFor(Values[0].ParamValue, StopingPrits);
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                WalkBackExceptFor(-Values[0].ParamValue, StopingPrits);
            }
            // Values[19] was set by CheckPlayerWalls; once it passes, forward walking resumes.
            if (Time.time > Values[19].ParamValue)
            {
                BackingUp = false;
            }
        }
        
    }

    /// <summary>
    /// On the first frame the player is on the platform, this stops the boss, shows the
    /// exclamation, and sets the look-back deadline. For example, Time.time 30 with Values[17] 2
    /// gives 32.
    /// </summary>
    void NewAngryLanceMethod()
    {
        bool FlipDescr = true;
        // Leaving the platform clears the latch so the next landing triggers again.
        if (PlatScr.PlayerOnThis == false)
        {
            if (AngryLance == true)
            {
                AngryLance = false;
            }
        }
        else if (PlatScr.PlayerOnThis == FlipDescr)
        {
            if (AngryLance == false)
            {
                Values[18].ParamValue = Time.time + Values[17].ParamValue;
                StartedFlip = false;
                ExclamateM();
                CurrWalkState = WalkStates.Stopped;
                AngryLance = true;
            }
        }
    }

    /// <summary>
    /// During ghost summons the platform is shown with OffsetZ 0. In every other case it is hidden
    /// and its original offset restored.
    /// </summary>
    void LancePlatOffsetterMethod()
    {
        if (CurrGhostState == GhostGregStates.SummoningRain || CurrGhostState == GhostGregStates.SummoningParty)
        {
            if (OverGregState == OverStates.GhostMode)
            {
                PlatformObjectAblerMethod(true);
                if (LancePlat.OffsetZ != 0)
                {
                    LancePlat.OffsetZ = 0;
                }
            }
            else
            {
                PlatformObjectAblerMethod(false);
                if (LancePlat.OffsetZ != LancePlatOffZ)
                {
                    LancePlat.OffsetZ = LancePlatOffZ;
                }
            }
        }
        else
        {
            PlatformObjectAblerMethod(false);
            if (LancePlat.OffsetZ != LancePlatOffZ)
            {
                LancePlat.OffsetZ = LancePlatOffZ;
            }
        }
    }

    void GhostControlMethod()
    {
        // Ghost mode never walks; speed is zeroed each frame before anything else.
        MovingVector.x = 0;
        // Player and its movement script are resolved one per frame. The state machine runs only
        // once both are known.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            LancePlatOffsetterMethod();
            switch (CurrGhostState)
            {
                case GhostGregStates.Waiting:
                    MakeAnimPlay(Anims[0].Text);
                    break;
                case GhostGregStates.Moving:
                    // Moving faces the player instantly and runs the fade, teleport and fade-in
                    // sequence.
                    InstantSpriteFlip();

                    MakeAnimPlay(Anims[0].Text);
                    GhostMovingMethod();
                    break;
                case GhostGregStates.Cutting:
                    // Cutting turns toward the player only after Values[15] seconds behind it,
                    // then swings.
                    SlowSpriteFlipMethod2();
                    SlashingMethod3();
                    break;
                case GhostGregStates.SummoningRain:
                    FireSummoningMethod();
                    break;
                case GhostGregStates.SummoningParty:
                    MakeAnimPlay(Anims[7].Text);
                    PartySummonMethod();
                    break;
            }
        }
    }

    /// <summary>
    /// Activates the ghost manager once with its sound; an already active manager is left alone.
    /// </summary>
    void PartySummonMethod()
    {
        if (GhostManager.activeInHierarchy == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
            GhostManager.SetActive(true);
        }
    }

    /// <summary>
    /// The first call starts the delayed rain and latches Attacked. Later calls stop the boss's
    /// audio once the fire object has gone inactive.
    /// </summary>
    void FireSummoningMethod()
    {
        if (Attacked == false)
        {
            StartCoroutine(WaitToRain());
            Attacked = true;
        }
        else
        {
            if (ShootingFire.activeInHierarchy == false)
            {
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            }
        }
    }

    /// <summary>
    /// Waits Values[16] seconds before the rain appears. StopAllCoroutines in this class cancels a
    /// pending rain.
    /// </summary>
    IEnumerator WaitToRain()
    {
        yield return new WaitForSeconds(Values[16].ParamValue);
        MakeAnimPlay(Anims[7].Text);
        ShootingFire.SetActive(true);
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
    }

    /// <summary>
    /// Fading turns the lamps off, lowers alpha to 0, picks and teleports to the next attack, then
    /// Unfading raises alpha and relights the lamps. The new state starts only when the last lamp
    /// reaches its target intensity.
    /// </summary>
    void GhostMovingMethod()
    {
        switch (CurrFade)
        {
            case GhostMovingStates.Fading:
                // The last lamp stands for the whole set, matching the check in LampsLitter.
                if (LampStarters[LampStarters.Length - 1].LightBulb.intensity > 0)
                {
                    LampsLitter(false);
                }
                else
                {
                    if (Spritter.color.a > 0)
                    {
                        Spritter.color = new Color(255, 255, 255, Spritter.color.a - FaderSpeeds);
                    }
                    else
                    {
                        // If the pick is rejected as a repeat, DiffAttacked stays false and the
                        // pick is retried next frame while invisible.
                        StandByGhost = StandBySelector(StandByGhost);
                        if (DiffAttacked)
                        {
                            InvisiblePositionerMethod(StandByGhost);
                            CurrFade = GhostMovingStates.Unfading;
                        }
                    }
                }
                break;
            case GhostMovingStates.Unfading:
                if (Spritter.color.a < 1)
                {
                    Spritter.color = new Color(255, 255, 255, Spritter.color.a + FaderSpeeds);
                }
                else
                {
                    LampsLitter(true);
                }
                // Checked every Unfading frame, so the state switches only after the lamps are
                // fully back, even once alpha is 1.
                if (LampStarters[LampStarters.Length - 1].LightBulb.intensity >= LampStarters[LampStarters.Length - 1].TargetIntent)
                {
                    CurrGhostState = StandByGhost;
                }
                break;
        }
    }

    /// <summary>
    /// Teleports while invisible. A cut lands Values[14] from the player, and summons land at a
    /// random x between Values[12] and Values[13].
    /// </summary>
    void InvisiblePositionerMethod(GhostGregStates Stater)
    {
        switch (Stater)
        {
            case GhostGregStates.Cutting:
                if (PlayerS.transform.position.x > Values[12].ParamValue)
                {
                    // Player strictly inside the range: the random pick places the boss left or
                    // right of the player. For example, player x 10 with offset 3 gives 7 or 13.
                    if (PlayerS.transform.position.x < Values[13].ParamValue)
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 2000, 0))
                        {
                            case 0:
                                transform.position = new Vector3(PlayerS.transform.position.x - Values[14].ParamValue, transform.position.y, transform.position.z);
                                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                                break;
                            case 1:
                                transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, transform.position.y, transform.position.z);
                                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                                break;
                        }
                    }
                    else if (PlayerS.transform.position.x > Values[13].ParamValue)
                    {
                        transform.position = new Vector3(PlayerS.transform.position.x - Values[14].ParamValue, transform.position.y, transform.position.z);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                    }
                }
                else if (PlayerS.transform.position.x < Values[12].ParamValue)
                {
                    transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, transform.position.y, transform.position.z);
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                }
                break;
            case GhostGregStates.SummoningParty:
                transform.position = new Vector3(UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue), transform.position.y, transform.position.z);
                break;
            case GhostGregStates.SummoningRain:
                transform.position = new Vector3(UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue), transform.position.y, transform.position.z);
                break;
        }
    }

    /// <summary>
    /// Picks the next ghost attack. The incoming value is ignored and the default is Cutting.
    /// </summary>
    GhostGregStates StandBySelector(GhostGregStates Temper)
    {
        DiffAttacked = false;
        Temper = GhostGregStates.Cutting;
        // Random values 0 to 8 are handled. Six of them pick a cut, and repeats of a cut are
        // allowed. Value 4 asks for the ghost party, and 5 and 8 ask for the rain; each is
        // accepted only if it differs from PrevAttack.
        if (AttacksCounter < MaxAttacks)
        {
            switch (Trackingtong.RandomizerMethod(9, 0, 90000, 0))
            {
                case 0:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;
                case 1:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;

                    break;
                case 2:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;
                case 3:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;
                case 4:
                    if (CheckIfNotPrevAttack(AttackModes.Ghosting, ref DiffAttacked))
                    {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningParty;
                    }
                    break;
                case 5:
                    if (CheckIfNotPrevAttack(AttackModes.Firing, ref DiffAttacked))
                    {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningRain;
                    }
                    break;
                case 6:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;
                case 7:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;
                case 8:
                    if (CheckIfNotPrevAttack(AttackModes.Firing, ref DiffAttacked))
                    {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningRain;
                    }
                    break;
            }
        }
        else
        {
            DiffAttacked = true;
            Attacked = false;
            Temper = GhostGregStates.SummoningRain;
            if (FirstLit)
            {
                AttacksCounter = 0;
            }
        }

        // Only accepted picks count toward the limit.
        if (DiffAttacked)
        {
            AttacksCounter++;
        }

        return Temper;
    }

    /// <summary>
    /// Returns true and records the attack when it differs from the previous one. Modder is only
    /// ever raised here, never cleared.
    /// </summary>
    bool CheckIfNotPrevAttack(AttackModes Comparert, ref bool Modder)
    {
        bool Yayer = false;
        if (PrevAttack != Comparert)
        {
            Modder = true;
            Yayer = true;
            PrevAttack = Comparert;
        }
        return Yayer;
    }

    void ZombieControlMethod()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // Each frame first checks for defeat, updates platform and colliders, and then runs
            // the zombie state.
            MakeEnder();
            PlatformObjectAblerMethod(true);
            CollsManagerMethod();
            switch (CurrGregState)
            {
                case ZombieGregStates.Waiting:
                    InstantSpriteFlip();

                    MakeAnimPlay(Anims[0].Text);
                    break;
                case ZombieGregStates.Walking:
                    SlowSpriteFlipMethod();
                    OverWalkerM();
                    break;
                case ZombieGregStates.InCombat:
                    CombatMethod();
                    break;
                case ZombieGregStates.Slashing:
                    SlashingMethod();
                    break;
                case ZombieGregStates.HoldingSlash:
                    SlashingMethod2();
                    break;
                case ZombieGregStates.Tired:
                    TiredMethod();
                    break;
            }
        }
    }

    /// <summary>
    /// Tired holds until the player attacks, then plays the sleeping clip.
    /// </summary>
    void TiredMethod()
    {
        if (Explorer.IsAttacking)
        {
            MakeAnimPlay(Anims[4].Text);
        }

    }

    /// <summary>
    /// Before the Values[21] deadline the boss stands and reacts to player attacks with pushbacks.
    /// After it, a defending boss slashes or walks, and a non-defending one turns around and does
    /// the held slash.
    /// </summary>
    void CombatMethod()
    {
        bool HoldDetekt = true;
        if (Time.time > Values[21].ParamValue)
        {
            if (BossHealth.Defending)
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    CurrGregState = ZombieGregStates.Slashing;
                }
                else if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    // An exploring player is slashed only if within Values[7] of the boss on its
                    // facing side; otherwise the boss walks on.
                    bool Slasher = false; 
                    if (Spritter.FlipX == false)
                    {
                        if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
                        {
                            Slasher = true;
                        }
                    }
                    else if (Spritter.FlipX == HoldDetekt)
                    {
                        if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
                        {
                            Slasher = true;
                        }
                    }

                    if (Slasher)
                    {
                        CurrGregState = ZombieGregStates.Slashing;
                    }
                    else
                    {
                        CurrGregState = ZombieGregStates.Walking;
                    }
                }
                else
                {
                    MovingVector.x = 0;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            else
            {
                // Attacked from behind: turn to face the player, freeze, hand the player back to
                // exploring, then do the held slash.
                Spritter.FlipX = !Spritter.FlipX;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrGregState = ZombieGregStates.HoldingSlash;
            }
        }
        else
        {
            MovingVector.x = 0;
            // During a burst, attacks cause a pushback and the boss otherwise holds the Anims[10]
            // pose. When a clip ends, DamageAnimDeleg2 keeps returning to that pose.
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                {
                    DamageMaker();
                }
                else if (Amminator.IsPlaying(TempCAnim) || Amminator.IsPlaying(Anims[0].Text))
                {
                    Trackingtong.MakeAnimPlay(Amminator, Anims[10].Text);
                }
                Amminator.AnimationCompleted = DamageAnimDeleg2;
            }
            else
            {
                // Outside bursts, only a player who met the boss from behind (TempCAnim is the
                // battle clip) with an attack selected causes a pushback. A held pose falls back
                // to TempCAnim.
                if (Explorer.IsAttacking && TempCAnim == Anims[6].Text && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
                {
                    DamageMaker();
                }
                else if (Amminator.IsPlaying(Anims[10].Text))
                {
                    Trackingtong.MakeAnimPlay(Amminator, TempCAnim);
                }
                Amminator.AnimationCompleted = DamageAnimDeleg;
            }
        }
    }

    /// <summary>
    /// Plays the pushback clip; public so other scripts can trigger it.
    /// </summary>
    public void DamageMaker()
    {
        MakeAnimPlay(Anims[3].Text);
    }

    void DamageAnimDeleg(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(TempCAnim);
    }

    void DamageAnimDeleg2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(Anims[10].Text);
    }

    /// <summary>
    /// Ghost cut: hits only a player strictly between the boss and Values[7] in front of it, so a
    /// player behind is never hit. When the clip ends, the boss fades out again.
    /// </summary>
    void SlashingMethod3()
    {
        bool HoldDetekt = true;
        MakeAnimPlay(Anims[8].Text);
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX == false)
            {
                if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
                {
                    if (PlayerS.transform.position.x < transform.position.x)
                    {
                        bool BackingPlayer = CheckPlayerWalls();
                        if (BackingPlayer == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                        }
                        else if (BackingPlayer == HoldDetekt)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
                {
                    if (PlayerS.transform.position.x > transform.position.x)
                    {
                        bool BackingPlayer = CheckPlayerWalls();
                        if (BackingPlayer == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                        }
                        else if (BackingPlayer == HoldDetekt)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator2;
    }

    /// <summary>
    /// Held slash after being hit from behind. It hits within the front band, then spawns the
    /// swoosh, clears PrevAttack, queues a fade into ghost Moving, and makes the helper put out its
    /// fire.
    /// </summary>
    void SlashingMethod2()
    {
        bool HoldDetekt = true;
        MakeAnimPlay(Anims[8].Text);
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX == false)
            {
                if (PlayerS.transform.position.x < transform.position.x)
                {
                    if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
                    {
                        bool BackingPlayer = CheckPlayerWalls();
                        if (BackingPlayer == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                        }
                        else if (BackingPlayer == HoldDetekt)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                if (PlayerS.transform.position.x > transform.position.x)
                {
                    if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
                    {
                        bool BackingPlayer = CheckPlayerWalls();
                        if (BackingPlayer == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                        }
                        else if (BackingPlayer == HoldDetekt)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }
            }
            // These run once per swing, on the swing frame, whether or not the player was hit.
            SpawnSwooshM();

            PrevAttack = AttackModes.None;
            CurrFade = GhostMovingStates.Fading;
            CurrGhostState = GhostGregStates.Moving;
            HandyMan.KillTheFireMethod();
            Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
        }
        // Completion returns the zombie state to walking, while the ghost fields set above take
        // effect once the mode flips.
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Regular zombie slash after combat. The swing frame also stops a moving platform, and the
    /// reach test includes a player behind the boss.
    /// </summary>
    void SlashingMethod()
    {
        bool AngleSlasher = true;
        MakeAnimPlay(Anims[2].Text);
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            DeactivateMoverScriptOnPlat();
            Attacked = true;
            if (Spritter.FlipX == false)
            {
                if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
                {
                    bool BackingPlayer = CheckPlayerWalls();
                    if (BackingPlayer == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (BackingPlayer == AngleSlasher)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
            else if (Spritter.FlipX == AngleSlasher)
            {
                if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
                {
                    bool BackingPlayer = CheckPlayerWalls();
                    if (BackingPlayer == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (BackingPlayer == AngleSlasher)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Common end of the zombie swings: back to walking with only x movement free.
    /// </summary>
    void SlashDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        CurrWalkState = WalkStates.Walking;
        CurrGregState = ZombieGregStates.Walking;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll & ~RigidbodyConstraints.FreezePositionX;
    }

    void SlashDelegator2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        CurrFade = GhostMovingStates.Fading;
        CurrGhostState = GhostGregStates.Moving;
    }

    /// <summary>
    /// Casts 0.3 units from the player in the push direction: left when FlipX is false, right
    /// otherwise. A hit on leaves means the player is pinned, and the boss starts backing up for
    /// Values[20] seconds.
    /// </summary>
    bool CheckPlayerWalls()
    {
        bool HoldDetekt = true;
        bool StatusQuo = false;
        if (Spritter.FlipX == false)
        {
            RaycastHit hit;
            if (Physics.Raycast(PlayerS.transform.position, Vector3.left, out hit, 0.3f))
            {
                if (hit.collider.tag == "ForestLeaves")
                {
                    StatusQuo = true;
                }
            }
        }
        else if (Spritter.FlipX == HoldDetekt)
        {
            RaycastHit hit;
            if (Physics.Raycast(PlayerS.transform.position, Vector3.right, out hit, 0.3f))
            {
                
                if (hit.collider.tag == "ForestLeaves")
                {
                    StatusQuo = true;
                    
                }
            }
        }

        // Overwritten on every check, so a toss without leaves behind the player cancels any
        // backing up.
        BackingUp = StatusQuo;
        if (BackingUp)
        {
            Values[19].ParamValue = Time.time + Values[20].ParamValue;
        }
        return StatusQuo;
    }

    /// <summary>
    /// Walking variant that uses StopingPrits entries 0 and 2 as dust frames and AngryLanceMethod
    /// for the platform reaction.
    /// </summary>
    void WalkingMethod()
    {
        bool HoldDetekt = true;
        DustPlayerMethod(StopingPrits[0], StopingPrits[2]);
        AngryLanceMethod();
        if (Spritter.FlipX == false)
        {
            WalkExceptFor(-Values[0].ParamValue, StopingPrits);
        }
        else if (Spritter.FlipX == HoldDetekt)
        {
            WalkExceptFor(Values[0].ParamValue, StopingPrits);
        }
    }

    /// <summary>
    /// If the current sprite matches any stop name, the speed ends at 0; otherwise it is set to
    /// Xpeed. An empty array leaves the speed unchanged.
    /// </summary>
    void WalkExceptFor(float Xpeed, string[] StopSprites)
    {
        for (int i = 0; i < StopSprites.Length; ++i)
        {
            if (Spritter.CurrentSprite.name == StopSprites[i])
            {
                if (MovingVector.x != 0)
                {
                    MovingVector.x = 0;
                }
                break;
            }
            else if (MovingVector.x != Xpeed)
            {
                MovingVector.x = Xpeed;
            }
        }
    }

    void WalkBackExceptFor(float Xpeed, string[] StopSprites)
    {
        for (int i = 0; i < StopSprites.Length; ++i)
        {
            if (Spritter.CurrentSprite.name == StopSprites[i])
            {
                if (MovingVector.x != 0)
                {
                    MovingVector.x = 0;
                }
                break;
            }
            else if (MovingVector.x != Xpeed)
            {
                MovingVector.x = Xpeed;
            }
        }
    }

    /// <summary>
    /// Starting only when not already playing keeps per-frame calls from restarting the clip.
    /// </summary>
    void MakeAnimPlay(string Anim)
    {
        if (Amminator.IsPlaying(Anim) == false)
        {
            Amminator.Play(Anim);
        }
    }

    /// <summary>
    /// Like the other overload, but starts at the given frame. It is used to carry a stride across
    /// the forward and backward clips.
    /// </summary>
    void MakeAnimPlay(string Anim, int Framer)
    {
        if (Amminator.IsPlaying(Anim) == false)
        {
            Amminator.PlayFromFrame(Anim, Framer);
        }
    }

    /// <summary>
    /// FlipX true means facing right, so it is set whenever the player is to the right.
    /// </summary>
    void InstantSpriteFlip()
    {
        if (PlayerS.transform.position.x > transform.position.x)
        {
            if (Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
        else
        {
            if (Spritter.FlipX)
            {
                Spritter.FlipX = false;
            }
        }
    }

    /// <summary>
    /// When the player gets behind, a single WaitToTurn is started; the turn happens Values[1]
    /// seconds later even if the player has moved back.
    /// </summary>
    void SlowSpriteFlipMethod()
    {
        bool HoldDetekt = true;
        if (Spritter.FlipX == false)
        {
            if (PlayerS.transform.position.x > transform.position.x)
            {
                if (StartedFlip == false)
                {
                    StartCoroutine(WaitToTurn(Values[1].ParamValue));
                    StartedFlip = true;
                }
            }
        }
        else if (Spritter.FlipX == HoldDetekt)
        {
            if (PlayerS.transform.position.x < transform.position.x)
            {
                if (StartedFlip == false)
                {
                    StartCoroutine(WaitToTurn(Values[1].ParamValue));
                    StartedFlip = true;
                }
            }
        }
    }

    /// <summary>
    /// Timer version of the delayed turn. The turn happens once Values[15] has passed while the
    /// player is still behind.
    /// </summary>
    void SlowSpriteFlipMethod2()
    {
        bool HoldDetekt = true;
        if (Spritter.FlipX == false)
        {
            if (PlayerS.transform.position.x > transform.position.x)
            {
                if (StartedFlip == false)
                {
                    MaxTimer = Time.time + Values[15].ParamValue;
                    StartedFlip = true;
                }
                else
                {
                    if (Time.time > MaxTimer)
                    {
                        BackingUp = false;
                        Spritter.FlipX = !Spritter.FlipX;
                        if (StartedFlip)
                        {
                            StartedFlip = false;
                        }
                    }
                }
            }
        }
        else if (Spritter.FlipX == HoldDetekt)
        {
            if (PlayerS.transform.position.x < transform.position.x)
            {
                if (StartedFlip == false)
                {
                    MaxTimer = Time.time + Values[15].ParamValue;
                    StartedFlip = true;
                }
                else
                {
                    if (Time.time > MaxTimer)
                    {
                        BackingUp = false;
                        Spritter.FlipX = !Spritter.FlipX;
                        if (StartedFlip)
                        {
                            StartedFlip = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flips the sprite after the delay and frees StartedFlip for the next turn.
    /// </summary>
    IEnumerator WaitToTurn(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Spritter.FlipX = !Spritter.FlipX;
        if (StartedFlip)
        {
            StartedFlip = false;
        }
    }

    /// <summary>
    /// Decides whether the platform object is shown. Hiding is immediate. Showing depends on the
    /// mode and state: zombie waiting or idle with an exploring player, zombie walking unless
    /// angry, or ghost summons.
    /// </summary>
    void PlatformObjectAblerMethod(bool Active)
    {
        bool FlipOn = true;
        if (Active == false)
        {
            if (PlatformObject.activeInHierarchy)
            {
                ThePlatABlingM(false);
            }
        }
        else if (Active == FlipOn)
        {
            switch (OverGregState)
            {
                case OverStates.ZombieMode:
                    if (CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (PlatformObject.activeInHierarchy == false)
                            {
                                ThePlatABlingM(true);
                            }
                        }
                        else
                        {
                            if (PlatformObject.activeInHierarchy)
                            {
                                ThePlatABlingM(false);
                            }
                        }
                    }
                    else if (CurrGregState == ZombieGregStates.Walking)
                    {
                        if (CurrWalkState != WalkStates.Angry)
                        {
                            if (PlatformObject.activeInHierarchy == false)
                            {
                                ThePlatABlingM(true);
                            }
                        }
                        else
                        {
                            if (PlatformObject.activeInHierarchy)
                            {
                                ThePlatABlingM(false);
                            }
                        }
                    }
                    else
                    {
                        if (PlatformObject.activeInHierarchy)
                        {
                            ThePlatABlingM(false);
                        }
                    }
                    break;
                case OverStates.GhostMode:
                    if (CurrGhostState == GhostGregStates.SummoningRain || CurrGhostState == GhostGregStates.SummoningParty)
                    {
                        if (PlatformObject.activeInHierarchy == false)
                        {
                            ThePlatABlingM(true);
                        }
                        else
                        {
                            if (PlayerS.transform.position.y < PlatformObject.GetComponent<Collider>().bounds.min.y)
                            {
                                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    PlatformObject.GetComponent<Collider>().enabled = true;
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled)
                                    {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = false;
                                    }
                                }
                                else
                                {
                                    PlatformObject.GetComponent<Collider>().enabled = false;
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled == false)
                                    {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = true;
                                    }
                                }
                            }
                            else
                            {
                                if (PlayerS.transform.position.y > PlatformObject.GetComponent<Collider>().bounds.max.y + 0.05f)
                                {
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled == false)
                                    {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = true;
                                    }
                                }
                                else
                                {
                                    PlatformObject.GetComponent<Collider>().enabled = false;
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled)
                                    {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (PlatformObject.activeInHierarchy)
                        {
                            ThePlatABlingM(false);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the script and object state together; hiding also clears PlayerOnThis so no stale
    /// standing flag remains.
    /// </summary>
    void ThePlatABlingM(bool ToMake)
    {
        PlatformObject.GetComponent<PlatformScript>().enabled = ToMake;
        if (ToMake == false)
        {
            PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
        }
        PlatformObject.SetActive(ToMake);
    }

    /// <summary>
    /// The box collider is off while fighting or slashing. Tired turns off both colliders and
    /// nothing here turns the capsule back on.
    /// </summary>
    void CollsManagerMethod()
    {
        if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash || CurrGregState == ZombieGregStates.Slashing)
        {
            if (BoxerBox.enabled)
            {
                BoxerBox.enabled = false;
            }
        }
        else if(CurrGregState == ZombieGregStates.Tired)
        {
            BoxerBox.enabled = false;
            CapCaps.enabled = false;
        }
        else
        {
            if (BoxerBox.enabled == false)
            {
                BoxerBox.enabled = true;
            }
        }
    }

    /// <summary>
    /// Starts a slash after the delay; run by AngryLanceMethod with Values[11].
    /// </summary>
    IEnumerator FrontCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        CurrGregState = ZombieGregStates.Slashing;
    }

    /// <summary>
    /// Delayed version of the turn-and-hold reaction that CombatMethod performs directly.
    /// </summary>
    IEnumerator BackCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        Spritter.FlipX = !Spritter.FlipX;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrGregState = ZombieGregStates.HoldingSlash;
    }

    /// <summary>
    /// Unfreezes the player's x and y, clears its velocity, subtracts damage, and applies an
    /// impulse. Damage comes from RoundToInt, so 12.6 becomes 13 and 12.5 becomes 12. The player is
    /// tossed for 0.35 seconds.
    /// </summary>
    void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        // The reset runs as a coroutine on this boss, so StopAllCoroutines here within 0.35
        // seconds leaves the player tossed.
        StartCoroutine(PlayerResetter(Explorer));
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// Defeat needs health strictly below 0. The boss stops and plays the pushback, and becomes
    /// Tired only once the player is back in Selecting. Until then it runs again each frame.
    /// </summary>
    void MakeEnder()
    {
        if (BossHealth.CurrentHp < 0 && CurrGregState != ZombieGregStates.Tired)
        {
            StopAllCoroutines();
            MovingVector.x = 0;
            if (Explorer.IsAttacking)
            {
                MakeAnimPlay(Anims[3].Text);
            }
            if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrGregState = ZombieGregStates.Tired;
            }
        }
    }

    /// <summary>
    /// On either walk frame, the two dust puffs are placed Values[8] either side of a point ahead
    /// of the boss (Values[9] or Values[10]) and played, with a random step sound. For example, x
    /// 10, FlipX false, Values[9] 0.5 and Values[8] 0.2 give 9.3 and 9.7.
    /// </summary>
    void DustPlayerMethod(string Sprite1, string Sprite2)
    {
        bool HoldDetekt = true;
        if (Spritter.CurrentSprite.name == Sprite1)
        {
            if (Spritter.FlipX == false)
            {
                DustObjects[0].transform.position = new Vector3(transform.position.x - Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x - Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                DustObjects[0].transform.position = new Vector3(transform.position.x + Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x + Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[6].Clip);
        }
        else if (Spritter.CurrentSprite.name == Sprite2)
        {
            if (Spritter.FlipX == false)
            {
                DustObjects[0].transform.position = new Vector3(transform.position.x - Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x - Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else if (Spritter.FlipX == HoldDetekt)
            {
                DustObjects[0].transform.position = new Vector3(transform.position.x + Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x + Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[6].Clip);
        }
    }

    /// <summary>
    /// Randomizer results 0 and 1 pick one of the two step clips; any other result plays nothing.
    /// </summary>
    void PlayRandomStepSoundM(AudioClip Step1, AudioClip Step2)
    {
        switch (Trackingtong.RandomizerMethod(2, 0, 10000, 0))
        {
            case 0:
                Trackingtong.Testtem(GetComponent<AudioSource>(), Step1);
                break;
            case 1:
                Trackingtong.Testtem(GetComponent<AudioSource>(), Step2);
                break;
        }
    }

    /// <summary>
    /// Coroutine-based platform reaction: landing starts FrontCombatWait, and leaving stops it
    /// through the stored handle.
    /// </summary>
    void AngryLanceMethod()
    {
        bool Flipper = true;
        if (PlatScr.PlayerOnThis == false)
        {
            if (AngryLance)
            {
                StopCoroutine(Temper);
                AngryLance = false;
            }
        }
        else if (PlatScr.PlayerOnThis == Flipper)
        {
            if (AngryLance == false)
            {
                Temper = FrontCombatWait(Values[11].ParamValue);
                Attacked = false;
                StartCoroutine(Temper);
                AngryLance = true;
            }
        }
    }

    /// <summary>
    /// Stops a moving platform once, clearing the standing flag first; it does nothing if the
    /// component is missing or already off.
    /// </summary>
    void DeactivateMoverScriptOnPlat()
    {
        if (PlatformObject.GetComponent<MovingPlatformScript>() && PlatformObject.GetComponent<MovingPlatformScript>().enabled)
        {
            PlatScr.PlayerOnThis = false;
            PlatformObject.GetComponent<MovingPlatformScript>().enabled = false;
        }
    }

    /// <summary>
    /// A touchable boss becomes a zombie only while the player stands more than Values[23] beyond
    /// its collider edges. An untouchable one returns to ghost mode and starts fading.
    /// </summary>
    void ModeSelektorMethod()
    {
        bool FlippedIn = true;
        if(UnTouchable == false)
        {
            if (PlayerS.transform.position.x > GetComponent<Collider>().bounds.max.x + Values[23].ParamValue ||
                PlayerS.transform.position.x < GetComponent<Collider>().bounds.min.x - Values[23].ParamValue)
            {
                // The zombie entry runs once per switch: full alpha, lamps on, platform offset
                // restored, summons shut down, and x free.
                if (OverGregState != OverStates.ZombieMode)
                {
                    Spritter.color = new Color(255, 255, 255, 1);
                    LampsLitter(true);
                    if (LancePlat.OffsetZ != LancePlatOffZ)
                    {
                        LancePlat.OffsetZ = LancePlatOffZ;
                    }
                    if (FirstLit == false)
                    {
                        AttacksCounter = 0;
                        FirstLit = true;
                    }
                    ShootingFire.SetActive(false);
                    GhostManager.SetActive(false);
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll & ~RigidbodyConstraints.FreezePositionX;
                    StartedFlip = false;
                    // Turning the sign off and on re-enables it even if it was already showing.
                    ExclamationSign.SetActive(false);
                    ExclamationSign.SetActive(true);
                    CurrGregState = ZombieGregStates.Walking;
                    OverGregState = OverStates.ZombieMode;
                }
                StateSwitchingMethod(OverStates.ZombieMode, false);
            }
        }
        else if (UnTouchable == FlippedIn)
        {
            if (OverGregState != OverStates.GhostMode)
            {
                CurrGhostState = GhostGregStates.Moving;
                OverGregState = OverStates.GhostMode;
            }
            StateSwitchingMethod(OverStates.GhostMode, true);
        }
    }

    /// <summary>
    /// Applies a mode change only when it differs from the last one applied. It cancels every
    /// running coroutine and makes both colliders triggers in ghost mode so the boss can't be
    /// touched.
    /// </summary>
    void StateSwitchingMethod(OverStates UberState, bool MakesTrigger)
    {
        if (PreOverState != UberState)
        {
            StopAllCoroutines();
            CapCaps.isTrigger = MakesTrigger;
            BoxerBox.isTrigger = MakesTrigger;
            PreOverState = UberState;
        }
    }

    /// <summary>
    /// Watches the helper object found by name. An inactive helper makes the boss untouchable. An
    /// active helper with candle time left makes it touchable, but during a ghost move only once
    /// alpha passes 0.8.
    /// </summary>
    void HandyManMethod()
    {
        bool FlipDel = true;
        if (HandyHandy == null)
        {
            // GameObject.Find returns only active objects, so the search repeats each frame until
            // the helper is active.
            if (GameObject.Find("Mr Handy"))
            {
                HandyHandy = GameObject.Find("Mr Handy");
            }
        }
        else
        {
            if(HandyMan == null)
            {
                HandyMan = HandyHandy.GetComponent<MrHandyCharacterScript>();
            }
            if (HandyHandy.activeInHierarchy == false)
            {
                UnTouchable = true;
                CandleOffer = true;
            }
            else if (HandyHandy.activeInHierarchy == FlipDel)
            {
                if (HandyMan.CandleLifeTime > 0)
                {
                    if (CurrGhostState != GhostGregStates.Moving )
                    {
                        UnTouchable = false;
                        CandleOffer = true;
                    }
                    else if (Spritter.color.a > 0.8f)
                    {
                        Spritter.color = new Color(255, 255, 255, 1);
                        UnTouchable = false;
                        CandleOffer = true;
                    }
                }
                else if (HandyMan.CandleLifeTime <= 0 && CandleOffer)
                {
                    UnTouchable = true;
                    CandleOffer = false;
                }
            }
        }
    }

    /// <summary>
    /// Commands all lamps only when the last lamp's Litting differs from the request, so repeated
    /// calls each frame don't re-trigger them.
    /// </summary>
    void LampsLitter(bool Lits)
    {
        bool FlippiPost = true;
        if (LampStarters[LampStarters.Length - 1].Litting != Lits)
        {
            for (int n_n = 0; n_n < LampStarters.Length; ++n_n)
            {
                if (Lits == false)
                {
                    LampStarters[n_n].LampKiller();
                }
                else if (Lits == FlippiPost)
                {
                    LampStarters[n_n].LampLitter();
                }
            }
        }
    }

    /// <summary>
    /// Places the swoosh at the same offset for both facings; only the yaw differs, -90 facing left
    /// and 90 facing right.
    /// </summary>
    void SpawnSwooshM()
    {
        if (Spritter.FlipX == false)
        {
            ObjectPool.Spawn(SwooshFab, new Vector3(transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler(new Vector3(-20, -90, 0)));
        }
        else
        {
            ObjectPool.Spawn(SwooshFab, new Vector3(transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler(new Vector3(-20, 90, 0)));
        }
    }

    void SummoningDustMethod()
    {

    }
}
