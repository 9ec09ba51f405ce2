/*
 * Runs the elevator that leads to another scene. Start sets the state to Idling. While the player
 * stands in the trigger, "joystick button 2" starts Changing if they are grounded and exploring.
 * Changing then runs three substates in order. Shrinking narrows the doors and slides them apart,
 * then centres the player between them. Normalizing grows the doors back. Fading ramps
 * TemperColor's alpha while OnGUI draws the black texture, and at full alpha the scene load is
 * requested. Door positions are always derived from door scale, so the two stay in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//---SCRIPT DOES: Manages the volcano-cinematic elevator

public class VolcanoElevatorManagerScr : MonoBehaviour {
    public int GuiDepth;
    private bool PlayerHere;
    private GameObject PlayerS;
    public enum ElevatorStates { Idling, Selecting, Starting, Changing}

    private Explore_Movement Inputter;
    public GameObject ActionIcon;
    public GameObject LeftDoor;
    public GameObject RightDoor;

    public float ReSizeSpeed;
    public float DoorsMinScale;
    public float DoorsMaxScale;
    public float ShinkerOffset;
    public float LeftDoorShrinkX;
    public float LeftDoorNormalX;
    public float RightDoorShrinkX;
    public float RightDoorNormalX;
    /// <summary>
    /// Number of frames the fade takes. Alpha gains 1/FadeFraction per frame, so 50 reaches full
    /// alpha in 50 frames.
    /// </summary>
    public float FadeFraction;

    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public Texture2D BlackFilter;
    public Color TemperColor;
    public string SceneToLoad;
    private Matrix4x4 matrix;

    public enum ChangingStates { Shrinking, Normalizing, Fading}
    public ChangingStates CurrChangingState;

    /// <summary>
    /// Start replaces this with Idling.
    /// </summary>
    public ElevatorStates CurrElevatorState = ElevatorStates.Starting;

    private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = false;
        }
    }

    private bool LimitedAccept;
    private bool LimitedStick;
    /// <summary>
    /// Door rest x values and the full scale are taken from the scene as placed, which replaces the
    /// DoorsMaxScale set in the Inspector.
    /// </summary>
    void Start() {
        matrix = Trackington.ScreenMatrixAdjuster(matrix);
        CurrElevatorState = ElevatorStates.Idling;
        // Clips come from the CastleElevatorManagerScript on this object. Slots 0, 1 and 3 are
        // used, so it needs at least four entries.
        AuClips = GetComponent<CastleElevatorManagerScript>().AuClips;
        LeftDoorNormalX = LeftDoor.transform.position.x;
        RightDoorNormalX = RightDoor.transform.position.x;

        DoorsMaxScale = LeftDoor.transform.localScale.x;
        LeftDoorShrinkX = LeftDoorNormalX - ShinkerOffset;
        RightDoorShrinkX = RightDoorNormalX + ShinkerOffset;

        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[0].Clip);
    }
    void Update() {
        matrix = Trackington.ScreenMatrixAdjuster(matrix);
        // The player and its movement script are looked up lazily, as they may not exist on the
        // first frames.
        if (PlayerS == null) {
            PlayerS = Trackington.PlayerFindingMethod(PlayerS);
        }
        if (Inputter == null) {
            Inputter = Trackington.ExploreFiller(Inputter);
        }
        switch (CurrElevatorState) {
            case ElevatorStates.Starting:

            Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
            
            break;
            case ElevatorStates.Idling:

            Trackington.ActionIconEnabler(ActionIcon, PlayerHere);

            ElevatorEnterFunction();

            break;
            case ElevatorStates.Changing:

            switch (CurrChangingState) {
                case ChangingStates.Shrinking:
                DoorsShrinkingMethod();
                break;
                case ChangingStates.Normalizing:
                DoorsNormalizingMethod();
                break;
                case ChangingStates.Fading:
                FinalTransitionMethodFade();
                break;
            }

            break;
        }
    }

    void OnGUI() {
        // CurrChangingState defaults to Shrinking, so GuiDepth and the scaled matrix apply until
        // Normalizing. From then on the GUI uses depth 4, full-screen pixels and TemperColor,
        // which tints the black texture by the fade alpha.
        if (CurrChangingState != ChangingStates.Normalizing && CurrChangingState != ChangingStates.Fading) {
            GUI.depth = GuiDepth;
            GUI.matrix = matrix;
            GUI.color = Color.white;
        } else {
            GUI.depth = 4;
            GUI.matrix = Matrix4x4.identity;
            GUI.color = TemperColor;
        }

        switch (CurrElevatorState) {
            case ElevatorStates.Selecting:
                GuiDrawerMethod();
            break;
            case ElevatorStates.Changing:
            switch (CurrChangingState) {
                case ChangingStates.Shrinking:

                break;
                case ChangingStates.Normalizing:

                break;
                case ChangingStates.Fading:
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
                break;
            }
            
            break;
        }
    }
    void FinalTransitionMethodFade() {
        if (TemperColor.a < 1) {
            // Frame-based rather than time-based. It doesn't stop at exactly 1, and the overshoot
            // just takes the next branch.
            TemperColor.a += 1 / FadeFraction;
        } else if (TemperColor.a >= 1) {
            PlayerPrefs.SetString("PastScene",Application.loadedLevelName);
            PlayerTempprefSaver.PrefSaver();
            // Any result other than true disables this component. A true result leaves it enabled,
            // and the whole block runs again next frame.
            if (Trackington.CheckIfCanLoadM(SceneToLoad, LaggedSceneLoaderScr.FiltertModes.Black) != true) {
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Mirrors shrinking. Scale grows by ReSizeSpeed per frame, and each door's x is recomputed
    /// from the new scale, so the doors reach their rest x at full scale. InverseLerp clamps to
    /// 0..1, so overshooting scale can't push them past it.
    /// </summary>
    void DoorsNormalizingMethod() {
        
        if (LeftDoor.transform.localScale.x < DoorsMaxScale) {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x + ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x + ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
            // Example: full scale 1, min 0.5, scale 0.75 gives 0.5. With ShinkerOffset = 2 the
            // left door sits 1 left of rest and the right door 1 right of rest.
            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)), LeftDoor.transform.position.y, LeftDoor.transform.position.z);
            RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)), RightDoor.transform.position.y, RightDoor.transform.position.z);
        } else if (LeftDoor.transform.localScale.x >= DoorsMaxScale) {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            CurrChangingState = ChangingStates.Fading;
        }

    }

    /// <summary>
    /// Each frame the doors lose ReSizeSpeed of x scale, and each moves outward by ShinkerOffset
    /// times how far its scale has gone from full to minimum.
    /// </summary>
    void DoorsShrinkingMethod() {
        
        GetComponent<MenuBlackScreenScript>().enabled = false;

        if (LeftDoor.transform.localScale.x > DoorsMinScale) {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x - ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x - ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)), LeftDoor.transform.position.y, LeftDoor.transform.position.z);
            RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)), RightDoor.transform.position.y, RightDoor.transform.position.z);
        } else if (LeftDoor.transform.localScale.x <= DoorsMinScale) {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            // This runs every frame until the coroutine changes the state 0.2 s later, so several
            // copies can be waiting at once.
            StartCoroutine(FromShrinkingToNormalizing());           
        }
    }

    IEnumerator FromShrinkingToNormalizing() {
        
        // Centres the player between the doors' rest x and sets z to 0.1 beyond the left door's z.
        PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX,RightDoorNormalX,.5f), PlayerS.transform.position.y, LeftDoor.transform.position.z + .1f);
        yield return new WaitForSeconds(.2f);
        GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrChangingState = ChangingStates.Normalizing;
        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
        
        TemperColor = Color.white;
        TemperColor.a = 0;
        // Cancels the copies still waiting from the repeated starts in Shrinking, so the setup
        // above happens once.
        StopAllCoroutines();
    }
    void ElevatorEnterFunction() {
        
        
        if (PlayerHere == true) {
            // Both input types enter with the same button.
            switch (Inputter.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                                
                if (Input.GetButtonDown("joystick button 2")) {
                    EnterVator();
                }
                break;
                case Explore_Movement.InputType.PcController:
                
                if (Input.GetButtonDown("joystick button 2")) {
                    EnterVator();
                }
                break;
            }
        }


    }
    void EnterVator() {
        // Entry needs the player exploring and grounded. It freezes them into Other, plays the
        // idle animation for the side they face and zeroes their velocity before the doors start
        // shrinking.
        if (Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded) {
            LimitedAccept = true;
            Inputter.Over_State = Explore_Movement.Player_States.Other;
            Explore_Movement PlayerExp = PlayerS.GetComponent<Explore_Movement>();
            if (PlayerExp.right == true) { PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle"); } else { PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle"); }
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CurrChangingState = ChangingStates.Shrinking;
            CurrElevatorState = ElevatorStates.Changing;
            Trackington.ActionIconEnabler(ActionIcon, false);
            Trackington.Testtem(GetComponent<AudioSource>(),AuClips[1].Clip);

            

        }
    }
    void ExitVator() {
        LimitedAccept = false;
        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
        GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrElevatorState = ElevatorStates.Idling;
    }

    void GuiDrawerMethod() {

        GUI.color = TemperColor;

        GUI.color = Color.white;

    }
}
