/*
 * Runs a one-time scripted scene in which the player, a grey kid and a character named Timothy
 * talk, Timothy walks to a console, the lab door opens, both characters walk off and fade out, and
 * the door closes again. Start checks a saved PlayerPrefs flag and either arms the scene or hides
 * it; a trigger entry then starts a state machine that Update steps each frame. Each state waits
 * for a dialog to close, a walk to reach a target x, a fade or a deadline, then sets up the
 * camera, dialog and animations for the next state. Door animation callbacks finish the run by
 * writing the completion flags, and DoneM hands control back to the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryFirstDoorCutsceneManager : MonoBehaviour {
    /// <summary>
    /// Update runs one handler per state; AwaitingPlayer waits for OnTriggerEnter, which moves the
    /// scene to AwaitingLanding.
    /// </summary>
    public enum Staters { AwaitingPlayer, FirstTalking, AwaitingTim, TimAtWork, TimTalking, DoorOpening, TimLeaving, TimFading, GreyTalking, GreyLeaving, GreyFading, FinalTalking, Done,AwaitingLanding,DoorClosing};
    
    public PrefsBuilderScript CutscenePref;
    public GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
    public GameObject GrayKid;
    tk2dSprite GraySpritter;
    tk2dSpriteAnimator GrayMinator;
    public GameObject Timothy;
    tk2dSprite TimSpritter;
    tk2dSpriteAnimator TimMinator;
    public GameObject DoorObjt;
    tk2dSpriteAnimator DoorMinator;
    LabDoorsScr DoorScr;
    public Character_Follow CameraMan;
    public GameObject DialogObjt;
    DialogScript Dialogger;
    public GameObject AnchorObjt;
    /// <summary>
    /// Index use: 0 is played on the grey kid at start and when it stops walking, 2 is Timothy's
    /// walk, 3 is the door opening, 4 is the grey kid's walk and 5 is the door closing.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder> { };
    /// <summary>
    /// Index use: 0 is the work deadline, 1 and 2 are timestamps, 3 and 4 are the camera distance
    /// and height for the scene, 5 and 6 hold the camera's previous values, 7 is the dialog line
    /// that summons Timothy, 8 and 11 are Timothy's target x values, 9 is his speed, 10 is his work
    /// time, 12 is the fade rate, and 13 and 14 are the grey kid's exit x and speed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder> { };
    /// <summary>
    /// Used in order: 0 on landing, 1 after Timothy's work, 2 after Timothy fades, 3 after the grey
    /// kid fades.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript> { };
    public List<AudioClipsBuilder> Sound = new List<AudioClipsBuilder> { };
    /// <summary>
    /// Set only by the door-closing callback, so the Done state waits until the closing animation
    /// has completed.
    /// </summary>
    bool Finished;
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor) {
        // Checking the saved flag here as well as in Start keeps a finished scene from replaying.
        if (CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue && Detektor.gameObject.tag == "Player") {
            StartItM(Detektor.gameObject);
        }
    }

    /// <summary>
    /// Locks the player into Interacting facing right and copies the camera's current distance and
    /// height into Values[5] and [6] before overriding them.
    /// </summary>
    void StartItM(GameObject Feed) {
        PlayerS = Feed;
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        Values[5].ParamValue = CameraMan.OtherDistance;
        Values[6].ParamValue = CameraMan.HeighForOther;
        CameraMan.OtherDistance = Values[3].ParamValue;
        CameraMan.MakeHeighHolder2(Values[4].ParamValue);
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        CurrState = Staters.AwaitingLanding;
    }

    /// <summary>
    /// If the completion flag is already saved, the grey kid and this object are deactivated so
    /// nothing here runs again; otherwise components are cached and the door is disabled with a red
    /// bulb.
    /// </summary>
    void Start () {
		if (PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue) {
            CurrState = Staters.AwaitingPlayer;
            GraySpritter = GrayKid.GetComponent<tk2dSprite>();
            GrayMinator = GrayKid.GetComponent<tk2dSpriteAnimator>();
            TimSpritter = Timothy.GetComponent<tk2dSprite>();
            TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
            DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
            DoorScr = DoorObjt.GetComponent<LabDoorsScr>();
            Dialogger = DialogObjt.GetComponent<DialogScript>();
            GrayMinator.Play(Anims[0].Text);
            DoorScr.enabled = false;
            DoorScr.Bulb.color = DoorScr.RedColor;
        } else {
            GrayKid.SetActive(false);
            gameObject.SetActive(false);
        }
    }
	
	void Update () {
		switch (CurrState) {
            case Staters.AwaitingPlayer:
                break;
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.AwaitingTim:
                AwaitingTimConsoleM();
                break;
            case Staters.TimAtWork:
                TimAtWorkM();
                break;
            case Staters.DoorOpening:
                DoorOpeningM();
                break;
            case Staters.TimTalking:
                TimTalkingM();
                break;
            case Staters.TimLeaving:
                AwaitingTimLeaveM();
                break;
            case Staters.TimFading:
                TimFadingM();
                break;
            case Staters.GreyTalking:
                GrayTalkingM();
                break;
            case Staters.GreyLeaving:
                GreyKidLeavingM();
                break;
            case Staters.GreyFading:
                GrayFadingM();
                break;
            case Staters.FinalTalking:
                FinalTalkingM();
                break;
            case Staters.Done:
                DoneM();
                break;
        }
	}

    /// <summary>
    /// Waits for Finished, because the dialog can close before the door-closing animation
    /// completes.
    /// </summary>
    void DoneM() {
        if (Finished) {
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            enabled = false;
        }
    }

    /// <summary>
    /// Assigning the closing callback here replaces DoorOpeningDelgate, so the next completed door
    /// clip is the closing one.
    /// </summary>
    void FinalTalkingM() {
        if (Dialogger.enabled) {
            DoorMinator.AnimationCompleted = DoorColsingDelgator;
        } else {
            // The player is only re-locked if the door has not yet finished closing; DoneM
            // releases the player once it has.
            if (!Finished) {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = false;
                Explorer.right = true;
            }
            CurrState = Staters.Done;
        }
    }

    void DoorColsingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
        // Storing both flags makes Start skip the scene on later loads and lets the door script
        // work again once it is re-enabled.
        PlayerPrefs.SetInt(DoorScr.DoorPref, 1);
        PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
        Finished = true;
        DoorScr.enabled = true;
    }

    void GrayFadingM() {
        // Starts the closing animation and the final dialog in the same frame the grey kid
        // disappears.
        if (SpritterFadingM(ref GraySpritter)) {
            GrayKid.SetActive(false);
            CameraMan.OtherToFollow = PlayerS;
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            DoorMinator.Play(Anims[5].Text);
            Explorer.Trackingtong.PlayOneShotOnSecondary(DoorScr.ClosingSound);
            CurrState = Staters.FinalTalking;
        }
    }

    void GreyKidLeavingM() {
        // Uses local x, so Values[13] is in the parent's space; the walk speed is per second
        // because it is scaled by Time.deltaTime.
        if (GrayKid.transform.localPosition.x >= Values[13].ParamValue) {
            GrayMinator.Play(Anims[0].Text);
            CurrState = Staters.GreyFading;
        } else {
            GrayKid.transform.Translate(Vector3.right * Values[14].ParamValue * Time.deltaTime);
        }
    }

    /// <summary>
    /// Waits for dialog 2 to close, then turns the grey kid to face right and walks it off.
    /// </summary>
    void GrayTalkingM() {
        if (!Dialogger.enabled) {
            CameraMan.OtherToFollow = GrayKid;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            GraySpritter.FlipX = false;
            GrayMinator.Play(Anims[4].Text);
            CurrState = Staters.GreyLeaving;
        }
    }

    void TimFadingM() {
        if (SpritterFadingM(ref TimSpritter)) {
            Timothy.SetActive(false);
            GraySpritter.FlipX = true;
            // Places the camera anchor halfway between the player and the grey kid so both stay
            // framed while they talk.
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position,GrayKid.transform.position,0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.GreyTalking;
        }
    }

    /// <summary>
    /// Lowers alpha by Values[12] per second and returns true once alpha is at or below zero. For
    /// example, with a rate of 2 at 60 fps alpha drops about 0.033 per frame, so it goes from 1 to
    /// 0 in about half a second and reports done on the following frame.
    /// </summary>
    bool SpritterFadingM(ref tk2dSprite Spritter) {
        bool Finished = false;
        if (Spritter.color.a <= 0) {
            Finished = true;
        } else {
            Color NewColor = Spritter.color;
            NewColor.a -= Values[12].ParamValue * Time.deltaTime;
            Spritter.color = NewColor;
        }
        return Finished;
    }

    /// <summary>
    /// Walks Timothy on to the Values[11] x position before fading him out.
    /// </summary>
    void AwaitingTimLeaveM() {
        if (MoveTimToConsoleM(Values[11].ParamValue)) {
            CurrState = Staters.TimFading;
        }
    }

    void TimTalkingM() {
        if (Dialogger.enabled) {
            // Keeps the bulb green while Timothy's dialog is open; once it closes, the camera
            // moves to Timothy and the door starts opening.
            DoorScr.Bulb.color = DoorScr.GreenColor;
        } else {
            CameraMan.OtherToFollow = Timothy;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.DoorOpening;
        }
    }

    void DoorOpeningM() {
        DoorScr.Bulb.color = DoorScr.GreenColor;
        // Starts the opening clip and sound once, then on later frames, while the clip plays,
        // installs the completion callback.
        if (!DoorMinator.IsPlaying(Anims[3].Text)) {
            Explorer.Trackingtong.PlayOneShotOnSecondary(DoorScr.OpeningSound);
            DoorMinator.Play(Anims[3].Text);
        } else {
            DoorMinator.AnimationCompleted = DoorOpeningDelgate;
        }
    }

    void DoorOpeningDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
        // The callback stays installed after the state changes, so this check ignores completions
        // that come later, until FinalTalkingM replaces it.
        if (CurrState == Staters.DoorOpening) {
            TimMinator.Play(Anims[2].Text);
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = false;
            CurrState = Staters.TimLeaving;
        }
    }

    void TimAtWorkM() {
        // Values[2] is refreshed with the current time each frame, and Values[0] was set by
        // AwaitingTimConsoleM. For example, if Timothy arrives at 12.0 s and Values[10] is 3, the
        // scene moves on at the first frame after 15.0 s.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue) {
            Trackingtong.MakeAnimPlay(DoorMinator, DoorScr.Anims[0].Text);
            DoorScr.Bulb.color = DoorScr.GreenColor;
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = true;
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Timothy.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            Explorer.Trackingtong.PlayOneShotOnSecondary(Sound[3].Clip);
            CurrState = Staters.TimTalking;
        }
    }

    void AwaitingTimConsoleM() {
        // On arrival, the start time and the deadline (start plus Values[10]) are written before
        // TimAtWork begins comparing against them.
        if (MoveTimToConsoleM(Values[8].ParamValue)) {
            CameraMan.OtherToFollow = Timothy;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            Explorer.Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
            CurrState = Staters.TimAtWork;
        }
    }

    void FirstTalkingM() {
        if (Dialogger.enabled) {
            // Timothy is activated on the first frame the dialog reaches line Values[7], rounded,
            // and from the next frame he starts walking during the remaining lines.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[7].ParamValue)) {
                if (!Timothy.activeInHierarchy) {
                    Timothy.SetActive(true);
                    TimMinator.Play(Anims[2].Text);
                } else {
                    TimMinator.Play(Anims[2].Text);
                    MoveTimToConsoleM(Values[8].ParamValue);
                }
            }
        } else {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.AwaitingTim;
        }
    }

    /// <summary>
    /// Moves Timothy right at Values[9] units per second until his local x reaches MoveToX, and
    /// returns true on a frame when he is already there. While no dialog is open, the player and
    /// the grey kid are turned to face him on world x.
    /// </summary>
    bool MoveTimToConsoleM(float MoveToX) {
        bool Finished = false;
        if (Timothy.transform.localPosition.x >= MoveToX) {
            Finished = true;
        } else {
            Timothy.transform.Translate(Vector3.right * Values[9].ParamValue * Time.deltaTime);
        }
        if (!Dialogger.enabled) {
            if (Timothy.transform.position.x < PlayerS.transform.position.x) {
                Explorer.left = true;
                Explorer.right = false;
            } else {
                Explorer.left = false;
                Explorer.right = true;
            }
            if (Timothy.transform.position.x < GrayKid.transform.position.x) {
                GraySpritter.FlipX = true;
            } else {
                GraySpritter.FlipX = false;
            }
        }
        return Finished;
    }

    void AwaitingLandingM() {
        // Waits until the player is on the ground, so the first dialog does not start in mid-air.
        // The dialog object is placed at the player's position.
        if (Explorer.GroundBelow) {
            GraySpritter.FlipX = true;
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, GrayKid.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }
}
