/*
 * Runs a scripted encounter that starts when the player walks into the trigger. It locks the
 * player in the Interacting state and steps through a dialog, a character appearance, a teleport
 * handled by DoorManager and a closing dialog. Each state waits on a signal: the DialogScript
 * turning itself off marks the end of a conversation, a tk2d animation-completed callback ends the
 * appearance, and DoorManager's state marks the teleport's progress. Dialogs needs at least three
 * entries, Sounds two and PuzzleAnims one, since those indices are read directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class SalseroPuzzlemanScr : MonoBehaviour
{
    public GameObject AnchorObjt;
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<StringsBuilder> PuzzleAnims = new List<StringsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public enum ManagerStates 
    {
        AwaitingPlayer,
        Appearing,
        Talking,
        Snapping,
        Transitioning,
        FinalTalking,
        Disappearing,
        FirstTalking
    };
    public ManagerStates CurrState;
    public SalserissimoManagerScr Manager;
    public SalserisimoEnterDoorScr DoorManager;

    public GameObject PuzzleMan;
    private tk2dSprite PuzzleSpritter;
    private tk2dSpriteAnimator PuzzleMinator;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private DialogScript Dialogger;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Only the first player contact counts; later entries are ignored because the state has left
    /// AwaitingPlayer.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player" && CurrState == ManagerStates.AwaitingPlayer)
        {
            PlayerS = Detektor.gameObject;
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // Dialogger is cached in Start, so this relies on Start having run before the player
            // touches the trigger.
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = ManagerStates.FirstTalking;
        }

    }

    void Start()
    {
        Dialogger = GetComponent<DialogScript>();
        PuzzleSpritter = PuzzleMan.GetComponent<tk2dSprite>();
        PuzzleMinator = PuzzleMan.GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Every listed state except FinalTalking re-forces Interacting each frame, so nothing else
        // can release the player partway through the sequence.
        switch (CurrState)
        {
            case ManagerStates.AwaitingPlayer:
                break;
            case ManagerStates.FirstTalking:
                Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting);
                FirstTalkingM();
                break;
            case ManagerStates.Appearing:
                Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting);
                AppearingM();
                break;
            case ManagerStates.Talking:
                Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting);
                TalkingM();
                break;
            case ManagerStates.Snapping:
                Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting);
                SnappingM();
                break;
            case ManagerStates.Transitioning:
                Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting);
                TransitioningM();
                break;
            case ManagerStates.FinalTalking:
                FinalTalkM();
                break;
        }
    }

    void FinalTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            // Deactivating this object ends the encounter and stops Update, so the sequence does
            // not run again unless the object is reactivated.
            this.gameObject.SetActive(false);
        }
    }

    void TransitioningM()
    {
        // The door has two phases. While it fades out, the collider and PuzzleMan are hidden once.
        // When its state returns to the enum's first value, the closing dialog starts.
        if(DoorManager.CurrState == SalserisimoEnterDoorScr.TeleporterStates.FadingOut)
        {
            if(PuzzleMan.activeInHierarchy == true)
            {
                GetComponent<Collider>().enabled = false;
                PuzzleMan.SetActive(false);
            }
        }
        else if ((int)DoorManager.CurrState == 0)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // The manager object moves onto the player's position before the last dialog.
            this.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = ManagerStates.FinalTalking;
        }
    }

    void SnappingM()
    {
        // The callback is reassigned every frame while in this state; when the current clip
        // finishes, the teleport starts.
        PuzzleMinator.AnimationCompleted = PuzzleSnappingDelgator;
    }

    void PuzzleSnappingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeFollowOther(PlayerS);
        DoorManager.MakeTeleportation2();
        CurrState = ManagerStates.Transitioning;
    }

    void TalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            DoorManager.MakeTeleportation2();
            CurrState = ManagerStates.Transitioning;
        }
    }

    void FirstTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // The anchor sits halfway between PuzzleMan and the player: Lerp with 0.5 gives the
            // midpoint, so x values 4 and 10 give 7.
            AnchorObjt.transform.position = Vector3.Lerp(PuzzleMan.transform.position, PlayerS.transform.position, 0.5f);
            Trackingtong.MakeFollowOther(AnchorObjt);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            PuzzleMan.SetActive(true);
            Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
            Trackingtong.MakeWhiteFlash();
            CurrState = ManagerStates.Appearing;
        }
    }

    void AppearingM()
    {
        // Disabling the countdown component stops its per-frame updates while the encounter plays.
        if(Manager.GetComponent<SalserissimoCountdownScr>().enabled == true)
        {
            Manager.GetComponent<SalserissimoCountdownScr>().enabled = false;
        }
        // Reassigned each frame, so the first clip completion after PuzzleMan appears moves on to
        // the talking step.
        PuzzleMinator.AnimationCompleted = AppearingPuzzleManDelgator;
    }

    void AppearingPuzzleManDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Trackingtong.MakeAnimPlay(PuzzleMinator, PuzzleAnims[0].Text);
        Dialogger.Dialogs = Dialogs[1].Dialogs;
        Dialogger.enabled = true;
        CurrState = ManagerStates.Talking;
    }

}
