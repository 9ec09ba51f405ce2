/*
 * Damages the player when a player-tagged object touches the hazard, and can also move the hazard
 * back and forth between bounds. Awake gives every non-static hazard a looping 3D sound that
 * copies its falloff settings from the Item Database object. Start makes the collider a trigger,
 * so OnTriggerEnter is the usual entry point. It passes the player to ActM, which either calls
 * PlayerDamageAndToss with a direction pointing away from the hazard or subtracts Damage from
 * health directly, depending on PushMode. Each frame, Update reverses Moving when a bound is
 * reached and sets Rigidbody velocity on one axis. SingleUse disables the collider after the first
 * player contact.
 */
using UnityEngine;
using System.Collections;

public class FallingSceneHazardsScript : MonoBehaviour
{
    public enum HazardTypes { Static, SidewayMover, VerticalMover }
    /// <summary>
    /// Decides two things: whether Awake adds the looping sound, and which branch Update runs each
    /// frame.
    /// </summary>
    public HazardTypes TypeOfSpike;

    public enum MovingStates { Left, Right, Up, Down }

    public bool SingleUse;
    /// <summary>
    /// In Old mode, ActM and OnCollisionEnter pass the midpoint of the two forces as a single
    /// strength (X=4 and Y=8 give 6). ApplyForceM instead applies each force on its own axis.
    /// </summary>
    public float PushForceX;
    public float PushForceY;
    public int Damage;

    //MOVER STUFF
    public float Speed;
    /// <summary>
    /// Update compares these bounds with the world position using &gt;= and &lt;=. A hazard that
    /// starts beyond a bound is therefore still turned back toward the range.
    /// </summary>
    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    /// <summary>
    /// Also serves as the starting direction. Sideways movers only respond to Left/Right and
    /// vertical movers only to Up/Down, so a value from the other pair leaves velocity unchanged
    /// until the first bound is reached.
    /// </summary>
    public MovingStates Moving;

    // 0 is old, 1 is new
    public enum PushModes { Old, New }
    public PushModes PushMode;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Awake()
    {
        if (TypeOfSpike != HazardTypes.Static)
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<SfxVolumeSetter>();
            // Copying rolloff and distance settings from the shared source keeps this hazard's
            // falloff consistent with it. The tagged object must exist, or Awake throws.
            AudioSource Samus = GameObject.FindWithTag("Item Database").GetComponent<AudioSource>();
            GetComponent<AudioSource>().rolloffMode = Samus.rolloffMode;
            GetComponent<AudioSource>().minDistance = Samus.minDistance;
            GetComponent<AudioSource>().maxDistance = Samus.maxDistance;
            // A spatial blend of 1 makes the loop fully positional, so it fades with distance
            // according to the copied rolloff.
            GetComponent<AudioSource>().spatialBlend = 1;
            GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/Otros/Levels/Doors/Cadena (Reja)");
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }


    void OnTriggerEnter(Collider Pusher)
    {

        if (Pusher.gameObject.tag == "Player")
        {
            GameObject WhateverPlayer = Pusher.gameObject;
            Explore_Movement ExploValues = WhateverPlayer.GetComponent<Explore_Movement>();

            // An exploring player is hurt immediately. An interacting player is hurt only when its
            // DialogScript is enabled, and only after EndItM closes that dialog. Any other state
            // causes no damage, but SingleUse still uses up the hazard below.
            if (ExploValues.Over_State == Explore_Movement.Player_States.Exploring)
            {
                ActM(WhateverPlayer, ExploValues);
            }
            else if (ExploValues.Over_State == Explore_Movement.Player_States.Interacting)
            {
                if (WhateverPlayer.GetComponent<DialogScript>().enabled == true)
                {
                    WhateverPlayer.GetComponent<DialogScript>().EndItM();
                    ActM(WhateverPlayer, ExploValues);
                }

            }

            if (SingleUse == true)
            {
                GetComponent<Collider>().enabled = false;
            }

        }
    }

    void ActM(GameObject Player, Explore_Movement Explorer)
    {
        switch (PushMode)
        {
            case PushModes.Old:
                // Each direction component is ±1. A player to the right of and above the hazard
                // gets (1,1,0). An equal coordinate counts as -1.
                Trackingtong.PlayerDamageAndToss(Player, Damage, new Vector3(Player.gameObject.transform.position.x > transform.position.x ? 1 : -1, Player.gameObject.transform.position.y > transform.position.y ? 1 : -1, 0), Mathf.Lerp(PushForceX, PushForceY, 0.5f));
                break;

            case PushModes.New:
                // New mode subtracts health with no knockback and no clamping, then only plays the
                // damage sound.
                Explorer.Lifer.CurrentHealth -= Damage;
                Trackingtong.SoundPlayerDamageM();
                break;

        }
    }

    /// <summary>
    /// Repeats the trigger path for solid contacts. Unlike OnTriggerEnter, it ignores a player in
    /// the Interacting state entirely.
    /// </summary>
    void OnCollisionEnter(Collision Pusher)
    {
     

        if (Pusher.gameObject.tag == "Player")
        {
            GameObject WhateverPlayer = Pusher.gameObject;
            Explore_Movement ExploValues = WhateverPlayer.GetComponent<Explore_Movement>();

            if (ExploValues.Over_State == Explore_Movement.Player_States.Exploring)
            {
                switch (PushMode)
                {
                    case PushModes.Old:
                        Trackingtong.PlayerDamageAndToss(WhateverPlayer, Damage, new Vector3(WhateverPlayer.gameObject.transform.position.x > transform.position.x ? 1 : -1, WhateverPlayer.gameObject.transform.position.y > transform.position.y ? 1 : -1, 0), Mathf.Lerp(PushForceX, PushForceY, 0.5f));
                        break;

                    case PushModes.New:
                        ExploValues.Lifer.CurrentHealth -= Damage;
                        Trackingtong.SoundPlayerDamageM();
                        break;

                }
            }


            if (SingleUse == true)
            {
                GetComponent<Collider>().enabled = false;
            }

        }
    }

    /// <summary>
    /// Applies two separate impulses pushing away from the hazard. A player below and to the left
    /// receives -PushForceY upward and -PushForceX rightward. The player must have a Rigidbody.
    /// </summary>
    void ApplyForceM(GameObject Comparer)
    {
        Comparer.GetComponent<Rigidbody>().AddForce(Vector3.up * (PushForceY * (Comparer.gameObject.transform.position.y > transform.position.y ? 1f : -1f)), ForceMode.Impulse);
        Comparer.GetComponent<Rigidbody>().AddForce(Vector3.right * (PushForceX * (Comparer.gameObject.transform.position.x > transform.position.x ? 1f : -1f)), ForceMode.Impulse);
    }

    /// <summary>
    /// Intended to run as a coroutine: after 0.3 seconds it returns the player's state to
    /// Exploring.
    /// </summary>
    public IEnumerator PlayerRestore(GameObject Player)
    {

        yield return new WaitForSeconds(0.3f);
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
    }

    void Start()
    {
        // Forcing trigger mode here is what routes contacts through OnTriggerEnter rather than
        // OnCollisionEnter.
        GetComponent<Collider>().isTrigger = true;
    }


    void Update()
    {

        switch (TypeOfSpike)
        {
            case HazardTypes.Static:
                // Zeroing velocity every frame keeps a static hazard with a Rigidbody in place
                // despite gravity or pushes.
                if (gameObject.GetComponent<Rigidbody>())
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                }
                break;
            case HazardTypes.SidewayMover:

                if (transform.position.x >= MaxX)
                {
                    Moving = MovingStates.Left;
                }

                if (transform.position.x <= MinX)
                {
                    Moving = MovingStates.Right;
                }

                switch (Moving)
                {
                    case MovingStates.Left:
                        // Only x is replaced; the y and z components are carried over so that
                        // other motion on those axes is kept.
                        GetComponent<Rigidbody>().velocity = new Vector3(-Speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
                        break;
                    case MovingStates.Right:
                        GetComponent<Rigidbody>().velocity = new Vector3(Speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
                        break;
                }

                break;

            case HazardTypes.VerticalMover:

                if (transform.position.y >= MaxY)
                {
                    Moving = MovingStates.Down;
                }

                if (transform.position.y <= MinY)
                {
                    Moving = MovingStates.Up;
                }

                switch (Moving)
                {
                    case MovingStates.Down:
                        // Mirrors the sideways case: only y is driven, and x and z are preserved.
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -Speed, GetComponent<Rigidbody>().velocity.z);
                        break;
                    case MovingStates.Up:
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, Speed, GetComponent<Rigidbody>().velocity.z);
                        break;
                }
                break;

        }




    }
}
