using UnityEngine;
using System.Collections;

//This is the Turret object which detects the player and shoots the tracking rocket if the player enters the field and is tracking up to a certain point.
public class FactoryTurrestScr : MonoBehaviour
{
    //This is the tracking rocket used.
    public Component LaserFab;

    //This is the same but modifyable for power Ups, to avoid problems with launching slots.
    private Component PersonalLaser;

    //This is the spawning point for the Tracking Rocket, adjusts direction,depending on its position.
    public Transform SpawnPointTrans;

    //Reference to the main Anchoring object.
    public Transform Anchor;

    //These times are the one before shooting the first time and the one before shooting again.
    public float StartTime;
    public float ShotsTime;

    //The transitions fro one zone to another
    public float MinAngle;
    public float MaxAngle;
    public float MidAngle;
    public Vector2 MinVect;
    public Vector2 MaxVect;
    private Vector2 IniVect;

    //These floats are the limits of the Bounds of the Anchor's box collider, read once at the start.
    private float MinX;
    private float MaxX;

    private float MinY;
    private float MaxY;

    //For debug test exposition only to Shoot the Tracking Rocket.
    public Vector3 ShootVect;

    //For debug test only to show when the Tracking Rocket shoots
    public float RottValuert;

    //Reference to the player's GameObject
    private GameObject PlayerS;

    //Refernce to the player's Move Script.
    private Explore_Movement Explorer;

    //Sound made when shooting the Rocket.
    public AudioClip ShootingSound;

    //This enumerate deternines which turret is which to start different behaviors.
    public enum TurretTypes
    {
        StaticTurret,       //0
        TargetingTurret     //1
    }
    public TurretTypes TurretType;

    //This is the main state of the turret to control its behavior.
    public enum TurretStates
    {
        Idle,       //0
        Waiting,    //1
        Firing,     //2
        StandBy     //3
    }
    public TurretStates CurrTurretState;

    //This timing float is wether the waiting or firing state time.
    private float MaxTime;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //This method tries to spawn the laser at the beginning. It also sets the min and max positional values for the turret
    void Start()
    {
        //This method prepares the First pool of rockets.
        PersonalLaser = Resources.Load<Component>("Prefabs/Level Prefabs/Factory/" + LaserFab.name);

        if (PersonalLaser != null)
        {
            ObjectPool.CreatePool(PersonalLaser);
        }

        //This method gets boundaries of the Turret's range from the box collider of the Anchor object, and then destroys that collider.
        BoxCollider BoundaryBox = Anchor.GetComponent<BoxCollider>();

        // Range is read once from the Anchor's collider bounds in world space, then the collider
        // is removed, so the range does not follow the anchor if it moves.
        MinX = BoundaryBox.bounds.min.x;

        MaxX = BoundaryBox.bounds.max.x;

        MinY = BoundaryBox.bounds.min.y;

        MaxY = BoundaryBox.bounds.max.y;

        Destroy(BoundaryBox);

        //This method sets the turrets according to their type.
        switch (TurretType)
        {
                //This turret needs no extra setup.
            case TurretTypes.StaticTurret:

                break;

                //This turret stores its initial position and the middle angle used while tracking the player.
            case TurretTypes.TargetingTurret:
                IniVect = new Vector2(transform.localPosition.x, transform.localPosition.y);

                // MidAngle set in the inspector is overwritten with the halfway angle; for
                // MinAngle -60 and MaxAngle 60 it becomes 0.
                MidAngle = Mathf.Lerp(MinAngle, MaxAngle, 0.5f);
                break;
        }
    }
    //This method calls the main FSM and searches for references of the player if they haven't been gotten yet.
    void Update()
    {
        switch (TurretType)
        {
                //This is the static turrent main FSM method
            case TurretTypes.StaticTurret:

                // Turret does nothing until the player is found; PlayerFindingMethod is retried
                // each frame.
                if (PlayerS == null)
                {
                    PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);                    
                }
                else
                {
           

                    if (Explorer == null)
                    {
                        Explorer = PlayerS.GetComponent<Explore_Movement>();
                    }

                    switch (CurrTurretState)
                    {
                        case TurretStates.Idle:
                            RangeDetectingM();
                            break;

                        case TurretStates.Waiting:
                            WaitingM();
                            break;

                        // Range checks continue while firing so the turret returns to Idle when
                        // the player leaves.
                        case TurretStates.Firing:
                            RangeDetectingM();
                            FiringM();
                            break;
                    }
                }
                break;

            case TurretTypes.TargetingTurret:
                if (PlayerS == null)
                {
                    PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
                }
                else
                {


                    if (Explorer == null)
                    {
                        Explorer = PlayerS.GetComponent<Explore_Movement>();
                    }

                    // Waiting is not range-checked, so the first shot still fires after StartTime
                    // even if the player leaves during the wait.
                    switch (CurrTurretState)
                    {
                        case TurretStates.Idle:
                            RangeDetectingM();
                            break;

                        case TurretStates.Waiting:
                            TrackingM();
                            WaitingM();
                            break;

                        case TurretStates.Firing:
                            TrackingM();
                            RangeDetectingM();
                            FiringM();
                            break;
                    }
                }
                break;
        }
        

        
    }
    //This method makes Sprite Turret Tracking
    void TrackingM()
    {
        Vector3 PlayerPos = PlayerS.transform.position - transform.position;

        PlayerPos.Normalize();

        float AngleInDegrees = (Mathf.Atan2(PlayerPos.y, PlayerPos.x) * 180 / Mathf.PI);

        // Shifts the angle by 90 degrees so that straight down is 0, takes the parent's z rotation
        // off to bring it into the parent's frame, and wraps it into -180 to 180.
        AngleInDegrees += 90;
        AngleInDegrees -= transform.parent.transform.rotation.eulerAngles.z;

        if (AngleInDegrees >= 180)
        {
            AngleInDegrees -= 360;
        }
        else if (AngleInDegrees < -180)
        {
            AngleInDegrees += 360;
        }



        // Clamp needs its bounds in order, so MinAngle may be set larger than MaxAngle.
        if (MaxAngle > MinAngle)
        {
            AngleInDegrees = Mathf.Clamp(AngleInDegrees, MinAngle, MaxAngle);
        }
        else
        {
            AngleInDegrees = Mathf.Clamp(AngleInDegrees, MaxAngle, MinAngle);
        }

        // Moves the turret from IniVect toward MaxVect above MidAngle and toward MinVect below it.
        // For angles 0 to 60, at 30 it sits halfway to MaxVect.
        if (AngleInDegrees >= MidAngle && AngleInDegrees <= MaxAngle)
        {
            Vector2 LongInter = Vector2.Lerp(IniVect, MaxVect, Mathf.InverseLerp(MidAngle, MaxAngle, AngleInDegrees));

            transform.localPosition = new Vector3(LongInter.x, LongInter.y, transform.localPosition.z);
        }
        else if (AngleInDegrees < MidAngle && AngleInDegrees >= MinAngle)
        {
            Vector2 LongInter = Vector2.Lerp(IniVect, MinVect, Mathf.InverseLerp(MidAngle, MinAngle, AngleInDegrees));

            transform.localPosition = new Vector3(LongInter.x, LongInter.y, transform.localPosition.z);
        }

        transform.localRotation = Quaternion.Euler(0, 0, AngleInDegrees);
    }
    //This method starts the waiting when the player enters the area, and sets the turret back to idle if the player leaves the area.
    void RangeDetectingM()
    {
        if (PlayerS.transform.position.x >= MinX && PlayerS.transform.position.x <= MaxX &&
            PlayerS.transform.position.y >= MinY && PlayerS.transform.position.y <= MaxY)
        {
            if (CurrTurretState == TurretStates.Idle)
            {
                MaxTime = Time.time + StartTime;

                CurrTurretState = TurretStates.Waiting;
            }
        }
        else
        {
            if (CurrTurretState == TurretStates.Firing)
            {
                MaxTime = Time.time;

                CurrTurretState = TurretStates.Idle;
            }
        }
    }
    //This method shoots when the player is in the zone.
    void FiringM()
    {
        if (CurrTurretState == TurretStates.Firing && Time.time >= MaxTime)
        {
            // Shots are skipped while the player is not Exploring, for example during a cutscene
            // or console use, but the shot timer still resets.
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                ShootM();
            }

            MaxTime = Time.time + ShotsTime;
        }
    }
    //Short Time to wait before beging shooting.
    void WaitingM()
    {
        if (Time.time >= MaxTime)
        {
            ShootM();

            MaxTime = Time.time + ShotsTime;

            CurrTurretState = TurretStates.Firing;
        }
    }
    //This coroutine waits for the first shot of the turret
    IEnumerator WaitToStartR()
    {
        yield return new WaitForSeconds(StartTime);

        ShootM();

        StartCoroutine(WaitTofireR());
    }
    //This method waits to shoot again
    IEnumerator WaitTofireR()
    {
        yield return new WaitForSeconds(ShotsTime);

        ShootM();

        StartCoroutine(WaitTofireR());
    }
    //This method shoots the tracking rocket.
    void ShootM()
    {
        // Direction and rotation are written on the LaserFab prefab's script, presumably read by
        // spawned rockets when they start.
        FactoryLaserScr LaserScr = LaserFab.GetComponent<FactoryLaserScr>();

        LaserScr.RottVal = transform.rotation.eulerAngles.z;

        RottValuert = transform.rotation.eulerAngles.z;

        Vector3 ShootingVect = (SpawnPointTrans.position - transform.position).normalized;

        LaserScr.MoveVect = Vector3.zero;

        LaserScr.MoveVect = new Vector3(ShootingVect.x, ShootingVect.y, 0);

        ShootVect = new Vector3(ShootingVect.x, ShootingVect.y, 0);

        Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, ShootingSound);

        // Spawns from the pool at a fixed z so the rocket draws in a set depth layer; this needs
        // the pool created in Start.
        ObjectPool.Spawn(PersonalLaser, new Vector3(SpawnPointTrans.position.x, SpawnPointTrans.position.y, -0.0928f));
        
    }
    
}
