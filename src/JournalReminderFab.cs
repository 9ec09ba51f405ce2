/*
 * Shows a pooled on-screen reminder icon that cycles through keyboard or controller images to
 * match the player's input. The Finding state locks the journal and starts a PreFadeTime wait; the
 * icon then fades in, holds for FadeHoldTime, fades out, unlocks the journal and goes back to the
 * pool. ActivateM and DeactivateM let other code move the fade along, and drawing goes through
 * DrawManagerScr's shared drawer under a hash so the icon can be cleared on its own.
 */
using UnityEngine;

public class JournalReminderFab : MonoBehaviour {

    Explore_Movement Explorer;
    Color Colort = Color.white;
    int IconDrawingHash = Animator.StringToHash("JournalReminderIconDrawingHash");

    public int Depther;
    public Rect IconRect;
    int CurrIcon = 0;
    public Texture2D[] ControllerTextures;
    public Texture2D[] KeyboardTextures;
    Matrix4x4 Matrixt;
    public float PreFadeTime;
    public float FadeHoldTime;
    float FadeTimeHolder;
    public float FadeSpeed;

    float MaxTimeHolder;
    public float PerIconTime;

    public Staters CurrState;
    public enum Staters
    {
        Finding, FadingIn, Holding, FadingOut, PreHolding
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Records that the icon was drawn, so the drawer entry is cleared once when the icon should
    /// vanish or the object is disabled, rather than every frame.
    /// </summary>
    bool ClearTheGUI;





    // Use this for initialization
    void Start()
    {
        Colort.a = 0f;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Finding;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();   
    }

    private void TaltezoGUI()
    {
        if (DrawManagerScr.Drawer != null)
        {
            if (CurrState != Staters.Finding && CurrState != Staters.PreHolding)
            {
                // Only the keyboard and controller input types draw an icon; CurrIcon indexes
                // whichever texture array matches.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        DrawManagerScr.Drawer.DrawTextureM(IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM(IconRect), KeyboardTextures[CurrIcon]);
                        break;
                    case Explore_Movement.InputType.PcController:
                        DrawManagerScr.Drawer.DrawTextureM(IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM(IconRect), ControllerTextures[CurrIcon]);
                        break;
                }
                ClearTheGUI = true;
            }
            else if (ClearTheGUI)
            {
                DrawManagerScr.Drawer.ClearSpecificFabM(IconDrawingHash);
                ClearTheGUI = false;
            }
        }
    }

    private void OnDisable()
    {
        if(ClearTheGUI)
        {
            DrawManagerScr.Drawer.ClearSpecificFabM(IconDrawingHash);
            ClearTheGUI = false;
        }
    }

    public void ActivateM()
    {
        // Restarts the fade-in from any state but FadingIn and Holding; from FadingOut the alpha
        // rises again from its current value, and from Finding or PreHolding the wait is skipped.
        if(CurrState != Staters.FadingIn && CurrState != Staters.Holding)
        {
            CurrState = Staters.FadingIn;
        }
    }

    public void DeactivateM()
    {
        if (CurrState != Staters.FadingOut && CurrState != Staters.Finding)
        {
            CurrState = Staters.FadingOut;
        }
    }

    void UberM()
    {
        // Until the player's movement component is found, no state runs and nothing is drawn.
        if(Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        else
        {
            switch (CurrState)
            {
                case Staters.Finding:
                    FindingM();
                    break;
                case Staters.PreHolding:
                    PreHoldingM();
                    break;
                case Staters.FadingIn:
                    IconSwitcherM();
                    FadingInM();
                    break;
                case Staters.Holding:
                    HoldingM();
                    IconSwitcherM();
                    break;
                case Staters.FadingOut:
                    IconSwitcherM();
                    FadingOutM();
                    break;
            }
            // Drawing follows the state step, so the icon shows this frame's alpha and image.
            TaltezoGUI();
        }
    }

    void HoldingM()
    {
        if(Time.time > FadeTimeHolder)
        {
            CurrState = Staters.FadingOut;
        }
    }

    void PreHoldingM()
    {
        if (Time.time > FadeTimeHolder)
        {
            CurrState = Staters.FadingIn;
        }
    }

    void FindingM()
    {
        FadeTimeHolder = Time.time + PreFadeTime;
        Explorer.GetComponent<PlayerInventory>().JournalLocked = true;
        CurrState = Staters.PreHolding;
    }

    void FadingOutM()
    {
        // Alpha can dip below zero on the last step; the next frame clamps it, unlocks the journal
        // and resets to Finding, so the pooled instance starts over when spawned again, since
        // Start does not run again.
        if (Colort.a > 0f)
        {
            Colort.a -= FadeSpeed * Time.deltaTime;
        }
       else
        {
            Explorer.GetComponent<PlayerInventory>().JournalLocked = false;
            Colort.a = 0f;
            CurrState = Staters.Finding;
            ObjectPool.Recycle(this.transform);
        }
    }

    void FadingInM()
    {
        // Example: with FadeSpeed 2 the alpha climbs from 0 to 1 in about half a second, and it
        // may overshoot 1 by one frame's step before Holding begins.
        if (Colort.a < 1f)
        {
            Colort.a += FadeSpeed * Time.deltaTime;
        }
        else
        {
            FadeTimeHolder = Time.time + FadeHoldTime;
            CurrState = Staters.Holding;
        }
    }

    void IconSwitcherM()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // MaxTimeHolder starts at zero, so the first call advances at once; after that the icon
        // moves every PerIconTime seconds and wraps, going from 2 back to 0 when there are three
        // textures.
        if (Time.time > MaxTimeHolder)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (CurrIcon >= KeyboardTextures.Length - 1)
                    {
                        CurrIcon = 0;
                    }
                    else { CurrIcon += 1; }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (CurrIcon >= ControllerTextures.Length - 1)
                    {
                        CurrIcon = 0;
                    }
                    else { CurrIcon += 1; }
                    break;
            }

            MaxTimeHolder = Time.time + PerIconTime; 
        }
    }
}
