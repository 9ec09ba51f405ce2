/*
 * Runs a shadow stalker that switches between a patrolling back figure and sequences of shadow
 * figures lit at centre and pillar spots, and stages a jump scare when a pillar trigger calls
 * MakeJumpScareM. Start finds the player, and Update drives a small state machine: the first frame
 * resets into Stalking, where BackIdling counts down to a checker pattern chosen by the fight
 * phase. Checker modes step through the TurnOns array and then reset, while jumps or lingering in
 * one place call up a single nearest figure. Timing lives in the Values list, with Values[0] as
 * the shared deadline that the modes compare Tir against. Counter is shared too: it indexes
 * TurnOns while checking and the scare image while scaring, and both MakeCheckerM and PreScaringM
 * zero it before reuse.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class MrShadowManagerScr : MonoBehaviour
{
    /// <summary>
    /// Top-level phase read by UberM. ShowingMrBack lasts only until the first StalkResetM, and
    /// Ending leaves Update with nothing to do.
    /// </summary>
    public enum Staters
    {
        ShowingMrBack,
        Stalking,
        Ending
    }
    public Staters CurrState;

    public enum MrShadows
    {
        MrBack,
        MrsCenter,
        MrsPillar
    }
    public MrShadows CurrMrShadow;

    /// <summary>
    /// Sub-mode while Stalking, dispatched by StalkingM every frame. The row modes reuse the
    /// random-mode step methods, since both just walk TurnOns in order.
    /// </summary>
    public enum StalkingModes
    {
        BackIdling,
        RandomCentersChecker,
        RowCentersChecker,
        RandomPillarsChecker,
        RowPillarsChecker,
        SingleChecking,
        Scaring,
        PreScaring
    }
    /// <summary>
    /// Set by the checker builders after they fill TurnOns, and by MakeSingleStalkM, StalkResetM,
    /// MakeJumpScareM and PreScaringM.
    /// </summary>
    public StalkingModes StalkMode;

    public MrStitchesFightManagerScr Manager;
    /// <summary>
    /// Tuning slots read by fixed index: [0] running deadline, [1] next scare frame time, [2]-[3]
    /// idle time range, [4] single-check time, [5]-[8] centre count and step range, [9]-[12] pillar
    /// count and step range, [13]/[14] centre and pillar radius, [15]-[17] scare length, frame
    /// interval and pre-scare delay, [18] pillar skip half-width, [19] scare damage, [20] value for
    /// CheckIfPercentTrueM, [21]-[25] still-player tracking, [26]-[27] idle multiplier range, [28]
    /// jump height. Indices 0 to 27 are read without a count check; [28] only when the list has 29
    /// or more entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<JumpScareBuilder> JumpScares = new List<JumpScareBuilder>();
    public List<AudioClipsBuilder> ScareSounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Sounds[0] is the countdown cue and Sounds[1] loops during a scare, so both entries must
    /// exist.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject MrBack;
    /// <summary>
    /// Its MovingMode toggles on each normal StalkResetM and is forced to KeepingNear on special
    /// idles and in EndTheStalkM.
    /// </summary>
    private MrShadowBackPatrolScr BackPatrollerScr;
    public GameObject ColumPartsAnchor;
    private ParticleSystem[] ColumParticlers;
    public GameObject MiddlePartsAnchor;
    private ParticleSystem[] MiddleParticlers;
    /// <summary>
    /// Current checker sequence built by a Make* method; Counter points at the entry that is lit.
    /// </summary>
    private GameObject[] TurnOns;

    /// <summary>
    /// Pool of figures. MakeSingleStalkM searches all three arrays, and the row pillar builders
    /// pair left and right pillars by index.
    /// </summary>
    public GameObject[] MrsCenters;
    public GameObject[] MrsLeftPillars;
    public GameObject[] MrsRightPillars;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private float Tir;
    /// <summary>
    /// Shared index: position in TurnOns during checker modes, image in SelectedScare during
    /// Scaring.
    /// </summary>
    private int Counter;
    private Texture2D[] SelectedScare;
    private bool CounterAnnounce; 
    /// <summary>
    /// Set after the first finished scare; together with ResettedOnce it switches on the
    /// still-player check.
    /// </summary>
    private bool ScaredOnce; 
    private int SelectedScarer;
    private bool SoundedScare;
    private bool Jumped;
    private bool AirScared;
    private bool DidCenterChecks;
    private bool DidPillarChecks;
    private bool ResettedOnce;
    /// <summary>
    /// Countdown flags for the 3, 2 and 1 shown while idling; each is set once by CheckMainderM and
    /// cleared on reset or when interaction delays the countdown.
    /// </summary>
    public bool Counted1;
    public bool Counted2;
    public bool Counted3;

    /// <summary>
    /// Particle arrays are gathered once here, so systems added under the anchors later are neither
    /// played nor stopped. PlayerS is filled through the ref call and Explorer is read from it, and
    /// every later mode depends on both.
    /// </summary>
    void Start()
    {
        ColumParticlers = ColumPartsAnchor.GetComponentsInChildren<ParticleSystem>();
        MiddleParticlers = MiddlePartsAnchor.GetComponentsInChildren<ParticleSystem>();
        BackPatrollerScr = MrBack.GetComponent<MrShadowBackPatrolScr>();
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
        MrBack.SetActive(true);
        CurrMrShadow = MrShadows.MrBack;
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        CurrState = Staters.ShowingMrBack;
    }
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// Paints the current scare image over the whole screen, but only while Scaring; PreScaringM
    /// and JumpScaringM keep Counter inside SelectedScare.
    /// </summary>
    void OnGUI()
    {
        if (CurrState == Staters.Stalking && StalkMode == StalkingModes.Scaring)
        {
            GUI.depth = 0;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SelectedScare[Counter]);
        }
    }
    //------------------------------------------
    void UberM()
    {
        // Ending has no work, so after EndTheStalkM no figures change unless CurrState, which is
        // public, is set again.
        switch (CurrState)
        {
            case Staters.ShowingMrBack:
                ShowingBackM();
                break;
            case Staters.Stalking:
                StalkingM();
                break;
            case Staters.Ending:

                break;
        }
    }
    //------------------------------------------
    void StalkingM()
    {
        // Tir caches this frame's time, and the modes compare their deadlines against it.
        Tir = Time.time;
        // This runs before the mode switch, so a re-stalk after the first scare can override
        // whatever mode was active, except PreScaring and Scaring.
        StillPlayerFindingM();
        // JumpDetectionM runs only in the idle and checker modes, so a jump during a single check
        // or a scare does not start another single check.
        switch (StalkMode)
        {
            case StalkingModes.BackIdling:
                BackIdlingM();
                JumpDetectionM();
                break;
            case StalkingModes.SingleChecking:
                SingleStalkM();
                break;
            case StalkingModes.PreScaring:
                PreScaringM();
                break;
            case StalkingModes.Scaring:
                JumpScaringM();
                break;
            case StalkingModes.RandomCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RandomPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RowCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RowPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
        }
    }

    /// <summary>
    /// After the first scare and a reset, watches whether the player lingers near one x. Leaving
    /// the window Values[21] ± Values[22] re-anchors and pushes the deadline in Values[25]; staying
    /// inside past it calls MakeSingleStalkM. Example: anchor 10 and half-width 2, a player at 12.5
    /// is outside, so the anchor becomes 12.5 and a fresh delay from Values[23]-[24] starts.
    /// </summary>
    void StillPlayerFindingM()
    {
        if(ResettedOnce && ScaredOnce)
        {
            if (PlayerS.transform.position.x < Values[21].ParamValue - Values[22].ParamValue ||
            PlayerS.transform.position.x > Values[21].ParamValue + Values[22].ParamValue)
            {
                Values[21].ParamValue = PlayerS.transform.position.x;
                Values[25].ParamValue = Tir + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
            }
            else if (Time.time > Values[25].ParamValue &&
            StalkMode != StalkingModes.PreScaring && StalkMode != StalkingModes.Scaring)
            {
                Values[25].ParamValue = Tir + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
                MakeSingleStalkM();
            }
        }
    }

    /// <summary>
    /// Plays Sounds[0] once when the idle deadline is under three seconds away, and rearms when the
    /// mode leaves BackIdling so the cue can sound on the next idle.
    /// </summary>
    void PreAppearCounterM()
    {
        if (StalkMode == StalkingModes.BackIdling)
        {
            if (CounterAnnounce == false &&
            Tir > Values[0].ParamValue - 3.0f)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                CounterAnnounce = true;
            }
        }
        else if (CounterAnnounce == true)
        {
            CounterAnnounce = false;
        }
    }

    /// <summary>
    /// Waits out the Values[17] delay set by MakeJumpScareM, then picks an image set, sets the
    /// scare end (Values[15]) and the first frame time (Values[16]) and enters Scaring. Counter is
    /// zeroed because it may still hold a TurnOns index.
    /// </summary>
    void PreScaringM()
    {
        if (Tir > Values[0].ParamValue)
        {
            Counter = 0;
            Values[0].ParamValue = Tir + Values[15].ParamValue;
            Values[1].ParamValue = Tir + Values[16].ParamValue;
            // The result indexes JumpScares directly, so the list must not be empty.
            SelectedScarer = Trackingtong.RandomizerMethod(JumpScares.Count, 0, 4000 * JumpScares.Count, 0);
            SelectedScare = JumpScares[SelectedScarer].ScareImages;
            SoundedScare = false;
            StalkMode = StalkingModes.Scaring;
        }
    }

    /// <summary>
    /// The end test comes first, so once Values[0] passes, the scare ends that frame even if a
    /// frame step is also due. Ending sets the next still-player deadline, marks ScaredOnce, stops
    /// the looped sound, returns the player to Exploring and resets to idling.
    /// </summary>
    void JumpScaringM()
    {
        if (Tir > Values[0].ParamValue)
        {
            Values[25].ParamValue = Time.time + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
            ScaredOnce = true;

            // AirScared records that the scare ended while the player was off the ground.
            if (!Explorer.GroundBelow)
            {
                AirScared = true;
            }
            Trackingtong.StopLoopedInSecondary();
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            StalkResetM();
        }
        else if (Tir >= Values[1].ParamValue)
        {
            // Steps to the next image and wraps after the last; with three images Counter goes 0,
            // 1, 2, 0.
            if (Counter < SelectedScare.Length - 1)
            {
                Counter++;
            }
            else
            {
                Counter = 0;
            }

            // Damage, the fright status and the sounds happen once per scare, on the first frame
            // step, guarded by SoundedScare.
            if (SoundedScare == false)
            {
                // Values[19] is rounded to whole health points, so 7.6 takes 8.
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[19].ParamValue);
                if (Trackingtong.CheckIfPercentTrueM(Mathf.RoundToInt(Values[20].ParamValue)))
                {
                    Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Frightened);
                }
                // A random scare clip plays only if any exist; Sounds[1] then loops until the
                // scare ends.
                if (ScareSounds.Count > 0)
                {
                    Trackingtong.PlayOneShotOnSecondary(ScareSounds[Trackingtong.RandomizerMethod(ScareSounds.Count, 0, ScareSounds.Count*2000, 0)].Clip);
                }
                Trackingtong.PlayLoopedInSecondary(Sounds[1].Clip);
                SoundedScare = true;
            }
            // The next frame time counts from now, so frames are Values[16] apart.
            Values[1].ParamValue = Tir + Values[16].ParamValue;
        }
    }
    /// <summary>
    /// Each time Values[0] passes, hides the lit pillar and lights the next, then waits a new
    /// interval from Values[11]-[12]. After the last entry it hides that one and resets to idling.
    /// The row pillar mode uses this same walk.
    /// </summary>
    void RandomPillarsCheckerM()
    {
        if (Tir > Values[0].ParamValue)
        {
            if (Counter < TurnOns.Length - 1)
            {
                TurnOns[Counter].SetActive(false);
                Counter++;

                // While the player is in the Other state, a pillar within Values[18] of the
                // player's x stays dark. Example: pillar at x 5 and Values[18] 1.5 give 3.5 to
                // 6.5; a player at x 4 is inside, so that step is skipped but still counted.
                if(Explorer.Over_State == Explore_Movement.Player_States.Other)
                {
                    Vector3 Occupado = PlayerS.transform.position;
                    Vector3 OccupadoTwo = TurnOns[Counter].transform.position;
                    if (Occupado.x >= OccupadoTwo.x - Values[18].ParamValue &&
                        Occupado.x <= OccupadoTwo.x + Values[18].ParamValue)
                    {
                        // -- Do noooot turn on
                    }
                    else
                    {
                        TurnOns[Counter].SetActive(true);
                    }
                }
                else
                {
                    TurnOns[Counter].SetActive(true);
                }

                
                Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
            }
            else
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }
    /// <summary>
    /// Same walk as the pillar checker, without the skip rule, waiting Values[7]-[8] between steps.
    /// </summary>
    void RandomCentersCheckerM()
    {
        if (Tir > Values[0].ParamValue)
        {
            if (Counter < TurnOns.Length - 1)
            {
                TurnOns[Counter].SetActive(false);
                Counter++;
                TurnOns[Counter].SetActive(true);
                Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            }
            else
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }
    /// <summary>
    /// Holds the single figure until the Values[4] time set by MakeSingleStalkM, then resets to
    /// idling.
    /// </summary>
    void SingleStalkM()
    {
        if (Tir > Values[0].ParamValue)
        {
            StalkResetM();
        }
    }

    /// <summary>
    /// Two-step detector: Jumped is set while the exploring player is airborne, and the next
    /// grounded frame calls MakeSingleStalkM once and clears it. With 29 or more Values entries,
    /// only airborne moments at or above height Values[28] count.
    /// </summary>
    void JumpDetectionM()
    {
        if(Jumped == false)
        {
            if(Explorer.Over_State == Explore_Movement.Player_States.Exploring &&
            Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                
                if(Values.Count < 29)
                {
                    Jumped = true;
                }
                else
                {
                    if (PlayerS.transform.position.y >= Values[28].ParamValue)
                    {
                        Jumped = true;
                    }
                }
                
            }
        }
        else
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring &&
            Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                MakeSingleStalkM();
                Jumped = false;
            }
        }
    }
    /// <summary>
    /// Calls MakeSingleStalkM on any call where the grounded, exploring player is playing either
    /// clip named by Explorer.Anims[18] or [19].
    /// </summary>
    void RunningDetectionM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring &&
            Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            if(Explorer.Animatrix.IsPlaying(Explorer.Anims[18].Text) ||
            Explorer.Animatrix.IsPlaying(Explorer.Anims[19].Text))
            {
                MakeSingleStalkM();
            }
        }
    }

    /// <summary>
    /// Lights only the figure nearest the player in x and y, searching centres first, then left and
    /// then right pillars. The strict comparison keeps the first one found on ties. The starting
    /// bound of 1000 means nothing farther away is chosen, and in that case the new GameObject
    /// created here is what gets activated. Values[0] becomes now plus Values[4] for SingleStalkM.
    /// </summary>
    void MakeSingleStalkM()
    {
        Vector2 TroublePos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 TempPos = new Vector2();
        GameObject CloserOne = new GameObject();

        float CurrDist = 0;
        float EndDist = 0;

        CurrDist = 1000;

        foreach (GameObject Obj in MrsCenters)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if (EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        foreach (GameObject Obj in MrsLeftPillars)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if (EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        foreach (GameObject Obj in MrsRightPillars)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if (EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        Values[0].ParamValue = Tir + Values[4].ParamValue;
        CloserOne.SetActive(true);
        StalkMode = StalkingModes.SingleChecking;
    }

    /// <summary>
    /// Counts down to Values[0], then starts a checker. Before that, it shows 3, 2 and 1 as the
    /// remaining time passes each whole second. A number shows only if the one before it did, so 2
    /// cannot appear without 3.
    /// </summary>
    void BackIdlingM()
    {
        if (Tir > Values[0].ParamValue)
        {
            MakeCheckerM();
        }
        else
        {
            float CounterChecker = Values[0].ParamValue - Tir;
            // While the player is interacting, the countdown may not drop under three seconds: it
            // is pushed to four seconds from now and the numbers rearm. Example: 2.5 s left
            // becomes 4 s, so the 3 appears about a second after interaction ends.
            if (Explorer.Over_State == Explore_Movement.Player_States.Interacting)
            {
                if (CounterChecker < 3.00f)
                {
                    Counted1 = false;
                    Counted2 = false;
                    Counted3 = false;
                    Values[0].ParamValue = Time.time + 4.00f;
                }
            }
            else
            {
                //--- Checks if need to show number ---
                if (CheckMainderM(ref Counted3, CounterChecker, 3.00f))
                {
                    // Only the 3 plays the Sounds[0] cue.
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    Trackingtong.MakeScaryNumbers(PlayerS, "3");
                }
                if (CheckMainderM(ref Counted2, CounterChecker, 2.00f) && Counted3)
                {
                    Trackingtong.MakeScaryNumbers(PlayerS, "2");
                }
                if (CheckMainderM(ref Counted1, CounterChecker, 1.00f) && Counted2)
                {
                    Trackingtong.MakeScaryNumbers(PlayerS, "1");
                }
                //------------------------------------
            }
        }
    }
    /// <summary>
    /// Returns true once per flag: on the first call where Mainder is at or below Thresh, it sets
    /// Booler, and later calls return false until the flag is cleared. Example: Mainder 2.4, Thresh
    /// 3 and an unset flag return true.
    /// </summary>
    bool CheckMainderM(ref bool Booler, float Mainder, float Thresh)
    {
        bool Rec = false;
        if (Booler == false && Mainder <= Thresh)
        {
            Rec = true;
            Booler = true;
        }
        return (Rec);
    }

    /// <summary>
    /// Resets Counter for the new sequence, then picks a pattern. In the second fight phase it
    /// picks one of four (distance-limited rows or random picks, for pillars or centres); otherwise
    /// it picks a full pillar row or a full centre row. Each choice also plays the matching
    /// particle set, which StalkResetM stops once the figures are hidden again.
    /// </summary>
    void MakeCheckerM()
    {
        Counter = 0;
        if (Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            switch (Trackingtong.RandomizerMethod(4, 0, 16000, 0))
            {
                case 0:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeRowPillarsCheckerM();
                    break;
                case 1:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeRowsCenterCheckerM();
                    break;
                case 2:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeRandomPillarChecker();
                    break;
                case 3:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeRandomCenterChecker();
                    break;
            }
        }
        else
        {
            switch (Trackingtong.RandomizerMethod(2, 0, 16000, 0))
            {
                case 0:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeFullRowPillarsCheckerM();
                    break;
                case 1:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeFullRowsCenterCheckerM();
                    break;
            }
        }
    }

    /// <summary>
    /// Plays every non-null system; a null or empty array does nothing.
    /// </summary>
    void MakeParticlersPlayM(ParticleSystem[] Playerts)
    {
        if(Playerts != null && Playerts.Length > 0)
        {
            for(int b = 0; b < Playerts.Length; b++)
            {
                if(Playerts[b] != null)
                {
                    Playerts[b].Play();
                }
            }
        }

    }
    /// <summary>
    /// Stops every non-null system, with the same null and empty handling as MakeParticlersPlayM.
    /// </summary>
    void MakeParticlersStopM(ParticleSystem[] Playerts)
    {
        if (Playerts != null && Playerts.Length > 0)
        {
            for (int b = 0; b < Playerts.Length; b++)
            {
                if (Playerts[b] != null)
                {
                    Playerts[b].Stop();
                }
            }
        }

    }

    //============== Always all pillars and Centers =================
    void MakeFullRowsCenterCheckerM()
    {
        // Builds a sequence of every centre, in array order or reversed at random, with no
        // distance filter; RandomCentersCheckerM then walks it.
        List<GameObject> OGCentersArr = new List<GameObject>();
        List<GameObject> FinalCentersArr = new List<GameObject>();
        switch (Trackingtong.RandomizerMethod(2, 0, 20000, 0))
        {
            case 0:
                for (int i = 0; i < MrsCenters.Length; i++)
                {
                    OGCentersArr.Add(MrsCenters[i]);
                }
                break;
            case 1:
                for (int i = MrsCenters.Length - 1; i >= 0; i--)
                {
                    OGCentersArr.Add(MrsCenters[i]);
                }
                break;
        }

        Vector2 TroublePos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 TempPos = new Vector2();

        float BeginDist = 0.0f;
        float EndDist = 0.0f;

        BeginDist = Values[13].ParamValue;

        foreach (GameObject Obj in OGCentersArr)
        {
            FinalCentersArr.Add(Obj);
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = FinalCentersArr.ToArray();

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        // Counter is 0 from MakeCheckerM, so the first entry lights at once.
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;
    }
    void MakeFullRowPillarsCheckerM()
    {
        // For each row index, one pillar is taken from the left or right array at random, giving
        // one pillar per row in left-array order. MrsRightPillars needs at least as many entries
        // as MrsLeftPillars.
        List<GameObject> OGCentersArr = new List<GameObject>();
        List<GameObject> FinalCentersArr = new List<GameObject>();
        switch (Trackingtong.RandomizerMethod(2, 0, 20000, 0))
        {
            case 0:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0)
                    {
                        OGCentersArr.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        OGCentersArr.Add(MrsRightPillars[i]);
                    }
                }
                break;
            case 1:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0)
                    {
                        OGCentersArr.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        OGCentersArr.Add(MrsRightPillars[i]);
                    }
                }
                break;
        }

        Vector2 TroublePos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 TempPos = new Vector2();

        float BeginDist = 0.0f;
        float EndDist = 0.0f;

        BeginDist = Values[14].ParamValue;

        foreach (GameObject Obj in OGCentersArr)
        {
            FinalCentersArr.Add(Obj);
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = FinalCentersArr.ToArray();

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }

    //=========== Checks for LRRadius ==================
    void MakeRowPillarsCheckerM()
    {
        // Makes the same per-row left-or-right pick as the full row, then narrows it by distance
        // below, keeping row order.
        List<GameObject> OGCentersArr = new List<GameObject>();
        List<GameObject> FinalCentersArr = new List<GameObject>();
        switch (Trackingtong.RandomizerMethod(2, 0, 20000, 0))
        {
            case 0:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0)
                    {
                        OGCentersArr.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        OGCentersArr.Add(MrsRightPillars[i]);
                    }
                }
                break;
            case 1:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0)
                    {
                        OGCentersArr.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        OGCentersArr.Add(MrsRightPillars[i]);
                    }
                }
                break;
        }

        Vector2 TroublePos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 TempPos = new Vector2();

        float BeginDist = 0.0f;
        float EndDist = 0.0f;

        BeginDist = Values[14].ParamValue;

        foreach (GameObject Obj in OGCentersArr)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            // Only pillars nearer than Values[14] to the player are kept; if none are, the full
            // row plays instead.
            if (EndDist < BeginDist)
            {
                FinalCentersArr.Add(Obj);
            }
        }
        if (FinalCentersArr.Count == 0)
        {
            // The fallback makes a new full row with its own left and right picks.
            MakeFullRowPillarsCheckerM();
            return;
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = FinalCentersArr.ToArray();

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }

    void MakeRowsCenterCheckerM()
    {
        // Orders the centres forward or reversed, then narrows them by distance below; the order
        // decides which end the sweep starts from.
        List<GameObject> OGCentersArr = new List<GameObject>();
        List<GameObject> FinalCentersArr = new List<GameObject>();
        switch (Trackingtong.RandomizerMethod(2, 0, 20000, 0))
        {
            case 0:
                for (int i = 0; i < MrsCenters.Length; i++)
                {
                    OGCentersArr.Add(MrsCenters[i]);
                }
                break;
            case 1:
                for (int i = MrsCenters.Length-1; i >= 0; i--)
                {
                    OGCentersArr.Add(MrsCenters[i]);
                }
                break;
        }

        Vector2 TroublePos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 TempPos = new Vector2();

        float BeginDist = 0.0f;
        float EndDist = 0.0f;

        BeginDist = Values[13].ParamValue;

        foreach (GameObject Obj in OGCentersArr)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            // Only centres nearer than Values[13] are kept; if none are, the full row plays
            // instead, as for the pillars.
            if (EndDist < BeginDist)
            {
                FinalCentersArr.Add(Obj);
            }
        }
        if (FinalCentersArr.Count == 0)
        {
            MakeFullRowsCenterCheckerM();
            return;
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = FinalCentersArr.ToArray();

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;
    }
    //==============================================================================

    void MakeRandomPillarChecker()
    {
        List<GameObject> NewStalkingMrsArray = new List<GameObject>();
        // Length is a Values[9]-[10] draw rounded, so 3.6 gives 4; it must be at least 1 because
        // TurnOns[0] is lit right away.
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[9].ParamValue,Values[10].ParamValue))];

        for (int i = 0; i < MrsRightPillars.Length; i++)
        {
            NewStalkingMrsArray.Add(MrsRightPillars[i]);
        }
        for (int i = 0; i < MrsLeftPillars.Length; i++)
        {
            NewStalkingMrsArray.Add(MrsLeftPillars[i]);
        }

        for(int i = 0; i < TurnOns.Length; i++)
        {
            // Each slot is a separate pick from the right pillars followed by the left ones;
            // nothing stops the same pillar from appearing twice.
            int Troller = Trackingtong.RandomizerMethod(NewStalkingMrsArray.Count,0, NewStalkingMrsArray.Count*4000,0);
            TurnOns[i] = NewStalkingMrsArray[Troller];
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RandomPillarsChecker;
    }
    void MakeRandomCenterChecker()
    {
        // Length is a Values[5]-[6] draw rounded and must be at least 1; each slot is a separate
        // pick from MrsCenters.
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[5].ParamValue, Values[6].ParamValue))];

        for (int i = 0; i < TurnOns.Length; i++)
        {
            int Troller = Trackingtong.RandomizerMethod(MrsCenters.Length,0, MrsCenters.Length*4000,0);
            TurnOns[i] = MrsCenters[Troller];
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RandomCentersChecker;
    }

    /// <summary>
    /// StalkResetM moves the state to Stalking, so this runs on the first Update only.
    /// </summary>
    void ShowingBackM()
    {
        if (Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            StalkResetM();
        }
        StalkResetM();
    }

    /// <summary>
    /// Returns to the idle back figure and sets the next idle deadline. Tir is refreshed because
    /// this method is public and may run outside StalkingM.
    /// </summary>
    public void StalkResetM()
    {
        ResettedOnce = true;
        Counted1 = false;
        Counted2 = false;
        Counted3 = false;
        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;

        Tir = Time.time;

        bool PlayedSpecial = false;
        int BombCounter = 0;
        // Counts bombs in IdleOn. Reaching half of them by integer division (2 of 5) switches to
        // the special idle, and with no bombs 0 >= 0 also selects it.
        for(int i = 0; i<Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs.Length;i++)
        {
            if(Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs[i].CurrState == StitchesBombScr.Staters.IdleOn)
            {
                BombCounter += 1;
            }
        }
        if(BombCounter >= Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs.Length / 2)
        {
            PlayedSpecial = true;
        }

        if(!PlayedSpecial)
        {
            // Normal idle: a random time from Values[2]-[3], with the patrol alternating between
            // FreeMoving and KeepingNear on each reset.
            Values[0].ParamValue = Tir + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            switch (BackPatrollerScr.MovingMode)
            {
                case MrShadowBackPatrolScr.MoveTypes.FreeMoving:
                    BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
                    break;
                case MrShadowBackPatrolScr.MoveTypes.KeepingNear:
                    BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
                    break;
            }
            
        }
        else
        {
            // Special idle: the base time is scaled by a Values[26]-[27] draw, so 6 s × 1.5 gives
            // 9 s, and the patrol stays near.
            Values[0].ParamValue = Tir + Random.Range(Values[2].ParamValue, Values[3].ParamValue) * Random.Range(Values[26].ParamValue, Values[27].ParamValue);
            BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
        }
        
        // Figures are hidden and particles stopped only when a checker or single check had hidden
        // MrBack.
        if (MrBack.activeInHierarchy == false)
        {
            DisableArrays(MrsCenters);
            DisableArrays(MrsLeftPillars);
            DisableArrays(MrsRightPillars);
            MakeParticlersStopM(ColumParticlers);
            MakeParticlersStopM(MiddleParticlers);
            MrBack.SetActive(true);
        }
        CurrState = Staters.Stalking;
    }

    /// <summary>
    /// Expects no null entries in the array.
    /// </summary>
    void DisableArrays(GameObject[] ObjtsArr)
    {
        foreach(GameObject obj in ObjtsArr)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the pillar triggers: locks the player into Interacting and starts the Values[17]
    /// pre-scare wait, replacing whatever mode was active.
    /// </summary>
    public void MakeJumpScareM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Values[0].ParamValue = Tir + Values[17].ParamValue;
        StalkMode = StalkingModes.PreScaring;
    }

    /// <summary>
    /// Same nearest-figure search as MakeSingleStalkM, but from BasePos; it leaves StalkMode and
    /// Values[0] untouched and returns the lit figure.
    /// </summary>
    public GameObject ActivateTheCloserOneOnCall(Vector3 BasePos)
    {
        Vector2 TroublePos = new Vector2(BasePos.x, BasePos.y);
        Vector2 TempPos = new Vector2();
        GameObject CloserOne = new GameObject();

        float CurrDist = 0;
        float EndDist = 0;

        CurrDist = 1000;

        foreach (GameObject Obj in MrsCenters)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if(EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        foreach (GameObject Obj in MrsLeftPillars)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if (EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        foreach (GameObject Obj in MrsRightPillars)
        {
            TempPos = new Vector2(Obj.transform.position.x, Obj.transform.position.y);
            EndDist = Vector2.Distance(TempPos, TroublePos);

            if (EndDist < CurrDist)
            {
                CloserOne = Obj;
                CurrDist = EndDist;
            }
        }
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        CloserOne.SetActive(true);
        return (CloserOne);
    }

    /// <summary>
    /// Shows only MrBack, kept near the player, and switches to Ending, after which UberM does
    /// nothing.
    /// </summary>
    public void EndTheStalkM()
    {
        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        MrBack.SetActive(true);
        CurrState = Staters.Ending;
    }
}
