/*
 * Runs a helper that flies to a hat, carries it to a spot beside a target ghost, drops it and
 * leaves, moving each leg by timed interpolation. ActivatePickUpM starts the sequence. Update then
 * dispatches on CurrState through MovingToHat, MovingToDropPos and Leaving, and the helper ends
 * parked at FarAwayPos in FarIdle. MakeLeaveM and MakeLeave2M cut the sequence short and drop the
 * hat. Every timed leg shares the Values list: index 1 holds the leg's start time, index 0 its end
 * time and index 8 the current time, which MoveToM turns into a 0-to-1 fraction for lerping from
 * StartPos.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickUpGhostScr : MonoBehaviour
{
    public enum Staters {FarIdle, MovingToHat, MovingToDropPos, Leaving, SadLeave, FastLeave }

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    /// <summary>
    /// Animation clip names read by index 0 to 5. The pairs (0,1), (2,3) and (4,5) are picked by
    /// which side the helper is on, and the clip that is playing later decides the sign of each
    /// offset.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning values read by fixed index up to 16, so the list needs at least 17 entries. Entries
    /// 0, 1 and 8 are overwritten at run time with leg timing.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    GameObject PlayerS;
    Explore_Movement Explorer;

    GameObject CurrHat;
    PartyGhostHatScr CurrHatScr;

    GameObject CurrPartyGhost;
    EnemyHealthPointsScript CurrPartyGhostScr;

    public Vector3 FarAwayPos;
    Vector3 StartPos;
    
    public Staters CurrState = Staters.FarIdle;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Until the player is found, each frame only retries the lookup and the state machine does
        // not run.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // Refreshed to the current time before each state method, so the end-of-leg checks
            // compare real time even though MoveToM later overwrites this slot with a fraction.
            Values[8].ParamValue = Time.time;
            switch (CurrState)
            {
                case Staters.FarIdle:
                    break;
                case Staters.MovingToHat:
                    MovingToHatM();
                    break;
                case Staters.MovingToDropPos:
                    MovingToDropPosM();
                    break;
                case Staters.Leaving:
                    LeavingM();
                    break;
                case Staters.SadLeave:
                    SadLeaveM();
                    break;
                case Staters.FastLeave:
                    FastLeaveM();
                    break;
            }
        }
    }

    /// <summary>
    /// Snaps to FarAwayPos once within 3 units. Until then it moves by MoveToM, using whatever
    /// StartPos and leg timing were set last.
    /// </summary>
    void FastLeaveM()
    {
        if (Vector3.Distance(transform.position, FarAwayPos) < 3f)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(FarAwayPos);
        }
    }

    /// <summary>
    /// Takes effect at once: picks the leave clip from the current facing, lets the hat fall under
    /// gravity and heads straight for FarAwayPos without starting a new timer.
    /// </summary>
    public void MakeLeave2M()
    {
        if (Minator.IsPlaying(Anims[2].Text) || Minator.IsPlaying(Anims[0].Text))
        {
            Minator.Play(Anims[4].Text);
        }
        else
        {
            Minator.Play(Anims[5].Text);
        }

        CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrHat.GetComponent<Rigidbody>().useGravity = true;
        CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;

        CurrState = Staters.FastLeave;
    }

    /// <summary>
    /// Drifts from the point where the leave began toward an offset of Values[15] sideways and
    /// Values[16] up. Once the leg's time is over, it moves to FarAwayPos.
    /// </summary>
    void SadLeaveM()
    {
        Vector3 LevTar = StartPos;
        if(Minator.IsPlaying(Anims[4].Text))
        {
            LevTar = new Vector3(LevTar.x + Values[15].ParamValue, LevTar.y + Values[16].ParamValue, transform.position.z);
        }
        else
        {
            LevTar = new Vector3(LevTar.x - Values[15].ParamValue, LevTar.y + Values[16].ParamValue, transform.position.z);
        }

        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(LevTar);
        }
    }

    /// <summary>
    /// Starts a fresh leg from the current position lasting Values[13] to Values[14] seconds, drops
    /// the hat and switches to SadLeave.
    /// </summary>
    public void MakeLeaveM()
    {
        StartPos = transform.position;
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);

        if (Minator.IsPlaying(Anims[2].Text) || Minator.IsPlaying(Anims[0].Text))
        {
            Minator.Play(Anims[4].Text);
        }
        else
        {
            Minator.Play(Anims[5].Text);
        }

        CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrHat.GetComponent<Rigidbody>().useGravity = true;
        CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;

        CurrState = Staters.SadLeave;
    }

    /// <summary>
    /// Final leg after the drop. It moves toward a point offset from the target ghost, on the side
    /// given by the playing clip, and then parks at FarAwayPos.
    /// </summary>
    void LeavingM()
    {
        Vector3 LevTar = CurrPartyGhost.transform.position;
        if (Minator.IsPlaying(Anims[0].Text))
        {
            LevTar = new Vector3(LevTar.x + Values[15].ParamValue, LevTar.y + Values[16].ParamValue, transform.position.z);
        }
        else
        {
            LevTar = new Vector3(LevTar.x - Values[15].ParamValue, LevTar.y + Values[16].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(LevTar);
        }
    }

    /// <summary>
    /// Carry leg: moves toward the drop point beside the target ghost and pins the hat to the
    /// helper each frame. When the leg's time ends, it releases the hat and starts the Leaving leg.
    /// </summary>
    void MovingToDropPosM()
    {
        Vector3 DroppyF = CurrPartyGhost.transform.position;
        if (Minator.IsPlaying(Anims[2].Text))
        {
            DroppyF = new Vector3(DroppyF.x + Values[11].ParamValue, DroppyF.y + Values[12].ParamValue, transform.position.z);
        }
        else
        {
            DroppyF = new Vector3(DroppyF.x - Values[11].ParamValue, DroppyF.y + Values[12].ParamValue, transform.position.z);
        }
        if(Values[8].ParamValue > Values[0].ParamValue)
        {
            StartPos = transform.position;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);

            if (Minator.IsPlaying(Anims[2].Text))
            {
                Minator.Play(Anims[0].Text);
            }
            else
            {
                Minator.Play(Anims[1].Text);
            }

            CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CurrHat.GetComponent<Rigidbody>().useGravity = true;
            CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;

            CurrState = Staters.Leaving;
        }
        else
        {
            MoveToM(DroppyF);
            KeepHatHoldedM();
        }
    }

    /// <summary>
    /// Places the hat at the mirror of the approach offset (Values[6] back sideways and Values[7]
    /// down). The hat therefore stays where the helper reached it and then travels with it.
    /// </summary>
    void KeepHatHoldedM()
    {
        Vector3 HatTarPos = transform.position;
        if (Minator.IsPlaying(Anims[2].Text))
        {
            HatTarPos = new Vector3(HatTarPos.x - Values[6].ParamValue, HatTarPos.y - Values[7].ParamValue, CurrHat.transform.position.z);
        }
        else
        {
            HatTarPos = new Vector3(HatTarPos.x + Values[6].ParamValue, HatTarPos.y - Values[7].ParamValue, CurrHat.transform.position.z);
        }

        CurrHat.transform.position = HatTarPos;
    }

    /// <summary>
    /// Approach leg: moves to a point offset from the hat. When time runs out, it takes the hat by
    /// turning off gravity and zeroing its velocity, then starts a carry leg lasting Values[9] to
    /// Values[10] seconds.
    /// </summary>
    void MovingToHatM()
    {
        Vector3 ResetPos = CurrHat.transform.position;
        if (Minator.IsPlaying(Anims[0].Text))
        {
            ResetPos = new Vector3(ResetPos.x + Values[6].ParamValue, ResetPos.y + Values[7].ParamValue, transform.position.z);
        }
        else
        {
            ResetPos = new Vector3(ResetPos.x - Values[6].ParamValue, ResetPos.y + Values[7].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            StartPos = transform.position;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[9].ParamValue, Values[10].ParamValue);

            if (Minator.IsPlaying(Anims[0].Text))
            {
                Minator.Play(Anims[2].Text);
            }
            else
            {
                Minator.Play(Anims[3].Text);
            }

            CurrHat.GetComponent<Rigidbody>().useGravity = false;
            CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CurrHatScr.CurrState = PartyGhostHatScr.Staters.BeingBrought;

            CurrState = Staters.MovingToDropPos;
        }
        else
        {
            MoveToM(ResetPos);
        }
    }

    /// <summary>
    /// InverseLerp is clamped, so the fraction stays between 0 and 1. With start 10, end 12 and
    /// time 11, the helper sits halfway from StartPos to the target; after time 12 it stays at the
    /// target.
    /// </summary>
    void MoveToM(Vector3 TargetPos)
    {
        Values[8].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[8].ParamValue);
        transform.position = Vector3.Lerp(StartPos, TargetPos, Values[8].ParamValue);
    }

    /// <summary>
    /// Records the target ghost and hat, places the helper beside the hat on the side away from the
    /// ghost and starts an approach leg lasting Values[4] to Values[5] seconds.
    /// </summary>
    public void ActivatePickUpM(GameObject TargetGhost, PartyGhostHatScr TargetHatScr)
    {
        CurrPartyGhost = TargetGhost;
        CurrPartyGhostScr = CurrPartyGhost.GetComponent<EnemyHealthPointsScript>();
        CurrHatScr = TargetHatScr;
        CurrHat = CurrHatScr.gameObject;
        Vector3 HatPos = CurrHat.transform.position;
        // Example: hat x 5, ghost x 2 and Values[2] 3 give a start x of 8. The start z is 0.0001
        // smaller than the hat's z.
        StartPos = new Vector3(HatPos.x + (Values[2].ParamValue * (HatPos.x > CurrPartyGhost.transform.position.x ? 1f : -1f)), HatPos.y + Values[3].ParamValue, HatPos.z - 0.0001f);
        transform.position = StartPos;
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);

        // Clip 0 marks a start to the right of the hat and clip 1 a start to the left; later
        // offsets read this back through IsPlaying.
        if (transform.position.x > CurrHat.transform.position.x)
        {
            Minator.Play(Anims[0].Text);
        }
        else
        {
            Minator.Play(Anims[1].Text);
        }

        CurrState = Staters.MovingToHat;
    }
}
