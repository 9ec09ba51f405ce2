/*
 * Runs an end-of-demo sequence as a per-frame state machine. A full-screen filter drawn in OnGUI
 * starts opaque and fades out. A coroutine waits a set delay, then Stitches walks to a target
 * spot, a dialog plays, a credits manager runs, and text and sprites fade in group by group.
 * FloatVals[0] is the start delay, FloatVals[1] the walking speed and FloatVals[2] the alpha step
 * that every fade adds or removes each frame. In the Done state, Escape or joystick button 7 fades
 * the filter back in and loads the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndDemoScr : MonoBehaviour 
{
    public enum States {Starting, WaitingStitches, MovingStitches, Talking,
                        WaitingCredits, Displaying, Done, Fading}

    public GameObject Stitches;
    public Vector3 StitchesPos;

    public GameObject GreenLightObjt;
    tk2dSprite GreenSpritter;

    public GameObject GreenInputObjt;
    tk2dSprite GreenInSpritter;

    public GameObject KickerObjt;
    tk2dSprite KickerSpritter;

    public GameObject KickerInputObjt;
    tk2dSprite KickerInSpritter;

    public GameObject PressEndObjt;
    tk2dSprite PressEndSpritter;

    public TextMesh TankYou ,ArmyText, MinionText, ArmyText2, MinionText2;
    public TextMesh[] OurNames;

    public DemoCreditsManagerScr DemoCreditsScr;

    DialogScript Dialogger;

    public List<AudioClipsBuilder> AuClips;

    public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();

    PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();

    public Texture2D Filter;
    public Color  GuiColorer;

    public States CurrState;

    public string GreenlightURL;
    public string GreenlightAppURL;
    public string IndiegogoURL;
    /// <summary>
    /// Set after a press skips the credits and cleared only on release, so a held button cannot
    /// trigger another skip. TalkingM may also set it, so that a button still down when the dialog
    /// ends does not skip the credits at once.
    /// </summary>
    public bool Restict;

    float MaxTimer;

	void Start () 
    {
        // Starts the filter fully opaque, so the scene stays hidden until OtherFading lowers it in
        // the first states.
        GuiColorer.a = 1.0f;

        GreenSpritter = GreenLightObjt.GetComponent<tk2dSprite>();

        GreenInSpritter = GreenInputObjt.GetComponent<tk2dSprite>();

        KickerSpritter = KickerObjt.GetComponent<tk2dSprite>();

        KickerInSpritter = KickerInputObjt.GetComponent<tk2dSprite>();

        PressEndSpritter = PressEndObjt.GetComponent<tk2dSprite>();

        Dialogger = this.GetComponent<DialogScript>();
	
	}
	
	void Update () 
    {
        UberM();	
	}

    void OnGUI()
    {
       GUI.depth = 0;
       GUI.color = GuiColorer;
       // The alpha of GuiColorer decides how much the Filter texture, stretched over the whole
       // screen on each GUI pass, hides the scene.
       GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), Filter);
    }

    void UberM()
    {
        // The first four states also call OtherFading, so the filter keeps fading out while
        // Stitches waits, walks and talks.
        switch(CurrState)
        {
            case States.Starting:
                OtherFading();
                StartingM();
            break;

            case States.WaitingStitches:
                OtherFading();
            break;

            case States.MovingStitches:
                OtherFading();
                MovingStitchesM();
            break;

            case States.Talking:
                OtherFading();
                TalkingM();
            break;

            case States.WaitingCredits:
                WaitingCreditsM();
            break;

            case States.Displaying:
                DisplayingM();
            break;

            case States.Done:
                DoneM();
            break;

            case States.Fading:
                FadingM();
            break;
        }
    }

    void OtherFading()
    {
        // Alpha can end slightly below zero: 0.01 minus a 0.02 step gives -0.01, and the check
        // then stops any further change.
        if (GuiColorer.a > 0.0f)
            GuiColorer = MakeAlpha0M(GuiColorer);
    }
    void FadingM()
    {
        // The menu loads only once the filter is opaque; with a 0.05 step, going from 0 takes
        // twenty frames.
        if (GuiColorer.a < 1.0f)
            GuiColorer = MakeAlpha1M(GuiColorer);
        else
            Application.LoadLevel("Main Menu");
    }

    void DoneM()
    {
        if (Input.GetButtonDown("joystick button 0"))
        {

        }
        else if (Input.GetButtonDown("joystick button 2"))
        {
        }
        else if (Input.GetButtonDown("joystick button 7") ||
                 Input.GetKeyDown(KeyCode.Escape))
        {
            CurrState = States.Fading;
        }
    }

    /// <summary>
    /// Fades groups in one after another. Each branch runs until its lead item reaches alpha 1, so
    /// the army text and green sprite finish before the minion text and kicker sprite start, and so
    /// on down to the press-end prompt. Only then does the state become Done.
    /// </summary>
    void DisplayingM()
    {
        if (GreenSpritter.color.a < 1.0f)
        {
            ArmyText.color = MakeAlpha1M(ArmyText.color);
            ArmyText2.color = MakeAlpha1M(ArmyText2.color);
            GreenSpritter.color = MakeAlpha1M(GreenSpritter.color);
        }
        else if (KickerSpritter.color.a < 1.0f)
        {
            MinionText.color = MakeAlpha1M(MinionText.color);
            MinionText2.color = MakeAlpha1M(MinionText2.color);
            KickerSpritter.color = MakeAlpha1M(KickerSpritter.color);
        }
        else if (GreenInSpritter.color.a < 1.0f)
        {
            KickerInSpritter.color = MakeAlpha1M(KickerInSpritter.color);
            GreenInSpritter.color = MakeAlpha1M(GreenInSpritter.color);
        }
        else if (TankYou.color.a < 1.0f)
        {
            TankYou.color = MakeAlpha1M(TankYou.color);
        }
        else if (PressEndSpritter.color.a < 1.0f)
        {
            PressEndSpritter.color = MakeAlpha1M(PressEndSpritter.color);
        }
        else
        {
            CurrState = States.Done;
        }
    }
    /// <summary>
    /// Adds one FloatVals[2] step per call without clamping, so 0.95 plus 0.1 becomes 1.05. Callers
    /// only test for below 1, so the overshoot ends the fade.
    /// </summary>
    Color MakeAlpha1M(Color Colorer)
    {
        if(Colorer.a < 1.0f)
        {
            Colorer = new Color(Colorer.r, Colorer.g, Colorer.b,
                                Colorer.a + FloatVals[2].ParamValue);
        }

        return Colorer;
    }

    Color MakeAlpha0M(Color Colorer)
    {
        if(Colorer.a > 0.0f)
        {
            Colorer = new Color(Colorer.r, Colorer.g, Colorer.b,
                                Colorer.a - FloatVals[2].ParamValue);
        }

        return Colorer;
    }
    /// <summary>
    /// Moves to Displaying as soon as the credits manager reports Inactive, whether the credits ran
    /// out or were killed here by a press of button 0 or 2.
    /// </summary>
    void WaitingCreditsM()
    {
        if(DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive)
        {
            CurrState = States.Displaying;
        }
        else
        {
            if(!Restict)
            {
                if(Input.GetButtonDown("joystick button 2") ||
                   Input.GetButtonDown("joystick button 0"))
                {
                    DemoCreditsScr.KillThemM();
                    Restict = true;
                }
            }
            else
            {
                if(Input.GetButtonUp("joystick button 2") ||
                   Input.GetButtonUp("joystick button 0"))
                {
                    Restict = false;
                }
            }
        }
    }

    void TalkingM()
    {
        // A disabled DialogScript is taken as the end of the dialog. A button still down at that
        // moment sets Restict, so it must be released before it can skip the credits.
        if(!Dialogger.enabled)
        {
            if(Input.GetButtonDown("joystick button 2") ||
               Input.GetButton("joystick button 0"))
            {
                Restict = true;
            }
            CurrState = States.WaitingCredits;
        }
    }
    /// <summary>
    /// Moves diagonally while both x and y are below the target, then along whichever axis is still
    /// short. It moves only in positive x and y, along the object's local axes. Each step is speed
    /// times frame time, so the last step can pass the target.
    /// </summary>
    void MovingStitchesM()
    {
        if (Stitches.transform.position.x < StitchesPos.x)
        {
            if (Stitches.transform.position.y < StitchesPos.y)
            {
                Stitches.transform.Translate((new Vector3(1.0f, 1.0f, 0.0f) * FloatVals[1].ParamValue) * Time.deltaTime);
            }
            else
            {
                Stitches.transform.Translate((new Vector3(1.0f, 0.0f, 0.0f) * FloatVals[1].ParamValue) * Time.deltaTime);
            }

        }
        else
        {
            if (Stitches.transform.position.y < StitchesPos.y)
            {
                Stitches.transform.Translate((new Vector3(0.0f, 1.0f, 0.0f) * FloatVals[1].ParamValue) * Time.deltaTime);
            }
            else
            {
                // Once both coordinates reach the target, the dialog is enabled and the state
                // becomes Talking.
                TrackingTong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, 0.0f);
                Dialogger.enabled = true;
                MaxTimer = Time.time + 10.0f;
                CurrState = States.Talking;
            }
        }
    }
    /// <summary>
    /// Runs for a single frame, since the state changes right away, so the coroutine starts only
    /// once.
    /// </summary>
    void StartingM()
    {
        StartCoroutine(WaiterTimer());
        CurrState = States.WaitingStitches;
    }

    /// <summary>
    /// Waits FloatVals[0] seconds, switches the MusicBox-tagged object's state to Exploring, starts
    /// Stitches moving and plays AuClips[0] on the secondary source.
    /// </summary>
    IEnumerator WaiterTimer()
    {
        yield return new WaitForSeconds(FloatVals[0].ParamValue);

        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = 
        MusicBoxScript.BoxesState.Exploring;

        CurrState = States.MovingStitches;

        TrackingTong.PlayOneShotOnSecondary(AuClips[0].Clip);
    }

    void MakeOurNameAlpha(float TargetAlpha)
    {
        if(OurNames[OurNames.Length - 1].color.a < TargetAlpha)
        {
            foreach(TextMesh TextObjt in OurNames)
            {
                TextObjt.color = MakeAlpha1M(TextObjt.color);
            }
        }
        else if(OurNames[OurNames.Length - 1].color.a > TargetAlpha)
        {
            foreach(TextMesh TextObjt in OurNames)
            {
                TextObjt.color = MakeAlpha0M(TextObjt.color);
            }
        }
    }
}
