/*
 * Carries the player through a vent along a chain of waypoint transforms. Update first waits until
 * the player object and then its Explore_Movement are found, and only after that runs the Idle or
 * Moving step each frame. While idle, an interaction inside the trigger starts the ride: the
 * player is hidden and frozen, and each segment gets a share of MovingTime in proportion to its
 * length. The camera follows an anchor that is lerped along the waypoints, and the player is
 * snapped to that anchor. After the last segment the player is placed at EndPos with its saved
 * depth and constraints restored.
 */
using UnityEngine;

public class FactoryVentMoverScr : MonoBehaviour 
{
    //PLayer Stuff
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// Rigidbody constraints saved when the ride starts and put back by EndMoveM.
    /// </summary>
    private RigidbodyConstraints Constraints;
    private bool PlayerHere;

    //Camear stuff
    public GameObject CameraAnchorObjt;
    private Character_Follow CameraMan;

    //Icon Stuff
    public GameObject InteractIcon;

    //Move Stuff
    public float MovingTime;
    private float StartTime;
    private float EndTime;
    public Vector2 EndPos;
    /// <summary>
    /// Player z at ride start; EndPos is 2D, so this supplies the exit depth.
    /// </summary>
    private float Zolder;
    public Transform[] Poosers; //Positions for the slow movement
    /// <summary>
    /// Fraction of the whole path length for each segment; entry i covers Poosers[i] to
    /// Poosers[i+1].
    /// </summary>
    private float[] MoveTimers;
    /// <summary>
    /// Index of the segment currently being travelled.
    /// </summary>
    private int Countert;

    //Stadtes
    //Added Sounds
    public AudioClip UsingSound;
    public AudioClip ExittingSound;
    public AudioClip SpinSound;
    public AudioClip[] ClankSounds;
    public float MinClankTime;
    public float MaxClankTime;
    /// <summary>
    /// Time after which the next clank sound may play.
    /// </summary>
    private float ClankTimeHolder;
    public enum Staters 
    {
        Idle,
        Moving
    }
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start () 
    {
        PlayerHere = false;
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        InteractIcon.SetActive(false);
        CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The lookup spans frames: one frame finds the player object, a later one fetches its
        // component, and no state runs until both are set.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            switch(CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.Moving:
                    MovingM();
                    break;
            }
        }
	}

    //State Methods
    private void EndMoveM()
    {
        Trackingtong.MakeFollowPlayer();
        PlayerS.transform.position = new Vector3(EndPos.x, EndPos.y, Zolder);
        PlayerS.GetComponent<Rigidbody>().constraints = Constraints;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        PlayerS.GetComponent<Renderer>().enabled = true;
        Trackingtong.StopLoopedInSecondary();
        Trackingtong.PlayOneShotOnSecondary(ExittingSound);
        Explorer.Righty = false;
        Explorer.Lefty = false;
        PlayerHere = false;
        CurrState = Staters.Idle;
    }
    private void MovingM()
    {
        if (Time.time > EndTime)
        {
            // There are Length-1 segments, so index Length-2 is the last. With 4 waypoints the
            // segments are 0, 1 and 2, and the ride ends once segment 2 runs out.
            if (Countert >= (Poosers.Length - 2))
            {
                EndMoveM();
            }
            else
            {
                Countert++;
                StartTime = Time.time;
                EndTime = StartTime + (MovingTime * MoveTimers[Countert]);
            }
        }
        else
        {
            // InverseLerp clamps to 0..1, so the anchor moves from one waypoint to the next over
            // exactly that segment's time.
            CameraAnchorObjt.transform.position = Vector3.Lerp(Poosers[Countert].position, Poosers[Countert + 1].position, Mathf.InverseLerp(StartTime, EndTime, Time.time));
            PlayerS.transform.position = CameraAnchorObjt.transform.position;
            //ClankTingerTimer
            if (Time.time > ClankTimeHolder)
            {
                if (ClankSounds.Length > 0)
                {
                    Trackingtong.PlayOneShotOnSecondary(ClankSounds[Random.Range(0, ClankSounds.Length)]);
                }
                ClankTimeHolder = Time.time + Random.Range(MinClankTime, MaxClankTime);
            }

        }
    }
    private void IdleM()
    {
        // The icon is shown only while the player stands in the trigger.
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
        if (PlayerHere)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                StartMoveM();
            }
        }
    }
    private void StartMoveM()
    {
        // Depth and constraints are read before FreezeAll overwrites them, so EndMoveM can restore
        // them.
        Zolder = PlayerS.transform.position.z;
        Trackingtong.ActionIconEnabler(InteractIcon, false);
        Constraints = PlayerS.GetComponent<Rigidbody>().constraints;
        PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        PlayerS.GetComponent<Renderer>().enabled = false;
        //Additional Calculator
        Trackingtong.PlayOneShotOnSecondary(UsingSound);
        Trackingtong.PlayLoopedInSecondary(SpinSound);
        // The first clank waits at least MinClankTime.
        ClankTimeHolder = Time.time + MinClankTime;
        float positionsC = 0;
        float CorCalc = 0;
        // Needs at least two waypoints; with fewer, MoveTimers[0] below cannot be read. Example:
        // segment lengths 2 and 6 give a total of 8 and fractions 0.25 and 0.75, so with
        // MovingTime 4 the segments last 1 s and 3 s.
        MoveTimers = new float[Poosers.Length - 1];
        for (int a = 0; a < (Poosers.Length - 1); a += 1)
        {
            CorCalc = Vector3.Distance(Poosers[a].position, Poosers[a + 1].position);
            positionsC += CorCalc;
            MoveTimers[a] = CorCalc;
        }
        for (int b = 0; b < MoveTimers.Length; b += 1)
        {
            // Equals length / total. When the total is 0, InverseLerp returns 0, so every segment
            // takes no time.
            MoveTimers[b] = Mathf.InverseLerp(0, positionsC, MoveTimers[b]);
        }

        //Continue
        CameraMan.OtherToFollow = CameraAnchorObjt;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Countert = 0;

        StartTime = Time.time;
        EndTime = StartTime + (MovingTime * MoveTimers[Countert]);

        // Cleared so that, after the ride, the icon stays hidden until the player enters the
        // trigger again.
        PlayerHere = false;
        CurrState = Staters.Moving;
    }
    
    //Hopper
    private void OnTriggerEnter(Collider Detektor)
    {
        // Before the player has been found, PlayerS is null and no collider matches.
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }
}
