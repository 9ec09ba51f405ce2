/*
 * Runs a small HUD widget for the potion item (inventory id 0): it fades in and out, shows the
 * item count with a key or controller icon, and drinks a potion on a quick double press. Each
 * frame, UberM picks a ControlState from the player's Over_State and whether LowHealthScript is
 * enabled. PressControlM then reads the HUD button, RafaGUI draws or clears the widget, and
 * finally the fade step runs. FadeState, PressState and the timestamps kept in Values are shared
 * by all of these, so the call order in UberM matters. The widget's visibility is carried entirely
 * by the alpha of GuiColort.
 */
using System.Collections.Generic;
using KittyClasses;
using UnityEngine;

public class ExplorePotionManagerScr : MonoBehaviour
{
    /// <summary>
    /// Sibling components fetched in Start, so they must sit on the same GameObject; every other
    /// method reads them without null checks.
    /// </summary>
    private Explore_Movement Explorer;
    private PlayerInventory Inventy;
    private LowHealthScript Lowier;
    private GuiCharacterElements Elements1;
    private HudAlphaManager AlphaManager;

    /// <summary>
    /// Only the alpha channel is changed here: MakeAlphaM animates it, MakeSolidM snaps it to 1,
    /// and MimickingAlpha copies it from HudAlphaManager.
    /// </summary>
    public Color GuiColort;
    private Texture2D DrawBaser;
    private Texture2D DrawButton;

    public IconAndRectBuild BaseIconUnpressed;
    public Texture2D BaseIconPressed;

    public IconAndRectBuild KeyboardIconUnpressed;
    public Texture2D KeyboardIconPressed;

    public IconAndRectBuild ControllerIconUnpressed;
    public Texture2D ControllerIconPressed;

    public Rect NumbersRect;
    public GUIStyle LettersStyle;

    /// <summary>
    /// Indexed by position: [0] is the fade rate in alpha per second, [1] is the time at which
    /// Holding ends, [2] is how long a hold lasts, [3] is the double-press deadline and [4] is the
    /// double-press window length. At least five entries are required.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Fixed ids for the three draw-manager entries, so each frame overwrites the same entries and
    /// ClearTheseSpecificsM can remove exactly these.
    /// </summary>
    private int InventyHash = Animator.StringToHash("ExplorePotionManagerScrInventy");
    private int DrawBaserHash = Animator.StringToHash("ExplorePotionManagerScrDrawBaserHash");
    private int DrawButtonHash = Animator.StringToHash("ExplorePotionManagerScrDrawButtonHash");

    private Color RerHolder;

    /// <summary>
    /// Chosen each frame by ControlStateSettingM; it decides who drives the fade and whether
    /// presses are read.
    /// </summary>
    public enum ControlStates
    {
        ScriptInControl,
        MimickingAlpha,
        Inactive,
        Active
    }

    public ControlStates ControlState = ControlStates.ScriptInControl;

    /// <summary>
    /// Faded hides the widget; Holding keeps it fully visible until Values[1], and only in
    /// ScriptInControl does it expire.
    /// </summary>
    public enum FadeStates
    {
        Faded,
        FadingIn,
        Holding,
        FadingOut
    }

    public FadeStates FadeState = FadeStates.Faded;

    /// <summary>
    /// Steps of the double-press detector in UseablePressingM; Null means no press is in progress.
    /// </summary>
    public enum PressStates
    {
        Null,
        ToSolid,
        UsingState
    }

    public PressStates PressState = PressStates.Null;

    // Start is called before the first frame update
    void Start()
    {
        Explorer = GetComponent<Explore_Movement>();
        Inventy = GetComponent<PlayerInventory>();
        Lowier = GetComponent<LowHealthScript>();
        Elements1 = GetComponent<GuiCharacterElements>();
        AlphaManager = GetComponent<HudAlphaManager>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Records that entries were drawn, so the clear runs once when the widget becomes Faded and
    /// not on every later frame.
    /// </summary>
    bool Shown;

    /// <summary>
    /// Draws the base icon, the button icon and the potion count while FadeState is not Faded, all
    /// tinted by GuiColort so they fade together.
    /// </summary>
    private void RafaGUI()
    {
        if (DrawManagerScr.Drawer != null)
        {
            if (FadeState != FadeStates.Faded)
            {
                // A held button switches to the pressed textures. PsController and PcController
                // share the controller icons.
                if (!PressedCheckM())
                {
                    DrawBaser = BaseIconUnpressed.Texturer;
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            DrawButton = KeyboardIconUnpressed.Texturer;
                            break;
                        case Explore_Movement.InputType.PcController:
                            DrawButton = ControllerIconUnpressed.Texturer;
                            break;
                        case Explore_Movement.InputType.PsController:
                            DrawButton = ControllerIconUnpressed.Texturer;
                            break;
                    }
                }
                else
                {
                    DrawBaser = BaseIconPressed;
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            DrawButton = KeyboardIconPressed;
                            break;
                        case Explore_Movement.InputType.PcController:
                            DrawButton = ControllerIconPressed;
                            break;
                        case Explore_Movement.InputType.PsController:
                            DrawButton = ControllerIconPressed;
                            break;
                    }
                }
                // The base icon is drawn at GuiLayerDepth, the button at depth minus 1 and the
                // count at depth minus 2. The button always uses the keyboard icon's Recter,
                // whatever the input type.
                DrawManagerScr.Drawer.DrawTextureM(DrawBaserHash, Elements1.GuiLayerDepth, GuiColort, Trackingtong.CenteredRectTurnerM(BaseIconUnpressed.Recter), DrawBaser);
                DrawManagerScr.Drawer.DrawTextureM(DrawButtonHash, Elements1.GuiLayerDepth - 1, GuiColort, Trackingtong.CenteredRectTurnerM(KeyboardIconUnpressed.Recter), DrawButton);
                // The count is read live from the inventory every frame, so it updates as soon as
                // a potion is removed.
                DrawManagerScr.Drawer.DrawTextM(InventyHash, Elements1.GuiLayerDepth - 2, GuiColort, Trackingtong.CenteredRectTurnerM(NumbersRect), Inventy.CheckHowManyOfId(0).ToString(), LettersStyle);
                Shown = true;
            }
            else if(Shown)
            {
                ClearTheseSpecificsM();
                Shown = false;
            }
        }
    }

    private void ClearTheseSpecificsM()
    {
        DrawManagerScr.Drawer.ClearSpecificFabM(InventyHash);
        DrawManagerScr.Drawer.ClearSpecificFabM(DrawBaserHash);
        DrawManagerScr.Drawer.ClearSpecificFabM(DrawButtonHash);
    }

    /// <summary>
    /// Order matters: the control state is set first, then input can snap the widget solid or drink
    /// a potion, then the drawing runs, and the fade step comes last so it sees any state changed
    /// by the press this frame.
    /// </summary>
    private void UberM()
    {
        ControlStateSettingM();
        PressControlM();
        RafaGUI();
        switch (ControlState)
        {
            // Follows the shared HUD alpha instead of fading on its own timeline; presses are
            // ignored in this state.
            case ControlStates.MimickingAlpha:
                MakeColorBasedOnColor(AlphaManager.AlphaColor);
                break;
            case ControlStates.Inactive:
                // Forces FadingOut unless the widget is already Faded or fading out, then fades to
                // alpha 0.
                InactiveFadeStateSettingM();
                switch (FadeState)
                {
                    case FadeStates.Faded:
                        break;
                    case FadeStates.FadingOut:
                        if (MakeAlphaM(0, false))
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Faded;
                        }
                        break;
                }
                break;
            case ControlStates.Active:
                // Forces FadingIn unless the widget is already Holding or fading in. Holding never
                // times out here, so the widget stays visible while Active.
                ActiveFadeStateSettingM();
                switch (FadeState)
                {
                    case FadeStates.Holding:
                        break;
                    case FadeStates.FadingIn:
                        if (MakeAlphaM(1, true))
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Holding;
                        }
                        break;
                }
                break;
            case ControlStates.ScriptInControl:
                switch (FadeState)
                {
                    case FadeStates.Faded:

                        break;
                    case FadeStates.FadingIn:
                        if (MakeAlphaM(1, true))
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Holding;
                        }
                        break;
                    case FadeStates.Holding:
                        // Values[1] is set by MakeSolidM and by drinking a potion, so each of
                        // those restarts the visible time of Values[2] seconds.
                        if (Time.time > Values[1].ParamValue)
                        {
                            FadeState = FadeStates.FadingOut;
                        }
                        break;
                    case FadeStates.FadingOut:
                        if (MakeAlphaM(0, false))
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Faded;
                        }
                        break;
                }
                break;
            default:
                break;
        }
    }

    private void ScriptInControlM()
    {

    }

    /// <summary>
    /// Drinks one potion when the inventory holds one and health is below max. The heal is half of
    /// MaxHealth, rounded and capped at MaxHealth; for example, with max 100 and current 70 it
    /// gives 70 + 50 = 120, which is capped to 100. It also refills stamina, clears the status to
    /// Normal and consumes the item. At full health Explorer.CallFullHp runs and nothing is
    /// consumed.
    /// </summary>
    private void PotionUsingM()
    {
        int CheckHold = Inventy.CheckHowManyOfId(0);
        if (CheckHold > 0)
        {
            if (Explorer.Lifer.CurrentHealth < Explorer.Lifer.MaxHealth)
            {
                int AdditionerHealth = Mathf.RoundToInt(Explorer.Lifer.MaxHealth / 2);
                if (Explorer.Lifer.CurrentHealth + AdditionerHealth > Explorer.Lifer.MaxHealth)
                {
                    Explorer.Lifer.CurrentHealth = Explorer.Lifer.MaxHealth;
                }
                else
                {
                    Explorer.Lifer.CurrentHealth = Explorer.Lifer.CurrentHealth + AdditionerHealth;
                }
                Explorer.CurrStamina = Explorer.MaxStamina;
                Explorer.SpawnHealingPaticlesM();
                // The antidote particles are chosen before the status is reset to Normal on the
                // next line; after that reset the Poisoned check would fail.
                if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
                {
                    Explorer.SpawnAntidotePaticlesM();
                }
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
                Inventy.RemoveItem(0);
                Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[3].Clip);
            }
            else
            {
                Explorer.CallFullHp();
            }
        }
        else
        {
            // Runs when the potion count is zero.
            Explorer.NotEnoughStaminaShowM();
        }
    }

    /// <summary>
    /// Input is read only in Active and ScriptInControl. In Holding, presses go to the double-press
    /// detector. In the other fade states a press only makes the widget solid, so the first press
    /// on a fading or hidden widget never drinks.
    /// </summary>
    private void PressControlM()
    {
        switch (ControlState)
        {
            case ControlStates.MimickingAlpha:

                break;
            case ControlStates.Inactive:
                break;
            case ControlStates.Active:
                switch (FadeState)
                {
                    case FadeStates.Holding:
                        UseablePressingM();
                        break;
                    case FadeStates.FadingIn:
                        MakeSolidM();
                        break;
                }
                break;
            case ControlStates.ScriptInControl:
                switch (FadeState)
                {
                    case FadeStates.Faded:
                        MakeSolidM();
                        break;
                    case FadeStates.FadingIn:
                        MakeSolidM();
                        break;
                    case FadeStates.Holding:
                        UseablePressingM();
                        break;
                    case FadeStates.FadingOut:
                        MakeSolidM();
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Detects press, release and press again, where both presses fall within Values[4] seconds of
    /// the first. For example, with a window of 0.3: a press at t=10 sets the deadline to 10.3, a
    /// release at 10.1 moves to UsingState, and a press at 10.25 drinks. A release after 10.3, or
    /// no second press by 10.3, resets to Null.
    /// </summary>
    private void UseablePressingM()
    {
        switch (PressState)
        {
            case PressStates.Null:
                if (PressCheckM())
                {
                    Values[3].ParamValue = Time.time + Values[4].ParamValue;
                    PressState = PressStates.ToSolid;
                }
                break;
            case PressStates.ToSolid:
                if (ReleaseCheckM())
                {
                    // A press held past the deadline cancels the sequence, so a long press never
                    // drinks.
                    if (Time.time <= Values[3].ParamValue)
                    {
                        PressState = PressStates.UsingState;
                    }
                    else
                    {
                        PressState = PressStates.Null;
                    }
                }
                break;
            case PressStates.UsingState:
                if (Time.time > Values[3].ParamValue)
                {
                    PressState = PressStates.Null;
                }
                else if (PressCheckM())
                {
                    PotionUsingM();
                    // Drinking restarts the hold timer, so in ScriptInControl the widget stays up
                    // for Values[2] seconds after each use.
                    Values[1].ParamValue = Time.time + Values[2].ParamValue;
                    PressState = PressStates.Null;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// On a fresh press, shows the widget at full alpha and starts the hold timer.
    /// </summary>
    private void MakeSolidM()
    {
        if (PressCheckM())
        {
            GuiColort.a = 1;
            Values[1].ParamValue = Time.time + Values[2].ParamValue;
            // Sets the deadline already in the past while entering ToSolid, so releasing this same
            // press falls back to Null. That way the press that revealed the widget cannot start a
            // double press.
            Values[3].ParamValue = Time.time - Values[4].ParamValue;
            PressState = PressStates.ToSolid;
            FadeState = FadeStates.Holding;
        }
    }

    /// <summary>
    /// Held state, used only to pick pressed textures.
    /// </summary>
    private bool PressedCheckM()
    {
        bool PressedBool = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
            case Explore_Movement.InputType.PsController:
                if (Input.GetButton("joystick button 3"))
                {
                    PressedBool = true;
                }
                break;
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetButton("Key Hud"))
                {
                    PressedBool = true;
                }
                break;
        }
        return PressedBool;
    }

    /// <summary>
    /// True only on the frame the button goes down. ReleaseCheckM below is the same check for the
    /// frame it comes up. An input type outside the switch always yields false.
    /// </summary>
    private bool PressCheckM()
    {
        bool PressedBool = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
            case Explore_Movement.InputType.PsController:
                if (Input.GetButtonDown("joystick button 3"))
                {
                    PressedBool = true;
                }
                break;
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetButtonDown("Key Hud"))
                {
                    PressedBool = true;
                }
                break;
        }
        return PressedBool;
    }

    private bool ReleaseCheckM()
    {
        bool PressedBool = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
            case Explore_Movement.InputType.PsController:
                if (Input.GetButtonUp("joystick button 3"))
                {
                    PressedBool = true;
                }
                break;
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetButtonUp("Key Hud"))
                {
                    PressedBool = true;
                }
                break;
        }
        return PressedBool;
    }

    /// <summary>
    /// Moves the alpha toward TargetAlpha at Values[0] per second and clamps it there; it returns
    /// true on the frame the target is reached. For example, a rate of 2 at 60 fps adds about 0.033
    /// per frame, so going from 0 to 1 takes about 0.5 s.
    /// </summary>
    private bool MakeAlphaM(float TargetAlpha, bool Increasing)
    {
        bool Grabo = true;
        bool Donezo = false;
        if (Increasing == false)
        {
            GuiColort.a -= Values[0].ParamValue * Time.deltaTime;
            if (GuiColort.a <= TargetAlpha)
            {
                GuiColort.a = TargetAlpha;
                Donezo = true;
            }
        }
        else if (Increasing == Grabo)
        {
            GuiColort.a += Values[0].ParamValue * Time.deltaTime;
            if (GuiColort.a >= TargetAlpha)
            {
                GuiColort.a = TargetAlpha;
                Donezo = true;
            }
        }
        return Donezo;
    }

    private void ScriptInControlFadeSettingM()
    {

    }

    private void ActiveFadeStateSettingM()
    {
        if (FadeState != FadeStates.Holding && FadeState != FadeStates.FadingIn)
        {
            MakeFadeInM();
        }
    }

    /// <summary>
    /// Also resets PressState, so any double press in progress is dropped when the fade direction
    /// changes.
    /// </summary>
    public void MakeFadeInM()
    {
        PressState = PressStates.Null;
        FadeState = FadeStates.FadingIn;
    }

    private void InactiveFadeStateSettingM()
    {
        if (FadeState != FadeStates.Faded && FadeState != FadeStates.FadingOut)
        {
            MakeFadeOutM();
        }
    }

    public void MakeFadeOutM()
    {
        PressState = PressStates.Null;
        FadeState = FadeStates.FadingOut;
    }

    /// <summary>
    /// Copies only the alpha and keeps GuiColort's own RGB.
    /// </summary>
    private void MakeColorBasedOnColor(Color SelectColort)
    {
        GuiColort.a = SelectColort.a;
    }

    /// <summary>
    /// Any Over_State other than Exploring, Fighting or Climbing mirrors the HUD alpha. Fighting
    /// hides the widget. Exploring or Climbing forces it visible (Active) while LowHealthScript is
    /// enabled, and otherwise uses the press-and-timeout behaviour (ScriptInControl).
    /// </summary>
    private void ControlStateSettingM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State != Explore_Movement.Player_States.Fighting && Explorer.Over_State != Explore_Movement.Player_States.Climbing)
        {
            MakeControlStateM(ControlStates.MimickingAlpha);
        }
        else
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                MakeControlStateM(ControlStates.Inactive);
            }
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Climbing)
            {
                if (Lowier.enabled)
                {
                    MakeControlStateM(ControlStates.Active);
                }
                else
                {
                    MakeControlStateM(ControlStates.ScriptInControl);
                }
            }
        }
    }

    private void MakeControlStateM(ControlStates ToState)
    {
        if (ControlState != ToState)
        {
            ControlState = ToState;
        }
    }
}
