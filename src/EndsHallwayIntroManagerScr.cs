/*
 * Plays a one-time hallway cutscene as a per-frame state machine and stores its completion in
 * PlayerPrefs, so later loads skip straight to the end layout. The player is caught and locked in
 * place, and the puzzle man leaves after a delay. The player is then walked right to the camera, a
 * first dialog plays, the glitch wall activates, and a second dialog plays once the wall reports
 * Done. In Values, [3] is the delay, [0] the deadline built from it, [2] the current time and [4]
 * the x at which the puzzle man counts as gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndsHallwayIntroManagerScr : MonoBehaviour 
{
    public enum Staters {CatchingPlayer, AwaitingLeave, PuzzleManLeaving, PlayerArriving,
                        AfterHimTalk, BlockerActivating,
                        NoWayBackNowTalk, Done}

    public PrefsBuilderScript CutScenePref;

    GameObject PlayerS;
    Explore_Movement Explorer;

    public GameObject Puzzleman;
    HallwayPuzzleManScr PuzzleManScr;

    public GameObject MainCamer;
    GlitchCutsceneCameraScr CameraMan;
    public GameObject CameraAnchorObjt;


    public GameObject DialogObjt;
    DialogScript Dialogger;

    public GameObject ContactWall, GlitchWall;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public Staters CurrState;

	void Start () 
    {
        PuzzleManScr = Puzzleman.GetComponent<HallwayPuzzleManScr>();
        CameraMan = MainCamer.GetComponent<GlitchCutsceneCameraScr>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();

        // When the stored pref equals the cutscene's value, the puzzle man is hidden, both walls
        // are turned on, the camera follows the player and the state jumps to Done.
        if(PlayerPrefs.GetInt(CutScenePref.PrefName) == CutScenePref.PrefValue)
        {
            Puzzleman.SetActive(false);

            ContactWall.SetActive(true);
            GlitchWall.SetActive(true);

            CameraMan.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
            CameraMan.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
            CameraMan.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Free;

            CurrState = Staters.Done;
        }
        else
        {
            CurrState = Staters.CatchingPlayer;
        }
	}
	
	void Update () 
    {
        UberM();	
	}

    void UberM()
    {
        switch(CurrState)
        {
            case Staters.CatchingPlayer:
                CatchingPlayerM();
            break;

            case Staters.AwaitingLeave:
                AwaitingStartM();
            break;

            case Staters.PuzzleManLeaving:
                PuzzleManLeavingM();
            break;

            case Staters.PlayerArriving:
                PlayerArrivingM();
            break;

            case Staters.AfterHimTalk:
                AfterHImTalk();
            break;

            case Staters.BlockerActivating:
                AwaitingWallM();
            break;

            case Staters.NoWayBackNowTalk:
                NoWayBackTalkM();
            break;

            case Staters.Done:
            break;
        }

        // Runs each frame in every state, Done included.
        Trackingtong.ObjectCheckDisabler(Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy);
    }

    void NoWayBackTalkM()
    {
        if(!Dialogger.enabled)
        {
            // The pref is saved only after the last dialog closes, so leaving earlier replays the
            // whole cutscene on the next load.
            PlayerPrefs.SetInt(CutScenePref.PrefName, CutScenePref.PrefValue);
            CurrState = Staters.Done;
        }
    }

    void AwaitingWallM()
    {
        if(GlitchWall.GetComponent<FinalGlitchWallScr>().CurrState == FinalGlitchWallScr.Staters.Done)
        {
            Explorer.left = true;
            Explorer.right = false;

            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.NoWayBackNowTalk;
        }
    }
    void AfterHImTalk()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            GlitchWall.SetActive(true);
            CurrState = Staters.BlockerActivating;
        }
    }

    void PlayerArrivingM()
    {
        // The player walks right until reaching the camera's x. Then item 5 is removed if held,
        // movement, sound and velocity are zeroed, and the dialog object is moved to the player
        // before the first dialog starts.
        if(PlayerS.transform.position.x >= MainCamer.transform.position.x)
        {
            PlayerInventory InventScr = PlayerS.GetComponent<PlayerInventory>();
            if(InventScr.CheckIfInventoryContains(5))
            {
                InventScr.RemoveItem(5);
            }
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            ContactWall.SetActive(true);
            Explorer.MovementVector = Vector3.zero;
            Explorer.GetComponent<AudioSource>().Stop();
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CameraMan.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
            CameraMan.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
            CameraMan.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Free;
            DialogObjt.transform.position = PlayerS.transform.position;

            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.AfterHimTalk;
        }
        else
        {
            // Movement is driven here rather than by input: GroundMovementMethodRight is called
            // and the player is moved by Movement_Speed times frame time.
            Explorer.GroundMovementMethodRight();
            PlayerS.transform.Translate(PlayerS.transform.right * Time.deltaTime * Explorer.Movement_Speed);
        }
    }

    void PuzzleManLeavingM()
    {
        if(Puzzleman.transform.position.x >= Values[4].ParamValue)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Spawning;
            CurrState = Staters.PlayerArriving;
        }
    }

    void AwaitingStartM()
    {
        // Values[2] is refreshed with the current time each frame and compared with the deadline.
        // A catch at 10 s with Values[3] of 2 gives a deadline of 12 s, so the puzzle man leaves
        // on the first frame after 12 s.
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            PuzzleManScr.OverStates = HallwayPuzzleManScr.OverStaters.Leaving;
            CurrState = Staters.PuzzleManLeaving;
        }
    }

    void CatchingPlayerM()
    {
        // Searches for the player every frame until found; then restores it, locks it in
        // Interacting and places it at a fixed start point.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            Trackingtong.RestoreThePlayerM();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            PlayerS.transform.position = new Vector3(-34.8f, 0.1f, 0.0f);

            // Values[1] keeps the catch time, and Values[0] becomes the deadline.
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
            CurrState = Staters.AwaitingLeave;
        }
    }
	
}
