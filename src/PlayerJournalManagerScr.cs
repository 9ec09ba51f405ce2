/*
 * Runs the journal or map overlay that opens over the game. Each time it is enabled it shrinks the
 * text once if asked, finds the player, scales the background from the stored aspect-ratio
 * preference, and starts on the last page that has an enabled item. Update then shows or hides the
 * legends and steps through three states. Booting waits five frames, Moving waits for the main
 * camera, and Holding keeps the panel at the camera. In Holding it turns pages and quits, which
 * hands control back to the player and returns the object to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerJournalManagerScr : MonoBehaviour
{
    /// <summary>
    /// The size is subtracted from every child Text font, and Resized makes sure this happens only
    /// once per instance, even when a pooled object is enabled again.
    /// </summary>
    public bool ResizeLetters;
    bool Resized;
    public int ResizeLettersSize;
    
    GameObject PlayerS;
    Explore_Movement Explorer;

    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    GameObject CameraObjt;

    public Vector3 NormalSizer = new Vector3(1, 1, 1);
    public Vector3 LargeSizer = new Vector3(1.3f, 1.3f, 1.3f);

    public Vector3 CameraOffset;
    public Vector3 CameraOffset3D;

    public GameObject BgObjt;
    public GameObject CanvasObjt;
    public GameObject BlackBgObjt;
    public GameObject SquaresBgObjt;
    [Range(0, 1)]
    public float DoneTextAlpha;

    public int CurrPage;
    public float PerLineOffset;
    public GameObject[] Pages;
    public GameObject[] ControlLegend;
    public GameObject[] KeyboardLegend;
    public GameObject IconsLegend;

    /// <summary>
    /// Frame number Booting waits past; OnEnable sets it to five frames ahead.
    /// </summary>
    int FramesHolder;
    public Staters CurrState;
    bool LegendSwitch;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Switcheroo marks that a page turn was asked for this frame, and Lefter gives its direction
    /// (true means an earlier page). LimitedAxis latches the stick so that one push turns one page.
    /// </summary>
    bool Switcheroo;
    bool LimitedAxis;
    bool Lefter;
    
    public enum Staters
    {
        Booting,
        Moving,
        Holding
    }

    void OnEnable()
    {
        if (ResizeLetters)
        {
            if (!Resized)
            {
                // Passing true also collects Texts on inactive children, so hidden pages are
                // shrunk too.
                Text[] AllTxts = GetComponentsInChildren<Text>(true);
                if (AllTxts.Length > 0)
                {
                    for (int i = 0; i < AllTxts.Length; i++)
                    {
                        AllTxts[i].fontSize -= ResizeLettersSize;
                    }
                }
                Resized = true;
            }
        }
        // Explorer stays cached, so the legend search and the player lookup only run on the first
        // enable of this instance.
        if(Explorer == null)
        {
            // Only runs when the JournalResizerScr here is of type Map. It keeps the first
            // Transform named "Legend" among the active children.
            if(GetComponent<JournalResizerScr>() && GetComponent<JournalResizerScr>().ObjtType == JournalResizerScr.ObjectTypes.Map)
            {
                Transform[] AllPanels = GetComponentsInChildren<Transform>();
                if (AllPanels.Length > 0)
                {
                    for (int i = 0; i < AllPanels.Length; i++)
                    {
                        if (AllPanels[i].name == "Legend")
                        {
                            IconsLegend = AllPanels[i].gameObject;
                            break;
                        }
                    }
                }
            }
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // The stored value is compared exactly. 16:9 gets LargeSizer and the other four listed
        // ratios get NormalSizer. Any other value, including the default 0 when the key is
        // missing, leaves the background scale as it was.
        if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.5f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else if (PlayerPrefs.GetFloat("AspectRatioPref") == 4.0f / 3.0f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.25f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else if (PlayerPrefs.GetFloat("AspectRatioPref") == 16.0f / 9.0f)
        {
            BgSizeMakersM(LargeSizer);
        }
        else if (PlayerPrefs.GetFloat("AspectRatioPref") == 16.0f / 10.0f)
        {
            BgSizeMakersM(NormalSizer);
        }

        LegendSwitch = false;
        CameraOffset.y = 0;

        BgObjt.SetActive(true);
        CanvasObjt.SetActive(true);

        // Each page is switched on briefly because GetComponentsInChildren skips inactive objects.
        // CurrPage ends as the highest page with an item that passes PrefCheckerForEnable, so if
        // pages 0 and 2 pass it becomes 2. If none pass, it keeps its earlier value.
        JournalPerItemManagerScr[] AllPref = new JournalPerItemManagerScr[0];
        for (int i = 0; i < Pages.Length; i++)
        {
            Pages[i].SetActive(true);
            AllPref = Pages[i].GetComponentsInChildren<JournalPerItemManagerScr>();
            Pages[i].SetActive(false);
            if(AllPref.Length > 0)
            {
                for (int j = 0; j < AllPref.Length; j++)
                {
                    if (AllPref[j].PrefCheckerForEnable())
                    {
                        CurrPage = i;
                    }
                }
            }
        }

        // Booting ends once frameCount is greater than this value.
        FramesHolder = Time.frameCount + 5;
        // Sounds must hold at least three clips. Index 0 is used for page turns, 1 when opening
        // and 2 when closing.
        Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
        CurrState = Staters.Booting;
    }


    /// <summary>
    /// Finds the two backgrounds by name only if they are unset, and the last match wins because
    /// the loop does not stop early. Both must end up found, since their scales are then set
    /// directly.
    /// </summary>
    void BgSizeMakersM(Vector3 MakeSizer)
    {
        Transform[] ChildrenWimTs = GetComponentsInChildren<Transform>();

        if (BlackBgObjt == null)
        {
            for (int i = 0; i < ChildrenWimTs.Length; i++)
            {
                if (ChildrenWimTs[i].name == "Black Solid Bg")
                {
                    BlackBgObjt = ChildrenWimTs[i].gameObject;
                }
            }
        }
        if (SquaresBgObjt == null)
        {
            for (int i = 0; i < ChildrenWimTs.Length; i++)
            {
                if (ChildrenWimTs[i].name == "Black Bg")
                {
                    SquaresBgObjt = ChildrenWimTs[i].gameObject;
                }
            }
        }

        BlackBgObjt.transform.localScale = MakeSizer;
        SquaresBgObjt.transform.localScale = MakeSizer;
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Legend handling runs every frame before the state step, whatever the state.
        LegendsM();

        switch (CurrState)
        {
            case Staters.Booting: BootingM(); break;
            case Staters.Moving: MovingM(); break;
            case Staters.Holding: HoldingM(); break;
        }
    }

    void LegendsM()
    {
        // Input legends are handled only once Moving has found the camera. A perspective camera
        // hides both. An orthographic one shows the legend for the current input type, and other
        // input types leave both unchanged.
        if (CameraObjt != null)
        {
            if (CameraObjt.GetComponent<Camera>().orthographic == false)
            {
                Trackingtong.ObjectCheckDisabler(KeyboardLegend);
                Trackingtong.ObjectCheckDisabler(ControlLegend);
            }
            else
            {
                switch (Trackingtong.CheckIfControllerConnectedM())
                {
                    case Explore_Movement.InputType.PcController:
                        Trackingtong.ObjectCheckEnabler(ControlLegend);
                        Trackingtong.ObjectCheckDisabler(KeyboardLegend);
                        break;
                    case Explore_Movement.InputType.MouseAndKey:
                        Trackingtong.ObjectCheckDisabler(ControlLegend);
                        Trackingtong.ObjectCheckEnabler(KeyboardLegend);
                        break;
                }                
            }
        }

        // The E key, or joystick button 0 when a controller is connected, flips IconsLegend on or
        // off. The release checks only clear LegendSwitch.
        bool ctrlCheck = Trackingtong.CheckBoolIfControllerConnectedM();
        if (ctrlCheck == false)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (IconsLegend != null)
                {
                    bool check = IconsLegend.activeInHierarchy;
                    if (check == false)
                    {
                        IconsLegend.SetActive(true);
                    }
                    else if (check == true)
                    {
                        IconsLegend.SetActive(false);
                    }
                }
            }

            if (Input.GetKeyUp(KeyCode.E))
            {
                if (IconsLegend != null)
                {
                    if (LegendSwitch)
                    {
                        LegendSwitch = false;
                    }
                }
            }
        }
        else if (ctrlCheck == true)
        {
            if (Input.GetButtonDown("joystick button 0"))
            {
                if (IconsLegend != null)
                {
                    bool check = IconsLegend.activeInHierarchy;
                    if (check == false)
                    {
                        IconsLegend.SetActive(true);
                    }
                    else if (check == true)
                    {
                        IconsLegend.SetActive(false);
                    }
                }
            }

            if (Input.GetButtonUp("joystick button 0"))
            {
                if (IconsLegend != null)
                {
                    if (LegendSwitch)
                    {
                        LegendSwitch = false;
                    }
                }
            }
        }
    }

    void HoldingM()
    {
        // Positioning comes first and page switching runs before MakeAllPagesActiveBut, so a new
        // CurrPage shows on the same frame. Quitting is checked last.
        KeepMeAtposM();
        PagesSwitcherMethod();
        MakeAllPagesActiveBut();

        QuitterM();        
    }

    void QuitterM()
    {
        if (Input.GetButtonDown("joystick button 1") || Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Escape))
        {
            Trackingtong.StopLoopedInSecondary();
            
            // PressedPause is set before QuitM puts the player state back to Exploring.
            Explorer.PressedPause = true;
            QuitM();
        }
    }

    void QuitM()
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

        Explorer.Over_State = Explore_Movement.Player_States.Exploring;

        // The object is returned to the pool rather than destroyed, and OnEnable sets it up again
        // when it is reused.
        ObjectPool.Recycle(transform);
    }

    void PagesSwitcherMethod()
    {
        // Bumpers 5 (forward) and 4 (back) always turn pages. If both are pressed in the same
        // frame, back wins because it is checked second.
        Switcheroo = false;
        if (Input.GetButtonDown("joystick button 5"))
        {
            Lefter = false;
            Switcheroo = true;
        }
        if (Input.GetButtonDown("joystick button 4"))
        {
            Lefter = true;
            Switcheroo = true;
        }

        float Axissy = Input.GetAxis("X axis");
        // For example, a stick at 0.8 turns one page and sets the latch. Holding it there turns no
        // more pages. Letting it fall to 0.2 clears the latch, and pushing to 0.8 again turns
        // another page.
        if (Axissy > -0.5f && Axissy < 0.5f && LimitedAxis == true)
        {
            LimitedAxis = false;
        }

        // The stick only turns pages on the Journal type. This line needs a JournalResizerScr on
        // the object.
        if (GetComponent<JournalResizerScr>().ObjtType == JournalResizerScr.ObjectTypes.Journal)
        {
            if (Axissy >= 0.5f && !LimitedAxis)
            {
                Lefter = false;
                Switcheroo = true;
                LimitedAxis = true;
            }

            if (Axissy <= -0.5f && !LimitedAxis)
            {
                Lefter = true;
                Switcheroo = true;
                LimitedAxis = true;
            }
        }

        if (Switcheroo == true)
        {
            bool Found = false;
            bool Page = false;

            int PageICount = CurrPage;
            JournalPerItemManagerScr[] AllPref = new JournalPerItemManagerScr[0];

            // Searches forward from CurrPage+1 for the first page with an enabled item and skips
            // empty pages. From page 1, with page 2 empty and page 3 filled, it moves to 3.
            if (Lefter == false)
            {
                if (CurrPage < Pages.Length - 1)
                {
                    for (int i = CurrPage + 1; i < Pages.Length; i++)
                    {                     
                        Pages[i].SetActive(true);
                        AllPref = Pages[i].GetComponentsInChildren<JournalPerItemManagerScr>();
                        Pages[i].SetActive(false);

                        if (AllPref.Length > 0)
                        {
                            for (int j = 0; j < AllPref.Length; j++)
                            {
                                if (AllPref[j].PrefCheckerForEnable())
                                {
                                    Found = true;
                                    break;
                                }
                            }
                        }

                        if (Found)
                        {
                            PageICount = i;
                            Page = true;
                            break;
                        }
                    }                 
                }
            }
            else if (Lefter == true)
            {
                // Searches backward from CurrPage-1 down to page 0 in the same way.
                if (CurrPage > 0)
                {
                    for (int i = 1; i <= CurrPage; i++)
                    {                       
                        Pages[CurrPage - i].SetActive(true);                       
                        AllPref = Pages[CurrPage - i].GetComponentsInChildren<JournalPerItemManagerScr>();
                        Pages[CurrPage - i].SetActive(false);

                        if (AllPref.Length > 0)
                        {
                            for (int j = 0; j < AllPref.Length; j++)
                            {
                                if (AllPref[j].PrefCheckerForEnable())
                                {
                                    Found = true;
                                    break;
                                }
                            }
                        }

                        if (Found)
                        {
                            PageICount = CurrPage - i;
                            Page = true;
                            break;
                        }
                    }                   
                }
            }

            // If no page qualifies in that direction, there is no zoom reset, no sound, and
            // CurrPage stays the same.
            if (Page == true)
            {
                GetComponent<JournalResizerScr>().MakeAutoZoomOutM();

                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);

                CurrPage = PageICount;
            }

        }
    }

    void MovingM()
    {
        // Keeps looking for the MainCamera-tagged object every frame. Once it is found, the panel
        // is placed at the camera and the state moves on to Holding.
        if (CameraObjt == null)
        {            
            CameraObjt = GameObject.FindWithTag("MainCamera");
        }
        else
        {
            KeepMeAtposM();

            CurrState = Staters.Holding;
        }
    }

    /// <summary>
    /// An orthographic camera, or an object with no Camera, adds CameraOffset in world space. A
    /// perspective camera copies its rotation and offsets along its own axes, so a CameraOffset3D
    /// of (0,0,2) puts the panel two units in front of it. The squares background is shown only for
    /// orthographic cameras.
    /// </summary>
    void KeepMeAtposM()
    {
        if(CameraObjt.GetComponent<Camera>())
        {
            if(CameraObjt.GetComponent<Camera>().orthographic)
            {
                transform.position = CameraObjt.transform.position + CameraOffset;
            }
            else if(CameraObjt.GetComponent<Camera>().orthographic == false)
            {
                transform.rotation = CameraObjt.transform.rotation;
                transform.position = CameraObjt.transform.position + (CameraObjt.transform.forward * CameraOffset3D.z) + (CameraObjt.transform.up * CameraOffset3D.y) + (CameraObjt.transform.right * CameraOffset3D.x);
            }
        }
        else
        {
            transform.position = CameraObjt.transform.position + CameraOffset;
        }
                        
        if(SquaresBgObjt != null)
        {
            if(CameraObjt.GetComponent<Camera>().orthographic == true)
            {
                if(SquaresBgObjt.activeInHierarchy == false)
                {
                    Trackingtong.ObjectCheckEnabler(SquaresBgObjt);
                    Trackingtong.ObjectCheckEnabler(SquaresBgObjt);
                }
            }
            else if(CameraObjt.GetComponent<Camera>().orthographic == false)
            {
                if (SquaresBgObjt.activeInHierarchy == true)
                {
                    Trackingtong.ObjectCheckDisabler(SquaresBgObjt);
                    Trackingtong.ObjectCheckDisabler(SquaresBgObjt);
                }
            }            
        }
    }

    void BootingM()
    {
        // Every page is turned off directly first, and the call after it brings back only
        // CurrPage.
        for (int i = 0; i < Pages.Length; i++)
        {
            Pages[i].SetActive(false);
        }

        MakeAllPagesActiveBut();

        if (Time.frameCount > FramesHolder)
        {
            CurrState = Staters.Moving;
        }
    }

    /// <summary>
    /// Enables only Pages[CurrPage] and disables every other page. If CurrPage is out of range,
    /// every page is disabled.
    /// </summary>
    void MakeAllPagesActiveBut()
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            if (i != CurrPage)
            {
                Trackingtong.ObjectCheckDisabler(Pages[i]);
            }
            else
            {
                Trackingtong.ObjectCheckEnabler(Pages[CurrPage]);
            }
        }
    }
}
