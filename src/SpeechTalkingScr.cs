/*
 * Runs one scripted speech scene. When CurrState is set to Booting, it starts the scene music,
 * hands its Speech list to the parent manager's DialogScript and switches to Talking. While
 * Talking, every frame runs, in order, the fade that removes MrStitches, the confetti triggers,
 * the crowd triggers and the animation choice, all keyed to Dialogger.CurrentDialog. Dialogger is
 * only assigned in BootingM, so the Talking methods depend on Booting having run first. When the
 * dialog is disabled and no fade is running, the object deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeechTalkingScr : MonoBehaviour
{
    /// <summary>
    /// Only Booting and Talking do work in UberM; Awaiting and Done leave the script idle.
    /// </summary>
    public enum Staters
    {
        Awaiting,
        Booting,
        Talking,
        Done
    }
    public enum StitchesOverStates
    {
        Normal,
        FadingIn,
        FadingOut,
        Disappeared
    }
    public enum MusicStates
    {
        Starting,
        Holding,
        Fading
    }
    public enum StitchesMoveStates
    {
        Idle,
        Walking
    }
    public SpeechManagerScr Manager;
    public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Null until BootingM copies it from Manager, so every Talking-state method assumes Booting
    /// already ran.
    /// </summary>
    DialogScript Dialogger;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<SpeechAnimsBuilder> AnimsMaker = new List<SpeechAnimsBuilder>();
    public List<DialogBuilder> Speech = new List<DialogBuilder>();
    /// <summary>
    /// Passed as the start time when BootingM sets the scene music.
    /// </summary>
    public float SongStartTime;
    public GameObject MrStitches;
    tk2dSprite MrSpritter;
    tk2dSpriteAnimator MrMinator;
    public AudioClip ConfettiSound;
    public AudioClip FadingSound;
    public AudioClip UnFadingSound;
    public ParticleSystem[] ConfettiParticlers;
    /// <summary>
    /// Each entry fires once. NumberHolder is the dialog index from which it may fire, DetectType
    /// chooses when, and Booler marks it as used.
    /// </summary>
    public List<SpeechBoolBuilderScr> ConfettiDialogActivers = new List<SpeechBoolBuilderScr>();
    public List<SpeechBoolBuilderScr> CrowdExciterActivers = new List<SpeechBoolBuilderScr>();
    /// <summary>
    /// With Disappears set, reaching DisappearsDialog starts a full-screen fade that hides
    /// MrStitches.
    /// </summary>
    public bool Disappears;
    /// <summary>
    /// Alpha change per frame, so the fade's real duration depends on frame rate.
    /// </summary>
    public float FadeSpeed;
    public int DisappearsDialog;
    /// <summary>
    /// Drawn over the whole screen during fades, tinted by GuiColorer; only its alpha is changed by
    /// code.
    /// </summary>
    public Texture2D Filtert;
    public Color GuiColorer;

    public Staters CurrState;
    public StitchesOverStates StitchesState;
    public StitchesMoveStates MoveStateM;
    public MusicStates MuscState;
    /// <summary>
    /// Manager is overwritten from the parent chain here, which replaces any inspector value.
    /// MrStitches must be assigned, or the component lookups throw.
    /// </summary>
    void Start()
    {
        StitchesState = StitchesOverStates.Normal;
        MrSpritter = MrStitches.GetComponent<tk2dSprite>();
        MrMinator = MrStitches.GetComponent<tk2dSpriteAnimator>();
        Manager = GetComponentInParent<SpeechManagerScr>();
    }

    void Update()
    {
        UberM();
    }

    void OnGUI()
    {
        // The overlay is drawn only while fading; GUI.depth 2 places it behind GUI drawn with
        // lower depth values.
        if (StitchesState == StitchesOverStates.FadingIn || StitchesState == StitchesOverStates.FadingOut)
        {
            GUI.depth = 2;
            GUI.color = GuiColorer;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filtert);
        }
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
            // TalkingM runs last, so triggers due on the frame the scene ends still fire before
            // the object deactivates.
            case Staters.Talking:
                DisappearerM();
                ConfettiDetektorM();
                ExcitementDetektorM();
                TalkingM();
                break;
        }
    }

    /// <summary>
    /// Runs the sequence Normal, FadingIn, FadingOut, Disappeared. The overlay alpha rises to 1,
    /// MrStitches is hidden at full cover, then alpha falls to 0 and the music is muted. For
    /// example, with FadeSpeed 0.05 from alpha 0, each half takes about 20 frames.
    /// </summary>
    void DisappearerM()
    {
        switch (StitchesState)
        {
            case StitchesOverStates.Normal:
                if (Disappears && Dialogger.CurrentDialog >= DisappearsDialog)
                {
                    Trackingtong.PlayOneShotOnSecondary(FadingSound);
                    StitchesState = StitchesOverStates.FadingIn;
                }
                break;
            case StitchesOverStates.FadingIn:
                if (GuiColorer.a < 1)
                {
                    // The alpha can pass 1 by up to FadeSpeed, and FadingOut then starts from that
                    // value.
                    GuiColorer.a += FadeSpeed;
                }
                else
                {
                    // MrStitches is switched off while the screen is fully covered, so its removal
                    // is hidden.
                    MrStitches.SetActive(false);
                    Trackingtong.PlayOneShotOnSecondary(UnFadingSound);
                    StitchesState = StitchesOverStates.FadingOut;
                }
                break;
            case StitchesOverStates.FadingOut:
                if (GuiColorer.a > 0)
                {
                    GuiColorer.a += -FadeSpeed;
                }
                else
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                    StitchesState = StitchesOverStates.Disappeared;
                }
                break;
            case StitchesOverStates.Disappeared:
                break;
        }
    }

    /// <summary>
    /// Fires at most one crowd excitement per frame: the first unused entry whose NumberHolder has
    /// been reached. For example, with entries at 2 and 5 and CurrentDialog jumping to 6, entry 2
    /// fires this frame and entry 5 on the next. A None entry is never marked, so it is re-checked
    /// every frame.
    /// </summary>
    void ExcitementDetektorM()
    {
        bool Excitement = false;
        if (CrowdExciterActivers.Count >0)
        {
            // Once the last entry has fired, the whole scan stops, so any earlier unused entry is
            // abandoned; this works as a completion test only when entries are ordered by firing
            // order.
            if (!CrowdExciterActivers[CrowdExciterActivers.Count-1].Booler)
            {
                for (int i = 0; i < CrowdExciterActivers.Count; i++)
                {
                    if (!CrowdExciterActivers[i].Booler)
                    {
                        if (Dialogger.CurrentDialog >= CrowdExciterActivers[i].NumberHolder)
                        {
                            switch (CrowdExciterActivers[i].DetectType)
                            {
                                case DialogScript.SoundDetectTypes.None:
                                    break;
                                case DialogScript.SoundDetectTypes.AtStart:
                                    Excitement = true;
                                    break;
                                case DialogScript.SoundDetectTypes.AtEnd:
                                    if (Dialogger.NextDialog)
                                    {
                                        Excitement = true;
                                    }
                                    break;
                            }

                            if (Excitement)
                            {
                                Manager.CrowdScr.MakeExcitedM();
                                CrowdExciterActivers[i].Booler = true;
                                // The break keeps it to one trigger per frame.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same one-per-frame scheme as ExcitementDetektorM. Firing plays the sound and every
    /// particle system, but the entry is marked used even when ConfettiParticlers is empty, in
    /// which case nothing plays.
    /// </summary>
    void ConfettiDetektorM()
    {
        bool ComfettiTime = false;
        if (ConfettiDialogActivers.Count > 0)
        {
            if (!ConfettiDialogActivers[ConfettiDialogActivers.Count - 1].Booler)
            {
                for (int i = 0; i < ConfettiDialogActivers.Count; i++)
                {
                    if (!ConfettiDialogActivers[i].Booler)
                    {
                        if (Dialogger.CurrentDialog >= ConfettiDialogActivers[i].NumberHolder)
                        {
                            switch (ConfettiDialogActivers[i].DetectType)
                            {
                                case DialogScript.SoundDetectTypes.None:
                                    break;
                                case DialogScript.SoundDetectTypes.AtStart:
                                    ComfettiTime = true;
                                    break;
                                case DialogScript.SoundDetectTypes.AtEnd:
                                    if (Dialogger.NextDialog)
                                    {
                                        ComfettiTime = true;
                                    }
                                    break;
                            }

                            if (ComfettiTime)
                            {
                                if (ConfettiParticlers.Length > 0)
                                {
                                    Trackingtong.PlayOneShotOnSecondary(ConfettiSound);
                                    foreach (ParticleSystem Partts in ConfettiParticlers)
                                    {
                                        Partts.Play();
                                    }
                                }
                                ConfettiDialogActivers[i].Booler = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the scene only when the dialog is disabled and no fade is in progress, so a running
    /// fade still completes. Deactivating the GameObject stops both Update and OnGUI, after FlipX
    /// is reset.
    /// </summary>
    void TalkingM()
    {
        if (!Dialogger.enabled && (StitchesState == StitchesOverStates.Normal || StitchesState == StitchesOverStates.Disappeared))
        {
            MrSpritter.FlipX = false;
            gameObject.SetActive(false);
            return;
        }
        MakeAnimsM();
    }

    /// <summary>
    /// Treats AnimsMaker as ranges sorted by DialogNumber: entry i covers its own DialogNumber up
    /// to just before the next entry's, and the last entry has no upper end. For example, with
    /// numbers 0, 3 and 7 and CurrentDialog 4, entry 1 is chosen. Below the first number nothing
    /// plays and MoveStateM is left alone.
    /// </summary>
    void MakeAnimsM()
    {
        for (int i = 0; i < AnimsMaker.Count; i++)
        {
            if ((i < AnimsMaker.Count -1))
            {
                if (Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber && Dialogger.CurrentDialog < AnimsMaker[i + 1].DialogNumber)
                {
                    // Skipping an animation that is already playing stops it restarting every
                    // frame. AtStart and Middle behave the same; AtEnd waits for a frame where
                    // NextDialog is true.
                    if (!MrMinator.IsPlaying(AnimsMaker[i].Anim))
                    {
                        switch (AnimsMaker[i].When)
                        {
                            case SpeechAnimsBuilder.DialogPoint.AtStart:
                                MrMinator.Play(AnimsMaker[i].Anim);
                                break;
                            case SpeechAnimsBuilder.DialogPoint.Middle:
                                MrMinator.Play(AnimsMaker[i].Anim);
                                    break;
                             case SpeechAnimsBuilder.DialogPoint.AtEnd:
                                if (Dialogger.NextDialog)
                                {
                                    MrMinator.Play(AnimsMaker[i].Anim);
                                }
                                break;
                        }
                    }
                    // The walk state follows the chosen entry even on frames where Play was not
                    // called.
                    CheckWalkM(AnimsMaker[i]);
                    break;
                }
            }
            else if (Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber)
            {
                if (!MrMinator.IsPlaying(AnimsMaker[i].Anim))
                {
                    switch (AnimsMaker[i].When)
                    {
                        case SpeechAnimsBuilder.DialogPoint.AtStart:
                            MrMinator.Play(AnimsMaker[i].Anim);
                            break;
                        case SpeechAnimsBuilder.DialogPoint.Middle:
                            MrMinator.Play(AnimsMaker[i].Anim);
                            break;
                        case SpeechAnimsBuilder.DialogPoint.AtEnd:
                            if (Dialogger.NextDialog)
                            {
                                MrMinator.Play(AnimsMaker[i].Anim);
                            }
                            break;
                    }
                }
                CheckWalkM(AnimsMaker[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Sets MoveStateM from the entry's Walks flag; the inner checks only avoid rewriting an
    /// unchanged value.
    /// </summary>
    void CheckWalkM(SpeechAnimsBuilder ANimm)
    {
        if (ANimm.Walks)
        {
            if (MoveStateM != StitchesMoveStates.Walking)
            {
                MoveStateM = StitchesMoveStates.Walking;
            }
        }
        else if (MoveStateM != StitchesMoveStates.Idle)
        {
            MoveStateM = StitchesMoveStates.Idle;
        }
    }

    /// <summary>
    /// Runs for one frame. Speech is assigned to the shared DialogScript before it is enabled, so
    /// the dialog starts on this scene's lines; then the state moves to Talking.
    /// </summary>
    void BootingM()
    {
        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, SongStartTime);
        Dialogger = Manager.Dialogger;
        Dialogger.Dialogs = Speech;
        Dialogger.enabled = true;
        CurrState = Staters.Talking;
    }
}
