/*
 * Runs a volcano elevator that travels between six fixed heights, driven by switch presses and a
 * per-frame state machine. Start places the car at the stop that matches the scene the player came
 * from. Each Update then sets the veranda colliders from the car's sprite, shows or hides the two
 * switches, and moves the car while checking for its target height. A switch press picks the next
 * stop and enters Waiting, and a coroutine later sets Ascending or Descending. Reaching the target
 * height calls MakeIdleM, which records the stop and returns to Idling; the sprite name is the
 * shared signal between movement and collider layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VolcanoInsideElevManager : MonoBehaviour 
{
    /// <summary>
    /// Waiting is the pause between a switch press and departure; neither press handler has a case
    /// for it, so a press then only plays the click.
    /// </summary>
    public enum MovingStaters
    {
        Descending,
        Ascending,
        Idling,
        Waiting
    }

    /// <summary>
    /// Ordered from the top down; each value plus one is the Vals index of its height, so
    /// FinalAscend uses Vals[1] and RockBottom uses Vals[6].
    /// </summary>
    public enum Stoppers
    {
        FinalAscend,
        FirstStop,
        SecondStop,
        ThirdStop,
        FourthStop,
        RockBottom
    }

    public GameObject ElevatorObj;
    tk2dSprite ElevatorSpritter;
    public BoxCollider VarandaOpenR;
    public BoxCollider VarandaClosedR;
    public BoxCollider VarandaOpenL;
    public BoxCollider VarandaClosedL;
    public GameObject UpSwitch;
    public GameObject DownSwitch;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Index 0 is the travel speed in units per second, 1 to 6 are the stop heights in Stoppers
    /// order, and 7 is the delay in seconds before a scheduled move starts.
    /// </summary>
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    /// <summary>
    /// Every animator here is replayed when a press moves the car out of Idling and again when it
    /// arrives at a stop.
    /// </summary>
    public tk2dSpriteAnimator[] Dusters;
    /// <summary>
    /// Index 0 plays when a move is scheduled, 1 on arrival, 2 loops on the car's own AudioSource
    /// while it travels, and 3 plays on every switch press.
    /// </summary>
    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Refilled in Start from the car and its children, replacing anything assigned in the
    /// Inspector.
    /// </summary>
    public AudioSource[] Sounders;
    /// <summary>
    /// CurrStop changes only in Start or on arrival in MakeIdleM; TargetStop is set by each
    /// scheduled move, and while the car travels the press handlers step from TargetStop rather
    /// than CurrStop.
    /// </summary>
    public Stoppers CurrStop;
    public Stoppers TargetStop;
    public MovingStaters MoveState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    // Use this for initialization
    void Start()
    {
        Sounders = ElevatorObj.GetComponentsInChildren<AudioSource>();
        ElevatorSpritter = ElevatorObj.GetComponent<tk2dSprite>();

        // The previous scene's name selects the starting stop; any name not matched below,
        // including none saved, falls through to the last branch and starts at RockBottom.
        string SceneHere = PlayerPrefs.GetString("PastScene");
        // Arriving from the climb scene starts the car at the top height, already Descending
        // toward FirstStop with the travel loop playing, so it skips the Waiting delay that
        // presses go through; sprite 1 keeps both verandas closed.
        if (SceneHere == "Island Volcano Climb 1")
        {
            MoveElevToHeigh(Vals[1].ParamValue);
            ElevatorSpritter.SetSprite("Volcano Elevator 1");

            VarandaClosedL.enabled = true;
            VarandaClosedR.enabled = true;
            VarandaOpenL.enabled = false;
            VarandaOpenR.enabled = false;
            MoveState = MovingStaters.Descending;
            CurrStop = Stoppers.FinalAscend;
            TargetStop = Stoppers.FirstStop;
            Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), SoundClips[2].Clip);
        }
        else if (SceneHere == "Island Volcano Inside 1 Door 1")
        {
            MoveElevToHeigh(Vals[2].ParamValue);
            // An idle middle stop uses sprite 2 with the right veranda open and the left closed,
            // the same layout VarandaCollManager applies for that sprite.
            ElevatorSpritter.SetSprite("Volcano Elevator 2");

            VarandaClosedL.enabled = true;
            VarandaClosedR.enabled = false;
            VarandaOpenL.enabled = false;
            VarandaOpenR.enabled = true;
            CurrStop = Stoppers.FirstStop;
            MoveState = MovingStaters.Idling;
        }
        else if (SceneHere == "Island Volcano Inside 1 Door 2")
        {
            MoveElevToHeigh(Vals[3].ParamValue);
            ElevatorSpritter.SetSprite("Volcano Elevator 2");

            VarandaClosedL.enabled = true;
            VarandaClosedR.enabled = false;
            VarandaOpenL.enabled = false;
            VarandaOpenR.enabled = true;
            CurrStop = Stoppers.SecondStop;
            MoveState = MovingStaters.Idling;
        }
        else if (SceneHere == "Island Volcano Inside 1 Door 3" || SceneHere == "ForestScene1CheckSpawn")
        {
            MoveElevToHeigh(Vals[4].ParamValue);
            ElevatorSpritter.SetSprite("Volcano Elevator 2");

            VarandaClosedL.enabled = true;
            VarandaClosedR.enabled = false;
            VarandaOpenL.enabled = false;
            VarandaOpenR.enabled = true;
            CurrStop = Stoppers.ThirdStop;
            MoveState = MovingStaters.Idling;
        }
        else if (SceneHere == "Island Volcano Inside 1 Door 4")
        {
            MoveElevToHeigh(Vals[5].ParamValue);
            ElevatorSpritter.SetSprite("Volcano Elevator 2");

            VarandaClosedL.enabled = true;
            VarandaClosedR.enabled = false;
            VarandaOpenL.enabled = false;
            VarandaOpenR.enabled = true;
            CurrStop = Stoppers.FourthStop;
            MoveState = MovingStaters.Idling;
        }
        else
        {
            MoveElevToHeigh(Vals[6].ParamValue);
            // Sprite 3 is the bottom layout, with both sides open.
            ElevatorSpritter.SetSprite("Volcano Elevator 3");

            VarandaClosedL.enabled = false;
            VarandaClosedR.enabled = false;
            VarandaOpenL.enabled = true;
            VarandaOpenR.enabled = true;
            CurrStop = Stoppers.RockBottom;
            MoveState = MovingStaters.Idling;
        }
    }

    /// <summary>
    /// Only Y changes; X and Z keep the car's current values.
    /// </summary>
    private void MoveElevToHeigh(float Heigh)
    {
        ElevatorObj.transform.position = new Vector3(
            ElevatorObj.transform.position.x,
            Heigh,
            ElevatorObj.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        VarandaCollManager();
        SwitchesManagerM();
        switch (MoveState)
        {
            case MovingStaters.Idling:
                ElevatorMoverM(Vector3.zero);
                break;

            case MovingStaters.Descending:
                ElevatorMoverM(Vector3.down);
                // Only the current target's height is checked, and arrival counts once the car
                // reaches or passes it, so the car can stop up to one frame's step past the exact
                // height: with speed 2 and a 0.02 s frame the overshoot is at most 0.04.
                switch (TargetStop)
                {
                    case Stoppers.FirstStop:
                        HeighDetectionM(Vals[2].ParamValue);
                        break;

                    case Stoppers.SecondStop:
                        HeighDetectionM(Vals[3].ParamValue);
                        break;

                    case Stoppers.ThirdStop:
                        HeighDetectionM(Vals[4].ParamValue);
                        break;

                    case Stoppers.FourthStop:
                        HeighDetectionM(Vals[5].ParamValue);
                        break;

                    case Stoppers.RockBottom:
                        HeighDetectionM(Vals[6].ParamValue);
                        break;
                }
                break;

            case MovingStaters.Ascending:
                ElevatorMoverM(Vector3.up);
                switch (TargetStop)
                {
                    case Stoppers.FinalAscend:
                        // The top target lies 2 units above the height Start uses for FinalAscend,
                        // so with Vals[1] at 10 the car stops at or above 12.
                        HeighDetectionM(Vals[1].ParamValue+2.0f);
                        break;

                    case Stoppers.FirstStop:
                        HeighDetectionM(Vals[2].ParamValue);
                        break;

                    case Stoppers.SecondStop:
                        HeighDetectionM(Vals[3].ParamValue);
                        break;

                    case Stoppers.ThirdStop:
                        HeighDetectionM(Vals[4].ParamValue);
                        break;

                    case Stoppers.FourthStop:
                        HeighDetectionM(Vals[5].ParamValue);
                        break;
                }
                break;

            case MovingStaters.Waiting:
                ElevatorMoverM(Vector3.zero);
                break;
        }
    }

    /// <summary>
    /// Starts the given clip looping on every AudioSource gathered in Start.
    /// </summary>
    private void PlayLoopedOnSounder(AudioClip Sounds)
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.PlayLoopedOnSpecific(Sounders[i], Sounds);
        }
    }
    private void StopSounders()
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.AuSourceStopper(Sounders[i]);
        }
    }
    /// <summary>
    /// Direction is a unit vector or zero, so the step is Vals[0] units per second scaled by frame
    /// time; Translate works in local space by default, so the car moves along its own up axis.
    /// </summary>
    private void ElevatorMoverM(Vector3 Direction)
    {
        ElevatorObj.transform.Translate(Direction*Vals[0].ParamValue*Time.deltaTime);
    }

    /// <summary>
    /// Sets the four veranda colliders from the current sprite name: sprite 2 opens only the right
    /// side, sprite 3 opens both, and any other sprite closes both. Each branch tests one collider
    /// as a marker that its layout is already in place, so the set is rewritten only on the frame
    /// the sprite changes, provided the four flags were last set together.
    /// </summary>
    private void VarandaCollManager()
    {
        if (ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 2")
        {
            if (!VarandaOpenR.enabled)
            {
                VarandaClosedR.enabled = false;
                VarandaClosedL.enabled = true;
                VarandaOpenL.enabled = false;
                VarandaOpenR.enabled = true;
            }
        }
        else if (ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 3")
        {
            if (!VarandaOpenL.enabled)
            {
                VarandaClosedR.enabled = false;
                VarandaClosedL.enabled = false;
                VarandaOpenR.enabled = true;
                VarandaOpenL.enabled = true;
            }
        }
        else
        {
            if (!VarandaClosedR.enabled)
            {
                VarandaOpenR.enabled = false;
                VarandaOpenL.enabled = false;
                VarandaClosedL.enabled = true;
                VarandaClosedR.enabled = true;
            }
        }
    }

    /// <summary>
    /// Only compares; the move already happened earlier in the frame. Descending stops once y falls
    /// to or below the target, Ascending once y reaches or exceeds it, and the other states ignore
    /// the call.
    /// </summary>
    private void HeighDetectionM(float TargetHeigh)
    {
        switch (MoveState)
        {
            case MovingStaters.Idling:
                
                break;

            case MovingStaters.Descending:                
                if (ElevatorObj.transform.position.y <= TargetHeigh)
                {
                    MakeIdleM();
                }
                break;

            case MovingStaters.Ascending:
                if (ElevatorObj.transform.position.y >= TargetHeigh)
                {
                    MakeIdleM();
                }
                break;

            case MovingStaters.Waiting:

                break;
        }
    }

    /// <summary>
    /// Arrival sequence: records the stop, replays the dust animators, uses the bottom sprite only
    /// at RockBottom and the idle sprite everywhere else including the top, stops the travel loop,
    /// plays the arrival clip and returns to Idling. The sprite change makes VarandaCollManager
    /// reopen the verandas on the next Update.
    /// </summary>
    private void MakeIdleM()
    {
        CurrStop = TargetStop;
        foreach (tk2dSpriteAnimator x in Dusters)
        {
            x.Play();
        }
        if (CurrStop == Stoppers.RockBottom)
        {
            ElevatorSpritter.SetSprite("Volcano Elevator 3");
        }
        else
        {
            ElevatorSpritter.SetSprite("Volcano Elevator 2");
        }
        ElevatorObj.GetComponent<AudioSource>().Stop();
        Trackingtong.PlayOneShotOnSecondary(SoundClips[1].Clip);
        MoveState = MovingStaters.Idling;
    }

    /// <summary>
    /// While idle, the down switch is hidden at RockBottom, and at the first, third and fourth
    /// stops whenever that stop's PlayerPrefs flag is nonzero. Descending leaves only the up switch
    /// so the trip can be reversed, Ascending leaves only the down switch, and Waiting hides both.
    /// Idling at FinalAscend has no case, so the switches keep whatever state they had.
    /// </summary>
    private void SwitchesManagerM()
    {
        switch (MoveState)
        {
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("FirstFloorSalsa") != 0)
                        {
                            SwitcherAblerM(true, false);
                        }
                        else
                        {
                            SwitcherAblerM(true, true);
                        }

                        break;

                    case Stoppers.SecondStop:
                        SwitcherAblerM(true, true);
                        break;

                    case Stoppers.ThirdStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") != 0)
                        {
                            SwitcherAblerM(true, false);
                        }
                        else
                        {
                            SwitcherAblerM(true, true);
                        }
                        break;

                    case Stoppers.FourthStop:
                        if (PlayerPrefs.GetInt("ThirdFloorSalsa") != 0)
                        {
                            SwitcherAblerM(true, false);
                        }
                        else
                        {
                            SwitcherAblerM(true, true);
                        }
                        
                            
                        
                        break;

                    case Stoppers.RockBottom:
                        SwitcherAblerM(true, false);
                        break;
                }
                break;
            case MovingStaters.Waiting:
                SwitcherAblerM(false, false);
                break;

            case MovingStaters.Descending:
                SwitcherAblerM(true, false);
                break;

            case MovingStaters.Ascending:
                SwitcherAblerM(false, true);
                break;
        }
    }

    /// <summary>
    /// SetActive is called only when activeInHierarchy differs from the wanted value, so a switch
    /// already in that state is left alone each frame.
    /// </summary>
    private void SwitcherAblerM(bool UpSwitchAble, bool DownSwitchAble)
    {
        if (UpSwitch.activeInHierarchy && UpSwitchAble==false)
        {
            UpSwitch.SetActive(UpSwitchAble);
        }

        if (!UpSwitch.activeInHierarchy && UpSwitchAble == true)
        {
            UpSwitch.SetActive(UpSwitchAble);
        }

        if (DownSwitch.activeInHierarchy && DownSwitchAble == false)
        {
            DownSwitch.SetActive(DownSwitchAble);
        }

        if (!DownSwitch.activeInHierarchy && DownSwitchAble == true)
        {
            DownSwitch.SetActive(DownSwitchAble);
        }
    }

    /// <summary>
    /// The click plays on every press, even when nothing else happens. When idle, the target is the
    /// stop one above CurrStop; while descending it is one above TargetStop, which reverses the
    /// trip: descending toward ThirdStop, a press targets SecondStop. Ascending, Waiting and idling
    /// at FinalAscend schedule nothing.
    /// </summary>
    public void UpSwitchPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(SoundClips[3].Clip);
        switch (MoveState)
        {
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FirstStop:
                        MakeElevState(Stoppers.FinalAscend, MovingStaters.Ascending);
                        break;

                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.RockBottom:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
                        break;
                }
                break;

            case MovingStaters.Descending:
                switch (TargetStop)
                {
                    case Stoppers.FirstStop:
                        MakeElevState(Stoppers.FinalAscend, MovingStaters.Ascending);
                        break;

                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
                        break;

                    case Stoppers.RockBottom:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// When idle, the target is the stop one below CurrStop; while ascending it is one below
    /// TargetStop. A step from or toward FirstStop goes to ThirdStop instead of SecondStop when the
    /// SecondFloorSalsa flag equals 1. Descending, Waiting and idling at RockBottom schedule
    /// nothing.
    /// </summary>
    public void DownSwitchPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(SoundClips[3].Clip);
        switch (MoveState)
        {
            case MovingStaters.Idling:
                switch (CurrStop)
                {
                    case Stoppers.FinalAscend:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Descending);
                        break;

                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
                        {
                            MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        }
                        else
                        {
                            MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
                        }
                        break;

                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        break;

                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
                        break;

                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
                        break;
                }
                break;

            case MovingStaters.Ascending:
                switch (TargetStop)
                {
                    case Stoppers.FinalAscend:
                        MakeElevState(Stoppers.FirstStop, MovingStaters.Descending);
                        break;

                    case Stoppers.FirstStop:
                        if (PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
                        {
                            MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        }
                        else
                        {
                            MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
                        }
                        break;

                    case Stoppers.SecondStop:
                        MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
                        break;

                    case Stoppers.ThirdStop:
                        MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
                        break;

                    case Stoppers.FourthStop:
                        MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The target is stored at once, but the car stays in Waiting until WaitToStart changes
    /// MoveState, which also pauses HeighDetectionM and hides both switches. Dust and the moving
    /// sprite are applied only when leaving Idling; a mid-trip reversal already shows sprite 1.
    /// </summary>
    private void MakeElevState(Stoppers Target, MovingStaters Mover)
    {
        TargetStop = Target;
        if (MoveState == MovingStaters.Idling)
        {
            foreach (tk2dSpriteAnimator x in Dusters)
            {
                x.Play();
            }
            ElevatorSpritter.SetSprite("Volcano Elevator 1");
        }
        
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        MoveState = MovingStaters.Waiting;
        StartCoroutine(WaitToStart(Mover));
    }

    /// <summary>
    /// After Vals[7] seconds the chosen direction takes effect and the travel loop is started
    /// again; on a reversal, MakeElevState did not stop the previous leg's loop, so it keeps
    /// playing through the wait.
    /// </summary>
    IEnumerator WaitToStart(MovingStaters MoveWay)
    {
        yield return new WaitForSeconds(Vals[7].ParamValue);
        MoveState = MoveWay;
        if (MoveWay == MovingStaters.Ascending || MoveWay == MovingStaters.Descending)
        {
            Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), SoundClips[2].Clip);
        }
    }
}
