/*
 * Runs a one-time volcano cutscene as a state machine that steps through Staters in declared
 * order, one check per Update. The trigger captures the player and freezes them facing left.
 * Landing starts the first dialog. When the dialog component reads disabled, a cutscene copy of
 * the helper is placed where the MrHandy object stands, the real one is deactivated, and the copy
 * flies to the billboard. There it swaps both billboard sprites and flies back to the player,
 * where it disappears and the second dialog starts. When that dialog ends, the player is put into
 * LavaBoarding heading left.
 */
using System.Collections.Generic;
using UnityEngine;

//---SCRIPT DOES: Cutscene for the volcano transition scene

public class VolcanoBillboardCutsceneScr : MonoBehaviour {
    
    public enum Staters {AwaitingPlayer, AwaitingLanding, FirstTalking, HandyRetrievingBoard, HandyGoingToPlayer, SecondTalking, LeavingPlayer}

        private GameObject PlayerS;
    private Explore_Movement Explorer;
    public GameObject CutsceneHandy;
    public GameObject HandyBoardObjt;
    public GameObject BillboardObjt;
    private tk2dSprite BillSpritter;
    public GameObject BillboardObjt2;
    private tk2dSprite BillSpritter2;
    public string BillBoardPickedSprite;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public Staters CurrState;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider Detektor){
        // Acts only in AwaitingPlayer, so the cutscene starts once. Setting left and clearing
        // right makes the player face left.
        if (CurrState == Staters.AwaitingPlayer && Detektor.gameObject.tag == "Player") {
            PlayerS = Detektor.gameObject;
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            CurrState = Staters.AwaitingLanding;
        }
        
	}

    void Start() {
        BillSpritter = BillboardObjt.GetComponent<tk2dSprite>();
        BillSpritter2 = BillboardObjt2.GetComponent<tk2dSprite>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();

        CurrState = Staters.AwaitingPlayer;

    }
    void Update() {
        UberM();
    }

    void UberM() {
        switch (CurrState) {
            case Staters.AwaitingPlayer:

            break;
            case Staters.AwaitingLanding:

            AwaitingLandingM();

            break;
            case Staters.FirstTalking:
            FirstTalkingM();
            break;
            case Staters.HandyRetrievingBoard:
            RetrievingBoardM();
            break;
            case Staters.HandyGoingToPlayer:
            GoingToPlayerM();
            break;
            case Staters.SecondTalking:
            SecondTalkingM();
            break;
            case Staters.LeavingPlayer:

            break;
        }
    }
    /// <summary>
    /// The end of the second dialog hands control to lava boarding; LeavingPlayer then does nothing
    /// more.
    /// </summary>
    void SecondTalkingM() {
        if (Dialogger.enabled == false) {
            Explorer.SkateDirection = Explore_Movement.SkatingDirections.GoingLeft;
            Explorer.Over_State = Explore_Movement.Player_States.LavaBoarding;
            CurrState = Staters.LeavingPlayer;
        }
    }
    void GoingToPlayerM() {
        // On arrival the cutscene helper and its carried board are hidden, and the player plays
        // the animation named by Anims[40].
        if (MoveHandyToM(PlayerS) == true) {
            
            CutsceneHandy.SetActive(false);
            HandyBoardObjt.SetActive(false);
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            Explorer.GetComponent<tk2dSpriteAnimator>().Play(Explorer.Anims[40].Text);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.SecondTalking;
        }
    }

    void RetrievingBoardM() {
        if (MoveHandyToM(BillboardObjt) == true) {
            
            BillSpritter.SetSprite(BillBoardPickedSprite);
            BillSpritter2.SetSprite(BillBoardPickedSprite);
            CutsceneHandy.GetComponent<tk2dSprite>().FlipX = false;
            HandyBoardObjt.SetActive(true);
            CurrState = Staters.HandyGoingToPlayer;
        }
    }
    /// <summary>
    /// Steps the helper toward the target at Values[0] units per second and reports arrival within
    /// Values[1]. Example: Values[0] = 3 at 0.02 s per frame moves 0.06 per frame.
    /// </summary>
    bool MoveHandyToM(GameObject ToMove) {
        bool JuegaFiniquitada = false;
        Vector3 Dirrection3 = ToMove.transform.position;
        Vector3 Handying3 = CutsceneHandy.transform.position;
        CutsceneHandy.transform.Translate((Dirrection3 - Handying3).normalized * Values[0].ParamValue * Time.deltaTime);
        // Distance uses only x and y, taken from the position before this frame's step.
        if (Vector2.Distance(new Vector2(Dirrection3.x,Dirrection3.y), new Vector2(Handying3.x,Handying3.y)) <= Values[1].ParamValue) {
            JuegaFiniquitada = true;
        }

        return JuegaFiniquitada;
    }

    /// <summary>
    /// Once the first dialog reads disabled, the cutscene helper starts at the live helper's
    /// position before that helper is deactivated, so the swap happens in place.
    /// </summary>
    void FirstTalkingM() {
        if (Dialogger.enabled == false) {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            CutsceneHandy.transform.position = Trackington.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.transform.position;
            Trackington.DeactivateHandyM();
            CutsceneHandy.SetActive(true);
            CurrState = Staters.HandyRetrievingBoard;
        }
    }
    /// <summary>
    /// Waits for Explorer to report ground below before talking, so the dialog doesn't start
    /// mid-air.
    /// </summary>
    void AwaitingLandingM() {
        if (Explorer.GroundBelow == true) {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }
}
