/*
 * Runs a ground boss enemy as a per-frame state machine. Update first finds the player and its
 * Explore_Movement, then each frame checks for defeat, shows or hides the rideable platform
 * object, sets the colliders, and dispatches on CurrGregState (and on CurrWalkState while
 * walking). A grounded player touching the boss puts it InCombat with a deadline in Values[16].
 * When that passes, it either slashes forward or turns and does a held slash, and the slash clip's
 * AnimationCompleted callback returns it to Walking. A swing hurts at most once, on one sprite
 * frame guarded by Attacked, and tosses the player with an impulse; a short coroutine then
 * restores the player's state. Tunables come from the indexed Anims, Values and AuClips lists, so
 * their inspector order must match the indices used here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombGregFightScript : MonoBehaviour
{
    /// <summary>
    /// Clip names looked up by index (0 to 8 are used): 0 while waiting and on entering combat, 1
    /// and 7 the forward and backward walk, 2 and 5 the two slash clips, 3 the hit reaction, 6 and
    /// 8 combat clips restored after hits.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    /// <summary>
    /// Tunables by index, 0 to 16 used. Entries 13, 14 and 16 are overwritten at runtime with
    /// absolute Time.time deadlines, so they are shared mutable state, not just settings.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Helper used for finding the player, corner-in-bounds tests, random picks and playing sounds
    /// and clips.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Index 1 plays on a swing's hit frame; 0 and 2 are the two footstep sounds picked at random.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Sprite names during which walking motion is zeroed; see WalkExceptFor.
    /// </summary>
    public string[] StopingPrits;
    /// <summary>
    /// Clip CombatMethod returns to after a hit reaction: Anims[0] when combat began with the
    /// player in front, Anims[6] when behind.
    /// </summary>
    string TempCAnim;

    /// <summary>
    /// Needs GregBladePlatSetter, PlatformScript and a Collider; active while the boss waits or
    /// walks, inactive otherwise.
    /// </summary>
    public GameObject PlatformObject;
    GregBladePlatSetter LancePlat;
    /// <summary>
    /// Its PlayerOnThis flag tells whether the player is standing on the platform; this class also
    /// clears it.
    /// </summary>
    PlatformScript PlatScr;

    public GameObject ExclamationSign;
    /// <summary>
    /// Latch so the response to the player boarding the platform fires once per boarding; cleared
    /// when the player leaves.
    /// </summary>
    bool AngryLance;

    /// <summary>
    /// Needs at least two entries; entries 0 and 1 are placed and played on each footstep.
    /// </summary>
    public GameObject[] DustObjects;
    tk2dSpriteAnimator[] DustAmminators;
    BossHealthPointsScript BossHealth;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GameObject PlayerS;
    Explore_Movement Explorer;
    CapsuleCollider CapCaps;
    BoxCollider BoxerBox;

    /// <summary>
    /// The hit sprite stays current over several frames, so this flag keeps a swing to one hit; it
    /// is reset to false whenever a new swing may begin.
    /// </summary>
    bool Attacked;

    /// <summary>
    /// OverControlMethod has no branch for Idle, so in that state only the shared per-frame checks
    /// run.
    /// </summary>
    public enum ZombieGregStates
    { Waiting, Walking, Slashing, InCombat, Idle, Tired, HoldingSlash }
    public ZombieGregStates CurrGregState;

    /// <summary>
    /// Substates used only while CurrGregState is Walking.
    /// </summary>
    public enum WalkStates { Walking, Stopped, Angry }
    public WalkStates CurrWalkState;

    /// <summary>
    /// Only x is used; FixedUpdate applies it as horizontal velocity.
    /// </summary>
    Vector3 MovingVector;

    /// <summary>
    /// Set by CheckPlayerWalls when leaves are right behind the player; walking then reverses until
    /// the Values[14] deadline.
    /// </summary>
    bool BackingUp;
    /// <summary>
    /// Time after which a pending turn toward the player may happen.
    /// </summary>
    float MaxTimer;

    /// <summary>
    /// True once MaxTimer has been armed for a pending turn.
    /// </summary>
    bool StartedFlip;
    /// <summary>
    /// Held so AngryLanceMethod can stop the same coroutine it started.
    /// </summary>
    IEnumerator Temper;


    // Use this for initialization
    void Start()
    {
        // No list is checked for length, so Anims, Values, AuClips and DustObjects must reach
        // every index used below.
        BossHealth = GetComponent<BossHealthPointsScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();

        // Waiting keeps facing the player; only OnCollisionEnter moves it on, since
        // OnCollisionStay acts only while Walking.
        CurrGregState = ZombieGregStates.Waiting;
        MovingVector.x = 0;
        StartedFlip = false;
        AngryLance = false;
        LancePlat = PlatformObject.GetComponent<GregBladePlatSetter>();
        PlatScr = PlatformObject.GetComponent<PlatformScript>();
        CapCaps = GetComponent<CapsuleCollider>();
        BoxerBox = GetComponent<BoxCollider>();

        // One animator per dust object, in the same order, so index i of both arrays refers to the
        // same object.
        DustAmminators = new tk2dSpriteAnimator[DustObjects.Length];
        for(int i = 0; i < DustObjects.Length; i++)
        {
            DustAmminators[i] = DustObjects[i].GetComponent<tk2dSpriteAnimator>();
        }

    }

    /// <summary>
    /// Picks a reaction from what was hit: the player, leaves, or anything else.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        // The boss reacts only when the player is not standing on a platform.
        if (Detektor.gameObject == PlayerS && Explorer.TouchedPlatform == null)
        {
            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                // Cancels every coroutine this component started, including timed waits and a
                // pending player-state reset.
                StopAllCoroutines();
                if (!Spritter.FlipX)
                {
                    // With FlipX false the boss walks toward -x, so a player with a smaller x is
                    // in front of it.
                    if (PlayerS.transform.position.x < this.transform.position.x)
                    {
                        // Defending marks contact in front, and CombatMethod later uses it to
                        // choose slashing over turning. Example: Values[2] = 1.5 at Time.time 10
                        // gives a deadline of 11.5.
                        BossHealth.Defending = true;
                        Values[16].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                    }
                    else
                    {
                        // Player behind: the delay is Values[6], and the restore clip becomes
                        // Anims[6], which CombatMethod also requires before the player's attacks
                        // cause a hit reaction.
                        BossHealth.Defending = false;
                        Values[16].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                    }
                }
                else
                {
                    if (PlayerS.transform.position.x > this.transform.position.x)
                    {
                        BossHealth.Defending = true;
                        Values[16].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                    }
                    else
                    {
                        BossHealth.Defending = false;
                        Values[16].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                    }
                }
            }
            else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                // In the air, only a player in front has ChuteRelease cleared; a player behind
                // gets no reaction.
                if (!Spritter.FlipX)
                {
                    if(PlayerS.transform.position.x < this.transform.position.x)
                    {
                        Explorer.ChuteRelease = false;
                    }
                    else
                    {

                    }
                }
                else
                {
                    if (PlayerS.transform.position.x > this.transform.position.x)
                    {
                        Explorer.ChuteRelease = false;
                    }
                    else
                    {

                    }
                }
            }

        }
        else if(Detektor.gameObject.tag == "ForestLeaves")
        {
            // Turns the boss away from leaves it runs into. Example: facing -x at x 5 with contact
            // at 4.7 sets FlipX, so it now faces +x.
            StopAllCoroutines();
            if (!Spritter.FlipX)
            {
                if(Detektor.contacts[0].point.x < transform.position.x)
                {
                    Spritter.FlipX = true;
                }
            }
            else
            {
                if (Detektor.contacts[0].point.x > transform.position.x)
                {
                    Spritter.FlipX = false;
                }
            }
        }
        else
        {
            // Any other contact also freezes X, stopping horizontal motion until WalkCOnstraintsM
            // or SlashDelegator frees it.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        }
    }

    /// <summary>
    /// Same entry into combat as OnCollisionEnter, for contact that lasts while the boss is
    /// walking.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS && CurrGregState == ZombieGregStates.Walking && Explorer.TouchedPlatform == null && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            StopAllCoroutines();
            if (!Spritter.FlipX)
            {
                if (PlayerS.transform.position.x < this.transform.position.x)
                {
                    BossHealth.Defending = true;
                    Values[16].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;
                }
                else
                {
                    BossHealth.Defending = false;
                    Values[16].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;
                }
            }
            else
            {
                if (PlayerS.transform.position.x > this.transform.position.x)
                {
                    BossHealth.Defending = true;
                    Values[16].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;
                }
                else
                {
                    BossHealth.Defending = false;
                    Values[16].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;
                }
            }
        }
        else
        {
            // Covers every other ongoing contact, including the player while the boss is not
            // Walking.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        }
    }

    void FixedUpdate()
    {
        // Keeps the physics y velocity, forces z to 0 and drives x from MovingVector; position
        // freezes set elsewhere still win over this.
        GetComponent<Rigidbody>().velocity = new Vector3(MovingVector.x, GetComponent<Rigidbody>().velocity.y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        OverControlMethod();
    }

    void OverControlMethod()
    {
        // Lookups are lazy: one frame finds the player and a later one finds Explore_Movement, so
        // the state logic begins on the third frame at the earliest.
        if (PlayerS == null)
        { PlayerS = Trackingtong.PlayerFindingMethod(PlayerS); }
        else
        {
            if (Explorer == null)
            { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
            else
            {
                // MakeEnder runs first so a switch to Tired applies before the dispatch below; the
                // platform and collider setup then follow the current state.
                MakeEnder();
                PlatformObjectAblerMethod();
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

    }

    void OverWalkerM()
    {
        // Sets the Rigidbody constraints for the substate before the substate acts.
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

    void WalkCOnstraintsM()
    {
        switch (CurrWalkState)
        {
            case WalkStates.Walking:
                // While the player is airborne, X is frozen if any of the four corners of the
                // player's bounds lies inside the boss's bounds (z taken from the player);
                // otherwise X is freed so FixedUpdate can move it.
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
                {
                    Bounds PlayerBounds = PlayerS.GetComponent<Collider>().bounds;
                    Bounds GregBounds = GetComponent<Collider>().bounds;
                    float PlayerZ = PlayerS.transform.position.z;
                    if (Trackingtong.IfObjectInBounds(false, new Vector3(PlayerBounds.max.x, PlayerBounds.max.y, PlayerZ), GregBounds.min.x, GregBounds.max.x, GregBounds.min.y, GregBounds.max.y)
                        || Trackingtong.IfObjectInBounds(false, new Vector3(PlayerBounds.min.x, PlayerBounds.max.y, PlayerZ), GregBounds.min.x, GregBounds.max.x, GregBounds.min.y, GregBounds.max.y)
                        || Trackingtong.IfObjectInBounds(false, new Vector3(PlayerBounds.min.x, PlayerBounds.min.y, PlayerZ), GregBounds.min.x, GregBounds.max.x, GregBounds.min.y, GregBounds.max.y)
                        || Trackingtong.IfObjectInBounds(false, new Vector3(PlayerBounds.max.x, PlayerBounds.min.y, PlayerZ), GregBounds.min.x, GregBounds.max.x, GregBounds.min.y, GregBounds.max.y))
                    { GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX; }
                    else
                    { GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY; }
                }
                else
                { GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY; }
                
                break;

            case WalkStates.Stopped:
                // Stopped and Angry always freeze X.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
                break;

            case WalkStates.Angry:
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
                break;
        }
    }

    /// <summary>
    /// Angry swing: plays Anims[5] and runs the same hit check as SlashingMethod, without the
    /// moving-platform step.
    /// </summary>
    void AngrySlashingM()
    {
        MakeAnimPlay(Anims[5].Text);
        if (PlatScr.PlayerOnThis)
        {
            // Clearing the flag stops NewAngryLanceMethod from triggering again right after the
            // swing returns to Walking.
            PlatScr.PlayerOnThis = false;
        }
        // Damage lands only while the named swing sprite is shown, and only once per swing.
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && !Attacked)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);

            Attacked = true;
            if (!Spritter.FlipX)
            {
                // The only bound is the far side of the reach, so a player behind the boss also
                // counts. Example: facing -x at x 5 with Values[7] = 2, any player x above 3 is
                // hit.
                if (PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                {
                    // Damage is Values[3] rounded. Against leaves the toss is mostly upward with
                    // force Values[5]; otherwise it is back and slightly up with force Values[4].
                    if (CheckPlayerWalls() == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, .5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls() == true)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(.2f, 2, 0), Values[5].ParamValue);
                    }

                }
            }
            else
            {
                if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                {
                    if (CheckPlayerWalls() == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, .5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls() == true)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        // Assigning replaces any earlier handler, so only the last assigned callback runs when the
        // clip ends; here it returns the boss to Walking.
        Amminator.AnimationCompleted = SlashDelegator;//this is how long the attack animation effectively lasts
    }

    void ExclamateM()
    {
        ExclamationSign.SetActive(true);
    }

    /// <summary>
    /// Stopped substate: halt, play Anims[0] and wait for the Values[13] deadline.
    /// </summary>
    void WalkStopM()
    {
        MakeAnimPlay(Anims[0].Text);
        if (MovingVector.x != 0)
        { MovingVector.x = 0; }
        if (!PlatScr.PlayerOnThis)
        {
            // Off the platform and past the deadline, walking resumes only if the player is beyond
            // the platform edge the boss faces. A player behind the boss is handled instead by
            // SlowSpriteFlipMethod, whose turn also sets Walking.
            if (Time.time > Values[13].ParamValue)
            {
                bool ResumedAttackingB = false;
                if (Spritter.FlipX)
                {
                    if (PlayerS.transform.position.x > PlatformObject.GetComponent<Collider>().bounds.max.x)
                    { ResumedAttackingB = true; }
                }
                else
                {
                    if (PlayerS.transform.position.x < PlatformObject.GetComponent<Collider>().bounds.min.x)
                    { ResumedAttackingB = true; }
                }

                if (ResumedAttackingB)
                {
                    CurrWalkState = WalkStates.Walking;
                    AngryLance = false;
                }
            }
        }
        else
        {
            // Player still aboard after the deadline: a new Angry swing is armed.
            if (Time.time > Values[13].ParamValue)
            {
                Attacked = false;
                CurrWalkState = WalkStates.Angry;
            }
            // Cleared every frame here so that, back in Walking, NewAngryLanceMethod can fire
            // again on the next boarding.
            AngryLance = false;
        }
    }

    void NewWalkingMethod()
    {
        // Dust and step sounds fire on the two named walk sprites.
        DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
        NewAngryLanceMethod();
        if (!BackingUp)
        {
            // Switching from the backward clip keeps the current frame, so the step cycle
            // continues without a jump.
            if (Amminator.CurrentClip.name == Anims[7].Text)
            {
                MakeAnimPlay(Anims[1].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[1].Text);
            }
            // Values[0] is the walk speed, negated when facing -x.
            if (!Spritter.FlipX)
            { WalkExceptFor(-Values[0].ParamValue, StopingPrits); }
            else
            { WalkExceptFor(Values[0].ParamValue, StopingPrits); }
        }
        else
        {
            if (Amminator.CurrentClip.name == Anims[1].Text)
            {
                MakeAnimPlay(Anims[7].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[7].Text);
            }

            // Backing up moves against the facing direction, at the same speed.
            if (!Spritter.FlipX)
            { WalkBackExceptFor(Values[0].ParamValue, StopingPrits); }
            else
            { WalkBackExceptFor(-Values[0].ParamValue, StopingPrits); }

            // Values[14] is the backing-up deadline set by CheckPlayerWalls.
            if (Time.time > Values[14].ParamValue)
            {
                BackingUp = false;
            }
        }
    }

    /// <summary>
    /// On boarding, the stop deadline is set to now plus Values[12], the sign is shown, any pending
    /// turn is cancelled and the substate becomes Stopped. Example: Values[12] = 0.8 at Time.time
    /// 20 allows the swing after 20.8.
    /// </summary>
    void NewAngryLanceMethod()
    {
        if (!PlatScr.PlayerOnThis)
        {
            if (AngryLance)
            {
                AngryLance = false;
            }
        }
        else
        {
            if (!AngryLance)
            {
                Values[13].ParamValue = Time.time + Values[12].ParamValue;
                ExclamateM();
                StartedFlip = false;
                CurrWalkState = WalkStates.Stopped;
                AngryLance = true;
            }
        }
    }

    /// <summary>
    /// Defeated state: everything is frozen and both colliders and the platform are turned off.
    /// Anims[4] plays only while the player attacks; otherwise the current clip is left as it is.
    /// </summary>
    void TiredMethod()
    {
        if (Explorer.IsAttacking)
        {
            MakeAnimPlay(Anims[4].Text);
        }
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        CapCaps.enabled = false;
        BoxerBox.enabled = false;
        PlatformObject.SetActive(false);
    }

    void CombatMethod()
    {
        // Before the Values[16] deadline the boss holds still and reacts to the player's attacks;
        // after it, the boss acts on the side the player touched.
        if (Time.time > Values[16].ParamValue)
        {
            if (BossHealth.Defending)
            {
                // Player in front and fighting or exploring: start the forward slash.
                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    CurrGregState = ZombieGregStates.Slashing;
                }
                else if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    bool SlashCheck = false;

                    if (!Spritter.FlipX)
                    {
                        if (PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                        { SlashCheck = true; }
                    }
                    else
                    {
                        if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                        { SlashCheck = true; }
                    }

                    if (SlashCheck)
                    { CurrGregState = ZombieGregStates.Slashing; }
                    else
                    { CurrGregState = ZombieGregStates.Walking; }

                }
                else
                {
                    // If the player is in any other state, the boss stays put.
                    MovingVector.x = 0;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            else
            {
                // Player behind: turn around, freeze, put the player back into Exploring and start
                // the held slash.
                Spritter.FlipX = !Spritter.FlipX;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrGregState = ZombieGregStates.HoldingSlash;
            }
        }
        else
        {
            MovingVector.x = 0;

            // While the player is Bursting, an attack plays the hit clip, and otherwise the combat
            // clip is swapped for Anims[8]. The completion callback then replays Anims[8].
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                { DamageMaker(); }
                else
                {
                    if (Amminator.IsPlaying(TempCAnim) || Amminator.IsPlaying(Anims[0].Text))
                    {
                        Trackingtong.MakeAnimPlay(Amminator, Anims[8].Text);
                    }
                }
                Amminator.AnimationCompleted = DamageAnimDeleg2;
            }
            else
            {
                // Outside a burst, a hit reaction needs an attacking player, contact from behind
                // (TempCAnim is Anims[6]) and a selected attack. Otherwise Anims[8] is swapped
                // back to TempCAnim.
                if (Explorer.IsAttacking && TempCAnim == Anims[6].Text && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
                {
                    DamageMaker();
                }

                else
                {
                    if (Amminator.IsPlaying(Anims[8].Text))
                    {
                        Trackingtong.MakeAnimPlay(Amminator, TempCAnim);
                    }

                }
                Amminator.AnimationCompleted = DamageAnimDeleg;
            }
        }
    }

    public void DamageMaker()
    {
        // MakeAnimPlay skips a clip that is already playing, so repeated calls don't restart the
        // hit clip.
        MakeAnimPlay(Anims[3].Text);
    }

    void DamageAnimDeleg(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(TempCAnim);
    }

    void DamageAnimDeleg2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(Anims[8].Text);
    }

    /// <summary>
    /// Held slash after the turn: Anims[5], hitting only a player between the boss and its reach.
    /// Example: facing -x at x 5 with Values[7] = 2 hits x from 3 to 5, unlike the one-sided check
    /// in SlashingMethod.
    /// </summary>
    void SlashingMethod2()
    {
        MakeAnimPlay(Anims[5].Text);
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);

            Attacked = true;
            if (!Spritter.FlipX)
            {
                if (PlayerS.transform.position.x < this.transform.position.x)
                {
                    if (PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                    {
                        if (CheckPlayerWalls() == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, .5f, 0), Values[4].ParamValue);
                        }
                        else if (CheckPlayerWalls() == true)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }
            }
            else
            {
                if (PlayerS.transform.position.x > this.transform.position.x)
                {
                    if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                    {
                        if (CheckPlayerWalls() == false)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, .5f, 0), Values[4].ParamValue);
                        }
                        else if (CheckPlayerWalls() == true)
                        {
                            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-.2f, 2, 0), Values[5].ParamValue);
                        }
                    }
                }

            }

        }
        Amminator.AnimationCompleted = SlashDelegator;//this is how long the attack animation effectively lasts

    }

    void SlashingMethod()
    {
        // Forward slash with Anims[2]; on the hit frame it also turns off a MovingPlatformScript
        // on the platform.
        MakeAnimPlay(Anims[2].Text);
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && Attacked == false)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);

            DeactivateMoverScriptOnPlat();
            Attacked = true;
            if (!Spritter.FlipX)
            {
                if (PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                {
                    if (CheckPlayerWalls() == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, .5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls() == true)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(.2f, 2, 0), Values[5].ParamValue);
                    }
                    
                }
            }
            else
            {
                if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                {
                    if (CheckPlayerWalls() == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, .5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls() == true)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }

        }
        Amminator.AnimationCompleted = SlashDelegator;//this is how long the attack animation effectively lasts
    }

    void SlashDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Frees X again and resets both state layers to Walking.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
        CurrWalkState = WalkStates.Walking;
        CurrGregState = ZombieGregStates.Walking;
    }

    /// <summary>
    /// Casts 0.3 units from the player's centre in the direction the player would be pushed: left
    /// when the boss faces -x, right otherwise. It returns true if leaves are hit.
    /// </summary>
    bool CheckPlayerWalls()
    {
        bool Checkey = false;
        RaycastHit hit;
        if (!Spritter.FlipX)
        {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.left, out hit, .3f))
            {
                if (hit.collider.tag == "ForestLeaves")
                {
                    Checkey = true;
                }

            }
        }
        else
        {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.right, out hit, .3f))
            {
                if (hit.collider.tag == "ForestLeaves")
                {
                    Checkey = true;
                }

            }
        }
        // Side effect: BackingUp follows the result, and a hit also sets the backing-up deadline
        // to now plus Values[15].
        BackingUp = Checkey;
        if (BackingUp) { Values[14].ParamValue = (Time.time + Values[15].ParamValue); }
        return Checkey;
    }

    /// <summary>
    /// Same motion as NewWalkingMethod, but without choosing the forward or backward clip. It
    /// reacts to the platform through AngryLanceMethod's timed coroutine.
    /// </summary>
    void WalkingMethod()
    {
        DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
        AngryLanceMethod();
        if (!BackingUp)
        {
            if (!Spritter.FlipX)
            { WalkExceptFor(-Values[0].ParamValue, StopingPrits); }
            else
            { WalkExceptFor(Values[0].ParamValue, StopingPrits); }
        }
        else
        {
            if (!Spritter.FlipX)
            { WalkBackExceptFor(Values[0].ParamValue, StopingPrits); }
            else
            { WalkBackExceptFor(-Values[0].ParamValue, StopingPrits); }
        }

    }

    /// <summary>
    /// The result is 0 if the current sprite matches any stop sprite, else Xpeed. Example: with
    /// stops {A, B} and sprite B, step 0 sets Xpeed and step 1 sets 0 and breaks. An empty array
    /// leaves MovingVector unchanged.
    /// </summary>
    void WalkExceptFor(float Xpeed, string[] StopSprites)
    {
        for (int i = 0; i < StopSprites.Length; i++)
        {
            if (Spritter.CurrentSprite.name == StopSprites[i])
            {
                if (MovingVector.x != 0) { MovingVector.x = 0; }
                break;
            }
            else { if (MovingVector.x != Xpeed) { MovingVector.x = Xpeed; } }
        }
    }

    /// <summary>
    /// Same logic as WalkExceptFor, used for backing up.
    /// </summary>
    void WalkBackExceptFor(float Xpeed, string[] StopSprites)
    {
        for (int i = 0; i < StopSprites.Length; i++)
        {
            if (Spritter.CurrentSprite.name == StopSprites[i])
            {
                if (MovingVector.x != 0) { MovingVector.x = 0; }
                break;
            }
            else { if (MovingVector.x != Xpeed) { MovingVector.x = Xpeed; } }
        }
    }

    void MakeAnimPlay(string Anim)
    {
        // The guard means calling this every frame leaves a running clip untouched.
        if (!Amminator.IsPlaying(Anim))
        {
            Amminator.Play(Anim);
        }
    }

    void MakeAnimPlay(string Anim, int Framer)
    {
        if (!Amminator.IsPlaying(Anim))
        {
            // Starting from a given frame lets the forward and backward walk clips swap
            // mid-stride.
            Amminator.PlayFromFrame(Anim, Framer);
        }
    }

    void InstantSpriteFlip()
    {

        // Faces the player right away: FlipX is true exactly when the player is to the right.
        if (PlayerS.transform.position.x > this.transform.position.x)
        {
            if (Spritter.FlipX == false) { Spritter.FlipX = true; }
        }
        else
        {
            if (Spritter.FlipX == true) { Spritter.FlipX = false; }
        }
    }

    /// <summary>
    /// Delayed turn. The first frame the player is behind sets MaxTimer to now plus Values[1], and
    /// later frames let WalkFlipMeM turn once it passes. Example: Values[1] = 0.6 with the player
    /// crossing at 10 turns the boss just after 10.6.
    /// </summary>
    void SlowSpriteFlipMethod()
    {
        if (!Spritter.FlipX)
        {
            if (PlayerS.transform.position.x > this.transform.position.x)
            {
                // If the player goes back in front, StartedFlip stays set. A later crossing then
                // uses the earlier MaxTimer and can turn the boss at once.
                if (!StartedFlip)
                {
                    MaxTimer = Time.time + Values[1].ParamValue;
                    StartedFlip = true;
                }
                else
                { WalkFlipMeM(); }

            }
        }
        else
        {
            if (PlayerS.transform.position.x < this.transform.position.x)
            {
                if (!StartedFlip)
                {
                    MaxTimer = Time.time + Values[1].ParamValue;
                    StartedFlip = true;
                }
                else
                { WalkFlipMeM(); }
            }
        }
    }

    void WalkFlipMeM()
    {
        if (MaxTimer < Time.time)
        {
            // A turn also ends backing up, hides the sign and puts the substate back to Walking.
            BackingUp = false;

            Spritter.FlipX = !Spritter.FlipX;

            if (CurrWalkState != WalkStates.Walking)
            {
                if (ExclamationSign.activeInHierarchy) { ExclamationSign.SetActive(false); }

                CurrWalkState = WalkStates.Walking;
            }

            if (StartedFlip)
            { StartedFlip = false; }

        }

    }

    /// <summary>
    /// Turns the boss after a fixed wait and clears the pending-turn flag.
    /// </summary>
    IEnumerator WaitToTurn(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Spritter.FlipX = !Spritter.FlipX;

        if (StartedFlip)
        { StartedFlip = false; }
    }

    void PlatformObjectAblerMethod()
    {
        // The platform is active while Idle or Waiting with the player exploring, or while Walking
        // in any substate but Angry, and inactive otherwise. ThePlatABlingM is only called when
        // that changes.
        if ((CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting) && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            if (!PlatformObject.activeInHierarchy) { ThePlatABlingM(true); }
        }
        else if (CurrGregState == ZombieGregStates.Walking)
        {
            if (CurrWalkState != WalkStates.Angry)
            {
                if (!PlatformObject.activeInHierarchy) { ThePlatABlingM(true); }

            }
            else if (PlatformObject.activeInHierarchy) { ThePlatABlingM(false); }
        }
        else if (PlatformObject.activeInHierarchy)
        { ThePlatABlingM(false); }
    }

    void ThePlatABlingM(bool ToMake)
    {
        // Disabling also clears PlayerOnThis, so a stale flag can't cause a stop when the platform
        // returns.
        PlatformObject.GetComponent<PlatformScript>().enabled = ToMake;
        if (ToMake == false)
        { PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false; }
        PlatformObject.SetActive(ToMake);
    }

    void CollsManagerMethod()
    {
        // The box collider is off in combat and both slashes, and both colliders are off when
        // Tired. Only the box is turned back on here; the capsule stays off.
        if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash || CurrGregState == ZombieGregStates.Slashing)
        { if (BoxerBox.enabled == true) { BoxerBox.enabled = false; } }
        else if (CurrGregState == ZombieGregStates.Tired)
        {
            BoxerBox.enabled = false; CapCaps.enabled = false;
        }
        else { if (BoxerBox.enabled == false) { BoxerBox.enabled = true; } }
    }

    /// <summary>
    /// Timed forward slash: enters Slashing after the given delay.
    /// </summary>
    IEnumerator FrontCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        CurrGregState = ZombieGregStates.Slashing;
    }

    /// <summary>
    /// Timed turn and held slash, doing the same as the behind-the-boss branch of CombatMethod.
    /// </summary>
    IEnumerator BackCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        Spritter.FlipX = !Spritter.FlipX;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrGregState = ZombieGregStates.HoldingSlash;
    }

    void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        // Unfreezes the player's X and Y and zeroes velocity so the impulse acts alone. Health is
        // reduced with no clamp, and the player is set to Tossed.
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        // The impulse is PushVector times PushForce. Example: (-1, 0.5, 0) times 4 gives (-4, 2,
        // 0).
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        // The player goes back to Exploring 0.35 s later, unless StopAllCoroutines cancels this
        // first.
        StartCoroutine(PlayerResetter(Explorer));
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    void MakeEnder()
    {
        // Fires only once CurrentHp is below zero, not at zero. The switch to Tired waits until
        // the player's Fight_States is back at its default value, and until then the hit clip
        // plays while the player attacks.
        if (BossHealth.CurrentHp < 0 && CurrGregState != ZombieGregStates.Tired)
        {
            StopAllCoroutines();
            MovingVector.x = 0;
            if (Explorer.IsAttacking)
            { MakeAnimPlay(Anims[3].Text); }
            if (Explorer.Fight_States == default(Explore_Movement.Fighting_States))
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrGregState = ZombieGregStates.Tired;
            }
        }
    }

    void DustPlayerMethod(string Sprite1, string Sprite2)
    {
        // Runs on every frame the step sprite is current. The two dust objects go around a foot
        // point Values[9] (Values[10] for the second sprite) ahead in the facing direction, spread
        // by ±Values[8]. Example: x 0 facing -x with Values[9] = 1 and Values[8] = 0.25 gives
        // -1.25 and -0.75.
        if (Spritter.CurrentSprite.name == Sprite1)
        {
            if (!Spritter.FlipX)
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x - Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x - Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x + Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x + Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[2].Clip);
        }
        else if (Spritter.CurrentSprite.name == Sprite2)
        {
            if (!Spritter.FlipX)
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x - Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x - Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x + Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x + Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[2].Clip);
        }
    }

    void PlayRandomStepSoundM(AudioClip Step1, AudioClip Step2)
    {
        // Only results 0 and 1 play a sound; any other result plays nothing.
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
    /// Coroutine-based boarding response: after Values[11] seconds FrontCombatWait switches to
    /// Slashing, and stepping off first stops it. Temper is always set before StopCoroutine runs,
    /// since AngryLance is true only after it is assigned.
    /// </summary>
    void AngryLanceMethod()
    {
        if (!PlatScr.PlayerOnThis)
        {
            if (AngryLance)
            {
                StopCoroutine(Temper);
                AngryLance = false;
            }
        }
        else
        {
            if (!AngryLance)
            {
                Temper = FrontCombatWait(Values[11].ParamValue);
                Attacked = false;
                StartCoroutine(Temper);
                AngryLance = true;
            }
        }
    }

    void DeactivateMoverScriptOnPlat()
    {
        // If the platform has an enabled MovingPlatformScript, PlayerOnThis is cleared and the
        // script is disabled. Nothing in this class turns it back on.
        if (PlatformObject.GetComponent<MovingPlatformScript>())
        {
            if (PlatformObject.GetComponent<MovingPlatformScript>().enabled)
            {
                PlatScr.PlayerOnThis = false;
                PlatformObject.GetComponent<MovingPlatformScript>().enabled = false;
            }
        }
    }

}
