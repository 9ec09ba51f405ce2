using UnityEngine;
using System.Collections.Generic;

//This is the main CutScene controller for both the Outer and Inner Factory, the CutScene when the Red Lights go off and then on again.
public class FactoryLightsFailScr : MonoBehaviour
{
    //Main CutScene Preference Reference
    public PrefsBuilderScript CutScenePref;

    //This is the reference to the Desperate Player GameObject
    private GameObject PlayerS;

    //This is the Player's move script reference
    private Explore_Movement Explorer;

    //This represents the main states for the CutScene
    public Staters CurrState;

    //This is the Normal Light GameObject
    public GameObject NormalLight;
    
    //This is the Red Light GameObject
    public GameObject RedLight;

    //This is the array of GameObjects containing the Red light planes of the area. They change state when the RedLight GameObject
    //is activated.
    public GameObject[] RoofLights;

    //This is the Anonymouos DialogObject instance
    public GameObject DialogObjt;

    //This represents the Anonymous DialogScript reference
    private DialogScript Dialogger;

    //This is the list of floating point values used in the CutScene. These represent mainly when the CutScene states should shift on their own
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    //This is the list of Dialogs that take place during the CutScene.
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    //These audioclips play when the Lights go off and when they turn back on again
    public AudioClip LightFailureSound;
    public AudioClip LightRestoringSound;

    //This is the Tracking Tong
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //This represents all the main CutScene states
    public enum Staters
    {
        AwaitingPlayer,     //0
        AwaitingLanding,    //1
        WhiteFlashing,      //2
        RedLightHolding,    //3
        RedLightDialog,     //4
        AfterRedTalkWaiting,//5
        NormalLightsWaiting,//6
        NormalLightsTalking,//7
        Done                //8
    }
    //This method checks when the Player Enters the collider to begin the CutScene and sets Player Control variables accordingly
    void OnTriggerEnter(Collider Detektor)
    {
        // Only the first Player entry counts; after this the state leaves AwaitingPlayer, so
        // re-entering the trigger cannot restart the cutscene.
        if (Detektor.gameObject.tag == "Player" && CurrState == Staters.AwaitingPlayer)
        {
            PlayerS = Detektor.gameObject;

            Explorer = PlayerS.GetComponent<Explore_Movement>();

            // Forces the player to face left and puts them in Interacting, which keeps movement
            // input locked for the whole cutscene.
            Explorer.left = true;

            Explorer.right = false;

            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            CurrState = Staters.AwaitingLanding;
        }
    }
    //This methods checks when the CutScene begins and gets the DialogScript reference, disables the GameObject if the CutScene
    //was already seen and sets the initial state
    void Start()
    {
        Dialogger = DialogObjt.GetComponent<DialogScript>();

        CurrState = Staters.AwaitingPlayer;

        // The scene is hidden once the stored pref equals the configured value, and that value is
        // only written when the second dialog ends, so leaving midway replays it.
        if (PlayerPrefs.GetInt(CutScenePref.PrefName) == CutScenePref.PrefValue)
        {
            this.gameObject.SetActive(false);
        }
    }
    //This methods calls the CutScene state machine every frame
    void Update()
    {
        // AwaitingPlayer, WhiteFlashing and Done have no case in UberM, so nothing runs per frame
        // in those states; WhiteFlashing is never entered by this script.
        UberM();
    }
    //This is the main CutScene state machine
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwaitingLanding:

                AwaitingLandingM();

                break;

            case Staters.RedLightHolding:

                RedLightWaitingM();

                break;

            case Staters.RedLightDialog:

                RedLightTalkingM();

                break;

            case Staters.AfterRedTalkWaiting:

                AfterRedWaitingM();

                break;

            case Staters.NormalLightsWaiting:

                NormalLightWaitingM();

                break;
            case Staters.NormalLightsTalking:

                NormalLightTalkingM();
                break;
        }
    }
    //This method checks when the second dialog of the cutscene ends and sets some CutScene variables
    void NormalLightTalkingM()
    {
        // DialogScript is assumed to disable itself when its dialog finishes; that is the only
        // signal used to detect the end of talking.
        if (Dialogger.enabled != true)
        {
            PlayerPrefs.SetInt(CutScenePref.PrefName, CutScenePref.PrefValue);

            CurrState = Staters.Done;
        }
    }
    //This method plays the second dialog of the cutscene
    void NormalLightWaitingM()
    {
        // Values[0] is the shared deadline slot; every timed step writes the start time into
        // Values[1] and the deadline into Values[0] before changing state.
        if (Time.time > Values[0].ParamValue)
        {
            DialogObjt.transform.position = PlayerS.transform.position;

            // Dialogs[0] is played under the red light and Dialogs[1] after the lights return, so
            // the list needs at least two entries.
            Dialogger.Dialogs = Dialogs[1].Dialogs;

            Dialogger.enabled = true;

            CurrState = Staters.NormalLightsTalking;
        }
    }
    //This method waits a certaint amount of secons, sets the Lights back to the State before the Blackout
    //and sets the State to play the second Dialog
    void AfterRedWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            NormalLight.SetActive(true);

            Trackingtong.ObjectCheckEnabler(RoofLights);

            RedLight.SetActive(false);

            Trackingtong.PlayOneShotOnSecondary(LightRestoringSound);

            // Lights are back on; the second dialog starts Values[5] seconds from now. For example
            // at Time.time 42 with Values[5] = 1.5 the deadline becomes 43.5.
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

            CurrState = Staters.NormalLightsWaiting;
        }
    }
    //This method checks when the Dialog during the Red Light ends, keeps the Player in the Interacting state and sets the Cutscene States,
    //and times
    void RedLightTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // Re-applies the movement lock, since the dialog may have changed the player's state
            // when it closed.
            Explorer.left = true;

            Explorer.right = false;

            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            Values[1].ParamValue = Time.time;

            // Waiting time after the red-light dialog comes from Values[4]; Values[3], [4] and [5]
            // hold the three pauses, so the list needs six entries.
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

            CurrState = Staters.AfterRedTalkWaiting;
        }
    }
    //This method waits a certain amount of second and then starts the dialog that is played during the Red Light state.
    void RedLightWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            DialogObjt.transform.position = PlayerS.transform.position;

            Dialogger.Dialogs = Dialogs[0].Dialogs;

            Dialogger.enabled = true;

            CurrState = Staters.RedLightDialog;
        }
    }
    //This method checks when the GameObjects are able to be changed from state, and changes them, also setting the CutScene times and states.
    void AwaitingLandingM()
    {
        // Waits until the player is grounded so the blackout does not happen mid-jump.
        if (Explorer.GroundBelow == true)
        {
            Trackingtong.MakeWhiteFlash();

            NormalLight.SetActive(false);

            Trackingtong.ObjectCheckDisabler(RoofLights);

            RedLight.SetActive(true);

            Trackingtong.PlayOneShotOnSecondary(LightFailureSound);

            Values[1].ParamValue = Time.time;

            // Red light holds Values[3] seconds before the first dialog. For example landing at 10
            // with Values[3] = 2 gives a deadline of 12.
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

            CurrState = Staters.RedLightHolding;
        }
    }
}
