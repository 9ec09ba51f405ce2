/*
 * Runs a boss enemy as a frame-driven state machine. While the player has health, Update calls
 * OverManagermethod each frame. That method writes Time.time into Values[34], sets colliders and
 * flags for the current mode, runs the handler for CurrMode, then applies rigidbody constraints
 * and the anger visuals. Timers live in the Values list: Values[33] holds a start time and
 * Values[32] a deadline, and a state moves on once Values[34] passes Values[32]. The collision and
 * trigger callbacks pull the boss into close combat when the player touches him, apply damage
 * during dashes and dives, and end dives on contact with the floor. Animation-completed delegates
 * on the tk2d animator carry each wind-up into its attack.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class GrayKidFightScript : MonoBehaviour {

    private GameObject PlayerS;
    /// <summary>
    /// The player's movement component. Its Over_State is read here (Tossed stops a new combat
    /// entry, Fighting triggers the failsafes) and also written here (Tossed on a hit, Exploring
    /// when combat ends).
    /// </summary>
    private Explore_Movement Explorer;
    private PlayerHeatlhScript PlayerHealth;
    /// <summary>
    /// Boss health component on this object. Its Defending flag is switched on and off every frame
    /// by BoolsManagerMethod and the combat substates. CurrentHp is compared against
    /// ComparationValue and SameChargeThresh.
    /// </summary>
    private BossHealthPointsScript HealthScript;
    /// <summary>
    /// Starts at 1 in Start and goes up by one each time AcceleratorMethod fires. It multiplies
    /// Values[28] and Values[30] in the jump heights, and from 4 upward ActivateRendererIfLastLeg
    /// keeps the trail on while moving.
    /// </summary>
    public int CurrSpeed;
    /// <summary>
    /// Pinned to Values[52] while stunned and decays by Values[53] per second outside InCombat and
    /// Stuck. While above zero it tints the sprite, emits smoke and shows AngryBalloon. It also
    /// makes CombatWaitingM attack without hinting and shortens the clash window in
    /// StartCombatRepelM to 0.1 s.
    /// </summary>
    public float CurrentAnger;
    /// <summary>
    /// Goes up by one when a thrust starts, when a pogo run ends and when a cutting run ends. Once
    /// it reaches Floor(Values[19]), ChargeEndM and PreJumpDelegator force the pre-jump into a high
    /// jump. In RealFight each high jump resets it to 0.
    /// </summary>
    private int NumberOfCharges;
    /// <summary>
    /// Counts pogo thrusts in the current run, or cuts in the current cutting run. It is compared
    /// with Values[17]: floored for pogo, rounded up for cutting. It is reset to 0 whenever one of
    /// those runs is chosen.
    /// </summary>
    private int AttacksCounter;
    /// <summary>
    /// Direction of the current pogo dive, set at the top of each pogo jump. Its y is clamped to
    /// between -1 and -0.25, so the dive always points downward. It also serves as the push
    /// direction when the dive hits the player.
    /// </summary>
    private Vector3 AirThrustVector;
    /// <summary>
    /// JumpTop is the target height for pogo and high jumps. FloorBase is the y recorded before a
    /// high jump; a sky dive snaps back to it on landing.
    /// </summary>
    private float JumpTop;
    private float FloorBase;

    /// <summary>
    /// Latch for one cut per cutting window. CuttingMethod clears it when the Values[11] window
    /// expires, and BoolsManagerMethod clears it in any mode other than Cutting.
    /// </summary>
    private bool Attacked;
    /// <summary>
    /// Lets each dash or dive hurt the player at most once. It is cleared before every Thrusting,
    /// PogoThrust and SkyDive and set by the first damaging contact.
    /// </summary>
    private bool ProcessedDamage;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Amminator;
    public CapsuleCollider CapsColl;
    public CapsuleCollider NonCaps;

    /// <summary>
    /// Played by CombatAnimsDelgater when a block or hurt clip finishes, and replayed by
    /// InternStateM while it waits.
    /// </summary>
    private string PreAnim; //When the kid is combat repelled, if he was attacking or just stuck
    public bool LimitedAnim;
    /// <summary>
    /// The mode the boss was in when the player touched him. InternStateM returns to it once the
    /// clash deadline passes, and a saved Stuck is turned into Moving so he never goes back to
    /// being stuck.
    /// </summary>
    private AttackModes PreState;

    public enum StandingPos
    {
        Left,Right
    }
    public enum AttackModes
    {
        Idling,InCombat,Moving,Waiting,PreThrusting,Thrusting,PreJumping,PogoJump,PogoThrust,HighJump,SkyDive,Cutting,Stuck,Inactive,InternState,PreCutting,OutOfBoundsIntern
    }
    public enum CloseCombatAttacks
    {
        HorizontalAttack,VerticalAttack
    }
    public enum InCombatStates
    {
        Awaiting,Attacking,Stunned,Stuck,Hinting//Hinting means that the enemy is standing still showing tals or where ge will use, some close combat attacks so the player
                                                //Anticipate and counter the attacks
    }
    public enum FightModes
    {
        RealFight,MockFight //Mockfight means that their attacks don't hurt as much, RealFight is otheriwse
    }
    public enum AttackModers
    {
        None,Slashing,Pogo,Tackling,SkyDiving
    }
    public StandingPos CurrStand;
    /// <summary>
    /// Selects the per-frame handler in OverManagermethod and the branch in every collision and
    /// trigger callback. It changes inside those handlers and inside the animation-completion
    /// delegates, so a change takes effect on the next frame or the next contact.
    /// </summary>
    public AttackModes CurrMode;
    public InCombatStates CurrCombatState;
    public CloseCombatAttacks CombatAttack;
    /// <summary>
    /// Last attack recorded by CheckIfAttackIsNotPrev. Wherever that check is used, it blocks the
    /// same Tackling, Slashing, Pogo or SkyDiving attack twice in a row. It starts as None in
    /// Start.
    /// </summary>
    public AttackModers PrevAttack;
    /// <summary>
    /// Only RealFight is tested. It resets NumberOfCharges to 0 when a high jump starts, while
    /// MockFight keeps counting.
    /// </summary>
    public FightModes FightMode;

    /// <summary>
    /// Angle in degrees, in the range 0 to 360, from the boss to the player, taken at the top of a
    /// pogo jump. BoolsManagerMethod uses it to rotate and flip the sprite during PogoThrust.
    /// </summary>
    private float Rotter;
    /// <summary>
    /// Arena limits on x. Moving runs to one of them, thrusts stop an eighth of the width short of
    /// the far one, and leaving combat at or beyond either one goes to OutOfBoundsIntern instead.
    /// </summary>
    public float MinX;
    public float MaxX;
    /// <summary>
    /// x position that HoldTheXerM forces every frame in InCombat, the two intern states, the
    /// pre-attack modes, Cutting and Stuck. It must be set to the current x before entering those
    /// modes, or the boss will teleport.
    /// </summary>
    public float HoldX;

    /// <summary>
    /// Every element is pooled in Start. CuttingMethod configures all of them before a run and
    /// spawns elements 0 and 1, so at least two entries are required.
    /// </summary>
    public Component[] Projectiles;
    public GameObject Explosion;
    public GameObject TrailerRenderer;
    public ParticleSystem AngryParticler;
    public Color AngryColor;
    public GameObject BlockEffects;
    public GameObject VulnerableBalloon;
    public GameObject AngryBalloon;
    public Component DoubleJumpFab;
    public float LightIntesity;
    public Color EffectColor1;
    public Color EffectColor2;
    /// <summary>
    /// Both are taken from BlockEffects in Start and used by EffectsParticlesMethod for every block
    /// flash.
    /// </summary>
    private Light EffectLight;
    private ParticleSystem EffectsParticles;

    /// <summary>
    /// These three lists are read by fixed index throughout the class, so entry order is part of
    /// the contract. For example, Anims[0] is the clip played whenever he stops, and Values[34] is
    /// overwritten with Time.time every frame.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Health threshold for the next speed-up: MaxHp minus (MaxHp / Floor(Values[14])) times
    /// CurrSpeed, using integer division. With MaxHp 1000 and Values[14] 5, it is 800 at CurrSpeed
    /// 1 and 600 after the first step. Values[14] must floor to a nonzero value.
    /// </summary>
    private int ComparationValue = 20000;
    /// <summary>
    /// MaxHp / Floor(Values[16]). Once CurrentHp is at or below it, ChargeEndM always picks the
    /// pre-jump, and PreJumpDelegator switches to its wider eight-result roll.
    /// </summary>
    private int SameChargeThresh = 20000;

    /// <summary>
    /// Spawn offset of cut projectiles from the boss. CuttingMethod flips the sign of the x part so
    /// projectiles appear on the side he faces.
    /// </summary>
    private float CutsOffsetX = 0.15f;
    private float CutsOffsetY = -0.01f;

    private Vector3 MoveVector;
    /// <summary>
    /// Set when combat is left through MakeCombatLeaveM or MakeCombatLeave2M. CombatLeavingM then
    /// clears it once Values[41] has passed.
    /// </summary>
    private bool CombatLeaved;
    /// <summary>
    /// Records whether the boss was stunned when he left combat at the arena edge. It decides what
    /// InternState2M does after the wait.
    /// </summary>
    private bool OutBoundsStunned;
    /// <summary>
    /// CombatProcessed makes a close attack resolve once per swing. HittedHim records whether that
    /// swing damaged the player, which decides how the attack ends.
    /// </summary>
    private bool CombatProcessed;
    private bool HittedHim;
    /// <summary>
    /// Makes MovingMethod start the edge wait timer only once per arrival. It is cleared while
    /// running and by ChargeEndM when no attack was chosen.
    /// </summary>
    private bool Started;
    /// <summary>
    /// Make step and falling sounds play once per step frame and once per dive.
    /// </summary>
    private bool StepSounded;
    private bool FallingSounded;
    private int MockAttacksCounter;
    private bool AttackDone;
    private bool AttackStarted;

    /// <summary>
    /// Contact with the player during Idling, Moving or any wind-up interrupts the boss. It saves
    /// PreState, stops coroutines, starts the clash timer, locks x and enters InCombat in the
    /// Awaiting state. During Thrusting, PogoThrust and SkyDive, contact instead damages the player
    /// once. Floor contact ends pogo thrusts and sky dives. The same branches repeat in the three
    /// callbacks below, because the capsule can be solid or a trigger.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:
                // The Tossed check keeps a player who is still being knocked back from being
                // pulled straight back into combat.
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    // StartCombatRepelM reads CurrMode to choose its timer length, so it has to
                    // run before CurrMode is changed.
                    StartCombatRepelM();
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting ;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.InCombat:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    // Already in combat: only the clash timer restarts and the state returns to
                    // Awaiting. PreState is kept, so the boss still returns to the mode he was in
                    // before the first contact.
                    StopAllCoroutines();
                    StartCombatRepelM();
                    CurrCombatState = InCombatStates.Awaiting;
                }
                break;
            case AttackModes.Moving:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreThrusting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Thrusting:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            // Standing Left means he is dashing right, so the player is pushed
                            // along +x with 1.5 of lift. The damage is Floor(Values[26]) and the
                            // force is Values[9].
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(-1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                    }
                    ProcessedDamage = true;
                }
                break;
            case AttackModes.PreCutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Cutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreJumping:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PogoThrust:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    // The push follows the dive direction. Making the capsule a trigger lets the
                    // boss pass through the player and keep falling. CapsuleForThrustManager
                    // restores it to solid when the capsule is switched off after the dive.
                    PlayerDamageAndToss(Mathf.FloorToInt(Values[48].ParamValue), AirThrustVector, Values[9].ParamValue);
                    this.CapsColl.isTrigger = true;
                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);
                    // Keeps bouncing while fewer than Floor(Values[17]) pogo thrusts have been
                    // done. Once the count reaches Floor(Values[17]) the run ends, counts as a
                    // charge and hands back to Moving.
                    if (AttacksCounter < Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[10].Clip);
                    }
                    else if (AttacksCounter >= Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges += 1;
                        CurrMode = AttackModes.Moving;
                    }
                }
                break;
            case AttackModes.SkyDive:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    // The player is pushed away from the landing point. A player at exactly the
                    // boss's x is pushed right.
                    if (PlayerS.transform.position.x >= this.transform.position.x)
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.right, Values[9].ParamValue);
                    }
                    else
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.left, Values[9].ParamValue);
                    }
                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor")
                {
                    // Floor hit ends the sky dive. Velocity is zeroed, y snaps to FloorBase, the
                    // camera shakes, Values[8] seconds of stuck time start and the Explosion
                    // object is activated. HoldX is locked before the mode becomes Stuck.
                    MakeRenderT(false);
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.transform.position = new Vector3(this.transform.position.x, FloorBase, this.transform.position.z);
                    Trackingtong.ShakeTheCamM();
                    StartStuckTime();
                    ActivateBoom();
                    HoldX = this.transform.position.x;
                    Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
                    Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[9].Clip);
                    CurrMode = AttackModes.Stuck;
                }
                break;
            case AttackModes.Stuck:
                // No Tossed check here: touching a stuck boss starts combat in the Stuck substate.
                // Because CurrMode is still Stuck when StartCombatRepelM runs, it uses Values[12]
                // for the timer.
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    CurrCombatState = InCombatStates.Stuck;
                    CurrMode = AttackModes.InCombat;
                }
                break;
        }
    }

    /// <summary>
    /// Trigger counterpart of OnCollisionEnter. It is needed because the thrust capsule becomes a
    /// trigger after a pogo hit. The branches match the collision version, except that PogoThrust
    /// does not change isTrigger again and the SkyDive landing does not update HoldX.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.InCombat:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    StopAllCoroutines();
                    StartCombatRepelM();
                    CurrCombatState = InCombatStates.Awaiting;
                }
                break;
            case AttackModes.Moving:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreThrusting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Thrusting:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(-1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                    }
                    ProcessedDamage = true;
                }
                break;
            case AttackModes.PreCutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Cutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreJumping:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PogoThrust:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    PlayerDamageAndToss(Mathf.FloorToInt(Values[48].ParamValue), AirThrustVector, Values[9].ParamValue);
                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);
                    if (AttacksCounter < Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[10].Clip);
                    }
                    else if (AttacksCounter >= Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges += 1;
                        CurrMode = AttackModes.Moving ;
                    }
                }
                break;
            case AttackModes.SkyDive:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    if (PlayerS.transform.position.x >= this.transform.position.x)
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.right, Values[9].ParamValue);
                    }
                    else
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.left, Values[9].ParamValue);
                    }
                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor")
                {
                    MakeRenderT(false);
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.transform.position = new Vector3(this.transform.position.x, FloorBase, this.transform.position.z);
                    Trackingtong.ShakeTheCamM();
                    StartStuckTime();
                    ActivateBoom();
                    Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
                    Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[9].Clip);
                    CurrMode = AttackModes.Stuck;
                }
                break;
            case AttackModes.Stuck:
                PreState = CurrMode;
                StopAllCoroutines();
                StartCombatRepelM();
                HoldX = this.transform.position.x;
                CurrCombatState = InCombatStates.Stuck;
                CurrMode = AttackModes.InCombat;
                break;
        }
    }

    /// <summary>
    /// Repeats the entry logic each physics step while contact persists, so a player standing
    /// against the boss still starts combat once the Tossed state ends. InCombat, SkyDive and Stuck
    /// are not handled here. For PogoThrust only the floor case applies.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Moving:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreThrusting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Thrusting:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(-1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                    }
                    ProcessedDamage = true;
                }
                break;
            case AttackModes.PreCutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Cutting:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreJumping:
                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PogoThrust:
                if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);
                    if (AttacksCounter < Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[10].Clip);
                    }
                    else if (AttacksCounter >= Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges += 1;
                        CurrMode = AttackModes.Moving ;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Like OnCollisionStay but for trigger contact. These entry branches do not check for Tossed,
    /// so a knocked-back player still inside the trigger starts combat again.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Moving:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreThrusting:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Thrusting:
                if (Detektor.gameObject == PlayerS && ProcessedDamage == false)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[26].ParamValue), new Vector3(-1f, 1.5f, 0f), Values[9].ParamValue);
                            break;
                    }
                    ProcessedDamage = true;
                }
                break;
            case AttackModes.PreCutting:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.Cutting:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PreJumping:
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;
                    StopAllCoroutines();
                    StartCombatRepelM();
                    Amminator.Play(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }
                break;
            case AttackModes.PogoThrust:
                if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);
                    if (AttacksCounter < Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[10].Clip);
                    }
                    else if (AttacksCounter >= Mathf.FloorToInt(Values[17].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges += 1;
                        CurrMode = AttackModes.Moving ;
                    }
                }
                break;
        }
    }

    // Use this for initialization
    void Start () {
        // PrevAttack is cleared so the first pick of any attack passes CheckIfAttackIsNotPrev.
        PrevAttack = AttackModers.None;
        // PlayerS is found first, because the movement and health components below are read from
        // it.
        PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();
        HealthScript = this.GetComponent<BossHealthPointsScript>();
        ObjectPool.CreatePool(DoubleJumpFab);
        CurrSpeed = 1;
        // Values[14] and Values[16] must floor to nonzero integers here, or the integer division
        // throws. With CurrSpeed set to 1 just above, the first threshold sits one step below
        // MaxHp.
        ComparationValue = HealthScript.MaxHp - ((HealthScript.MaxHp / Mathf.FloorToInt(Values[14].ParamValue)) * CurrSpeed);
        SameChargeThresh = HealthScript.MaxHp / Mathf.FloorToInt(Values[16].ParamValue);
        NumberOfCharges = 0;
        AttacksCounter = 0;
        Spritter = this.GetComponent<tk2dSprite>();
        Amminator = this.GetComponent<tk2dSpriteAnimator>();
        // Pools every projectile prefab, so the ObjectPool.Spawn calls in CuttingMethod can reuse
        // instances.
        for (int a = 0; a < Projectiles.Length; a++)
        {
            ObjectPool.CreatePool(Projectiles[a]);
        }
        
        EffectLight = BlockEffects.GetComponent<Light>();
        EffectsParticles = BlockEffects.GetComponent<ParticleSystem>();
    }
	
	void FixedUpdate () {
	
	}

    /// <summary>
    /// While the player is alive the state machine runs. Once the player's health is 0 or less, a
    /// one-time reset puts the boss back in Idling: sprite unflipped vertically, gravity on, x and
    /// rotation frozen, rotation zeroed, idle clip playing. The CurrMode check stops that reset
    /// from repeating every frame.
    /// </summary>
    void Update()
    {
        if (PlayerHealth.CurrentHealth > 0)
        {
            OverManagermethod();
        }
        else if (CurrMode != AttackModes.Idling)
        {
            if (Spritter.FlipY == true)
            {
                Spritter.FlipY = false;
            }
            base.GetComponent<Rigidbody>().useGravity = true;
            base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
            this.transform.rotation = Quaternion.Euler(Vector3.zero);
            StopAllCoroutines();
            Trackingtong.MakeAnimPlay(Amminator, Anims[0].Text);
            CurrMode = AttackModes.Idling;
        }
    }

    private void OverManagermethod()
    {
        // Written first, so every deadline check in this frame's handlers compares against the
        // current time.
        Values[34].ParamValue = Time.time;
        // Colliders, tag and Defending are set for the mode before the handler runs. The
        // constraints and visuals after the switch then reflect any mode change made during this
        // frame.
        CapsuleForThrustManager();
        BoolsManagerMethod();
        CombatLeavingM();
        switch (CurrMode)
        {
            case AttackModes.Idling:
                IdlingMethod();
                break;
            case AttackModes.InCombat:
                HoldTheXerM();
                InCombatMethod();
                break;
            case AttackModes.InternState:
                HoldTheXerM();
                InternStateM();
                break;
            case AttackModes.OutOfBoundsIntern:
                HoldTheXerM();
                InternState2M();
                break;
            case AttackModes.Moving:
                MovingMethod();
                break;
            case AttackModes.PreThrusting:
                HoldTheXerM();
                PreThrustingMethod();
                break;
            case AttackModes.Thrusting:
                PlayerCombatFailsafeM(); //Was getting stuck, apparently…
                ThrustingMethod();
                break;
            case AttackModes.PreJumping:
                HoldTheXerM();
                JumpingPrepMethod();
                break;
            case AttackModes.PreCutting:
                HoldTheXerM();
                CuttingPrepMethod();
                break;
            case AttackModes.Cutting:
                HoldTheXerM();
                CuttingMethod();
                break;
            case AttackModes.PogoJump:
                PlayerCombatFailsafeM();
                PogoJumpingMethod();
                break;
            case AttackModes.PogoThrust:
                PlayerCombatFailsafeM();//Was getting stuck, apparently…
                PogoThrustMethod();
                break;
            case AttackModes.HighJump:
                PlayerCombatFailsafeM();
                HighJumpMethod();
                break;
            case AttackModes.SkyDive:
                PlayerCombatFailsafeM();//Was getting stuck, apparently…
                SkyDiveMethod();
                break;
            case AttackModes.Stuck:
                HoldTheXerM();
                StuckMethod();
                break;
        }
        RigidbodyConstraintsM();
        AngerReduxingM();
        AngrySmokePartM();
        AngryColorerM();
        BalloonsManagerM();
    }

    /// <summary>
    /// Used during dashes, jumps and dives, when the boss is not in close combat. A player left in
    /// the Fighting state is put back to Exploring so they are not held in the fight stance.
    /// </summary>
    private void PlayerCombatFailsafeM()
    {
        if (Explorer != null)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
    }
    /// <summary>
    /// Chooses which balloon to show, in priority order. Stuck, or an InCombat substate of Stuck or
    /// Stunned, shows the vulnerable balloon. PogoThrust hides both. Everything else shows the
    /// angry balloon while CurrentAnger is above zero.
    /// </summary>
    private void BalloonsManagerM()
    {
        if (CurrMode == AttackModes.Stuck)
        {
            Trackingtong.ActionIconEnabler(VulnerableBalloon, true);
            Trackingtong.ActionIconEnabler(AngryBalloon, false);
        }
        else if (CurrMode == AttackModes.InCombat)
        {
            if (CurrCombatState == InCombatStates.Stuck || CurrCombatState == InCombatStates.Stunned)
            {
                Trackingtong.ActionIconEnabler(VulnerableBalloon, true);
                Trackingtong.ActionIconEnabler(AngryBalloon, false);
            }
            else
            {
                if (CurrentAnger > 0f)
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, true);
                }
                else
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, false);
                }
            }
        }
        else if (CurrMode == AttackModes.PogoThrust)
        {
            Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
            Trackingtong.ActionIconEnabler(AngryBalloon, false);
        }
        else
        {
            if (CurrentAnger > 0f)
            {
                Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                Trackingtong.ActionIconEnabler(AngryBalloon, true);
            }
            else
            {
                Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                Trackingtong.ActionIconEnabler(AngryBalloon, false);
            }
        }
    }

    /// <summary>
    /// InverseLerp clamps to the range 0 to 1. With Values[52] at 10 and anger at 5 the tint is
    /// halfway between white and AngryColor, and at 10 or more it is fully AngryColor.
    /// </summary>
    public void AngryColorerM()
    {
        this.Spritter.color = Color.Lerp(Color.white, this.AngryColor, Mathf.InverseLerp(0f, Values[52].ParamValue, CurrentAnger));
    }

    /// <summary>
    /// On the first angry frame the system is only started. From the next frame on, the emission
    /// rate follows anger, up to Values[54] at Values[52]. When anger reaches 0, emission drops to
    /// 0 and the live particles are paused and cleared.
    /// </summary>
    public void AngrySmokePartM()
    {
        if (CurrentAnger > 0f)
        {
            if (!this.AngryParticler.isPlaying)
            {
                this.AngryParticler.Play();
            }
            else
            {
                this.AngryParticler.emissionRate = Mathf.Lerp(0f, Values[54].ParamValue, Mathf.InverseLerp(0f, Values[52].ParamValue, CurrentAnger));
            }
        }
        else if (this.AngryParticler.isPlaying)
        {
            if (this.AngryParticler.emissionRate > 0f)
            {
                this.AngryParticler.emissionRate = 0f;
            }
            if (this.AngryParticler.IsAlive())
            {
                this.AngryParticler.Pause();
                this.AngryParticler.Clear();
            }
        }
    }

    /// <summary>
    /// Anger only decays outside InCombat and Stuck. It can go slightly below zero for one frame
    /// before being clamped: 0.1 left at a rate of 2 over a 0.1 s frame gives -0.1, and the next
    /// frame sets it to 0.
    /// </summary>
    public void AngerReduxingM()
    {
        if (CurrMode != AttackModes.InCombat && CurrMode != AttackModes.Stuck)
        {
            if (this.CurrentAnger > 0f)
            {
                this.CurrentAnger -= Values[53].ParamValue * Time.deltaTime;
            }
            else
            {
                this.CurrentAnger = 0f;
            }
        }
    }

    /// <summary>
    /// CurrSpeed reaches 4 after three speed-ups. From then on MovingMethod keeps the trail active.
    /// </summary>
    private void ActivateRendererIfLastLeg()
    {
        if (CurrSpeed >= 4)
        {
            MakeRenderT(true);
        }
    }

    /// <summary>
    /// Overrides any x motion from physics each frame, so the boss stays at HoldX while y still
    /// follows gravity.
    /// </summary>
    private void HoldTheXerM()
    {
        this.transform.position = new Vector3(this.HoldX, this.transform.position.y, this.transform.position.z);
    }

    /// <summary>
    /// Rewritten every frame, so constraints set elsewhere during the frame, such as in ChargeEndM,
    /// last only until here. x is frozen only in InCombat.
    /// </summary>
    private void RigidbodyConstraintsM()
    {
        if (CurrMode == AttackModes.InCombat)
        {
            base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
        }
        else
        {
            base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
        }
    }

    /// <summary>
    /// Reached after a cutting run ends on the side he is already standing on, which set a deadline
    /// with StartChargeTime. When that deadline passes, ChargeEndM picks the next attack.
    /// Horizontal velocity is zeroed but he still falls.
    /// </summary>
    private void IdlingMethod()
    {
        CheckIfFlip();
        this.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.GetComponent<Rigidbody>().velocity.y, 0f);
        if (Values[34].ParamValue > Values[32].ParamValue && PlayerHealth.CurrentHealth > 0)
        {
            ChargeEndM();
        }
    }

    /// <summary>
    /// Values[41] is a later deadline than Values[32]. Once it passes, a player still in the
    /// Fighting state is released to Exploring, unless the boss has been pulled back into combat.
    /// The flag is then cleared so this runs once per exit.
    /// </summary>
    private void CombatLeavingM()
    {
        if (CombatLeaved)
        {
            if (Values[34].ParamValue > Values[41].ParamValue)
            {
                if (CurrMode != AttackModes.InCombat)
                {
                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
                CombatLeaved = false;
            }
        }
    }

    /// <summary>
    /// Leaves close combat only strictly inside the arena. Otherwise OutOfBoundCombatLeaver takes
    /// over. The new CurrStand is the side away from the player: a player at or left of the boss
    /// sends him to the right. InternStateM then waits for Values[32] and returns to PreState.
    /// </summary>
    private void MakeCombatLeaveM()
    {
        if (this.transform.position.x > MinX)
        {
            if (this.transform.position.x < MaxX)
            {
                if (PreState == AttackModes.Stuck) //I could glitch and make the kid be stuck for all the time if I take this out
                {
                    Values[34].ParamValue = Time.time;
                    Values[33].ParamValue = Values[34].ParamValue;
                    Values[32].ParamValue = Values[33].ParamValue;
                    Values[41].ParamValue = Values[32].ParamValue + Values[40].ParamValue;
                }
                else
                {
                    // Not stuck before: the pause is Values[2] seconds, and the player release
                    // comes Values[40] seconds after that. With Values[2] at 1 and Values[40] at 2
                    // at time 10, the deadlines are 11 and 13.
                    Values[34].ParamValue = Time.time;
                    Values[33].ParamValue = Values[34].ParamValue;
                    Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
                    Values[41].ParamValue = Values[32].ParamValue + Values[40].ParamValue;
                }
                if (PlayerS.transform.position.x <= this.transform.position.x)
                {
                    CurrStand = StandingPos.Right;
                }
                else
                {
                    CurrStand = StandingPos.Left;
                }
                CombatLeaved = true;
                CurrMode = AttackModes.InternState;
            }
            else
            {
                OutOfBoundCombatLeaver();
            }
        }
        else
        {
            OutOfBoundCombatLeaver();
        }
    }

    /// <summary>
    /// Used when a stun ends. It differs from MakeCombatLeaveM in three ways: the player release
    /// delay is halved, the player is set to Exploring at once, and the boss goes straight to
    /// Moving instead of the intern pause.
    /// </summary>
    private void MakeCombatLeave2M()
    {
        if (this.transform.position.x > MinX)
        {
            if (this.transform.position.x < MaxX)
            {
                if (PreState == AttackModes.Stuck) //I could glitch and make the kid be stuck for all the time if I take this out
                {
                    Values[34].ParamValue = Time.time;
                    Values[33].ParamValue = Values[34].ParamValue;
                    Values[32].ParamValue = Values[33].ParamValue;
                    Values[41].ParamValue = Values[32].ParamValue + (Values[40].ParamValue * 0.5f);
                }
                else
                {
                    Values[34].ParamValue = Time.time;
                    Values[33].ParamValue = Values[34].ParamValue;
                    Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
                    Values[41].ParamValue = Values[32].ParamValue + (Values[40].ParamValue * 0.5f);
                }
                if (PlayerS.transform.position.x <= this.transform.position.x)
                {
                    CurrStand = StandingPos.Right;
                }
                else
                {
                    CurrStand = StandingPos.Left;
                }
                CombatLeaved = true;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrMode = AttackModes.Moving ;
            }
            else
            {
                OutOfBoundCombatLeaver();
            }
        }
        else
        {
            OutOfBoundCombatLeaver();
        }
    }

    /// <summary>
    /// Leaving combat at or past an arena edge. Running away is impossible there, so he waits
    /// Values[50] seconds in OutOfBoundsIntern on the resting clip. The stunned flag decides
    /// whether InternState2M then attacks at once or returns to the normal charge choice.
    /// </summary>
    private void OutOfBoundCombatLeaver()
    {
        Values[32].ParamValue = Time.time + Values[50].ParamValue;
        Trackingtong.MakeAnimPlay(Amminator, Anims[0].Text);
        if (CurrCombatState == InCombatStates.Stunned)
        {
            OutBoundsStunned = true;
        }
        else
        {
            OutBoundsStunned = false;
        }
        CurrMode = AttackModes.OutOfBoundsIntern;
    }

    /// <summary>
    /// Runs each frame in close combat. The trail is turned off, horizontal motion stopped, the
    /// sprite faces the player, the current substate runs, and finally the failsafe checks whether
    /// combat should end.
    /// </summary>
    private void InCombatMethod()
    {
        MakeRenderT(false);
        this.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.GetComponent<Rigidbody>().velocity.y, 0f);
        MoveVector = Vector3.zero;
        CheckIfFlip();
        switch (CurrCombatState)
        {
            case InCombatStates.Awaiting:
                CombatWaitingM();
                break;
            case InCombatStates.Stuck:
                CombatStuck();
                break;
            case InCombatStates.Hinting:
                CombatHintingM();
                break;
            case InCombatStates.Attacking:
                CombatAttackingM();
                break;
            case InCombatStates.Stunned:
                CombatStunnedM();
                break;
        }
        CombatFailsafeM();
    }

    private void CombatFailsafeM()
    {
        // Fraction of the current clash window that has passed. With a start of 10, a deadline of
        // 12 and a time of 10.8 it is 0.4. Above 0.35, a player no longer in the Fighting state
        // makes the boss leave combat.
        float FloatMarker = Mathf.InverseLerp(Values[33].ParamValue, Values[32].ParamValue, Time.time);
        if (FloatMarker > 0.35f && Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            MakeCombatLeaveM();
        }
    }

    private void CombatStunnedM()
    {
        // Defending is turned off during the stun so the player's hits land.
        if (HealthScript.Defending)
        {
            HealthScript.Defending = !HealthScript.Defending;
        }
        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            MakeCombatLeave2M();
        }
        else
        {
            // Anger is held at Values[52] for the whole stun, so it starts decaying from its
            // maximum after he leaves.
            CurrentAnger = Values[52].ParamValue;
            if (!Amminator.IsPlaying(Anims[20].Text))
            {
                Amminator.Play(Anims[20].Text);
            }
        }
    }

    /// <summary>
    /// Waits until the attack clip reaches its hit frame: rounded Values[35] for the horizontal
    /// attack, rounded Values[36] for the vertical one. The hit is then resolved once. The vertical
    /// attack also catches an airborne player, while the horizontal one misses him. After the hit,
    /// the completion delegate decides what follows.
    /// </summary>
    private void CombatAttackingM()
    {
        if (!CombatProcessed)
        {
            PreAnim = Anims[0].Text;
            int CallingFrame = 0;
            List<Explore_Movement.PlayerBattleStates> DetectAreas = new List<Explore_Movement.PlayerBattleStates>();
            switch (CombatAttack)
            {
                case CloseCombatAttacks.HorizontalAttack:
                    CallingFrame = Mathf.RoundToInt(Values[35].ParamValue);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
                    break;
                case CloseCombatAttacks.VerticalAttack:
                    CallingFrame = Mathf.RoundToInt(Values[36].ParamValue);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Airborne);
                    break;
            }
            if (Amminator.CurrentFrame >= CallingFrame)
            {
                ProcessAttackM(DetectAreas);
                CombatProcessed = true;
            }
        }
        else
        {
            Amminator.AnimationCompleted = CombatAttackingDelgatoria;
        }
    }

    /// <summary>
    /// If the player's battle state is in the list, the attack connects. A defending player who is
    /// not countering loses Round(Values[24]) shield durability. A countering player stuns the
    /// boss. An undefended player takes damage and is tossed. If the state is not in the list, the
    /// player has dodged and gains Values[39] stamina.
    /// </summary>
    private void ProcessAttackM(List<Explore_Movement.PlayerBattleStates> DetectAreas)
    {
        bool PlayerIsDumb = false;
        for (int a = 0; a < DetectAreas.Count; a++)
        {
            if (DetectAreas[a] == Explorer.CurrBattleState)
            {
                PlayerIsDumb = true;
                break;
            }
        }
        if (PlayerIsDumb)
        {
            int MinHeathVal = Mathf.RoundToInt(Values[24].ParamValue);
            if (Explorer.Defending)
            {
                if (!Explorer.Countering)
                {
                    ShieldDamagingM(MinHeathVal);
                    Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[13].Clip);
                }
                else
                {
                    StunMeM();
                }
            }
            else
            {
                DamageHimM();
                Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[0].Clip);
            }
        }
        else
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[39].ParamValue);
            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[13].Clip);
        }
    }

    /// <summary>
    /// Runs when the attack clip finishes. A landed hit ends combat. A blocked or dodged attack
    /// restarts the clash timer with the resting clip and returns to Awaiting.
    /// </summary>
    void CombatAttackingDelgatoria(tk2dSpriteAnimator Minatoriat, tk2dSpriteAnimationClip Clippert)
    {
        if (HittedHim)
        {
            MakeCombatLeaveM();
        }
        else
        {
            StartCombatRepelM();
            Amminator.Play(Anims[0].Text);
            CurrCombatState = InCombatStates.Awaiting;
        }
    }

    private void DamageHimM()
    {
        // FlipX false means he faces right, so the push goes to +x with equal lift.
        if (Spritter.FlipX == false)
        {
            PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(1f, 1f, 0f), Values[9].ParamValue);
        }
        else
        {
            PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(-1f, 1f, 0f), Values[9].ParamValue);
        }
        HittedHim = true;
    }

    /// <summary>
    /// A counter gives the player half of Values[39] stamina, rounded down (7 gives 3), plays
    /// player sound 11 and sets a stun deadline drawn at random between Values[37] and Values[38].
    /// </summary>
    void StunMeM()
    {
        ShieldCounterPartsM(Values[39].ParamValue * 0.5f);
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
        Values[34].ParamValue = Time.time;
        Values[33].ParamValue = Values[34].ParamValue;
        Values[32].ParamValue = Values[33].ParamValue + Random.Range(Values[37].ParamValue, Values[38].ParamValue);
        CurrCombatState = InCombatStates.Stunned;
    }

    public void ShieldCounterPartsM(float StaminaRegenAmount)
    {
        float RegenAmount = Mathf.Floor(StaminaRegenAmount);
        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingNoLettersM(RegenAmount);
        var OverShieldTing = this.PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>();
        OverShieldTing.MakeCounterEffects();
    }

    private void ShieldDamagingM(int Damager)
    {
        var OverShieldTing = this.PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>();
        // The shield loses the full damage value with no multiplier. PlayerDamageAndToss instead
        // triples the damage against a shield.
        OverShieldTing.ShieldDuability -= Damager;
    }

    /// <summary>
    /// While the hint clip plays, each player attack triggers one block clip chosen from Anims[1]
    /// to Anims[3]. LimitedAnim stays set until the player is back in Selecting and not attacking.
    /// When the current clip finishes, CombatHintingDelgator starts the attack that was hinted.
    /// </summary>
    private void CombatHintingM()
    {
        if (this.Explorer.IsAttacking && !this.LimitedAnim && this.Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && this.Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack && !this.Amminator.IsPlaying(this.Anims[1].Text) && !this.Amminator.IsPlaying(this.Anims[2].Text) && !this.Amminator.IsPlaying(this.Anims[3].Text) && !this.Amminator.IsPlaying(this.Anims[4].Text))
        {
            this.LimitedAnim = true;
            // The integer overload of Random.Range excludes the upper bound, so num is 1, 2 or 3.
            int num = Random.Range(1, 4);
            this.Amminator.Play(this.Anims[num].Text);
            this.EffectsParticlesMethod();
        }
        else if (!this.Explorer.IsAttacking && this.Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            this.LimitedAnim = false;
        }
        this.AcceleratorMethod();
        this.Amminator.AnimationCompleted = this.CombatHintingDelgator;
    }

    /// <summary>
    /// Plays the attack clip that matches the hint, clears the per-swing flags and hands control to
    /// CombatAttackingM.
    /// </summary>
    private void CombatHintingDelgator(tk2dSpriteAnimator Minatoriax, tk2dSpriteAnimationClip Clippert)
    {
        switch (this.CombatAttack)
        {
            case CloseCombatAttacks.HorizontalAttack:
            {
                this.Amminator.Play(this.Anims[11].Text);
                break;
            }
            case CloseCombatAttacks.VerticalAttack:
            {
                this.Amminator.Play(this.Anims[12].Text);
                break;
            }
        }
        this.CombatProcessed = false;
        this.HittedHim = false;
        this.CurrCombatState = InCombatStates.Attacking ;
    }

    private void MakeCloseAttackHintM()
    {
        int CombatRandie;
        // Results 0 and 1 pick the horizontal attack and 2 to 4 the vertical one. Any other result
        // keeps the previous CombatAttack. The hint clip is Anims[18] or Anims[19] to match.
        CombatRandie = Trackingtong.RandomizerMethod(5, 0, 25000, 0);
        switch (CombatRandie)
        {
            case 0:
                this.CombatAttack = CloseCombatAttacks.HorizontalAttack;
                break;
            case 1:
                this.CombatAttack = CloseCombatAttacks.HorizontalAttack;
                break;
            case 2:
                this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;
            case 3:
                this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;
            case 4:
                this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;
        }
        switch (this.CombatAttack)
        {
            case CloseCombatAttacks.HorizontalAttack:
            {
                this.Amminator.Play(this.Anims[18].Text);
                break;
            }
            case CloseCombatAttacks.VerticalAttack:
            {
                this.Amminator.Play(this.Anims[19].Text);
                break;
            }
        }
        this.CurrCombatState = InCombatStates.Hinting;
    }

    /// <summary>
    /// Combat that began while he was stuck. Defending is off so hits land, and combat is left when
    /// the deadline passes. Each player attack plays the hurt clip Anims[5] once. PreAnim points at
    /// Anims[13], so CombatAnimsDelgater returns him to the stuck clip after each hurt clip.
    /// </summary>
    private void CombatStuck()
    {
        if (this.HealthScript.Defending)
        {
            this.HealthScript.Defending = !this.HealthScript.Defending;
        }
        if (this.Values[34].ParamValue > this.Values[32].ParamValue)
        {
            this.MakeCombatLeaveM();
        }
        else
        {
            this.PreAnim = this.Anims[13].Text;
            if (!this.Amminator.IsPlaying(this.Anims[5].Text))
            {
                if (this.Explorer.IsAttacking && !this.LimitedAnim && this.Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && this.Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
                {
                    this.LimitedAnim = true;
                    this.Amminator.Play(this.Anims[5].Text);
                }
                if (this.Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    this.LimitedAnim = false;
                }
            }
            else if (this.Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
            {
                this.LimitedAnim = false;
            }
            this.AcceleratorMethod();
            this.Amminator.AnimationCompleted = this.CombatAnimsDelgater;
        }
    }

    public void DoDamageAnimsM()
    {
        // Same effect as the hurt reaction in CombatStuck: sets the latch and plays Anims[5].
        LimitedAnim = true;
        this.Amminator.Play(this.Anims[5].Text);
    }

    /// <summary>
    /// Guards with Defending on until the clash deadline. Then an angry boss attacks straight away,
    /// choosing horizontal or vertical like MakeCloseAttackHintM, while a calm boss first plays a
    /// hint. Until the deadline it blocks player attacks with random block clips. Against a
    /// Bursting player it blocks without checking IsAttacking or the HUD selection.
    /// </summary>
    private void CombatWaitingM()
    {
        if (!this.HealthScript.Defending)
        {
            this.HealthScript.Defending = !this.HealthScript.Defending;
        }
        if (this.Values[34].ParamValue > this.Values[32].ParamValue)
        {
            if (this.CurrentAnger > 0f)
            {
                int CombatRandie;
                CombatRandie = Trackingtong.RandomizerMethod(5, 0, 25000, 0); //Random Selection
                switch (CombatRandie)
                {
                    case 0:
                        this.CombatAttack = CloseCombatAttacks.HorizontalAttack;
                        break;
                    case 1:
                        this.CombatAttack = CloseCombatAttacks.HorizontalAttack;
                        break;
                    case 2:
                        this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;
                    case 3:
                        this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;
                    case 4:
                        this.CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;
                }
                switch (CombatAttack)
                {
                    case CloseCombatAttacks.HorizontalAttack:
                        {
                            // 0xb and 0xc are indexes 11 and 12, the same attack clips that
                            // CombatHintingDelgator plays.
                            this.Amminator.Play(this.Anims[0xb].Text);
                            break;
                        }
                    case CloseCombatAttacks.VerticalAttack:
                        {
                            this.Amminator.Play(this.Anims[0xc].Text);
                            break;
                        }
                }
                this.CombatProcessed = false;
                this.HittedHim = false;
                this.CurrCombatState = InCombatStates.Attacking;
            }
            else
            {
                MakeCloseAttackHintM();
            }
        }
        else
        {
            Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
            PreAnim = Anims[0].Text;
            if (!Amminator.IsPlaying(Anims[1].Text) && !Amminator.IsPlaying(Anims[2].Text) && !Amminator.IsPlaying(Anims[3].Text) && !Amminator.IsPlaying(Anims[4].Text))
            {
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
                {
                    if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
                    {
                        DoBlockingAnimsM();
                    }
                }
                else
                {
                    if (!LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                    {
                        DoBlockingAnimsM();
                    }
                }
                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }
            else
            {
                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }
            // Checked here each waiting frame, so a health drop caused by the player's hits speeds
            // the boss up while the fight is still in progress.
            AcceleratorMethod();
            Amminator.AnimationCompleted = CombatAnimsDelgater;
        }
    }
    //BlockingAnims
    public void DoBlockingAnimsM()
    {
        LimitedAnim = true;
        // Picks clip 1, 2 or 3, since the upper bound is excluded. EffectsParticlesMethod then
        // flashes the block effect on the side he faces.
        int AnimVal = UnityEngine.Random.Range(1, 4);
        Amminator.Play(Anims[AnimVal].Text);
        EffectsParticlesMethod();
    }

    private void CombatRepelM()
    {
        int ComRandie;
        ComRandie = UnityEngine.Random.Range(0, 100);
        if (ComRandie <= 50)
        {
            MakeIfNotPlaying(Anims[11].Text);
            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(1f, 1f, 0f), Values[9].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(-1f, 1f, 0f), Values[9].ParamValue);
            }
        }
        if (ComRandie > 50)
        {
            MakeIfNotPlaying(Anims[12].Text);
            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(1f, 0f, 0f), Values[9].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(-1f, 0f, 0f), Values[9].ParamValue);
            }
        }
        if (PreState == AttackModes.Stuck)
        {
            Values[34].ParamValue = Time.time;
            Values[33].ParamValue = Values[34].ParamValue;
            Values[32].ParamValue = Values[33].ParamValue + 0.3f;
        }
        else
        {
            Values[34].ParamValue = Time.time;
            Values[33].ParamValue = Values[34].ParamValue;
            Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
        }
        CurrMode = AttackModes.InternState;
    }

    private void OldCombatM()
    {
        base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
        CheckIfFlip();

        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            CombatRepelM();
        }
        else
        {
            if (HealthScript.Defending)
            {
                Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
                PreAnim = Anims[0].Text;
                if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && !Amminator.IsPlaying(Anims[1].Text) && !Amminator.IsPlaying(Anims[2].Text) && !Amminator.IsPlaying(Anims[3].Text) && !Amminator.IsPlaying(Anims[4].Text))
                {
                    LimitedAnim = true;
                    int AnimVal = UnityEngine.Random.Range(1, 4);
                    Amminator.Play(Anims[AnimVal].Text);
                    EffectsParticlesMethod();
                }
                else if (!Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    LimitedAnim = false;
                }
            }
            else
            {
                PreAnim = Anims[13].Text;
                if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && !Amminator.IsPlaying(Anims[5].Text))
                {
                    LimitedAnim = true;
                    Amminator.Play(Anims[5].Text);
                }
                else if (!Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    LimitedAnim = false;
                }
            }
            AcceleratorMethod();
            Amminator.AnimationCompleted = CombatAnimsDelgater;
        }
    }

    /// <summary>
    /// Short pause after a contact or a combat exit, holding PreAnim. Once Values[32] passes he
    /// resumes PreState. A saved Stuck becomes Moving. A saved cutting mode gets a fresh Values[11]
    /// window, so the next cut waits a full interval.
    /// </summary>
    private void InternStateM()
    {
        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            if (PreState == AttackModes.Stuck)
            {
                PreState = AttackModes.Moving ;
                CurrMode = PreState;
            }
            else
            {
                if (PreState == AttackModes.Cutting || PreState == AttackModes.PreCutting)
                {
                    RestartCuttingTimeM();
                }
                CurrMode = PreState;
            }
        }
        else if (!Amminator.IsPlaying(PreAnim))
        {
            Amminator.Play(PreAnim);
        }
    }

    /// <summary>
    /// Nothing happens until the Values[50] wait ends. Not stunned: an attack is rolled
    /// immediately. Stunned: the resting clip is forced, and on the following frame, once it is
    /// confirmed playing, ChargeEndM chooses normally.
    /// </summary>
    private void InternState2M()
    {
        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            if (OutBoundsStunned == false)
            {
                OutBoundsSuddenEnderM();
            }
            else
            {
                if (Amminator.IsPlaying(Anims[0].Text))
                {
                    base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
                    ChargeEndM();
                }
                MakeIfNotPlaying(Anims[0].Text);
                HoldX = this.transform.position.x;
            }
        }
    }

    private void OutBoundsSuddenEnderM()
    {
        // Results 0–1 start a thrust, 2–3 a cutting run and 4–5 a pogo jump. If the rolled attack
        // repeats PrevAttack, or the result is outside those cases, the mode stays
        // OutOfBoundsIntern. The deadline has already passed, so the next frame rolls again.
        int Decider = Trackingtong.RandomizerMethod(6, 0, 60000, 0);
        if (Decider == 0 || Decider == 1)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
            {
                ProcessedDamage = false;
                CurrMode = AttackModes.Thrusting;
            }
        }
        else if (Decider == 2 || Decider == 3)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
            {
                AttacksCounter = 0;
                CurrMode = AttackModes.PreCutting;
                Amminator.Play(Anims[21].Text);
            }
        }
        else if (Decider == 4 || Decider == 5)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
            {
                AttacksCounter = 0;
                // The pogo peak rises with CurrSpeed: Values[27] plus Values[28] times CurrSpeed
                // above the current y.
                JumpTop = this.transform.position.y + (Values[27].ParamValue + (Values[28].ParamValue * CurrSpeed));
                CurrMode = AttackModes.PogoJump;
            }
        }
        StopAllCoroutines();
    }

    private void EffectsParticlesMethod()
    {
        // The block flash sits on the collider edge he faces, 0.1 lower in z, and turns to 270 or
        // 90 degrees about y to point outward.
        if (Spritter.FlipX)
        {
            BlockEffects.transform.position = new Vector3(NonCaps.bounds.min.x, transform.position.y, transform.position.z - 0.1f);
            BlockEffects.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
        }
        else
        {
            BlockEffects.transform.position = new Vector3(NonCaps.bounds.max.x, transform.position.y, transform.position.z - 0.1f);
            BlockEffects.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
        float EffectRNG1;
        // Each channel is drawn independently between the two effect colours. With red values of
        // 0.2 and 0.8, red falls anywhere in between.
        EffectRNG1 = Random.Range(EffectColor1.r, EffectColor2.r);
        float EffectRNG2;
        EffectRNG2 = Random.Range(EffectColor1.g, EffectColor2.g);
        float EffectRNG3;
        EffectRNG3 = Random.Range(EffectColor1.b, EffectColor2.b);
        EffectLight.color = new Color(EffectRNG1,EffectRNG2,EffectRNG3,1.0f);
        EffectLight.intensity = LightIntesity;
        EffectsParticles.Play();
    }

    /// <summary>
    /// CurrStand is the edge he runs to. Far from it he accelerates toward it at Values[1], with
    /// the running clip and step sounds. Within Values[43] of it he keeps pushing without changing
    /// clip. At or past it he stops, faces back into the arena, locks HoldX, starts the Values[2]
    /// wait once, and calls ChargeEndM once the resting clip plays and the deadline has passed.
    /// </summary>
    private void MovingMethod()
    {
        ActivateRendererIfLastLeg();
        switch (CurrStand)
        {
            case StandingPos.Left:
                if (this.transform.position.x <= MinX)
                {
                    Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
                    if (Started == false)
                    {
                        StartChargeTime();
                        Started = true;
                    }
                    // On the arrival frame the running clip is usually still playing. ChargeEndM
                    // therefore waits at least until the next frame, after MakeIfNotPlaying has
                    // switched to Anims[0].
                    if (Amminator.IsPlaying(Anims[0].Text))
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
                        if (Values[34].ParamValue > Values[32].ParamValue)
                        {
                            ChargeEndM();
                        }
                    }
                    FlipperUnflipper(false);
                    MakeIfNotPlaying(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
                else if (this.transform.position.x > MinX + Values[43].ParamValue)
                {
                    RunningStepSoundM();
                    // Force is added only while the speed toward MinX is below Values[1]. Speed is
                    // capped near that value and can overshoot by one step. ForceMode.Acceleration
                    // ignores the rigidbody's mass.
                    if (base.GetComponent<Rigidbody>().velocity.x > -Values[1].ParamValue)
                    {
                        base.GetComponent<Rigidbody>().AddForce(Vector3.left * Values[1].ParamValue, ForceMode.Acceleration);
                    }
                    FlipperUnflipper(true);
                    MakeIfNotPlaying(Anims[10].Text);
                    Started = false;
                }
                else
                {
                    if (base.GetComponent<Rigidbody>().velocity.x > -Values[1].ParamValue)
                    {
                        base.GetComponent<Rigidbody>().AddForce(Vector3.left * Values[1].ParamValue, ForceMode.Acceleration);
                    }
                }
                break;
            case StandingPos.Right:
                if (this.transform.position.x >= MaxX)
                {
                    Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
                    if (Started == false)
                    {
                        StartChargeTime();
                        Started = true;
                    }
                    if (Amminator.IsPlaying(Anims[0].Text))
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
                        if (Values[34].ParamValue > Values[32].ParamValue)
                        {
                            ChargeEndM();
                        }
                    }
                    FlipperUnflipper(true);
                    MakeIfNotPlaying(Anims[0].Text);
                    HoldX = this.transform.position.x;
                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
                else if (this.transform.position.x < MaxX - Values[43].ParamValue)
                {
                    RunningStepSoundM();
                    if (base.GetComponent<Rigidbody>().velocity.x < Values[1].ParamValue)
                    {
                        base.GetComponent<Rigidbody>().AddForce(Vector3.right * Values[1].ParamValue, ForceMode.Acceleration);
                    }
                    FlipperUnflipper(false);
                    MakeIfNotPlaying(Anims[10].Text);
                    Started = false;
                }
                else
                {
                    if (base.GetComponent<Rigidbody>().velocity.x < Values[1].ParamValue)
                    {
                        base.GetComponent<Rigidbody>().AddForce(Vector3.right * Values[1].ParamValue, ForceMode.Acceleration);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Plays the step clip once each time the sprite named by Anims[22] appears, and re-arms when
    /// any other sprite shows. That gives one step sound per loop of the running clip.
    /// </summary>
    private void RunningStepSoundM()
    {
        if (Spritter.CurrentSprite.name == Anims[22].Text)
        {
            if (StepSounded == false)
            {
                Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[1].Clip);
                StepSounded = true;
            }
        }
        else
        {
            StepSounded = false;
        }
    }

    /// <summary>
    /// Faces the far side before the dash: standing Left faces right. The wind-up sound plays only
    /// on the frame the clip is not yet playing. When the clip ends, PreThrustDelegator starts the
    /// dash.
    /// </summary>
    private void PreThrustingMethod()
    {
        switch (CurrStand)
        {
            case StandingPos.Left:
                FlipperUnflipper(false);
                break;
            case StandingPos.Right:
                FlipperUnflipper(true);
                break;
        }
        if (!Amminator.IsPlaying(Anims[9].Text))
        {
            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[2].Clip);
        }
        Amminator.Play(Anims[9].Text);
        Amminator.AnimationCompleted = PreThrustDelegator;
    }

    private void MakeIfNotPlaying(string Anim)
    {
        if (!Amminator.IsPlaying(Anim))
        {
            Amminator.Play(Anim);
        }
    }

    /// <summary>
    /// Dashes at Values[3] toward the opposite edge, with y velocity pinned to Physics.gravity.y.
    /// It stops one eighth of the arena width short of that edge. With MinX 0 and MaxX 16, a Left
    /// dash stops at x 14. It then slows to a sixth of the speed, picks a new side (51 of 100 rolls
    /// give Left) and returns to Moving.
    /// </summary>
    private void ThrustingMethod()
    {
        Amminator.Play(Anims[14].Text);
        Trackingtong.PlayLoopedOnSpecific(this.GetComponent<AudioSource>(), AuClips[3].Clip);
        switch (CurrStand)
        {
            case StandingPos.Left:
                if (this.transform.position.x < MaxX - (MaxX - MinX) / 8)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(Values[3].ParamValue, Physics.gravity.y, 0f);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(Values[3].ParamValue / 6f, base.GetComponent<Rigidbody>().velocity.y, 0f);
                    int StandDecide = UnityEngine.Random.Range(0, 100);
                    if (StandDecide <= 50)
                    {
                        CurrStand = StandingPos.Left;
                    }
                    else
                    {
                        CurrStand = StandingPos.Right;
                    }
                    MakeRenderT(false);
                    CurrMode = AttackModes.Moving ;
                }
                break;
            case StandingPos.Right:
                if (this.transform.position.x > MinX + (MaxX - MinX) / 8)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-Values[3].ParamValue, Physics.gravity.y, 0f);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-(Values[3].ParamValue / 6f), base.GetComponent<Rigidbody>().velocity.y, 0f);
                    int StandDecide = UnityEngine.Random.Range(0, 100);
                    if (StandDecide <= 50)
                    {
                        CurrStand = StandingPos.Left;
                    }
                    else
                    {
                        CurrStand = StandingPos.Right;
                    }
                    MakeRenderT(false);
                    CurrMode = AttackModes.Moving ;
                }
                break;
        }
    }

    /// <summary>
    /// Re-issued every frame until the pre-jump clip completes and PreJumpDelegator picks the jump.
    /// </summary>
    private void JumpingPrepMethod()
    {
        switch (CurrStand)
        {
            case StandingPos.Left:
                FlipperUnflipper(false);
                break;
            case StandingPos.Right:
                FlipperUnflipper(true);
                break;
        }
        Amminator.Play(Anims[8].Text);
        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[4].Clip);
        Amminator.AnimationCompleted = PreJumpDelegator;
    }

    private void CuttingPrepMethod()
    {
        MakeIfNotPlaying(Anims[21].Text);
        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[4].Clip);
        Amminator.AnimationCompleted = PreCuttingDelegator;
    }

    /// <summary>
    /// One cut per Values[11] window: each time the deadline passes, Attacked is re-armed and a new
    /// window starts. While the counter is 0, the projectile prefabs are set up for the current
    /// side. Each cut spawns Projectiles[0] or Projectiles[1] at the offset. After
    /// CeilToInt(Values[17]) cuts and one more window, the run ends.
    /// </summary>
    private void CuttingMethod()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0f, Physics.gravity.y, 0f);
        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            Attacked = false;
            RestartCuttingTimeM();
        }
        else
        {
            if (AttacksCounter == 0)
            {
                switch (CurrStand)
                {
                    case StandingPos.Left:
                        FlipperUnflipper(false);
                        if (CutsOffsetX < 0f)
                        {
                            CutsOffsetX *= -1f;
                        }
                        // These writes change the pooled prefab components themselves, so every
                        // instance spawned afterwards in this run carries this direction, push,
                        // damage and speed.
                        for (int Creston = 0; Creston < Projectiles.Length; Creston++)
                        {
                            if (Projectiles[Creston].GetComponent<tk2dSprite>().FlipX)
                            {
                                Projectiles[Creston].GetComponent<tk2dSprite>().FlipX = false;
                            }
                            var YerCosta = Projectiles[Creston].GetComponent<HorizontalProjectile>();
                            YerCosta.PushVector = new Vector3(1f, 1f, 1f);
                            YerCosta.PushForce = Values[9].ParamValue;
                            YerCosta.Damage = Mathf.FloorToInt(Values[25].ParamValue);
                            YerCosta.Speed = Values[10].ParamValue;
                            YerCosta.Directon = HorizontalProjectile.Directions.Right;
                        }
                        break;
                    case StandingPos.Right:
                        FlipperUnflipper(true);
                        if (CutsOffsetX > 0f)
                        {
                            CutsOffsetX *= -1f;
                        }
                        for (int Polleren = 0; Polleren < Projectiles.Length; Polleren++)
                        {
                            if (Projectiles[Polleren].GetComponent<tk2dSprite>().FlipX == false)
                            {
                                Projectiles[Polleren].GetComponent<tk2dSprite>().FlipX = true;
                            }
                            var YerCosta = Projectiles[Polleren].GetComponent<HorizontalProjectile>();
                            YerCosta.PushVector = new Vector3(-1f, 1f, 1f);
                            YerCosta.PushForce = Values[9].ParamValue;
                            YerCosta.Damage = Mathf.FloorToInt(Values[25].ParamValue);
                            YerCosta.Speed = Values[10].ParamValue;
                            YerCosta.Directon = HorizontalProjectile.Directions.Left;
                        }
                        break;
                }
                
            }
            if (Attacked == false && AttacksCounter < Mathf.CeilToInt(Values[17].ParamValue))
            {
                Attacked = true;
                AttacksCounter += 1;
                // Values 0 to 100 out of 0 to 199 give Projectiles[0] with Anims[17], which is 101
                // of 200 rolls. The rest give Projectiles[1] with Anims[16].
                int RandomFlipio = UnityEngine.Random.Range(0, 200);
                if (RandomFlipio <= 100)
                {
                    MakeIfNotPlaying(Anims[17].Text);
                    Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[12].Clip);
                    ObjectPool.Spawn(Projectiles[0], new Vector3(this.transform.position.x + CutsOffsetX, this.transform.position.y + CutsOffsetY, this.transform.position.z));
                }
                else if (RandomFlipio > 100)
                {
                    MakeIfNotPlaying(Anims[16].Text);
                    Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[12].Clip);
                    ObjectPool.Spawn(Projectiles[1], new Vector3(this.transform.position.x + CutsOffsetX, this.transform.position.y + CutsOffsetY, this.transform.position.z));
                }
            }
            else if (Attacked == false && AttacksCounter >= Mathf.CeilToInt(Values[17].ParamValue))
            {
                // A coin toss picks a side. If it is the side he already stands on, he idles with
                // a Values[2] charge wait. Otherwise he runs to the other edge. Both count as one
                // charge.
                int SeciBahar = UnityEngine.Random.Range(0, 100);
                if (SeciBahar <= 50)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            StartChargeTime();
                            NumberOfCharges += 1;
                            CurrMode = AttackModes.Idling;
                            break;
                        case StandingPos.Right:
                            CurrStand = StandingPos.Left;
                            NumberOfCharges += 1;
                            CurrMode = AttackModes.Moving;
                            break;
                    }
                }
                else
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Right:
                            StartChargeTime();
                            NumberOfCharges += 1;
                            CurrMode = AttackModes.Idling;
                            break;
                        case StandingPos.Left:
                            CurrStand = StandingPos.Right;
                            NumberOfCharges += 1;
                            CurrMode = AttackModes.Moving;
                            break;
                    }
                }
            }
        }
        Amminator.AnimationCompleted = CutsDelegator;
    }

    /// <summary>
    /// Rises with gravity off by moving a fixed fraction, Values[45], of the remaining height each
    /// frame: 5 units below the peak with a fraction of 0.2 moves 1 unit. Within Values[44] of
    /// JumpTop he aims at the player. The thrust vector is never upward, and an upward aim is
    /// replaced by a small downward y before normalising.
    /// </summary>
    private void PogoJumpingMethod()
    {
        MakeIfNotPlaying(Anims[7].Text);
        if (this.transform.position.y < JumpTop - Values[44].ParamValue)
        {
            if (GetComponent<Rigidbody>().useGravity)
            {
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            Vector3 Dutchby = new Vector3(this.transform.position.x, JumpTop, this.transform.position.z);
            this.transform.position = Vector3.Lerp(this.transform.position, Dutchby, Values[45].ParamValue);
        }
        else
        {
            Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
            var Doox = PlayerS.transform.position.x - this.transform.position.x;
            var Doox2 = PlayerS.transform.position.y - this.transform.position.y;
            // Atan2 angle in degrees, shifted into the range 0 to 360. A player straight below
            // gives 270.
            float Rotatio = Mathf.Atan2(Doox2, Doox) * 180 / Mathf.PI;
            if (Rotatio < 0)
            {
                Rotatio += 360;
            }
            Rotter = Mathf.Clamp(Rotter, 225, 315);
            Rotter = Rotatio;
            SpawnDoubleJumpFab(Rotter - 90);
            AirThrustVector = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, this.transform.position.z) - this.transform.position;
            if (AirThrustVector.y > 0)
            {
                AirThrustVector.y = -0.05f;
            }
            AirThrustVector = AirThrustVector.normalized;
            // y is clamped after normalising, so the length can exceed 1. A player level and to
            // the right gives (1, 0) and then (1, -0.25). PogoThrustMethod multiplies this by
            // Values[5].
            AirThrustVector = new Vector3(Mathf.Clamp(AirThrustVector.x, -1f,1f), Mathf.Clamp(AirThrustVector.y, -1f,-0.25f), AirThrustVector.z);
            AttacksCounter++;
            ProcessedDamage = false;
            GetComponent<Rigidbody>().useGravity = true;
            MakeRenderT(true);
            CurrMode = AttackModes.PogoThrust;
        }
    }

    /// <summary>
    /// Velocity is set from AirThrustVector every frame until a floor or leaves contact ends the
    /// thrust in the collision handlers. Those handlers either bounce into another PogoJump or end
    /// the run.
    /// </summary>
    private void PogoThrustMethod()
    {
        MakeIfNotPlaying(Anims[15].Text);
        Trackingtong.PlayLoopedOnSpecific(this.GetComponent<AudioSource>(), AuClips[3].Clip);
        GetComponent<Rigidbody>().velocity = new Vector3(AirThrustVector.x * Values[5].ParamValue, AirThrustVector.y * Values[5].ParamValue, 0f);
    }

    /// <summary>
    /// Rises straight up at Values[6] until reaching JumpTop. The next frame the dive begins with
    /// ProcessedDamage cleared.
    /// </summary>
    private void HighJumpMethod()
    {
        MakeIfNotPlaying(Anims[7].Text);
        if (this.transform.position.y < JumpTop)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0f, Values[6].ParamValue, 0f);
        }
        else
        {
            Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
            ProcessedDamage = false;
            CurrMode = AttackModes.SkyDive;
        }
    }

    private void SkyDiveMethod()
    {
        MakeIfNotPlaying(Anims[6].Text);
        GetComponent<Rigidbody>().velocity = new Vector3(0f, -Values[7].ParamValue, 0f);
        // While in the top quarter of the climb, x snaps to the player each frame so the dive
        // tracks him. With FloorBase 0 and JumpTop 8 that lasts while y is at least 6. Below that
        // x is fixed and the falling sound plays once.
        if (this.transform.position.y >= JumpTop - ((JumpTop - FloorBase) / 8)*2)
        {
            FallingSounded = false;
            this.transform.position = new Vector3(PlayerS.transform.position.x, this.transform.position.y, this.transform.position.z);
            StopAllCoroutines();
        }
        else
        {
            if (FallingSounded == false)
            {
                Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[7].Clip);
                FallingSounded = true;
            }
        }
    }

    private void StuckMethod()
    {
        // Values[32] comes from StartStuckTime (Values[8]) or from StartCombatRepelM after a
        // contact. Once it passes, StuckEnderM sends him running to a random side.
        if (Values[34].ParamValue > Values[32].ParamValue)
        {
            StuckEnderM();
        }
        else
        {
            MakeIfNotPlaying(Anims[13].Text);
            Trackingtong.PlayLoopedOnSpecific(this.GetComponent<AudioSource>(), AuClips[8].Clip);
        }
    }

    private void BoolsManagerMethod()
    {
        // Defending is off when Stuck, left to the combat substates in InCombat, and on in every
        // other mode.
        if (CurrMode == AttackModes.Stuck)
        {
            if (HealthScript.Defending)
            {
                HealthScript.Defending = false;
            }
        }
        else if (CurrMode == AttackModes.InCombat)
        {
            HealthScript.Defending = HealthScript.Defending;
        }
        else
        {
            if (!HealthScript.Defending)
            {
                HealthScript.Defending = true;
            }
        }
        if (CurrMode != AttackModes.Cutting)
        {
            if (Attacked)
            {
                Attacked = false;
            }
        }

        // The second collider is switched off during the pogo and high jump climbs, so rising does
        // not collide. The box collider below follows it outside combat.
        if (CurrMode == AttackModes.PogoJump || CurrMode == AttackModes.HighJump)
        {
            if (NonCaps.enabled)
            {
                this.NonCaps.enabled = false;
            }
        }
        else
        {
            if (!NonCaps.enabled)
            {
                this.NonCaps.enabled = true;
            }
        }

        if (CurrMode != AttackModes.PogoThrust)
        {
            if (transform.rotation.z != 0f)
            {
                this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
        else
        {
            if (transform.rotation.z != Rotter)
            {
                // Flips the sprite to match the dive angle. From 90 to 180 FlipX is set, from 180
                // to 270 FlipY is set, and the other quarters clear both. Rotter 200 gives FlipY
                // only.
                if (Rotter >= 0 && Rotter < 90)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(false);
                }
                if (Rotter >= 90 && Rotter < 180)
                {
                    FlipperUnflipper(true);
                    FlipperUnflipper2(false);
                }
                if (Rotter >= 180 && Rotter < 270)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(true);
                }
                if (Rotter >= 270 && Rotter < 360)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(false);
                }
                this.transform.rotation = Quaternion.Euler(0f, 0f, Rotter);
            }
        }

        if (CurrMode == AttackModes.InCombat)
        {
            base.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (NonCaps.enabled)
            {
                this.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                this.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Tagged Enemy in the eight grounded or wind-up modes. Thrusting, the jumps and dives,
        // both intern states, Waiting and Inactive are Untagged.
        if (CurrMode == AttackModes.Idling || CurrMode == AttackModes.Moving ||
            CurrMode == AttackModes.Stuck || CurrMode == AttackModes.PreJumping || CurrMode == AttackModes.PreThrusting ||
            CurrMode == AttackModes.PreCutting || CurrMode == AttackModes.Cutting || CurrMode == AttackModes.InCombat)
        {
            if (this.gameObject.tag != "Enemy")
            {
                this.gameObject.tag = "Enemy";
            }
        }
        else
        {
            if (this.gameObject.tag != "Untagged")
            {
                this.gameObject.tag = "Untagged";
            }
        }
    }

    /// <summary>
    /// Called from the combat substates. Each call does at most one step. If CurrentHp is at or
    /// below ComparationValue, the speeds scale by Values[0] and the wait times shrink. The pogo
    /// and cut count limit Values[17] and the charge limit Values[19] rise, and the threshold
    /// drops. With MaxHp 1000 and Values[14] at 5, HP 750 gives one step, and the next threshold is
    /// 600.
    /// </summary>
    private void AcceleratorMethod()
    {
        if (HealthScript.CurrentHp <= this.ComparationValue && HealthScript.CurrentHp > 0)
        {
            Values[1].ParamValue *= Values[0].ParamValue;
            Values[2].ParamValue -= Values[22].ParamValue;
            Values[3].ParamValue *= Values[0].ParamValue;
            Values[45].ParamValue += Values[46].ParamValue;
            Values[5].ParamValue *= Values[47].ParamValue;
            Values[6].ParamValue *= Values[0].ParamValue;
            Values[7].ParamValue *= Values[0].ParamValue;
            Values[8].ParamValue -= Values[22].ParamValue;
            Values[10].ParamValue *= Values[0].ParamValue;
            Values[11].ParamValue -= Values[23].ParamValue; //Not using Values[0].ParamValue, because it would make this attack harder than the previous ones
            Values[13].ParamValue *= Values[0].ParamValue;
            Values[17].ParamValue += Values[18].ParamValue;
            Values[19].ParamValue += Values[20].ParamValue;
            CurrSpeed += 1;
            ComparationValue = HealthScript.MaxHp - ((HealthScript.MaxHp / Mathf.FloorToInt(Values[14].ParamValue)) * CurrSpeed);
        }
    }

    private void CapsuleForThrustManager()
    {
        // The offset capsule is active only during the two dash modes, centred 0.2 toward the side
        // he faces. When it is switched off it is made solid again, so a trigger set by a pogo hit
        // does not carry into the next dash.
        if (CurrMode == AttackModes.PogoThrust || CurrMode == AttackModes.Thrusting)
        {
            if (CapsColl.enabled == false)
            {
                this.CapsColl.enabled = true;
            }
            if (Spritter.FlipX == false)
            {
                if (this.CapsColl.center != new Vector3(0.2f, 0.003f, 0f))
                {
                    this.CapsColl.center = new Vector3(0.2f, 0.003f, 0f);
                }
            }
            else
            {
                if (this.CapsColl.center != new Vector3(-0.2f, 0.003f, 0f))
                {
                    this.CapsColl.center = new Vector3(-0.2f, 0.003f, 0f);
                }
            }
        }
        else
        {
            if (CapsColl.enabled == true)
            {
                if(CapsColl.isTrigger == true)
                {
                    CapsColl.isTrigger = false;
                }
                this.CapsColl.enabled = false;
            }
        }
    }

    /// <summary>
    /// false clears FlipX and true sets it. Each property is written only when it changes.
    /// FlipDecider is always true, so the second branch is simply Flip equal to true.
    /// FlipperUnflipper2 does the same for FlipY.
    /// </summary>
    private void FlipperUnflipper(bool Flip)
    {
        bool FlipDecider = true ;
        if (Flip == false)
        {
            if (Spritter.FlipX == true)
            {
                Spritter.FlipX = false;
            }
        }
        else if (Flip == FlipDecider)
        {
            if (Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
    }

    private void FlipperUnflipper2(bool Flip)
    {
        bool FlipDecider = true;
        if (Flip == false)
        {
            if (Spritter.FlipY == true)
            {
                Spritter.FlipY = false;
            }
        }
        else if (Flip == FlipDecider)
        {
            if (Spritter.FlipY == false)
            {
                Spritter.FlipY = true;
            }
        }
    }

    private void CheckIfFlip()
    {
        // Faces right only when the player is strictly to the right. At equal x the sprite is
        // flipped.
        if (PlayerS.transform.position.x > this.transform.position.x)
        {
            if (Spritter.FlipX == true)
            {
                Spritter.FlipX = false;
            }
        }
        else if (PlayerS.transform.position.x <= this.transform.position.x)
        {
            if (Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
    }

    private void ActivateBoom()
    {
        if (!this.Explosion.activeInHierarchy)
        {
            this.Explosion.SetActive (true); 
        } 
    }

    /// <summary>
    /// Arms the stuck timer for Values[8] seconds from now. StuckMethod and CombatStuck compare
    /// against it.
    /// </summary>
    private void StartStuckTime()
    {
        Values[34].ParamValue = Time.time;
        Values[33].ParamValue = Values[34].ParamValue;
        Values[32].ParamValue = Values[33].ParamValue + Values[8].ParamValue;
    }

    private void StuckEnderM()
    {
        int StandingDecider;
        StandingDecider = UnityEngine.Random.Range(0, 100);
        // Range 0 to 99 with 50 or less gives Left in 51 of 100 rolls, Right otherwise.
        if (StandingDecider <= 50)
        {
            CurrStand = StandingPos.Left;
        }
        else
        {
            CurrStand = StandingPos.Right;
        }
        CurrMode = AttackModes.Moving;
    }

    IEnumerator WaitToUnstuck()
    {
        yield return new WaitForSeconds(Values[8].ParamValue);
        int Seker;
        Seker = UnityEngine.Random.Range(0, 100);
        if (Seker <= 50)
        {
            CurrStand = StandingPos.Left;
        }
        else
        {
            CurrStand = StandingPos.Right;
        }
        CurrMode = AttackModes.Moving;
    }

    /// <summary>
    /// Sets the clash window. Coming from Stuck it is Values[12]. Otherwise the mock counter
    /// resets, and the window is 0.1 s when angry or Values[12] when calm. Callers must invoke this
    /// before changing CurrMode.
    /// </summary>
    private void StartCombatRepelM()
    {
        if (CurrMode == AttackModes.Stuck)
        {
            Values[34].ParamValue = Time.time;
            Values[33].ParamValue = Values[34].ParamValue;
            Values[32].ParamValue = Values[33].ParamValue + Values[12].ParamValue;
        }
        else
        {
            MockAttacksCounter = 0;
            if (CurrentAnger > 0f)
            {
                Values[34].ParamValue = Time.time;
                Values[33].ParamValue = Values[34].ParamValue;
                Values[32].ParamValue = Values[33].ParamValue + 0.1f; //The Mock fight clash resolver time would be 0.1seconds now
            }
            else
            {
                Values[34].ParamValue = Time.time;
                Values[33].ParamValue = Values[34].ParamValue;
                Values[32].ParamValue = Values[33].ParamValue + Values[12].ParamValue;
            }
        }
    }

    IEnumerator WaitToCombatRepel()
    {
        yield return new WaitForSeconds(Values[12].ParamValue);
        int Chooser;
        Chooser = UnityEngine.Random.Range(0, 100);
        if (Chooser <= 50)
        {
            MakeIfNotPlaying(Anims[11].Text);
            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(1f, 1f, 0f), Values[9].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(-1f, 1f, 0f), Values[9].ParamValue);
            }
        }
        if (Chooser > 50)
        {
            MakeIfNotPlaying(Anims[12].Text);
            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(1f, 0f, 0f), Values[9].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[24].ParamValue), new Vector3(-1f, 0f, 0f), Values[9].ParamValue);
            }
        }
        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[0].Clip);
        if (PreState == AttackModes.Stuck)
        {
            yield return new WaitForSeconds (0.22f);
            PreState = AttackModes.Moving;
            CurrMode = PreState;
        }
        else
        {
            yield return new WaitForSeconds(Values[2].ParamValue);
            if (PreState == AttackModes.Cutting|| PreState == AttackModes.PreCutting)
            {
                RestartCuttingTimeM();
            }
            CurrMode = PreState;
        }
    }

    void CombatAnimsDelgater(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(PreAnim);
    }

    /// <summary>
    /// A thrust counts as a charge when it starts, while pogo and cutting runs count when they end.
    /// The trail turns on and the hit latch clears for the dash.
    /// </summary>
    void PreThrustDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeRenderT(true);
        NumberOfCharges += 1;
        ProcessedDamage = false;
        CurrMode = AttackModes.Thrusting;
    }
    void CutsDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(Anims[0].Text);
    }
    /// <summary>
    /// The counter reset here also makes CuttingMethod configure the projectiles for the current
    /// side on its first frame.
    /// </summary>
    void PreCuttingDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        AttacksCounter = 0;
        Amminator.Play(Anims[0].Text);
        CurrMode = AttackModes.Cutting;
    }
    /// <summary>
    /// Chooses the jump attack when the pre-jump clip ends. Below the charge limit with HP above
    /// SameChargeThresh, results 0–2 give a pogo and any other result a sky dive. At low HP, an
    /// eight-way roll also allows thrust and cutting. At the charge limit a sky dive is forced. In
    /// the scene named "Theater Back Scene" the pogo branch becomes a high jump.
    /// </summary>
    void PreJumpDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        AttackStarted = false;
        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                int RanRanDAN;
                RanRanDAN = Trackingtong.RandomizerMethod(6, 0, 30000, 0);
                if (RanRanDAN == 0 || RanRanDAN == 1 || RanRanDAN == 2)
                {
                    if (Application.loadedLevelName == "Theater Back Scene")
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }
                        FloorBase = this.transform.position.y;
                        JumpTop = this.transform.position.y + (Values[29].ParamValue + (Values[30].ParamValue * CurrSpeed));
                        MakeRenderT(true);
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                    else
                    {
                        if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttacksCounter = 0;
                            JumpTop = this.transform.position.y + (Values[27].ParamValue + (Values[28].ParamValue * CurrSpeed));
                            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                            CurrMode = AttackModes.PogoJump;
                        }
                    }
                }
                else
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.SkyDiving, ref AttackStarted))
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0; //If it's RealFight, he will charge free and clear from now on
                        }
                        FloorBase = this.transform.position.y;
                        JumpTop = this.transform.position.y + (Values[29].ParamValue + (Values[30].ParamValue * CurrSpeed));
                        MakeRenderT(true);
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                }
                StopAllCoroutines();
            }
            else
            {
                int RandomThingy;
                RandomThingy = Trackingtong.RandomizerMethod(8, 0, 80000, 0);
                if (RandomThingy == 0 || RandomThingy == 1)
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
                    {
                        ProcessedDamage = false;
                        MakeRenderT(true);
                        CurrMode = AttackModes.Thrusting;
                    }
                }
                else if (RandomThingy == 2 || RandomThingy == 3)
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
                    {
                        AttacksCounter = 0;
                        CurrMode = AttackModes.PreCutting;
                        Amminator.Play(Anims[21].Text);
                    }
                }
                else if (RandomThingy == 4 || RandomThingy == 5)
                {
                    if (Application.loadedLevelName == "Theater Back Scene")
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }
                        FloorBase = this.transform.position.y;
                        JumpTop = this.transform.position.y + (Values[29].ParamValue + (Values[30].ParamValue * CurrSpeed));
                        MakeRenderT(true);
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                    else
                    {
                        if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttacksCounter = 0;
                            JumpTop = this.transform.position.y + (Values[27].ParamValue + (Values[28].ParamValue * CurrSpeed));
                            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                            CurrMode = AttackModes.PogoJump;
                        }
                    }
                }
                else
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.SkyDiving, ref AttackStarted))
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }
                        FloorBase = this.transform.position.y;
                        JumpTop = this.transform.position.y + (Values[29].ParamValue + (Values[30].ParamValue * CurrSpeed));
                        MakeRenderT(true);
                        Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[6].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                }
                StopAllCoroutines();
            }
        }
        else //If charges limit get reached, none charges are spent playing around
        {
            PrevAttack = AttackModers.SkyDiving;
            AttackStarted = true; //If we reach beyond the limit, then it means the charge was already spent
            if (FightMode == FightModes.RealFight)
            {
                NumberOfCharges = 0; //If it's RealFight, he will charge free and clear from now on
            }
            FloorBase = this.transform.position.y;
            JumpTop = this.transform.position.y + (Values[29].ParamValue + (Values[30].ParamValue * CurrSpeed));
            MakeRenderT(true);
            CurrMode = AttackModes.HighJump;
            StopAllCoroutines();
        }
        // AttackStarted becomes true only through CheckIfAttackIsNotPrev or the forced branch.
        // When it stays false, the clip restarts from frame 0 so this delegate fires again and
        // rolls anew.
        if(AttackStarted == false)
        {
            Minator.PlayFromFrame(0);
        }
    }

    /// <summary>
    /// A defending player's shield loses three times the damage (4 becomes 12) and health is
    /// untouched. Otherwise health drops by the damage. In both cases the player becomes Tossed,
    /// gets an impulse of PushVector times PushForce, and PlayerResetter returns him to Exploring
    /// 0.35 s later.
    /// </summary>
    void PlayerDamageAndToss(int Damage, Vector3 PushVector, float PushForce)
    {
        if (Explorer.Defending)
        {
            Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Mathf.RoundToInt(Damage * 3);
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
            StartCoroutine(PlayerResetter(Explorer));
        }
        else
        {
            PlayerHealth.CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
            StartCoroutine(PlayerResetter(Explorer));
        }
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// Arms the charge wait for Values[2] seconds. The overload below takes the wait length
    /// directly.
    /// </summary>
    void StartChargeTime()
    {
        Values[34].ParamValue = Time.time;
        Values[33].ParamValue = Values[34].ParamValue;
        Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
    }

    void StartChargeTime(float Retrier)
    {
        Values[34].ParamValue = Time.time;
        Values[33].ParamValue = Values[34].ParamValue;
        Values[32].ParamValue = Values[33].ParamValue + Retrier;
    }

    /// <summary>
    /// Chooses the next attack after a charge wait. Below the charge limit with HP above
    /// SameChargeThresh, result 0 gives a thrust, 1 a cutting run and 2–4 a pre-jump. A pre-jump is
    /// allowed only if the last attack was neither SkyDiving nor Pogo, and PreJumpDelegator records
    /// the final choice. Low HP or the charge limit always give the pre-jump.
    /// </summary>
    void ChargeEndM()
    {
        MakeRenderT(false);
        AttackStarted = false;

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
        GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                switch (Trackingtong.RandomizerMethod(5, 0, 20000, 0))
                {
                    case 0:
                        if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreThrusting;
                        }
                        break;
                    case 1:
                        if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
                        {
                            AttackDone = false;
                            AttacksCounter = 0;
                            CurrMode = AttackModes.PreCutting;
                            Amminator.Play(Anims[21].Text);
                        }
                        break;
                    case 2:
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving , ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreJumping;
                        }
                        break;
                    case 3:
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving, ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreJumping;
                        }
                        break;
                    case 4:
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving, ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreJumping;
                        }
                        break;
                }
            }
            else
            {
                AttackDone = false;
                AttackStarted = true;
                CurrMode = AttackModes.PreJumping;
            }
        }
        else
        {
            AttackStarted = true; //If we reach beyond the limit, then it means the charge was already spent
            AttackDone = false;
            CurrMode = AttackModes.PreJumping;
        }
        StopAllCoroutines();
        // When a repeat was rejected, a 0.1 s deadline is set. In Idling that is the retry delay.
        // In Moving, clearing Started makes MovingMethod restart the wait with Values[2] on the
        // next frame.
        if (AttackStarted == false)
        {
            StartChargeTime(0.1f); //If nothing happens, then the enemy will go straight again for the next attack fight
            Started = false;
        }
    }

    /// <summary>
    /// On a new attack this sets Checker, records the attack in PrevAttack and returns true. On a
    /// repeat it returns false and leaves Checker unchanged. CheckIfAttackIsNotPrev2 makes the same
    /// test without recording PrevAttack.
    /// </summary>
    private bool CheckIfAttackIsNotPrev(AttackModers Compare, ref bool Checker)
    {
        bool Upcheck = false;
        if (Compare != PrevAttack)
        {
            Checker = true;
            Upcheck = true;
            PrevAttack = Compare;
        }
        return Upcheck;
    }

    private bool CheckIfAttackIsNotPrev2(AttackModers Compare, ref bool Checker)
    {
        bool Upcheck = false;
        if (Compare != PrevAttack)
        {
            Checker = true;
            Upcheck = true;
        }
        return Upcheck;
    }

    IEnumerator WaitToChargeTime()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        yield return new WaitForSeconds(Values[2].ParamValue);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
        GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                int RandomNGT;
                RandomNGT = UnityEngine.Random.Range(0, 210);
                if (RandomNGT < 75)
                {
                    CurrMode = AttackModes.PreThrusting;
                }
                else if (RandomNGT >= 75 && RandomNGT < 145)
                {
                    AttacksCounter = 0;
                    CurrMode = AttackModes.PreCutting;
                    Amminator.Play(Anims[21].Text);
                }
                else if (RandomNGT >= 145)
                {
                    CurrMode = AttackModes.PreJumping;
                }
            }
            else
            {
                CurrMode = AttackModes.PreJumping;
            }
        }
        else
        {
            CurrMode = AttackModes.PreJumping;
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// Starts a Values[11] cut window. CuttingMethod allows one cut inside each window.
    /// </summary>
    private void RestartCuttingTimeM()
    {
        Values[34].ParamValue = Time.time;
        Values[33].ParamValue = Values[34].ParamValue;
        Values[32].ParamValue = Values[33].ParamValue + Values[11].ParamValue;
    }

    private IEnumerator WaitToCut()
    {
        yield return new WaitForSeconds(Values[11].ParamValue);
        Attacked = false;
        StopAllCoroutines();
    }

    IEnumerator CameraShakeGroundingb()
    {
        Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        float NorHeigh = CameraMan.Heigh_for_Explore;
        float UpHeigh = NorHeigh + 0.1f;
        CameraMan.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        CameraMan.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        CameraMan.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        CameraMan.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        CameraMan.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        CameraMan.Heigh_for_Explore = NorHeigh;
    }

    /// <summary>
    /// Stops every coroutine on this component, including any pending PlayerResetter.
    /// </summary>
    public void StopEverything()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// The parameter hides the Rotter field. PogoJumpingMethod passes the aim angle minus 90. The
    /// effect spawns 0.002 further along z than the boss.
    /// </summary>
    void SpawnDoubleJumpFab(float Rotter)
    {
        ObjectPool.Spawn(DoubleJumpFab, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.002f), Quaternion.Euler(new Vector3(0f, 0f, Rotter)));
    }

    /// <summary>
    /// SetActive is called only when the trail's state actually changes.
    /// </summary>
    void MakeRenderT(bool ToMake)
    {
        if (TrailerRenderer.activeInHierarchy != ToMake)
        {
            TrailerRenderer.SetActive(ToMake);
        }
    }
}
