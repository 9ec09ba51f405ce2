/*
 * Runs one piece of a boss fight: each frame it steps an Idle, Attacking or Vulnerable state, and
 * the attack moves through its own sub-states. An outside call to MakeSlammingMethod starts an
 * attack. The piece then waits with a 3-2-1 countdown, launches at the player, and on hitting the
 * floor or leaves slides to a stop. After that it stays vulnerable until a deadline and then
 * returns to Idle. Values[11] holds the current deadline and is reused by each phase. Trigger and
 * collision callbacks change LaunchVector and the states, and the per-frame methods turn these
 * into Rigidbody velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GranGregTorso : MonoBehaviour
{
    public GameObject Ballon;
    public Component LandingSparks;
    /// <summary>
    /// Makes the landing sparks and landing sound fire only once per attack; MakeSlammingMethod
    /// clears it again.
    /// </summary>
    bool Sparked;
    public bool FlipX;
    /// <summary>
    /// Set by touching the player physically and cleared only when a new attack starts; in the
    /// vulnerable phase it picks between the idle tired loop and the hittable branch.
    /// </summary>
    bool InCombat;
    /// <summary>
    /// Set by LandingDelgator when an animation finishes during landing; the switch to Vulnerable
    /// waits for it as well as for the motion to stop.
    /// </summary>
    bool Landed;
    bool Vulner;
    public Vector3 TargetPos, PrePos;
    /// <summary>
    /// Unit-scale direction that is multiplied by Values[3] to give velocity; landing code shrinks
    /// it until both parts are zero.
    /// </summary>
    Vector3 LaunchVector;
    public GrandGregFightScript.PieceStates CurrState;
    public enum AttackStates { Launching, Landing, Bypass, Prepping, Holding }
    public AttackStates CurrAttaState;
    public enum StandingPosters { AtLeft, AtRight }
    public StandingPosters StandPos;
    bool Counted3;
    bool Counted2;
    bool Counted1;
    public CapsuleCollider SlamCaps, TiredCaps;
    public BoxCollider TiredBox;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GrandGregFightScript GrandGreg;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Values is used by index as tuning data, and Values[0] and Values[11] are also written at run
    /// time. Values[0] is the current follow speed. Values[11] is an absolute Time.time deadline
    /// for prepping, landing and vulnerability.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    PlayerHeatlhScript PlayerLife;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public GameObject TrailerRenderer;
    /// <summary>
    /// Reacts only while attacking. Any entry while launching or landing changes LaunchVector,
    /// which LaunchMethod or LandingMethod turn into velocity on the next frame.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Launching:
                    if (Detektor.gameObject == PlayerS)
                    {
                        MakeRendererM(false);
                        // The sprite is flipped when moving right (see FlippingMethod), so the
                        // player is tossed in the direction of travel, with damage Values[6]
                        // rounded to an int.
                        if (Spritter.FlipX) GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(1,0.4f,0), 1.8f);
                        else GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(-1, 0.4f, 0), 1.8f);
                        Vulner = false;
                    }
                        if (Detektor.gameObject.tag == "ForestLeaves")
                        {
                            MakeRendererM(false);
                            // Leaves stop sideways travel and send the piece down at Values[17]
                            // with gravity on, so it drops out of the foliage instead of sliding.
                            LaunchVector.x = 0; LaunchVector.y = -Values[17].ParamValue;
                            GetComponent<Rigidbody>().useGravity = true;
                            CurrAttaState = AttackStates.Landing;
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                        }
                        if (Detektor.gameObject.tag == "Floor")
                        {
                            MakeRendererM(false);
                            // On the floor only the vertical motion stops and x is kept, so
                            // LandingMethod goes on to slide and slow the piece.
                            LaunchVector.y = 0;
                            CurrAttaState = AttackStates.Landing;
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                        }
                    break;
                case AttackStates.Landing:
                        if (Detektor.gameObject.tag == "ForestLeaves")
                        {
                            LaunchVector.x = 0;
                        }
                        if (Detektor.gameObject.tag == "Floor")
                        {
                            LaunchVector.y = 0;
                            GetComponent<Rigidbody>().useGravity = false;
                        }
                        // Plays for every trigger entered while landing, not only the floor and
                        // leaves.
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                    break;
            }
        }
    }
    /// <summary>
    /// Repeats the landing clamps for every frame of contact, so gravity stays off and the blocked
    /// axis stays zero while the piece rests on the floor or in leaves.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Landing:
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        LaunchVector.x = 0;
                    }
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        LaunchVector.y = 0;
                        GetComponent<Rigidbody>().useGravity = false;
                    }
                    break;
            }
        }
    }

    void OnCollisionEnter(Collision Detektor)
    {
       if(Detektor.gameObject == PlayerS) 
        {
            InCombat = true; 
        }
    }
    void OnCollisionStay(Collision Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            if (!InCombat) InCombat = true;
        }
    }
    /// <summary>
    /// The manager is found by exact object name, and the spark pool must exist here before
    /// LandingMethod spawns from it. The first follow speed is drawn between Values[1] and
    /// Values[2].
    /// </summary>
    void Start()
    {
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;
        Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        ObjectPool.CreatePool(LandingSparks);
    }

    void Update()
    {
        // The player is set up over separate frames: first the player object is found, on a later
        // frame its health and movement components are cached, and only after that does the fight
        // logic run. OverMethod needs both, for example BallonerM reads PlayerS.
        if(PlayerS == null) PlayerS = Trackingtong.PlayerFindingMethod3();
        else if (Explorer == null) { PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>(); Explorer = PlayerS.GetComponent<Explore_Movement>(); }
        else OverMethod();
    }
    void OverMethod()
    {
        // Spin is cleared every frame so physics contacts can't rotate the sprite.
        if(GetComponent<Rigidbody>().angularVelocity != Vector3.zero) GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        BallonerM();
        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:
                GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
                GotoIdleMethod();
                break;
            case GrandGregFightScript.PieceStates.Attacking:
                    switch (CurrAttaState)
                    {
                        case AttackStates.Prepping:
                            HintingFollowing();
                            break;
                        case AttackStates.Holding:
                            HintingFollowing();
                            break;
                        case AttackStates.Launching:
                            LaunchMethod();
                            break;
                        case AttackStates.Landing:
                            LandingMethod();
                            break;
                    }
                break;
            case GrandGregFightScript.PieceStates.Vulnerable:
                VulnerableMethod();
                break;
        }
        // Runs after the state step, so a piece thrown too far this frame is pulled back before
        // rendering.
        FarAwayFailsafeM();
    }
    void FarAwayFailsafeM()
    {
        // Past 20 units from the head the piece is put just under the head, stopped, and reset to
        // Idle. The player is also put back in the exploring state so a piece lost mid-attack
        // can't leave them stuck.
        if(GrandGreg != null && GrandGreg.Pieces.GregHeadObj != null && Vector3.Distance(transform.position, GrandGreg.Pieces.GregHeadObj.transform.position) > 20)
        {
            transform.position = GrandGreg.Pieces.GregHeadObj.transform.position + (Vector3.down * 0.3f);
            MakeRendererM(false);
            LaunchVector.x = 0;
            LaunchVector.y = 0;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    void FailsafeYM()
    {
       if (transform.position.y <= Values[18].ParamValue - 0.1f)
        {
            if (CurrState == GrandGregFightScript.PieceStates.Attacking)
            {
                    if (CurrAttaState == AttackStates.Launching || CurrAttaState == AttackStates.Landing)
                    {
                        transform.position = new Vector3(transform.position.x, Values[18].ParamValue, transform.position.z);
                        MakeRendererM(false);
                        LaunchVector.y = 0;
                        CurrAttaState = AttackStates.Landing;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                    }
                    else if (CurrState != GrandGregFightScript.PieceStates.Idle)
                    {
                        PrePos = transform.position;
                        CurrAttaState = AttackStates.Prepping;
                        CurrState = GrandGregFightScript.PieceStates.Idle;
                    }
            }
            else if (CurrState == GrandGregFightScript.PieceStates.Vulnerable)
            {
                if (Time.time > Values[11].ParamValue + 7)
                {
                    PrePos = transform.position;
                    CurrAttaState = AttackStates.Prepping;
                    CurrState = GrandGregFightScript.PieceStates.Idle;
                }
            }
            else if (CurrState != GrandGregFightScript.PieceStates.Idle)
            {
                PrePos = transform.position;
                CurrAttaState = AttackStates.Prepping;
                CurrState = GrandGregFightScript.PieceStates.Idle;
            }
        }
    }

    void HintingFollowing()
    {
        GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false);
        // Before the deadline the piece follows its target and counts down. At the deadline it
        // aims once at the player's current position; for a player offset of (3,4) this gives
        // LaunchVector (0.6,0.8). Aiming happens only once, so the launch doesn't home in on the
        // player.
        if (Time.time > Values[11].ParamValue)
        {
            MakeRendererM(true);
            LaunchVector = (PlayerS.transform.position - transform.position).normalized;
            PrePos = transform.position;
            TargetPos = PlayerS.transform.position;
            CurrAttaState = AttackStates.Launching;
        }
        else
        {
            // Each count fires once as the time left drops below 1, 2 and 3 seconds. The checks
            // run in order 1, 2, 3, so a long frame can fire more than one of them in the same
            // frame.
            if (CheckIfMainderTimeM(ref Counted1, 1f))
            {
                Trackingtong.MakeNullNumbers(this.gameObject, "1");
                Trackingtong.PlayOneShotOnSecondary(AuClips[6].Clip);
            }
            if (CheckIfMainderTimeM(ref Counted2, 2f))
            {
                Trackingtong.MakeNullNumbers(this.gameObject, "2");
                Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
            }
            if (CheckIfMainderTimeM(ref Counted3, 3f))
            {
                Trackingtong.MakeNullNumbers(this.gameObject, "3");
                Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
            }
        }
    }
    /// <summary>
    /// Returns true only on the first frame where the time left to Values[11] is at most
    /// ThreshTime, and then clears the latch. For example, with a deadline at 10 s and a threshold
    /// of 3, it fires at Time.time 7 and never again until MakeSlammingMethod sets the flag again.
    /// </summary>
    bool CheckIfMainderTimeM(ref bool CanCheck, float ThreshTime)
    {
        bool Result = false;
        if(CanCheck)
        {
            if (Values[11].ParamValue - Time.time <= ThreshTime) { Result = true; CanCheck = false; } 
        }
        return Result;
    }
    void BallonerM()
    {
        GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[9].ParamValue, Values[10].ParamValue);
    }
    /// <summary>
    /// Every frame it forces the Bypass sub-state and holds the body still. When the Values[11]
    /// deadline passes, it returns to Idle and puts the player back in the exploring state.
    /// </summary>
    void VulnerableMethod()
    {
        if(AuClips[2].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[2].Clip);
        }
            if (CurrAttaState != AttackStates.Bypass) CurrAttaState = AttackStates.Bypass;
        GrandGreg.CollsManagerMethod(SlamCaps, true, false);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().freezeRotation = true;
        if (Time.time > Values[11].ParamValue)
        {
            PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
        else if(!InCombat)
        {
            GrandGreg.MakeAnimPlay(Amminator, Anims[3].Text);
            GrandGreg.CollsManagerMethod(TiredCaps, false, true);
            GrandGreg.CollsManagerMethod(TiredBox, false, true);
        }
        else
        {
            GrandGreg.CollsManagerMethod(TiredCaps, false, true);
            GrandGreg.CollsManagerMethod(TiredBox, false, false);
                // A hit animation plays only while the player is touching the piece and the
                // movement script reports an active attack with a selected attack.
                if (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack)
                {
                    MakeDamageM();
                }
            // Replaces the completion handler every frame, so when the hit clip ends the tired
            // clip, Anims[3], starts again.
            Amminator.AnimationCompleted = DamageDelgator;
        }
    }
    public void MakeDamageM()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[4].Text);
    }
    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(Anims[3].Text);
    }
    void LandingMethod()
    {
        GrandGreg.MakeAnimPlay(Amminator,Anims[2].Text);
        // Velocity uses the LaunchVector from the previous frame, before this frame's decay is
        // applied.
        GetComponent<Rigidbody>().velocity = new Vector3(LaunchVector.x * Values[3].ParamValue,
            LaunchVector.y * Values[3].ParamValue, 0);
            // x moves toward zero by Values[7] each frame and snaps to 0 inside ±0.05. For
            // example, -0.6 with a step of 0.1 reaches about 0 after six frames and is then
            // snapped to 0.
            if (LaunchVector.x > 0.05f || LaunchVector.x < -0.05f)
            {
                if (LaunchVector.x < 0)
                {
                        LaunchVector.x += Values[7].ParamValue;
                        if (!Sparked)
                        {
                        ObjectPool.Spawn(LandingSparks, new Vector3(transform.position.x + 0.03f,
                        transform.position.y - 0.038f, transform.position.z - 0.1329f), Quaternion.Euler(-90, 0, 0));
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                            // The first frame of sliding spawns sparks on the trailing side and
                            // starts a deadline of Values[12] seconds from now.
                            Values[11].ParamValue = Time.time + Values[12].ParamValue;
                            Sparked = true;
                        }
                }
                else
                {
                        LaunchVector.x -= Values[7].ParamValue;
                        if (!Sparked)
                        {
                        ObjectPool.Spawn(LandingSparks, new Vector3(transform.position.x - 0.03f,
                        transform.position.y - 0.038f, transform.position.z - 0.1329f), Quaternion.Euler(-90, 0, 0));
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                            Values[11].ParamValue = Time.time + Values[12].ParamValue;
                            Sparked = true;
                        }
                }
            }
            else
            {
                LaunchVector.x = 0;
            }
            // Needs x decayed, y zeroed by a floor contact, and the landing animation finished.
            // Vulnerability then lasts Values[8] seconds.
            if(LaunchVector.x == 0 && LaunchVector.y == 0 && Landed)
        {
            Values[11].ParamValue = Time.time + Values[8].ParamValue;
            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
        }
        // Any animation that completes while landing counts as landed, because the handler is
        // replaced every frame.
        Amminator.AnimationCompleted = LandingDelgator;
    }
    
    void LandingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Landed = true;
    }
    IEnumerator VulnerableTimer()
    {
        yield return new WaitForSeconds(Values[8].ParamValue);
        PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
        if(Explorer.Over_State != Explore_Movement.Player_States.Exploring) Explorer.Over_State = Explore_Movement.Player_States.Exploring;
    }
    void LaunchMethod()
    {
         // Flipping reads the velocity from the previous frame, before this frame's velocity is
         // written below.
         FlippingMethod();
        GrandGreg.MakeAnimPlay(Amminator,Anims[1].Text);
        if (AuClips[1].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
        GrandGreg.CollsManagerMethod(SlamCaps, true, true);
        LaunchVectorCorrecter();
        GetComponent<Rigidbody>().velocity = new Vector3(LaunchVector.x * Values[3].ParamValue,
            LaunchVector.y * Values[3].ParamValue, 0);
    }
    void FlippingMethod()
    {
        if(GetComponent<Rigidbody>().velocity.x > 0)
        {
            if (Spritter.FlipX != true) Spritter.FlipX = true;
        } 
        else if (Spritter.FlipX)Spritter.FlipX  = false;  
    }
    /// <summary>
    /// Once the piece is more than Values[5] beyond TargetPos on its side, y is lowered each frame
    /// by Values[4] times a 0-to-1 factor. The factor comes from where the current x falls between
    /// PrePos.x and that limit, which bends the launch downward into a slam.
    /// </summary>
    void LaunchVectorCorrecter()
    {
        switch (StandPos)
        {
            case StandingPosters.AtLeft:
                if(transform.position.x < TargetPos.x - Values[5].ParamValue)
                {
                    if (PlayerS.transform.position.y <= transform.position.y) LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x - Values[5].ParamValue, transform.position.x);
                    else LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x - Values[5].ParamValue, transform.position.x);
               }
                break;
            case StandingPosters.AtRight:
                if(transform.position.x > TargetPos.x + Values[5].ParamValue)
                {
                    if (PlayerS.transform.position.y <= transform.position.y) LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x + Values[5].ParamValue, transform.position.x);
                    else LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x + Values[5].ParamValue, transform.position.x);
                }
                break;
        }
    }
    /// <summary>
    /// Starts an attack and resets the per-attack flags. If the piece is within Values[13] of its
    /// target, the target moves Values[14] sideways, toward +x when the head is at or right of the
    /// manager, and the piece preps. Otherwise it holds where it is. Both sub-states wait until a
    /// random deadline between Values[15] and Values[16] seconds from now.
    /// </summary>
    public void MakeSlammingMethod()
    {
        InCombat = false;
        Landed = false;
        Vulner = true;
        Sparked = false;
        Counted1 = true;
        Counted2 = true;
        Counted3 = true;
        AttackStates CurrLaanchStates = AttackStates.Launching;

        if (Vector3.Distance(transform.position, TargetPos) <= Values[13].ParamValue)
        {
            PrePos = transform.position;
            TargetPos += new Vector3(Values[14].ParamValue * (GrandGreg.Pieces.GregHeadObj.transform.position.x >= GrandGreg.transform.position.x ? 1 : -1),0,0);
            CurrLaanchStates = AttackStates.Prepping;
        }
        else
        {
            PrePos = transform.position;
            TargetPos = transform.position;
            CurrLaanchStates = AttackStates.Holding;
        }
        Values[11].ParamValue = Time.time + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        CurrAttaState = CurrLaanchStates;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
    }
    void GotoIdleMethod()
    {
        if (AuClips[0].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
        GrandGreg.CollsManagerMethod(SlamCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredBox, true, false);
        // When the follower helper returns true, the current position becomes the new start and a
        // new random speed is drawn for the next stretch.
        if(GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false))
        {
            PrePos = transform.position;
            Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        }
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
    }
    public void AllStopper()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Switches the trail object only when its state differs, and does nothing when no trail is
    /// assigned.
    /// </summary>
    void MakeRendererM(bool ToMakeRenderer)
    {
        if(TrailerRenderer != null)
        {
            if (TrailerRenderer.activeInHierarchy != ToMakeRenderer) TrailerRenderer.SetActive(ToMakeRenderer);
        } 
    }
}
