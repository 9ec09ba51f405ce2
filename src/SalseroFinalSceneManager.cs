/*
 * Runs a scripted cutscene as a state machine stepped from Update. OnGUI draws a full-screen
 * texture whose tint alpha produces the fades. The object deactivates itself unless the
 * TakenByGhost pref is 1. The flow set here goes from finding the player through a white hold and
 * fade, waits for a jump and a landing, and then plays Dialogs[0]. A fade to black then rearranges
 * the scene for Dialogs[2], and a last fade hands the player and camera back before Done. Leaving1
 * and Leaving2 instead shrink Salserissimo and sink it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SalseroFinalSceneManager : MonoBehaviour {
    public enum Staters {AwaitingPlayer, Talking, Leaving1, Leaving2, Done, FadingIn1, FadingOut1, Talking2,FadingIn2, FadingOut2, Talking3, FadingIn3, FadingOut3, HoldingWhite, FadingWhite, FindingPlayer}

    public GameObject Salserissimo;

    public float NormalPosY;
    public float MiniPosY;

    public float ShrinkSpeed;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private DialogScript Dialogger;

    public Character_Follow CameraMan;
    public float CutSceneHeigh;
    public float CutSceneSizer;

    /// <summary>
    /// Camera height and distance saved when the talk starts, so later steps can restore them.
    /// </summary>
    public float CutSceneHeighHolder;
    public float CutSceneSizerHolder;

    public GameObject CutSceneAnchor;

    public GameObject VillagersObjt;


    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public Color GuiColor;
    
    public Texture2D Filter;

    public float FadeSpeed;

    public float WhiteTime;
    /// <summary>
    /// Time at which the white hold ends.
    /// </summary>
    private float MaxTimeHolder;

    public Staters CurrState;

    /// <summary>
    /// Set on the first airborne frame in AwaitingPlayer; the talk starts on the landing that
    /// follows.
    /// </summary>
    private bool Jumped = false;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {
        Dialogger = GetComponent<DialogScript>();

        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        // When TakenByGhost is not 1 the whole object is deactivated, so neither Update nor OnGUI
        // runs.
        if (PlayerPrefs.GetInt("TakenByGhost") == 1)
        {

        }
        else
        {
            gameObject.SetActive(false);
        }

        // The overlay starts fully opaque white, so the screen is covered from the first frame.
        GuiColor = Color.white;
        GuiColor.a = 1;

        CurrState = Staters.FindingPlayer;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();

    }

    void OnGUI()
    {
        // GUI.color tints Filter, so GuiColor's alpha decides how much of the screen is covered;
        // the overlay is drawn only in the fade and white states.
        if (CurrState == Staters.FadingIn1 || CurrState == Staters.FadingOut1 || CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut2
            || CurrState == Staters.FadingIn3 || CurrState == Staters.FadingOut3 || CurrState == Staters.FindingPlayer || CurrState == Staters.HoldingWhite
            || CurrState == Staters.FadingWhite)
        {
            GUI.color = GuiColor;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    /// <summary>
    /// Leaving1 runs both the leave check and the shrink, and Done does nothing.
    /// </summary>
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;
            case Staters.HoldingWhite:
                HoldingWhiteM();
                break;
            case Staters.FadingWhite:
                FadingWhiteM();
                break;

            case Staters.AwaitingPlayer:

                AwaitingM();
                break;
            case Staters.Talking:

                TalkingM();
                break;
            case Staters.Leaving1:

                LeaveDetectM();
                ShrinkerM();
                break;
            case Staters.Leaving2:

                ShrinkerM();
                break;
            case Staters.FadingIn1:

                FadingInM();
                break;
            case Staters.FadingOut1:
                FadingOutM();
                break;
            case Staters.Talking2:

                Talking2M();
                break;
            case Staters.FadingIn2:

                FadingIn2M();
                break;
            case Staters.FadingOut2:
                FadingOut2M();
                break;
            case Staters.Talking3:

                Talking3M();
                break;
            case Staters.FadingIn3:

                FadingIn3M();
                break;
            case Staters.FadingOut3:
                FadingOut3M();
                break;


            case Staters.Done:

                break;

        }
    }

    void FadingWhiteM()
    {
        KeepPlayerPlatingM();

        // Alpha drops by FadeSpeed per second, so 0.5 clears it in 2 seconds; the last step can
        // leave it slightly below 0.
        if (GuiColor.a > 0)
        {
            GuiColor.a -= FadeSpeed * Time.deltaTime;
        }
        else
        {
            // The overlay becomes transparent black, so later fade-ins darken the screen instead
            // of whitening it.
            GuiColor = Color.black;
            GuiColor.a = 0;

            Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
            Explorer.InteractState = Explore_Movement.InteractingStates.TalkingToLiza;

            CurrState = Staters.AwaitingPlayer;
        }
    }


    void HoldingWhiteM()
    {
        KeepPlayerPlatingM();

        if(Time.time > MaxTimeHolder)
        {
            CurrState = Staters.FadingWhite;
        }

    }

    void FindingPlayerM()
    {
        // Finds the player first, then its Explore_Movement, one per frame. The white hold starts
        // only once both exist, so KeepPlayerPlatingM never sees a null Explorer.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        else
        {
            KeepPlayerPlatingM();

            MaxTimeHolder = Time.time + WhiteTime;
            CurrState = Staters.HoldingWhite;
        }
    }

    /// <summary>
    /// Each call changes at most one field, Over_State first and InteractState on a later call, so
    /// being called every frame settles the pose within two frames.
    /// </summary>
    void KeepPlayerPlatingM()
    {
        if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        else if(Explorer.InteractState != Explore_Movement.InteractingStates.FacePlanting)
        {
            Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
        }
    }

    void FadingOut3M()
    {
        // When this last fade clears, the player and camera return to normal play and the sequence
        // ends.
        if (GuiColor.a > 0)
        {
            GuiColor.a -= FadeSpeed * Time.deltaTime;
        }
        else
        {
            Trackingtong.UnlockTrophyM(31);

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            CurrState = Staters.Done;
        }
    }

    void FadingIn3M()
    {
        if (GuiColor.a < 1)
        {
            GuiColor.a += FadeSpeed * Time.deltaTime;
        }
        else
        {
            // These changes happen while the screen is fully covered, so they are never seen.
            VillagersObjt.SetActive(false);

            GameObject.Find("Lava Stone Throw(Clone)").SetActive(false);

            CameraMan.OtherToFollow = PlayerS;

            Explorer.left = true;
            Explorer.right = false;

            CurrState = Staters.FadingOut3;
        }
    }

    void Talking3M()
    {
        // Waits until Dialogger.enabled is false, which marks the end of the dialog set, then
        // holds the player in Interacting for the fade.
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            CurrState = Staters.FadingIn3;
        }
    }

    void FadingOut2M()
    {
        if (GuiColor.a > 0)
        {
            GuiColor.a -= FadeSpeed * Time.deltaTime;
        }
        else
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.Talking3;

        }
    }

    void FadingIn2M()
    {
        if (GuiColor.a < 1)
        {
            GuiColor.a += FadeSpeed * Time.deltaTime;
        }
        else{
            VillagersObjt.SetActive(true);

            // The anchor sits halfway between the player and the villagers, so a player at x 0 and
            // villagers at x 10 give an anchor at x 5 that frames both.
            CutSceneAnchor.transform.position = Vector3.Lerp(PlayerS.transform.position, VillagersObjt.transform.position, 0.5f);

            CameraMan.OtherToFollow = CutSceneAnchor;

            Explorer.left = true;
            Explorer.right = false;

            CurrState = Staters.FadingOut2;

        }
    }

    void Talking2M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            CurrState = Staters.FadingIn2;
        }
    }

    void FadingOutM()
    {
        if (GuiColor.a > 0)
        {
            GuiColor.a -= FadeSpeed * Time.deltaTime;
        }
        else
        {
            CameraMan.OtherToFollow = PlayerS;

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.Talking2;

        }
    }

    void FadingInM()
    {
        if (GuiColor.a < 1)
        {
            GuiColor.a += FadeSpeed * Time.deltaTime;
        }
        else
        {
            Salserissimo.SetActive(false);

            // Item 47 is removed only when present.
            PlayerInventory Inventory = PlayerS.GetComponent<PlayerInventory>();

            if (Inventory.CheckIfInventoryContains(47))
            {
                Inventory.RemoveItem(47);
            }

            // Progress prefs are written while the screen is fully covered, at the moment
            // Salserissimo is hidden.
            PlayerPrefs.SetInt("CastleNightTimeOn", 1);
            PlayerPrefs.SetInt("NightTimeCutSceneOn", 1);
            PlayerPrefs.SetInt("SalseroLeftDefeated", 1);
            PlayerPrefs.SetInt("MusicAlbumUnlockedSong23", 1);

            Trackingtong.ResetAllCastleNpcsDialogsM();

            // Restores the camera distance saved in AwaitingM.
            CameraMan.OtherDistance = CutSceneSizerHolder;

            VillagersObjt.SetActive(true);

            CutSceneAnchor.transform.position = Vector3.Lerp(PlayerS.transform.position, VillagersObjt.transform.position, 0.5f);

            CameraMan.OtherToFollow = CutSceneAnchor;
  
            Explorer.left = false;
            Explorer.right = true;

            // Continues at FadingOut2, which clears the overlay and starts Dialogs[2].
            CurrState = Staters.FadingOut2;

        }
    }

    void LeaveDetectM()
    {
        // Once the shrink brings x scale below 0.6, the prefs are set and the camera and player
        // are released, while Leaving2 keeps shrinking.
        if (Salserissimo.transform.localScale.x < 0.6f)
        {
            PlayerPrefs.SetInt("CastleNightTimeOn", 1);
            PlayerPrefs.SetInt("NightTimeCutSceneOn", 1);
            PlayerPrefs.SetInt("SalseroLeftDefeated", 1);

            CameraMan.OtherDistance = CutSceneSizerHolder;

            CameraMan.MakeHeighHolder2(CutSceneHeighHolder);
           

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            CurrState = Staters.Leaving2;
        }
        else
        {
            // Until then the player is held in Interacting.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }

    }

    void ShrinkerM()
    {
        // Shrinks by ShrinkSpeed per frame on all axes, and height follows scale: 1 gives
        // NormalPosY, 0.525 gives halfway, 0.05 gives MiniPosY.
        if (Salserissimo.transform.localScale.x > 0.05f)
        {
            Salserissimo.transform.localScale = new Vector3(Salserissimo.transform.localScale.x - ShrinkSpeed, Salserissimo.transform.localScale.y - ShrinkSpeed, Salserissimo.transform.localScale.z - ShrinkSpeed);
            Salserissimo.transform.localPosition = new Vector3(Salserissimo.transform.localPosition.x, Mathf.Lerp(NormalPosY, MiniPosY, Mathf.InverseLerp(1, 0.05f, Salserissimo.transform.localScale.x)), Salserissimo.transform.localPosition.z);
        }
        else
        {
            // Once tiny, it sinks at 1 unit per second until its world y reaches -15.
            Salserissimo.transform.Translate(Vector3.down * 1 * Time.deltaTime);

            if (Salserissimo.transform.position.y <= -15)
            {
                CurrState = Staters.Done;
            }
        }
    }

    void TalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            CurrState = Staters.FadingIn1;
            Salserissimo.GetComponent<tk2dSpriteAnimator>().Play("Back Back");
        }
    }

    void AwaitingM()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // The talk needs a jump followed by a landing: the first airborne frame sets Jumped
            // and locks the player, and the next grounded frame begins the talk.
            if (Jumped == false)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
                {
                    Jumped = true;

                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                }
            }
            else
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                    // The current camera values are saved before the cutscene values replace them.
                    CutSceneHeighHolder = CameraMan.HeighForOther;
                    CutSceneSizerHolder = CameraMan.OtherDistance;

                    CameraMan.OtherDistance = CutSceneSizer;
                    CameraMan.MakeHeighHolder2(CutSceneHeigh);

                    CameraMan.OtherToFollow = CutSceneAnchor;

                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                    Dialogger.Dialogs = Dialogs[0].Dialogs;
                    Dialogger.enabled = true;

                    CurrState = Staters.Talking;


                }
            }
        }
    }
}
