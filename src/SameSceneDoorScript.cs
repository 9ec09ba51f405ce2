/*
 * Runs a door that moves the player to another spot in the same scene behind a full-screen fade. A
 * ContactDoor starts as soon as the player walks into the trigger. A ButtonDoor needs the player
 * inside the trigger, grounded, exploring, standing still and pressing joystick button 2. Update
 * drives TeleporterDoorManagerMethod through Idling, FadingIn, Waiting and FadingOut by raising
 * and lowering the alpha of GuiColor, which OnGUI uses to tint BlackFilter over the screen. Once
 * the screen is fully covered, WaitToUnFade moves the player, retargets the camera, waits, and
 * then sets FadingOut.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class SameSceneDoorScript : MonoBehaviour
{
    /// <summary>
    /// Waiting has no case in TeleporterDoorManagerMethod, so no per-frame work runs in that state;
    /// only the WaitToUnFade coroutine moves it on to FadingOut.
    /// </summary>
    public enum TeleporterStates { Idling,FadingIn,Waiting,FadingOut }
    public enum SameSceneTransitioners {ButtonDoor,ContactDoor}
    public Vector2 TargetPosition;

    GameObject PlayerS;
    Explore_Movement Inputter;
    /// <summary>
    /// Set by the trigger callbacks. It gates ButtonDoor activation and is passed every frame to
    /// the action icon helper.
    /// </summary>
    bool PlayerHere;
    public GameObject ActionIcon;
    public int GuiDepther;
    public Texture2D BlackFilter;
    /// <summary>
    /// Only the alpha channel changes: 0 means the overlay is invisible and 1 means BlackFilter
    /// fully covers the screen.
    /// </summary>
    Color GuiColor = Color.white;
    public float FadeFraction;
    float TempCameraManSpeed;
    public float WaitTimeFade;
    public GameObject OtherObjt;
    /// <summary>
    /// Each flag makes that axis of the destination come from OtherObjt plus OtherOffsets instead
    /// of TargetPosition; these flags only count when OtherObjt is set.
    /// </summary>
    public bool UsesOtherX,UsesOtherY;
    public Vector2 OtherOffsets;
    /// <summary>
    /// When true, the door never touches Over_State, either when a transition starts or when it
    /// ends.
    /// </summary>
    public bool SpecialStater;
    public SameSceneTransitioners Type;
    public TeleporterStates CurrState;
    public GameObject[] EnableOnUse;
    public GameObject[] DisableOnUse;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider Detektor)
	{
        // PlayerS stays null until Update finds the player, so contacts before then are ignored.
        if (Detektor.gameObject == PlayerS)
        {
            switch(Type)
            {
                case SameSceneTransitioners.ButtonDoor:
                    PlayerHere = true;
                    break;
                case SameSceneTransitioners.ContactDoor:
                    // Starting only from Exploring or LavaBoarding means a player already Paused
                    // by a running transition does not restart it.
                    if (Inputter.Over_State == Explore_Movement.Player_States.Exploring || Inputter.Over_State == Explore_Movement.Player_States.LavaBoarding)
                    {
                        if (!SpecialStater)
                        {
                            Inputter.Over_State = Explore_Movement.Player_States.Paused;
                        }
                        // Only horizontal speed is zeroed; the vertical component is kept.
                        PlayerS.GetComponent<Rigidbody>().velocity = new Vector3(0, PlayerS.GetComponent<Rigidbody>().velocity.y, 0);
                        CurrState = TeleporterStates.FadingIn;
                    }
                    break;
            }
        }
	}

	void OnTriggerStay (Collider Detektor)
	{
        switch (Type)
        {
            case SameSceneTransitioners.ButtonDoor:
                // Sets PlayerHere again while the player stays inside the trigger, so a ButtonDoor
                // also notices a player who was already in it.
                if (Detektor.gameObject == PlayerS && !PlayerHere)
                {
                    PlayerHere = true;
                }
                break;
        }
	}

	void OnTriggerExit (Collider Detektor)
	{
        if (Detektor.gameObject == PlayerS)
        {
            // Cleared for both door types, although only ButtonDoor sets it.
            PlayerHere = false;
        }
	}

    void Start()
    {
        // The overlay starts fully transparent, so the first fade-in begins at 0.
        GuiColor.a = 0;
    }

	void Update ()
	{
        if (PlayerS == null)
        {
            // Lookups repeat every frame until they succeed, and the state machine waits for both
            // results.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        if (Inputter == null)
        {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }
        if (Inputter != null && PlayerS != null)
        {
            TeleporterDoorManagerMethod();
        }
        // Runs every frame, even before the player is found, so the icon follows PlayerHere at all
        // times.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
	}

    void OnGUI()
    {
        // Drawn in FadingIn, Waiting and FadingOut. During Waiting the alpha stays at 1 and the
        // screen stays covered.
        if (CurrState != TeleporterStates.Idling)
        {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), BlackFilter);
        }
    }

    void TeleporterDoorManagerMethod()
    {
        switch (CurrState)
        {
            case TeleporterStates.Idling:
                if (PlayerHere)
                {
                    if (Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        // Requires an exact zero horizontal velocity, so a player who is still
                        // sliding cannot open the door.
                        if (PlayerS.GetComponent<Rigidbody>().velocity.x == 0)
                        {
                            if (Input.GetButtonDown("joystick button 2"))
                            {
                                Inputter.Over_State = Explore_Movement.Player_States.Paused;
                                CurrState = TeleporterStates.FadingIn;
                            }
                        }
                    }
                }
                break;
            case TeleporterStates.FadingIn:
                Trackingtong.LerpVolToZeroM(GuiColor.a);
                if (GuiColor.a < 1)
                {
                    // The step is 1/FadeFraction per frame. For example, with FadeFraction 20 the
                    // alpha rises by 0.05 each frame and reaches full cover after about 20 frames.
                    // FadingOut lowers it at the same rate.
                    GuiColor.a += 1 / FadeFraction;
                }
                if (GuiColor.a >= 1)
                {
                    // This runs only once, because the state leaves FadingIn in the same frame.
                    StartCoroutine(WaitToUnFade());
                    // Objects are toggled while the screen is fully covered, so the swap is
                    // hidden.
                    CheckIfEnablesOnUse();
                    CurrState = TeleporterStates.Waiting;
                }
                break;
            case TeleporterStates.FadingOut:
                Trackingtong.LerpVolToZeroM(GuiColor.a);
                if (GuiColor.a > 0)
                {
                    GuiColor.a -= 1 / FadeFraction;
                }
                if (GuiColor.a <= 0)
                {
                    if (!SpecialStater)
                    {
                        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                    CurrState = TeleporterStates.Idling;
                }
                break;
        }
    }

    IEnumerator WaitToUnFade()
    {
        Character_Follow CameraMan = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Character_Follow>();
        TempCameraManSpeed = CameraMan.spped;
        // The camera's speed is saved, raised to 40 while it follows the player as its "other"
        // target at explore distance and height, and restored after the wait.
        CameraMan.spped = 40;
        CameraMan.OtherDistance = CameraMan.Explore_Distance;
        CameraMan.HeighForOther = CameraMan.Heigh_for_Explore;
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        if (OtherObjt != null)
        {
            // Example: with OtherObjt at (10, 5), OtherOffsets (1, 2), TargetPosition (0, 0) and
            // only UsesOtherX set, the player goes to (11, 0). The z coordinate is kept in every
            // case.
            if (UsesOtherX && !UsesOtherY)
            {
                PlayerS.transform.position = new Vector3(OtherObjt.transform.position.x + OtherOffsets.x, TargetPosition.y, PlayerS.transform.position.z);
            }
            else if (!UsesOtherX && UsesOtherY)
            {
                PlayerS.transform.position = new Vector3(TargetPosition.x, OtherObjt.transform.position.y + OtherOffsets.y, PlayerS.transform.position.z);
            }
            else if (UsesOtherX && UsesOtherY)
            {
                PlayerS.transform.position = new Vector3(OtherObjt.transform.position.x + OtherOffsets.x, OtherObjt.transform.position.y + OtherOffsets.y, PlayerS.transform.position.z);
            }
            else if (!UsesOtherX && !UsesOtherY)
            {
                PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
            }
        }
        else
        {
            PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
        }
        // The object named "Mr Handy", if it exists, always goes to TargetPosition raised by 0.2,
        // even when OtherObjt decides where the player lands.
        GameObject HandyHandy = GameObject.Find("Mr Handy");
        if (HandyHandy != null)
        {
            HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z);
        }
        // The screen stays black for WaitTimeFade seconds of scaled time before the fade-out
        // starts.
        yield return new WaitForSeconds(WaitTimeFade);
        CameraMan.spped = TempCameraManSpeed;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        CurrState = TeleporterStates.FadingOut;
    }

    void CheckIfEnablesOnUse()
    {
        // Null slots in either array are skipped. Each listed object is forced active or inactive,
        // whatever its current state.
        if (EnableOnUse.Length > 0)
        {
            for(int i = 0; i < EnableOnUse.Length; i++)
            {
                if (EnableOnUse[i] != null)
                {
                    EnableOnUse[i].SetActive(true);
                }
            }
        }
        if (DisableOnUse.Length > 0)
        {
            for (int i = 0; i < DisableOnUse.Length; i++)
            {
                if (DisableOnUse[i] != null)
                {
                    DisableOnUse[i].SetActive(false);
                }
            }
        }
    }
}
