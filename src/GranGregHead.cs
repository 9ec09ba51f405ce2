/*
 * Runs one boss-fight piece through a per-frame state machine: once Update has found the player
 * and its movement and health components, OverMethod dispatches on CurrState. In Idle the piece
 * follows TargetPos through the manager's follower routine and picks a new speed each time that
 * routine returns true. A call to LauncherMehtor aims it at the player and switches to
 * Attacking/Launched, where force is added every frame. Trigger contacts then move it from
 * Launched to Landing and then to Vulnerable, hurting the player on contact while launched. In
 * Vulnerable it slows to rest and reacts to the player's attacks. Values, Anims and AuClips are
 * read by fixed index, so they need at least 5, 3 and 3 entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GranGregHead : MonoBehaviour
{
    /// <summary>
    /// Set by a solid collision with the player and cleared on each launch; in Vulnerable it
    /// decides whether the player's attacks can start the hit animation.
    /// </summary>
    private bool InCombat;
    public Vector3 TargetPos;
    public Vector3 PrePos;
    /// <summary>
    /// Unit direction from this piece to the player, taken once in LauncherMehtor and reused on
    /// every Launched frame.
    /// </summary>
    private Vector3 LaunchVector;
    public GrandGregFightScript.PieceStates CurrState;
    public SphereCollider SphePher;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Amminator;
    private GrandGregFightScript GrandGreg;
    /// <summary>
    /// Animation names by index: 0 plays in idle, landing and vulnerable, 1 on a hit, 2 while
    /// launched.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by index: 0 is the current speed or force scale, 1 and 2 are the range it is rolled
    /// from, 3 is the damage dealt to the player, and 4 is the per-frame slowdown step used in
    /// LandingMethod.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    private PlayerHeatlhScript PlayerLife;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Clip 0 loops in idle, clip 1 loops while launched, and clip 2 plays on each floor or leaves
    /// contact.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public AttackStates CurrAttaState;

    public enum AttackStates { Launched, Landing}

	void OnTriggerEnter(Collider Detektor)
    {
        // Idle and Vulnerable ignore trigger contacts, so only an attacking piece can hurt the
        // player or change its landing state here.
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Launched:
                    {
                        // Damage is Values[3] rounded, so 2.6 becomes 3. The toss side follows the
                        // sprite flip, which LaunchedMethod keeps matched to horizontal velocity,
                        // so the player is pushed the way the piece travels.
                        if (Detektor.gameObject == PlayerS)
                        {
                            if (Spritter.FlipX)
                            {
                                GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.4f, 0), 1.8f);
                            }
                            else
                            {
                                GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.4f, 0), 1.8f);
                            }
                        }
                        // On the floor, vertical speed is zeroed and Y position is locked so the
                        // piece slides instead of bouncing. An impulse torque around Z, scaled by
                        // twice Values[0] and signed by the flip, starts a roll.
                        if (Detektor.gameObject.tag == "Floor")
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, 0);
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                            
                            
                            if (Spritter.FlipX)
                            {
                                GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, -1) * Values[0].ParamValue * 2, ForceMode.Impulse);
                            }
                            else
                            {
                                GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, 1) * Values[0].ParamValue *2, ForceMode.Impulse);
                            }
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            CurrAttaState = AttackStates.Landing;
                        }
                        // Leaves stop horizontal travel and turn gravity on, so the piece drops
                        // until the Landing branch catches the next contact.
                        if (Detektor.gameObject.tag == "ForestLeaves")
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
                            GetComponent<Rigidbody>().useGravity = true;
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            CurrAttaState = AttackStates.Landing;
                        }
                        break;
                    }
                case AttackStates.Landing:
                    {
                        // Landing ends on the next floor or leaves contact and goes straight to
                        // Vulnerable. Gravity is switched off there, so the piece stops falling.
                        if (Detektor.gameObject.tag == "Floor")
                        {
                            GetComponent<Rigidbody>().useGravity = false;
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                        }
                        if (Detektor.gameObject.tag == "ForestLeaves")
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
                            GetComponent<Rigidbody>().useGravity = false;
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                        }
                        break;
                    }
            }
        }
    }

    void OnCollisionEnter(Collision Detektor)
    {
        // Only a solid, non-trigger collision with the player sets InCombat.
        if (Detektor.gameObject == PlayerS)
        {
            InCombat = true;
        }
    }
	void Start ()
    {
        // The manager is found by object name once; if no such object exists, GetComponent on null
        // throws here.
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;
        // The first speed is random within Values[1] to Values[2], both ends inclusive for floats,
        // so 1 and 3 can give 2.2.
        Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Setup takes several frames: one to find the player and one to fetch its components. The
        // state machine runs only after that, and the search repeats every frame until the player
        // is found.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            if (Explorer == null)
            {
                PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                OverMethod();
            }
        }
	}

    void OverMethod()
    {
        // Landing does no per-frame work, so only OnTriggerEnter moves the piece out of it.
        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:
                {
                    GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
                    GotoIdleMethod();
                    break;
                }
            case GrandGregFightScript.PieceStates.Attacking:
                {
                    switch (CurrAttaState)
                    {
                        case AttackStates.Launched:
                            {
                                LaunchedMethod();
                                break;
                            }
                        case AttackStates.Landing:
                            {
                                break;
                            }
                    }
                    break;
                }
            case GrandGregFightScript.PieceStates.Vulnerable:
                { VulnerableMethod();
                    break;
                }
        }
    }

    void VulnerableMethod()
    {
        GrandGreg.CollsManagerMethod(SphePher, false, true);
        if (InCombat == false)
        {
            GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        }
        else
        {
            // The hit animation starts only while the player is in an active attack with an attack
            // selected.
            if (Explorer.IsAttacking == true && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
            {
                MakeDamageM();
            }
            // This callback is reassigned every frame. When any clip on this animator finishes, it
            // switches back to animation 0.
            Amminator.AnimationCompleted = DamageDelgator;
        }
        // Runs on every Vulnerable frame and plays animation 0 before slowing the body.
        LandingMethod();
    }
    
    public void MakeDamageM()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
    }

    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
    }
    void LandingMethod()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        // Horizontal speed above 0.005 in either direction counts as still moving.
        if (GetComponent<Rigidbody>().velocity.x > 0.005f || GetComponent<Rigidbody>().velocity.x < -0.005f)
        {

            // Spin is reduced toward zero by 1.4 times Values[4] per frame, so -0.5 with a step of
            // 0.1 becomes -0.36. Once spin is within 0.01 of zero, rotation is frozen.
            if (GetComponent<Rigidbody>().angularVelocity.z < -0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z + Values[4].ParamValue * 1.4f);
            }
            else if (GetComponent<Rigidbody>().angularVelocity.z > 0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x,GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - Values[4].ParamValue * 1.4f);
            }
            else
            {
                GetComponent<Rigidbody>().freezeRotation = true;
            }
            //rigidbody only settle
            if (GetComponent<Rigidbody>().velocity.x < 0)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x + Values[4].ParamValue, GetComponent<Rigidbody>().velocity.y, 0);
            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x - Values[4].ParamValue, GetComponent<Rigidbody>().velocity.y, 0);
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - Values[4].ParamValue /2);
            }
        }
        else
        {
            // Once the piece has nearly stopped, x is zeroed and spin is damped harder, at 2.2
            // times Values[4].
            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
            if (GetComponent<Rigidbody>().velocity.x <= 0.005f || GetComponent<Rigidbody>().velocity.x >= -0.005f)
            {
                if (GetComponent<Rigidbody>().velocity.y <= 0.005f || GetComponent<Rigidbody>().velocity.y >= -0.005f)
                {
                    if (GetComponent<Rigidbody>().velocity.z <= 0.005f || GetComponent<Rigidbody>().velocity.z >= -0.005f)
                    {
                        CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                    }
                }
            }
            if (GetComponent<Rigidbody>().angularVelocity.z < -0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z + Values[4].ParamValue * 2.2f);
            }
            else if (GetComponent<Rigidbody>().angularVelocity.z > 0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - Values[4].ParamValue * 2.2f);
            }
            else
            {
                GetComponent<Rigidbody>().freezeRotation = true;
            }
        }
    }

    void LaunchedMethod()
    {
        // The sprite faces the direction of travel: positive x velocity sets the flip, and zero or
        // negative x clears it.
        if (GetComponent<Rigidbody>().velocity.x > 0)
        {
            if (!Spritter.FlipX)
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
        GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);
        if (AuClips[1].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);

        }
        GrandGreg.CollsManagerMethod(SphePher, true, true);
        // ForceMode.Force is applied on every Launched frame, so the piece keeps accelerating
        // along LaunchVector with strength Values[0] until a trigger contact changes its state.
        GetComponent<Rigidbody>().AddForce(LaunchVector * Values[0].ParamValue, ForceMode.Force);
    }

    /// <summary>
    /// Public entry point. It aims at the player's current position and sets the force to 1.8 times
    /// the upper bound, so Values[2] = 3 gives 5.4. PlayerS must already be set, or the direction
    /// read throws.
    /// </summary>
    public void LauncherMehtor()
    {
        InCombat = false;
        LaunchVector = (PlayerS.transform.position - transform.position).normalized;
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        Values[0].ParamValue = Values[2].ParamValue * 1.8f;
        CurrAttaState = AttackStates.Launched;
    }
    void GotoIdleMethod()
    {
        if (AuClips[0].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);

        }
        GrandGreg.CollsManagerMethod(SphePher, true, false);
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);

        // The follower receives the current position, target, leg start, speed and a 0.0002
        // tolerance. When it returns true, the leg start moves to the current position and a new
        // speed is rolled for the next leg.
        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false) == true)
        {
            PrePos = transform.position;
            Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        }
    }
}
