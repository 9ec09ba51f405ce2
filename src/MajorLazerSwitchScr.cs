/*
 * Runs a switch that rises while the fight manager is Damaged, Grounded or Sliding and sinks
 * otherwise. If the player lands on it from above while it shows UseableSprite, it starts the
 * turret for a single shot. DetectionM chooses the movement state each frame, and MovingM eases
 * the switch toward TopPos or BasePos, changing state on arrival. ActiveM swaps sprite and
 * colliders depending on whether the turret is in StandBy. Once the turret is busy the sprite
 * becomes PressedSprite, and both collision handlers ignore the player until it returns to
 * UseableSprite.
 */
using UnityEngine;

public class MajorLazerSwitchScr : MonoBehaviour
{
    [SerializeField]
    private TBurFightManager Manager;
    [SerializeField]
    private MajorLazerScr TheMajor;
    [SerializeField]
    private tk2dSprite Spritter;
    /// <summary>
    /// Offset is the y tolerance for arrival in MovingM; Speed scales the Lerp fraction per second.
    /// </summary>
    public float Offset;
    public float Speed;

    private BoxCollider SmallColl;
    private BoxCollider BigColl;

    public string UseableSprite;
    public string PressedSprite;
    public Vector3 BasePos;
    public Vector3 TopPos;

    public AudioClip SwitchSound;
    private bool Used;

    /// <summary>
    /// Inactive, Rising, Active and Falling, advanced by DetectionM and MovingM.
    /// </summary>
    public Staters CurrState;

    /// <summary>
    /// Set one frame after the switch starts rising or is already up. It blocks re-raising until
    /// the manager leaves the open states, and it lets the switch drop early once the boss is hurt.
    /// </summary>
    public bool HittedOnce;

    public enum Staters
    {
        Inactive,
        Rising,
        Active,
        Falling
    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //---------------
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
        {
            Explore_Movement PhysP = Detektor.gameObject.GetComponent<Explore_Movement>();
            // The player's collider bottom, raised by a ninth of its capsule height, must be above
            // the switch top; a 1.8 capsule needs 0.2 of clearance. Together with the
            // contact-point check, this accepts only landings from above.
            if (Detektor.collider.bounds.min.y + (Detektor.collider.GetComponent<CapsuleCollider>().height / 9) > GetComponent<Collider>().bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                {
                    if (PhysP.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // The player must be falling in the air, descending in water or grounded;
                        // a jump upward does not press the switch.
                        if (PhysP.Exp_State == Explore_Movement.Exploring_States.Airborne && PhysP.Falling || PhysP.Exp_State == Explore_Movement.Exploring_States.Swinming && PhysP.WaterDescend || PhysP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            if (!Used)
                            {
                                TheMajor.ActivateM();
                                // Setting this right after ActivateM makes the turret fire once
                                // and then stand by.
                                TheMajor.FiredOnce = true;
                            }
                        }
                    }
                }
            }
        }
    }
    //---------------
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
        {
            Explore_Movement PhysP = Detektor.gameObject.GetComponent<Explore_Movement>();
            if (Detektor.collider.bounds.min.y + (Detektor.collider.GetComponent<CapsuleCollider>().height / 9) > GetComponent<Collider>().bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                {
                    if (PhysP.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // Same test as in OnCollisionEnter, except that a player swimming downward
                        // does not count while staying in contact.
                        if (PhysP.Exp_State == Explore_Movement.Exploring_States.Airborne && PhysP.Falling || PhysP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            if (!Used)
                            {
                                TheMajor.ActivateM();
                                TheMajor.FiredOnce = true;
                            }
                        }
                    }
                }
            }
        }
    }
    //---------------
    void Start()
    {
        CurrState = Staters.Inactive;
        // Overwrites the serialized sprite with the one on this object.
        Spritter = GetComponent<tk2dSprite>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);
        BoxCollider[] Getter = GetComponents<BoxCollider>();
        // Needs at least two BoxColliders; the order returned by GetComponents decides which one
        // is big and which is small.
        BigColl = Getter[0];
        SmallColl = Getter[1];
    }
    //---------------
    void Update()
    {
        UberM();
    }
    //---------------
    void UberM()
    {
        DetectionM();

        switch (CurrState)
        {
            case Staters.Active:
                ActiveM();
                break;

            case Staters.Falling:
                // Falling does not call ActiveM, so the colliders keep their last settings on the
                // way down.
                MovingM(BasePos, Staters.Inactive);
                break;

            case Staters.Inactive:
                break;

            case Staters.Rising:
                // ActiveM runs while rising too, so sprite and colliders are correct before the
                // switch arrives.
                ActiveM();
                MovingM(TopPos, Staters.Active);
                break;
        }
    }
    //---------------
    void MovingM(Vector3 TargetPos, Staters ToStater)
    {
        // Arrival is judged on y only: with TopPos.y 2 and Offset 0.05, any y from 1.95 to 2.05
        // switches state.
        if (transform.position.y >= (TargetPos.y - Offset) && transform.position.y <= (TargetPos.y + Offset))
        {
            CurrState = ToStater;
        }
        else
        {
            // Lerping from the current position by Speed * deltaTime each frame slows the motion
            // as it nears the target.
            transform.position = Vector3.Lerp(transform.position, TargetPos, Speed * Time.deltaTime);
        }
    }
    //---------------
    void DetectionM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            if (!HittedOnce)
            {
                // First frame in an open manager state: start rising; if already Rising or Active,
                // latch HittedOnce instead.
                if (CurrState != Staters.Active && CurrState != Staters.Rising)
                {
                    CurrState = Staters.Rising;
                }
                else
                {
                    HittedOnce = true;
                }
            }
            else
            {
                // After the latch, the switch drops as soon as the boss is Hurting or Damaged,
                // even though the manager still reports an open state.
                if (Manager.Tbur.GetComponent<TburFightScr>().CurrState == TburFightScr.Staters.Hurting || Manager.Tbur.GetComponent<TburFightScr>().CurrState == TburFightScr.Staters.Damaged)
                {
                    if (CurrState != Staters.Falling && CurrState != Staters.Inactive)
                    {
                        CurrState = Staters.Falling;
                    }
                }

            }
        }
        else
        {
            if (!HittedOnce)
            {
                if (CurrState != Staters.Falling && CurrState != Staters.Inactive)
                {
                    CurrState = Staters.Falling;
                }
            }
            else
            {
                // On leaving the open states with the latch set, the first frame only clears it;
                // the next frame sends the switch Falling.
                HittedOnce = false;
            }
        }
    }
    //---------------
    void ActiveM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            // Turret idle: big collider on and usable sprite; turret busy: small collider on and
            // pressed sprite.
            if (TheMajor.CurrTurretState == MajorLazerScr.TurretStates.StandBy)
            {
                BigColl.enabled = true;
                SmallColl.enabled = false;
                if (Spritter.CurrentSprite.name != UseableSprite)
                {
                    // The switch sound plays only when the sprite actually changes, not every
                    // frame.
                    Trackingtong.PlayOneShotOnSecondary(SwitchSound);

                    Spritter.SetSprite(UseableSprite);
                }
            }
            else
            {
                BigColl.enabled = false;
                SmallColl.enabled = true;
                if (Spritter.CurrentSprite.name != PressedSprite)
                {
                    Trackingtong.PlayOneShotOnSecondary(SwitchSound);
                    Spritter.SetSprite(PressedSprite);
                }
            }
        }
        else
        {
            // Outside the open states both colliders are off.
            BigColl.enabled = false;
            SmallColl.enabled = false;
            if (Spritter.CurrentSprite.name != UseableSprite)
            {
                Trackingtong.PlayOneShotOnSecondary(SwitchSound);
                Spritter.SetSprite(UseableSprite);
            }
        }
    }
}
