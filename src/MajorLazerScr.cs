/*
 * Drives a turret that follows the player within an angle range, charges, fires a pooled laser and
 * can then fire a second time before going idle. ActivateM starts it in Tracking, and Update then
 * moves it through Tracking, Charging and Firing. Each of those states waits on the shared MaxTime
 * deadline, which the method that enters the next state resets. While tracking or charging, the
 * turret turns toward the player, slides between IniVect and MinVect or MaxVect by angle, and
 * keeps a target marker on the player. Start must run before ActivateM, since it caches the
 * marker's animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class MajorLazerScr : MonoBehaviour
{
    public Component LaserFab;
    public Transform SpawnPointTrans;
    public Transform Anchor;
    public GameObject TargetObjt;
    /// <summary>
    /// Animator on TargetObjt, cached in Start; it plays TargetAnims[0], [1] and [2] for the
    /// tracking, about-to-fire and fired stages.
    /// </summary>
    private tk2dSpriteAnimator TargetMinator;

    /// <summary>
    /// StartTime is seconds of tracking before charging, ChargeTime seconds of charging before the
    /// shot, ShotTime seconds spent in Firing after it, and AlmostTime how many seconds before the
    /// shot TargetAnims[1] starts.
    /// </summary>
    public float StartTime;
    public float ChargeTime;
    public float ShotTime;
    public float AlmostTime;

    /// <summary>
    /// Local z-rotation limits in degrees; they may be given in either order because TrackingM
    /// clamps for both orders.
    /// </summary>
    public float MinAngle;
    public float MaxAngle;
    public float MidAngle;

    public float LerpTrackSpeed;
    public ParticleSystem Particler;

    /// <summary>
    /// Local positions reached at MinAngle and MaxAngle; at MidAngle the turret sits at IniVect.
    /// </summary>
    public Vector2 MinVect;
    public Vector2 MaxVect;

    private Vector2 IniVect;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    /// <summary>
    /// Sounds indices used here: 0 for activation, 2 for the charging loop and 3 for the shot.
    /// </summary>
    public List<StringsBuilder> TargetAnims = new List<StringsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    public TurretStates CurrTurretState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Time.time deadline shared by Tracking, Charging and Firing; each state change writes a new
    /// one.
    /// </summary>
    private float MaxTime;
    /// <summary>
    /// ActivateM clears this, so after the first shot the turret returns to Tracking and fires
    /// again. MajorLazerSwitchScr sets it true right after ActivateM, so only one shot follows.
    /// </summary>
    public bool FiredOnce;

    void Start()
    {
        IniVect = new Vector2(transform.localPosition.x, transform.localPosition.y);
        // For example, MinAngle -60 and MaxAngle 60 give MidAngle 0.
        MidAngle = Mathf.Lerp(MinAngle, MaxAngle, 0.5f);
        Particler.Stop();

        TargetMinator = TargetObjt.GetComponent<tk2dSpriteAnimator>();
        TargetObjt.SetActive(false);

    }

    void Update()
    {
        // Until a player is found, no state logic runs.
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
                case TurretStates.StandBy:
                    break;

                case TurretStates.Tracking:
                    TrackingM();
                    TrackingM2();
                    break;

                case TurretStates.Charging:
                    TrackingM();
                    ChargingM();
                    break;

                // Firing does not call TrackingM, so the turret holds its aim after the shot.
                case TurretStates.Firing:
                    AfterFireM();
                    break;
            }
        }

    }

    void TrackingM()
    {
        Vector3 NormATan = (PlayerS.transform.position - transform.position);
        NormATan.Normalize();


        // Adding 90 makes zero point down the turret's local up axis; once the parent's rotation is
        // removed, the angle is wrapped into -180..180.
        float angl = Mathf.Atan2(NormATan.y, NormATan.x) * Mathf.Rad2Deg;
        angl += 90;
        angl -= transform.parent.transform.rotation.eulerAngles.z;
        if (angl >= 180)
        {
            angl -= 360;
        }
        else if (angl < -180)
        {
            angl += 360;
        }

        // Clamping with the smaller limit first keeps Mathf.Clamp valid when MaxAngle is below
        // MinAngle.
        if (MaxAngle > MinAngle)
        {
            angl = Mathf.Clamp(angl, MinAngle, MaxAngle);

        }
        else
        {
            angl = Mathf.Clamp(angl, MaxAngle, MinAngle);

        }

        // With MinAngle -60, MidAngle 0 and MaxAngle 60, an angle of 30 gives InverseLerp 0.5,
        // placing the turret halfway from IniVect to MaxVect; -30 goes halfway toward MinVect.
        if (angl >= MidAngle && angl <= MaxAngle)
        {
            Vector2 To = Vector2.Lerp(IniVect, MaxVect, Mathf.InverseLerp(MidAngle, MaxAngle, angl));
            transform.localPosition = new Vector3(To.x, To.y, transform.localPosition.z);
        }
        else if (angl < MidAngle && angl >= MinAngle)
        {
            Vector2 To = Vector2.Lerp(IniVect, MinVect, Mathf.InverseLerp(MidAngle, MinAngle, angl));
            transform.localPosition = new Vector3(To.x, To.y, transform.localPosition.z);
        }


        transform.localRotation = Quaternion.Euler(0, 0, angl);
        // The marker follows the player with a small z offset, so the two are not drawn at the
        // same depth.
        TargetObjt.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z - 0.00005f);
    }

    void AfterFireM()
    {
        if (Time.time > MaxTime)
        {
            // After the first shot, go back to Tracking with a fresh StartTime wait and restart
            // the marker's first animation.
            if (!FiredOnce)
            {
                FiredOnce = true;
                MaxTime = Time.time + StartTime;
                TargetMinator.Play(TargetAnims[0].Text);
                CurrTurretState = TurretStates.Tracking;
            }
            else
            {
                // After the second shot, hide the marker and stop.
                TargetObjt.SetActive(false);
                CurrTurretState = TurretStates.StandBy;
            }
        }
    }

    void ChargingM()
    {
        float Timer = Time.time;

        if (Timer > MaxTime)
        {
            Particler.Stop();
            ShootM();
            MaxTime = Time.time + ShotTime;
            TargetMinator.Play(TargetAnims[2].Text);
            CurrTurretState = TurretStates.Firing;
        }
        else if (Timer > MaxTime - AlmostTime && !TargetMinator.IsPlaying(TargetAnims[1].Text))
        {
            TargetMinator.Play(TargetAnims[1].Text);
        }
    }

    void TrackingM2()
    {
        float Timer = Time.time;

        // Once StartTime has run out, start charging: particles on, charging loop playing and a
        // ChargeTime deadline.
        if (Timer > MaxTime)
        {
            Particler.Play();
            MaxTime = Time.time + ChargeTime;
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
            CurrTurretState = TurretStates.Charging;

        }
    }

    public enum TurretStates
    {
        StandBy,
        Tracking,
        Charging,
        Firing
    }

    public void ActivateM()
    {
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);

        FiredOnce = false;
        MaxTime = Time.time + StartTime;
        TargetObjt.SetActive(true);
        TargetMinator.Play(TargetAnims[0].Text);

        CurrTurretState = TurretStates.Tracking;

    }

    public void DeactivateM()
    {
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

        TargetObjt.SetActive(false);

        CurrTurretState = TurretStates.StandBy;
    }

    void ShootM()
    {
        // RottVal and MoveVect are written to the prefab's TBurBigLazerScr just before
        // ObjectPool.Spawn. They carry the turret's world z-rotation and the flat direction from
        // the turret to SpawnPointTrans.
        TBurBigLazerScr LaserFunc = LaserFab.GetComponent<TBurBigLazerScr>();
        LaserFunc.RottVal = transform.rotation.eulerAngles.z;

        Vector3 ToTorsion = SpawnPointTrans.position - transform.position;
        ToTorsion.Normalize();

        LaserFunc.MoveVect = Vector3.zero;
        LaserFunc.MoveVect = new Vector3(ToTorsion.x, ToTorsion.y, 0);

        // Stops the charging loop before the shot sound.
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
        ObjectPool.Spawn(LaserFab, new Vector3(SpawnPointTrans.position.x, SpawnPointTrans.position.y, -0.0928f));

        // On the first of two shots, the activation sound replays as the turret goes back to
        // tracking.
        if (!FiredOnce)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        }
    }

}
