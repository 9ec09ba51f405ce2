/*
 * Runs a one-time sequence after a lever moves platforms. Once the lever is used and the platforms
 * arrive, the player is held in Interacting and the camera follows the first platform for a set
 * time, with a eureka sound halfway. Control then returns and completion is saved. A second state
 * machine disables the traps in MachacaScrs. Update steps both machines every frame, and Values
 * holds the timing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nameles5AfterLeverScr : MonoBehaviour
{
    public PrefsBuilderScript DonePref;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;

    public MovingPlatSwitchScr LeverScr;
    Character_Follow CameraMan;
    public MachacabolaScr[] MachacaScrs;
    public enum Staters {
        AwaitingLever, AwaitingExplore, LookingAtCamera,
        Done
    }
    public Staters CurrState;
    public enum MachacaStaters {
        Awaiting, Disabling, Done
    }
    public MachacaStaters MachacaState;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    bool Sounded;

    void Start()
    {
        CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();

        // With completion already saved, the platforms are started directly and the sequence is
        // skipped, but the traps are still switched off.
        if (PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue) {
            LeverScr.StartPlatsM();
            CurrState = Staters.Done;
            MachacaState = MachacaStaters.Disabling;
        } else {
            CurrState = Staters.AwaitingLever;
            MachacaState = MachacaStaters.Awaiting;
        }
    }
    void Update() {
        UberM();
        UberMachacaM();
    }

    void UberM() {
        switch (CurrState) {
            case Staters.AwaitingLever: AwaitingLeverM(); break;
            case Staters.AwaitingExplore: AwaitingExploreM(); break;
            case Staters.LookingAtCamera: CameraLookAtM(); break;
            case Staters.Done: break;
        }
    }
    void CameraLookAtM() {
        // Values[2] is the current time, Values[1] the start, Values[0] the end and Values[3] the
        // duration; with a start of 10 and a duration of 4, the sound plays after 12 and control
        // returns after 14.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue) {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            PlayerPrefs.SetInt(DonePref.PrefName, DonePref.PrefValue);
            CurrState = Staters.Done;
        } else if (!Sounded && Values[2].ParamValue > Values[1].ParamValue + (Values[3].ParamValue * 0.5f) ) {
            Trackingtong.PlayEureka();
            Sounded = true;
        }
    }
    void AwaitingExploreM() {

        // Waits for the lever's platforms to reach their destination and for the player to be back
        // in the exploring state.
        if (LeverScr.CurrState == MovingPlatSwitchScr.Staters.AtDest &&
                Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
            MachacaState = MachacaStaters.Disabling;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // ControlledPlats must have at least one entry here.
            CameraMan.OtherToFollow = LeverScr.ControlledPlats[0];
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
            CurrState = Staters.LookingAtCamera;
        }
    }
    void AwaitingLeverM() {
        // The player is found over several frames: first the object, then on a later frame its
        // movement component; the lever is checked only once both are set.
        if (Explorer == null) {
            if (PlayerS == null) {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            } else {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        } else {
            if (LeverScr.CurrState == MovingPlatSwitchScr.Staters.Using) {
                CurrState = Staters.AwaitingExplore;
            }
        }
    }


    void UberMachacaM() {
        switch (MachacaState) {
            case MachacaStaters.Awaiting: break;
            case MachacaStaters.Disabling: MachacaDisablingM();break;
            case MachacaStaters.Done: break;
        }
    }

    void MachacaDisablingM() {
        bool EveryOneInactive = true;
        // Null entries are skipped, and an empty array leaves EveryOneInactive true, so the state
        // ends at once.
        if (MachacaScrs.Length > 0) {
            for (int i = 0; i < MachacaScrs.Length; i++) {
                if (MachacaScrs[i] != null) {
                    // Only traps that are waiting and still enabled are stopped; others are left
                    // to finish on their own.
                    if (MachacaScrs[i].CurrState == MachacabolaScr.Staters.Waiting && MachacaScrs[i].enabled) {
                        MachacaScrs[i].WaterException = false;
                        MachacaScrs[i].StopAllCoroutines();
                        MachacaScrs[i].enabled = false;
                    }
                    // Busy traps stay enabled and keep this state running, so they are retried
                    // each frame until they reach Waiting.
                    if (MachacaScrs[i].enabled) {
                        EveryOneInactive = false;
                    }
                }
            }
        }
        if (EveryOneInactive) {
            MachacaState = MachacaStaters.Done;
        }
    }
}
