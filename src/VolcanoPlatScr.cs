/*
 * Moves a floating platform between a base height and a lower limit by writing its Rigidbody's
 * vertical velocity each physics step, at speeds that depend on whether the player stands on it.
 * Collision callbacks track the player's presence. Each Update first turns the main collider on or
 * off from the player's movement state and heights, so it is solid only from above; FloaterM then
 * computes the speed that FixedUpdate applies. Once the player has pushed the platform below the
 * midpoint and it climbs back to its base, all motion freezes until the player steps off. In the
 * Dropped state both colliders are off and gravity takes over.
 */
using UnityEngine;

public class VolcanoPlatScr : MonoBehaviour 
{
    public enum States
    {
        Floating,
        Dropped
    }

    public Explore_Movement Checker;
    public bool PlayerOnThis;
    /// <summary>
    /// Stted means the platform is locked at its base and FloaterM does nothing; Fell means the
    /// player pushed it below the midpoint of its range since it last locked.
    /// </summary>
    bool Stted;
    bool Fell;
    /// <summary>
    /// Height above the platform's Y that the player's CurAir must reach while airborne before the
    /// collider turns on; Start forces 0.13 when PreOffset is set, and 0.065 when the value is zero
    /// or negative.
    /// </summary>
    public float PlatformOffset;
    public bool PreOffset;
    tk2dSpriteAnimator PlayerMator;
    [SerializeField]
    float BaseHeigh;
    [SerializeField]
    float HeighOffset;
    [SerializeField]
    float MinHeigh;
    [SerializeField]
    float IdleForce;
    [SerializeField]
    float PlayerOnForce;
    public BoxCollider PlatfColl;
    public BoxCollider DroppedColl;
    public States CurrState;
    /// <summary>
    /// Vertical velocity that FixedUpdate writes each physics step while Floating.
    /// </summary>
    float Speed;

     void OnCollisionEnter(Collision IsOn)
    {
        switch (CurrState)
        {
            case States.Floating:

                if (IsOn.gameObject.tag == "Player")
                {
                    
                    PlayerOnThis = true;
                    
                }
                break;
            case States.Dropped:

                break;
        }
    }

     void OnCollisionExit(Collision IsOn)
     {
         switch (CurrState)
         {
             case States.Floating:
                 if (IsOn.gameObject.tag == "Player")
                 {
                     
                     PlayerOnThis = false;
                     // Stepping off a locked platform unfreezes Y, keeps rotation and X/Z frozen,
                     // and clears both flags so the float cycle can run again.
                     if (Stted)
                     {
                         GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                         Fell = false;
                         Stted = false;
                     }
                 }
                 break;
             case States.Dropped:
                 break;
         }
     }

	// Use this for initialization
	void Start () 
    {
        // The starting Y becomes the top of the range, and MinHeigh lies HeighOffset below it.
        BaseHeigh = transform.position.y;
        MinHeigh = BaseHeigh - HeighOffset;
        switch (CurrState)
        {
            case States.Floating:
                if (PreOffset)
                {
                    PlatformOffset = 0.13f;
                }
                if (PlatformOffset <= 0)
                {
                    PlatformOffset = 0.065f;
                }
                DroppedColl.enabled = false;
                break;

            case States.Dropped:
                PlatfColl.enabled = false;
                DroppedColl.enabled = false;
                break;
        }
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch (CurrState)
        {
            case States.Floating:
                PlatformM();
                FloaterM();
                break;

            case States.Dropped:
                // Reapplied every frame while Dropped; FixedUpdate no longer overrides velocity in
                // this state, so gravity moves the body.
                PlatfColl.enabled = false;
                DroppedColl.enabled = false;
                GetComponent<Rigidbody>().useGravity = true;
                break;
        }
	}

    void FixedUpdate()
    {        
        if (CurrState == States.Floating)
        {
            // Replaces the whole velocity, so gravity and collision pushes last at most until the
            // next physics step while Floating.
            GetComponent<Rigidbody>().velocity = new Vector3(0, Speed, 0);
        }
    }

    /// <summary>
    /// With t as the position's fraction from MinHeigh to BaseHeigh, speed runs from PlayerOnForce
    /// at the bottom toward 0 when unloaded, or toward IdleForce when the player is on. Example:
    /// base 10, offset 1, y 9.25 gives t 0.25; unloaded speed is 0.75 × PlayerOnForce, loaded speed
    /// is PlayerOnForce + 0.25 × (IdleForce − PlayerOnForce), and Fell is set because t is below
    /// 0.5.
    /// </summary>
    void FloaterM()
    {
        if (!Stted)
        {
            bool LocalPlayerIsOn = PlayerOnThis;
            if (transform.position.y < BaseHeigh && transform.position.y >= MinHeigh)
            {
                if (!LocalPlayerIsOn)
                {
                    Speed = Mathf.Lerp(PlayerOnForce, 0.0f, Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
                }
                if (LocalPlayerIsOn == true)
                {
                    float Locator = Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y);
                    Speed = Mathf.Lerp(PlayerOnForce, IdleForce, Locator);

                    if (Locator < 0.5f)
                    {
                        Fell = true;
                    }
                }
            }


            // Below the range the speed is PlayerOnForce, whether or not the player is on it.
            if (transform.position.y < BaseHeigh && transform.position.y < MinHeigh)
            {
                Speed = PlayerOnForce;
            }

            // At or above base the platform stops; if the player is on it after pushing it past
            // the midpoint, every axis freezes and Stted suspends this method until
            // OnCollisionExit.
            if (transform.position.y >= BaseHeigh && transform.position.y >= MinHeigh)
            {
                Speed = 0.0f;

                if (PlayerOnThis && Fell)
                {
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    Stted = true;
                }
            }
            Debug.Log(Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
        }
    }

    /// <summary>
    /// Makes PlatfColl a one-way floor, using the player's animator and Explore_Movement found by
    /// object name and cached. Swimming: off when ascending water is at or below the platform, on
    /// when descending water is above it. Grounded: off when the player is not on it, or when
    /// CurAir is below its Y. Airborne: on only once CurAir reaches Y plus PlatformOffset and
    /// neither named jump clip is playing, off below that.
    /// </summary>
    void PlatformM()
    {
        if (PlayerMator == null)
        {
            PlayerMator = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
        }
        if (Checker == null)
        {
            if (GameObject.Find("Main Character(Clone)").activeInHierarchy)
            {
                Checker = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
            }
        }
        else
        {
            if (Checker.Exp_State == Explore_Movement.Exploring_States.Swinming)
            {
                if (Checker.WaterAscend)
                {
                    if (Checker.CurWater <= transform.position.y)
                    {
                        PlatfColl.enabled = false;
                    }
                }

                if (Checker.WaterDescend)
                {
                    if (Checker.CurWater > transform.position.y)
                    {
                        PlatfColl.enabled = true;
                    }
                }
            }
            if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                if (!PlayerOnThis)
                {
                    PlatfColl.enabled = false;
                }

                if (PlayerOnThis)
                {
                    if (Checker.CurAir < transform.position.y)
                    {
                        PlatfColl.enabled = false;
                    }
                }
            }

            if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                if (Checker.CurAir >= transform.position.y + PlatformOffset)
                {
                    if (!PlayerMator.IsPlaying("L Jump A") && !PlayerMator.IsPlaying("R Jump A"))
                    {
                        PlatfColl.enabled = true;
                    }
                }
                else if (Checker.CurAir < transform.position.y + PlatformOffset)
                {
                    PlatfColl.enabled = false;
                }
            }
        }   
    }
}
