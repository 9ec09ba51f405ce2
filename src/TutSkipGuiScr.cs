/*
 * Shows a skip-prompt icon that fades in once a linked tutorial manager has left its opening
 * states. While it is showing, the icon brightens or dims as the skip input is held or released.
 * Once the tutorial object goes inactive, the icon fades out and this object disables itself.
 * Update runs UberM, which first checks for deactivation and then steps through Inactive,
 * FadingIn, Holding and FadinOut. OnGUI only reads the colour and matrix that Update keeps
 * current, and picks the keyboard or controller icon from the player's current input type.
 */
using UnityEngine;

public class TutSkipGuiScr : MonoBehaviour
{
    /// <summary>
    /// Shared helper, used here to find the player, to centre DrawRect and to rebuild the GUI
    /// matrix.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// The normal order is Inactive, FadingIn, Holding, FadinOut. Inactive is both the starting
    /// state and the state that waits for the tutorial.
    /// </summary>
    public enum Staters
    {
        FadingIn,
        Holding,
        FadinOut,
        Inactive
    }
    /// <summary>
    /// Must be assigned. Its tutorial-manager component picks the gating method in SelektorM, and
    /// its activeInHierarchy starts the fade-out.
    /// </summary>
    public GameObject TutObjt;
    bool CanDraw = false;
    public Texture2D KeyboardIcon;
    public Texture2D ControllerIcon;
    /// <summary>
    /// Passed through CenteredRectTurnerM every draw, and drawn in the space set by Matrixt rather
    /// than raw screen pixels.
    /// </summary>
    public Rect DrawRect;
    /// <summary>
    /// Filled by reference in Start and again on every frame of an active state.
    /// </summary>
    Matrix4x4 Matrixt;
    /// <summary>
    /// Live tint applied in OnGUI. Its alpha rises in FadingInM, lerps toward a target in HoldingM
    /// and falls in FadingOutM.
    /// </summary>
    public Color Colort;
    public Color UnpressedColor;
    public Color PressedColor;
    [Range(0,1)]
    public float UsingAlpha;
    [Range(0,1)]
    public float UnpressedAlpha;
    [Range(0,1)]
    public float PressedAlpha;
    /// <summary>
    /// Alpha change per second for the linear fades, and the lerp factor per second while holding.
    /// For example, FadeSpeed 2 at 60 fps adds about 0.033 per frame, so alpha goes from 0 to 0.5
    /// in roughly 15 frames.
    /// </summary>
    public float FadeSpeed;
    public Staters CurrState;
    /// <summary>
    /// Starting in Inactive keeps OnGUI from drawing anything until a tutorial manager opens the
    /// gate.
    /// </summary>
    void Start()
    {
        UsingAlpha = 0;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Inactive;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// The player is looked up again on every GUI call. An input type other than the two handled
    /// draws nothing, even though the tint and matrix are already set.
    /// </summary>
    private void OnGUI()
    {
        if(CurrState != Staters.Inactive)
        {
            GUI.color = Colort;
            GUI.matrix = Matrixt;
            Explore_Movement PCon = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            switch (PCon.CurrentInput)
            {
                case Explore_Movement.InputType.PcController:
                    {
                        GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(DrawRect), ControllerIcon);
                        break;
                    }
                case Explore_Movement.InputType.MouseAndKey:
                    {
                        GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(DrawRect), KeyboardIcon);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// DeactivatorM runs before the dispatch, so a disabled tutorial forces FadinOut in the same
    /// frame from any state, including Inactive.
    /// </summary>
    void UberM()
    {
        DeactivatorM();
        switch (CurrState)
        {
            case Staters.Inactive:
                {
                    SelektorM();
                    break;
                }
            case Staters.FadingIn:
                {
                    Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                    FadingInM();
                    break;
                }
            case Staters.Holding:
                {
                    HoldingM();
                    Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                    break;
                }
            case Staters.FadinOut:
                {
                    Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                    FadingOutM();
                    break;
                }
        }
    }
    /// <summary>
    /// The target colour and alpha depend on whether the skip input for the current device is held.
    /// Color.Lerp with t = FadeSpeed·deltaTime covers a fixed fraction of the remaining gap each
    /// frame. For example, alpha 0.4 toward 0.8 with t 0.1 becomes 0.44.
    /// </summary>
    void HoldingM()
    {
        bool KeyPressed = false;
        float Valu = 0;
        Color Coler = Color.white;
        Explore_Movement PCon = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        switch (PCon.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
                {
                    if (Input.GetButton("joystick button 7"))
                    {
                        KeyPressed = true;
                    }
                    break;
                }
            case Explore_Movement.InputType.MouseAndKey:
                {
                    if (Input.GetKey(KeyCode.Escape))
                    {
                        KeyPressed = true;
                    }
                    break;
                }
        }
        if (KeyPressed == false)
        {
            Valu = UnpressedAlpha;
            Coler = UnpressedColor;
        }else
        {
            Valu = PressedAlpha;
            Coler = PressedColor;
        }
        // The alpha fields replace the alpha stored in PressedColor and UnpressedColor, so only
        // their RGB parts matter.
        Coler.a = Valu;
        Colort = Color.Lerp(Colort, Coler, FadeSpeed * Time.deltaTime);
    }
    /// <summary>
    /// Alpha falls linearly. Once it reaches 0 or below, the whole GameObject is deactivated, which
    /// stops both Update and OnGUI. Nothing here puts the state back to Inactive.
    /// </summary>
    void FadingOutM()
    {
        if(Colort.a>0)
        {
            Colort.a -= FadeSpeed * Time.deltaTime;
        }else
        {
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The target alpha follows the held or released skip input, just as in HoldingM. The last step
    /// can overshoot the target by up to one frame's increment, and HoldingM's lerp then pulls it
    /// back. If alpha already starts at or above the target, the switch to Holding happens at once.
    /// </summary>
    void FadingInM()
    {
        bool KeyPressed = false;
        float Valu = 0;
        Explore_Movement PCon = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        switch (PCon.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
                {
                    if (Input.GetButton("joystick button 7"))
                    {
                        KeyPressed = true;
                    }
                    break;
                }
            case Explore_Movement.InputType.MouseAndKey:
                {
                    if (Input.GetKey(KeyCode.Escape))
                    {
                        KeyPressed = true;
                    }
                    break;
                }
        }
        if (KeyPressed == false)
        {
            Valu = UnpressedAlpha;
        }else
        {
            Valu = PressedAlpha;
        }
        if (Colort.a < Valu)
        {
            Colort.a += FadeSpeed * Time.deltaTime;
        }else
        {
            CurrState = Staters.Holding;
        }
    }
    /// <summary>
    /// The checks run in a fixed order and the first matching manager component wins. If none is
    /// present, the state stays Inactive every frame.
    /// </summary>
    void SelektorM()
    {
        if (TutObjt.GetComponent<FirstTutorialManagerScr>())
        {
            FirstTutM();
        }else if(TutObjt.GetComponent<SecondTutorialManagerScr>())
        {
            SecondTutM();
        }else if (TutObjt.GetComponent<ThirdTutorialManagerScr>())
        {
            ThirdTutM();
        }else if (TutObjt.GetComponent<FourthTutorialManagerScr>())
        {
            FourthTutM();
        }else if (TutObjt.GetComponent<FifthTutorialManagerScr>())
        {
            FifthTutM();
        }else if (TutObjt.GetComponent<SixthTutorialManagerScr>())
        {
            SixthTutM();
        }
    }
    /// <summary>
    /// Each gating method follows the same pattern: fade in once the manager's state is none of the
    /// three listed opening states. This variant, and those for the fifth and second tutorials, use
    /// FindingPlayer as their first excluded state.
    /// </summary>
    void SixthTutM()
    {
        SixthTutorialManagerScr Tutter = TutObjt.GetComponent<SixthTutorialManagerScr>();
        if((Tutter.CurrState != SixthTutorialManagerScr.Staters.FindingPlayer)
            &&(Tutter.CurrState != SixthTutorialManagerScr.Staters.AwaitingCombat)
            &&(Tutter.CurrState != SixthTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    void FifthTutM()
    {
        FifthTutorialManagerScr Tutter = TutObjt.GetComponent<FifthTutorialManagerScr>();
        if ((Tutter.CurrState != FifthTutorialManagerScr.Staters.FindingPlayer)
            && (Tutter.CurrState != FifthTutorialManagerScr.Staters.AwaitingCombat)
            && (Tutter.CurrState != FifthTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    /// <summary>
    /// This variant, and those for the third and first tutorials, exclude Prepping instead of
    /// FindingPlayer.
    /// </summary>
    void FourthTutM()
    {
        FourthTutorialManagerScr Tutter = TutObjt.GetComponent<FourthTutorialManagerScr>();
        if ((Tutter.CurrState != FourthTutorialManagerScr.Staters.Prepping)
            && (Tutter.CurrState != FourthTutorialManagerScr.Staters.AwaitingCombat)
            && (Tutter.CurrState != FourthTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    void ThirdTutM()
    {
        ThirdTutorialManagerScr Tutter = TutObjt.GetComponent<ThirdTutorialManagerScr>();
        if ((Tutter.CurrState != ThirdTutorialManagerScr.Staters.Prepping)
            && (Tutter.CurrState != ThirdTutorialManagerScr.Staters.AwaitingCombat)
            && (Tutter.CurrState != ThirdTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    void SecondTutM()
    {
        SecondTutorialManagerScr Tutter = TutObjt.GetComponent<SecondTutorialManagerScr>();
        if ((Tutter.CurrState != SecondTutorialManagerScr.Staters.FindingPlayer)
            && (Tutter.CurrState != SecondTutorialManagerScr.Staters.AwaitingCombat)
            && (Tutter.CurrState != SecondTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    void FirstTutM()
    {
        FirstTutorialManagerScr Tutter = TutObjt.GetComponent<FirstTutorialManagerScr>();
        if((Tutter.CurrState != FirstTutorialManagerScr.Staters.Prepping) 
            && (Tutter.CurrState != FirstTutorialManagerScr.Staters.AwaitingCombat) 
            && (Tutter.CurrState != FirstTutorialManagerScr.Staters.AwaitingInCombat))
        {
            if (CurrState == Staters.Inactive)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }
    /// <summary>
    /// Comparing against FadinOut means the state is set only once. Tutorial deactivation is the
    /// only route into FadinOut.
    /// </summary>
    void DeactivatorM()
    {
        if (TutObjt.activeInHierarchy == false && CurrState != Staters.FadinOut)
        {
            CurrState = Staters.FadinOut;
        }
    }
}
