/*
 * Runs a race against a non-player racer as a per-frame state machine. Trigger callbacks track
 * whether the player is in range. Update calls UberM, which first finds the player and its
 * movement component, then dispatches on CurrState. Talk states give a dialog list to the dialog
 * component and wait for it to disable itself. The countdown swaps the music and starts timed,
 * curve-shaped legs for the racer, and OnGUI draws the fade that hides the move to the finish.
 * Values entries are shared timers and settings: 0 is a deadline, 1 a leg start, 2 the current
 * time, 3 onward leg durations, 10 the fade speed, 11 and 12 the player offset, 13 the hold time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraveyardRaceManagerScr : MonoBehaviour
{
    /// <summary>
    /// RacedOncePref is written when the first talk starts. RaceWonPref is read in Start and
    /// DoneWaitingM and written after a win.
    /// </summary>
    public PrefsBuilderScript RacedOncePref;
    public PrefsBuilderScript RaceWonPref;

    public GameObject PlayerS;
    /// <summary>
    /// Stays null until UberM finds it, and no state method runs before then.
    /// </summary>
    private Explore_Movement Explorer;

    public enum Staters
    {
        AwaitingPlayerTalk, StartTalking, Running,
        AfterRaceWaiting,AfterRaceTalking,
        DoneIdle,DoneTalking,
        CountingDown,AwaitingToStopPlayer,
        FadingIn,FadeHolding,FadingOut,ResetTalking,ResetFade
    }
    public GameObject RacerBlowie;
    public GameObject TalkIcon;
    public GameObject TransTalkObjt;
    /// <summary>
    /// Set only by the trigger callbacks below, and read by the waiting states to show icons and
    /// allow talking.
    /// </summary>
    private bool PlayerHere;

    public GameObject DiagAnchorObjt;
    public GameObject DialogObjt;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    private DialogScript Dialogger;
    private bool TalkedOnce;
    /// <summary>
    /// Index of the current race leg. It selects the position pair and curve in RunningM, and the
    /// leg duration at Values[PooserCounter+3].
    /// </summary>
    private int PooserCounter;
    /// <summary>
    /// Set when the player crosses the finish x first. It chooses the win or loss sound, the dialog
    /// and the reward.
    /// </summary>
    private bool WonRace;

    /// <summary>
    /// One curve per leg index, sampled with progress 0 to 1 and scaled by the OffsetsX entry at
    /// the same index. The result bends the racer away from the straight line between two
    /// positions.
    /// </summary>
    public AnimationCurve [] CurversX;
    public List<float> OffsetsX;
    private float OffsetHolderX;

    public AnimationCurve[] CurversY;
    public List<float> OffsetsY;
    private float OffsetHolderY;

    public RaceSlidersDrawerScr SlidersScr;
    public GameObject GoalObjt;

    public Texture Filter;
    /// <summary>
    /// Its alpha is the fade opacity. It is raised toward 1 by FadingInM and ResetFadingM, and
    /// lowered toward 0 by FadingOutM.
    /// </summary>
    public Color GuiColort;
    public AudioClip RaceSong;
    /// <summary>
    /// These three clips record the music playing at the countdown, so EndTheRaceM can restore it
    /// after the race song.
    /// </summary>
    private AudioClip NormalSong;
    private AudioClip BattleSong;
    private AudioClip BeatSong;
    private MusicBoxScript.SceneTypes SceneHolder;
    public Component RewardFab;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Index 0 is the racer's start, 1 the finish line and resting spot once won, 2 onward the
    /// waypoints, and the last entry is where the racer is placed after the end fade.
    /// </summary>
    public List<OffsetVectorOnSpriteBuilder> Positions = new List<OffsetVectorOnSpriteBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public MusicBoxScript.SceneTypes RaceSceneType;
    private MusicBoxScript.SceneTypes SceneTypeHolder;
    public Staters CurrState;
    public string SceneToLoadOnReset;
    private bool OnceDefeatedTalk;
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Keeps PlayerHere true while a Player-tagged collider stays inside, even if the enter event
    /// was not seen.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerHere==false)
            {
                PlayerHere = true;
            }
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    // Use this for initialization
    void Start ()
    {
        PlayerHere = false;
        TalkedOnce = false;
        // The pool is created here so that FadingOutM can spawn the reward after a win.
        ObjectPool.CreatePool(RewardFab);

        Dialogger = DialogObjt.GetComponent<DialogScript>();
        // A saved win skips the whole race: the racer waits at the finish in DoneIdle.
        if (PlayerPrefs.GetInt(RaceWonPref.PrefName) == RaceWonPref.PrefValue)
        {
            RacerBlowie.transform.position = Positions[1].OffsetForSprite;
            CurrState = Staters.DoneIdle;
        }
        else
        {
            RacerBlowie.transform.position = Positions[0].OffsetForSprite;
            CurrState=Staters.AwaitingPlayerTalk;
        }
    }
	void Update ()
    {
        UberM();	
	}
    void OnGUI()
    {
        // The overlay is drawn only in the four fade states, with GuiColort's alpha setting how
        // dark the screen is.
        if ((CurrState == Staters.FadingIn)||(CurrState == Staters.FadeHolding)|| (CurrState == Staters.FadingOut) || (CurrState == Staters.ResetFade))
        {
            GUI.color = GuiColort;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }
    private void UberM()
    {
        // Looks up the player first, then its movement component on a later frame. No state logic
        // runs until both exist.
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
            switch (CurrState)
            {
                case Staters.AwaitingPlayerTalk:
                    {
                        AwaitingFirstTalkM();
                    }
                    break;
                case Staters.StartTalking:
                    {
                        FirstTalkingM();
                    }
                    break;
                case Staters.CountingDown:
                    {
                        CountingDownM();
                    }
                    break;
                case Staters.Running:
                    {
                        RunningM();
                    }
                    break;
                case Staters.AwaitingToStopPlayer:
                    {
                        StoppingPlayerM();
                    }
                    break;
                case Staters.FadingIn:
                    {
                        FadingInM();
                    }
                    break;
                case Staters.FadeHolding:
                    {
                        FadeHoldingM();
                    }
                    break;
                case Staters.FadingOut:
                    {
                        FadingOutM();
                    }
                    break;
                case Staters.AfterRaceWaiting:
                    {
                        AfterRaceWaitingM();
                    }
                    break;
                case Staters.AfterRaceTalking:
                    {
                        AfterRaceTalkingM();
                    }
                    break;
                case Staters.DoneIdle:
                    {
                        DoneWaitingM();
                    }
                    break;
                case Staters.DoneTalking:
                    {
                        DoneTalkingM();
                    }
                    break;
                case Staters.ResetTalking:
                    {
                        ResetTalkingM();
                    }
                    break;
                case Staters.ResetFade:
                    {
                        ResetFadingM();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Fades to opaque at Values[10] alpha per second, so 0.5 takes two seconds from clear. Once
    /// opaque, it stores the scene name and asks to load it.
    /// </summary>
    private void ResetFadingM()
    {
        if (GuiColort.a < 1)
        {
            GuiColort.a += Values[10].ParamValue * Time.deltaTime;
           
        }
        else
        {
            PlayerPrefs.SetString("PastScene", SceneToLoadOnReset);
            if (Trackingtong.CheckIfCanLoadM(SceneToLoadOnReset, LaggedSceneLoaderScr.FiltertModes.Black) == false)
            {
                // Disabling the component stops further Update and OnGUI calls, so the load check
                // is not repeated every frame.
                enabled = false;
            }
            
        }
    }
    /// <summary>
    /// Reached after the repeat-loss dialog (6). When that dialog closes, the player stays locked
    /// in Interacting through the reset fade.
    /// </summary>
    private void ResetTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CurrState = Staters.ResetFade;
        }
    }
    private void DoneTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (Dialogger.enabled == false)
        {
            Trackingtong.MakeFollowPlayer();
            CurrState = Staters.DoneIdle;
        }
    }
    /// <summary>
    /// After a win, talking plays dialog 5. After a loss, the first talk plays dialog 4 and sets
    /// OnceDefeatedTalk. Later talks play dialog 6, which leads to the reset fade.
    /// AfterRaceTalkingM clears the flag, so each loss gets one dialog 4 first.
    /// </summary>
    private void DoneWaitingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        Trackingtong.ActionIconEnabler(TransTalkObjt, !PlayerHere);
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                if (PlayerPrefs.GetInt(RaceWonPref.PrefName) == RaceWonPref.PrefValue)
                {
                    // The dialog anchor sits midway between player and racer, and the camera is
                    // told to follow it during the talk.
                    DiagAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
                    Trackingtong.MakeFollowOther(DiagAnchorObjt);
                    FixSpritesForTalkM(5, Staters.DoneTalking);
                }
                else
                {
                    if (OnceDefeatedTalk == false)
                    {
                        DiagAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
                        Trackingtong.MakeFollowOther(DiagAnchorObjt);
                        OnceDefeatedTalk = true;
                        FixSpritesForTalkM(4, Staters.DoneTalking);
                    }
                    else
                    {
                        DiagAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
                        Trackingtong.MakeFollowOther(DiagAnchorObjt);
                        FixSpritesForTalkM(6, Staters.ResetTalking);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clearing OnceDefeatedTalk here makes the next DoneIdle talk after a loss play dialog 4
    /// before dialog 6 is offered.
    /// </summary>
    private void AfterRaceTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (Dialogger.enabled == false)
        {
            Trackingtong.MakeFollowPlayer();
            OnceDefeatedTalk = false;
            CurrState = Staters.DoneIdle;
        }
    }
    /// <summary>
    /// Talking replays the loss dialog (2) or the win dialog (3), depending on WonRace.
    /// </summary>
    private void AfterRaceWaitingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        Trackingtong.ActionIconEnabler(TransTalkObjt, !PlayerHere);
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                if (WonRace == false)
                {
                    FixSpritesForTalkM(2, Staters.AfterRaceTalking);
                }
                else
                {
                    FixSpritesForTalkM(3, Staters.AfterRaceTalking);
                }
            }

        }
    }
    /// <summary>
    /// Holds the player in Interacting until GroundBelow is true, and only then starts the fade
    /// that moves both characters.
    /// </summary>
    private void StoppingPlayerM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        if (Explorer.GroundBelow == true)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CurrState = Staters.FadingIn;
        }
    }
    /// <summary>
    /// Clears the overlay at Values[10] per second. Once clear, a win spawns the reward at the
    /// player, saves RaceWonPref and plays dialog 3. A loss plays dialog 2.
    /// </summary>
    private void FadingOutM()
    {
        if (GuiColort.a > 0)
        {
            GuiColort.a -= Values[10].ParamValue * Time.deltaTime;
        }
        else
        {
            if (WonRace == false)
            {
                FixSpritesForTalkM(2, Staters.AfterRaceTalking);
            }
            else
            {
                ObjectPool.Spawn(RewardFab, PlayerS.transform.position);
                PlayerPrefs.SetInt(RaceWonPref.PrefName,RaceWonPref.PrefValue);
                FixSpritesForTalkM(3, Staters.AfterRaceTalking);
            }
                
        }
    }
    private void FadeHoldingM()
    {
        // Values[0] was set in FadingInM to the current time plus Values[13], so the screen stays
        // dark for that many seconds.
        if (Time.time>Values[0].ParamValue)
        {
            CurrState = Staters.FadingOut;
        }
    }
    /// <summary>
    /// Once fully opaque, it turns off the race sliders and goal and puts the racer at the last
    /// position. The player is placed offset by Values[11] and Values[12] and faces right, with the
    /// camera on the midpoint anchor.
    /// </summary>
    private void FadingInM()
    {
        if (GuiColort.a < 1)
        {
            GuiColort.a += Values[10].ParamValue * Time.deltaTime;
            
        }
        else
        {
            SlidersScr.enabled = false;
            GoalObjt.SetActive(false);
            RacerBlowie.transform.position = Positions[Positions.Count - 1].OffsetForSprite;
            PlayerS.transform.position = new Vector3(RacerBlowie.transform.position.x+ Values[11].ParamValue, RacerBlowie.transform.position.y+ Values[12].ParamValue, PlayerS.transform.position.z);
            DiagAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
            Trackingtong.MakeFollowOther(DiagAnchorObjt);
            Explorer.right = true;
            Explorer.left = false;

            Values[0].ParamValue = Time.time + Values[13].ParamValue;
            CurrState = Staters.FadeHolding;
        }
    }
    /// <summary>
    /// The race runs toward smaller x. The player wins by reaching Positions[1].x or less before
    /// the racer's legs run out.
    /// </summary>
    private void PlayerWinDetectingM()
    {
        if ((PlayerS.transform.position.x <= Positions[1].OffsetForSprite.x)&&(WonRace==false))
        {
            WonRace = true;
            EndTheRaceM();
        }
    }
    /// <summary>
    /// Plays sound 3 for a win or 4 for a loss, and shows the finish letters. It also restores the
    /// music saved in CountingDownM.
    /// </summary>
    private void EndTheRaceM()
    {
        if (WonRace == true)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
        }
        else
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
        }
        Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Finish);
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Trackingtong.MakeTotalMusicBoxPlay(NormalSong, BattleSong, BeatSong, true, true, true);
        CurrState = Staters.AwaitingToStopPlayer;
    }
    /// <summary>
    /// Once the current leg's deadline passes, it either ends the race or starts the next leg. For
    /// example, with 8 positions the counter moves 0 to 6. When leg 6 expires, 6+2 &gt;= 8 ends the
    /// race as a loss, so legs use durations Values[3] to Values[9].
    /// </summary>
    private void RunningM()
    {
        // Starts the sliders' fade-in the first time they are seen in Booting.
        if (SlidersScr.CurrState == RaceSlidersDrawerScr.Staters.Booting)
        {
            SlidersScr.CurrState = RaceSlidersDrawerScr.Staters.FadingIn;
        }
        PlayerWinDetectingM();
        // The current time is stored in Values[2] because RacerMovingM reads progress from the
        // Values list.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // When the next leg index would reach Positions.Count - 1 the race ends with WonRace
            // still false, which counts as a loss.
            if (PooserCounter + 2 >= Positions.Count)
            {
                EndTheRaceM();
            }
            else
            {
                PooserCounter++;
                Values[1].ParamValue = Values[2].ParamValue;
                // Example: the counter becomes 1 at time 12 with Values[4] = 3, so this leg ends
                // at 15.
                Values[0].ParamValue = Values[1].ParamValue + Values[PooserCounter+3].ParamValue;
            }
        }
        // The legs run 0 to 2, then 3, 4, 5, 6, 7 and finally to 1, the finish. A counter above 6
        // leaves the racer where it was.
        switch (PooserCounter)
        {
            case 0:
                {
                    RacerMovingM(Positions[0].OffsetForSprite, Positions[2].OffsetForSprite, 0);
                }
                break;
            case 1:
                {
                    RacerMovingM(Positions[2].OffsetForSprite, Positions[3].OffsetForSprite, 1);
                }
                break;
            case 2:
                {
                    RacerMovingM(Positions[3].OffsetForSprite, Positions[4].OffsetForSprite, 2);
                }
                break;
            case 3:
                {
                    RacerMovingM(Positions[4].OffsetForSprite, Positions[5].OffsetForSprite, 3);
                }
                break;
            case 4:
                {
                    RacerMovingM(Positions[5].OffsetForSprite, Positions[6].OffsetForSprite, 4);
                }
                break;
            case 5:
                {
                    RacerMovingM(Positions[6].OffsetForSprite, Positions[7].OffsetForSprite, 5);
                }
                break;
            case 6:
                {
                    RacerMovingM(Positions[7].OffsetForSprite, Positions[1].OffsetForSprite, 6);
                }
                break;
        }
    }
    /// <summary>
    /// Progress t is InverseLerp of now between the leg start and deadline, clamped to 0 to 1. Each
    /// axis is the straight lerp plus curve(t) times the leg's offset. Example: x from 0 to -10 at
    /// t 0.5, curve 0.4, offset 2 gives -5 + 0.8 = -4.2. Z keeps the start's value.
    /// </summary>
    private void RacerMovingM(Vector3 StartPos,Vector3 EndPos,int CurvesNumber)
    {
        float ProgPercentage = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        Vector3 NewPos = Vector3.zero;
        float XHolder;
        XHolder = CurversX[CurvesNumber].Evaluate(ProgPercentage);
        XHolder *= OffsetsX[CurvesNumber];
        XHolder += Mathf.Lerp(StartPos.x, EndPos.x, ProgPercentage);
        float YHolder;
        YHolder = CurversY[CurvesNumber].Evaluate(ProgPercentage);
        YHolder *= OffsetsY[CurvesNumber];
        YHolder += Mathf.Lerp(StartPos.y, EndPos.y, ProgPercentage);
        NewPos = new Vector3(XHolder,YHolder,StartPos.z);
        RacerBlowie.transform.position = NewPos;
    }
    /// <summary>
    /// FirstTalkingM sets the start to four seconds away and the first tick to one second away.
    /// About once a second it shows the rounded seconds left. Tick clip 0 plays with more than 1.5
    /// s left, clip 1 between 0.5 and 1.5, and none below. That gives roughly 3 and 2 with clip 0,
    /// then 1 with clip 1, before the start.
    /// </summary>
    private void CountingDownM()
    {
        if (Time.time >= Values[0].ParamValue)
        {
            Trackingtong.MakeFollowPlayer();
            GoalObjt.SetActive(true);
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            PooserCounter = 0;
            RacerBlowie.GetComponent<tk2dSprite>().FlipX = true;
            SlidersScr.PlayerS = PlayerS;
            SlidersScr.OtherRacer = RacerBlowie;
            SlidersScr.enabled = true;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue +Values[PooserCounter+3].ParamValue;
            Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            // The music playing now is saved so EndTheRaceM can put it back after the race song.
            MusicBoxScript SomesBox = Trackingtong.MusicBoxFinder();
            NormalSong = SomesBox.GetComponent<AudioSource>().clip;
            BattleSong = SomesBox.BattleSoul.clip;
            BeatSong = SomesBox.BeatSoul.clip;
            Trackingtong.MakeTotalMusicBoxPlay(RaceSong, RaceSong, RaceSong, true, true, true);
            Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Start);
            CurrState = Staters.Running;
        }
        else
        {
            if (Time.time > Values[1].ParamValue)
            {
                if ((Values[0].ParamValue - Time.time) > 0.5f)
                {
                    if ((Values[0].ParamValue - Time.time) > 1.5f)
                    {
                        Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                    }
                    else
                    {
                        Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                    }
                }
                Trackingtong.MakeNullNumbers(PlayerS, Mathf.RoundToInt(Values[0].ParamValue - Time.time).ToString());
                // Schedules the next tick one second after this one.
                Values[1].ParamValue = Time.time + 1;
            }
        }
    }
    /// <summary>
    /// The first dialog (0) only introduces the race: when it closes, the racer returns to its
    /// start and waits for another talk. After the second dialog (1) closes, the player is locked
    /// and the countdown begins.
    /// </summary>
    private void FirstTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        if (Dialogger.enabled == false)
        {
            if (TalkedOnce == true)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Values[0].ParamValue = Time.time + 4;
                Values[1].ParamValue = Time.time + 1;
                CurrState = Staters.CountingDown;
            }
            else
            {
                TalkedOnce = true;
                RacerBlowie.transform.position = Positions[0].OffsetForSprite;
                CurrState = Staters.AwaitingPlayerTalk;
            }
        }
        else
        {
            if (TalkedOnce == true)
            {
                // While the second dialog is open, the camera anchor is kept at the midpoint of
                // player and racer.
                DiagAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
                Trackingtong.MakeFollowOther(DiagAnchorObjt);
            }
        }
    }
    /// <summary>
    /// The first interaction writes RacedOncePref and plays dialog 0. Later interactions play
    /// dialog 1, and both lead to StartTalking.
    /// </summary>
    private void AwaitingFirstTalkM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        Trackingtong.ActionIconEnabler(TransTalkObjt, !PlayerHere);
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                if (TalkedOnce == true)
                {
                    FixSpritesForTalkM(1, Staters.StartTalking);
                }
                else
                {
                    //RacedOnce
                    PlayerPrefs.SetInt(RacedOncePref.PrefName, RacedOncePref.PrefValue);
                    FixSpritesForTalkM(0, Staters.StartTalking);
                }
            }
        }
    }
    /// <summary>
    /// Locks the player and turns player and racer to face each other by comparing their x. It
    /// places the dialog at the player, loads the chosen dialog list and enables the dialog
    /// component. The target state then waits for that component to become disabled.
    /// </summary>
    private void FixSpritesForTalkM(int DialoggerNumber,Staters ToState)
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        if (PlayerS.transform.position.x > RacerBlowie.transform.position.x)
        {
            Explorer.left = true;
            Explorer.right = false;
            RacerBlowie.GetComponent<tk2dSprite>().FlipX = false;
        }
        else
        {
            Explorer.left = false;
            Explorer.right= true;
            RacerBlowie.GetComponent<tk2dSprite>().FlipX = true;
        }
        DialogObjt.transform.position = PlayerS.transform.position;
        Dialogger.Dialogs = Dialogs[DialoggerNumber].Dialogs;
        Dialogger.enabled = true;
        CurrState = ToState;
    }
}
