/*
 * Runs a saved volcano countdown once a defeat-sequence flag in PlayerPrefs is set. On enable it
 * reloads the remaining time, hands shake settings to the main camera's follow script and switches
 * the music to action at a set pitch. Each frame it subtracts elapsed time only while the player's
 * experience tracker is in its normal state, writes the value back to PlayerPrefs so it survives
 * reloads, and splits it into minutes and seconds that OnGUI draws as MM:SS. At zero it sets the
 * Killer Salsa object rising, marks the countdown done and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraCountDownScr : MonoBehaviour
{
    public enum CountDownTypes { VolcanoCountDown };
    private PlayerExperienceTracker Exper;
    public float TimeForWhite;
    public float TimeForRed;
    private float TimeRenmant;
    private int MinutesRemaining;
    private int SecondsRemaniing;
    public Rect DrawRect;
    public int GuiLayer;
    public GUIStyle Styler;
    public Color StartColor;
    public Color EndColor;
    private Matrix4x4 Matrixt;
    public float CamShakeTime;
    public float CamShakeOffset;
    public AnimationCurve CamShakeCurve;
    public CountDownTypes Type;
    public List<Light> Lightts = new List<Light>();
    public List<float> Intents = new List<float>();
    public List<Color> LightColors = new List<Color>();
    public float MusicPitch = 1.25f;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    bool SwitchedMusic;
    bool FinishedVolcanoCountdown;

    void OnEnable()
    {
        // The countdown only runs after the defeat-sequence flag equals 1; otherwise the component
        // turns itself off at once.
        if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1)
        {
            TimeRenmant = PlayerPrefs.GetFloat("CameraCountdownVal");
            // A stored value of 0 or less, including a key never written (GetFloat then returns
            // 0), leaves nothing to count, so the component stays off.
            if (TimeRenmant > 0.0f)
            {
                // Marks the countdown as not done; the flag is set back to 1 only when the timer
                // expires.
                PlayerPrefs.SetInt("CameraCountdownDone", 0);
                Character_Follow CamMang = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
                CamMang.ShakeTime = CamShakeTime;
                CamMang.ShakeOffset = CamShakeOffset;
                CamMang.BounceCurve = CamShakeCurve;
                CamMang.NormalCurve = CamShakeCurve;
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Action);
                Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, MusicPitch);
                if (GameObject.Find("Volcano Light"))
                {
                    Lightts.Add(GameObject.Find("Volcano Light").GetComponent<Light>());
                }
                if (Lightts.Count > 0)
                {
                    for(int i = 0; i < Lightts.Count; i++)
                    {
                        if(Lightts[i] != null)
                        {
                        }
                    }
                }
            }
            else
            {
                enabled = false;
            }
        }
        else
        {
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    
    void OnGUI()
    {
        GUI.depth = GuiLayer;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
        // Minutes and seconds under 10 get a leading zero, e.g. 5 minutes 7 seconds draws as
        // 05:07.
        if (MinutesRemaining > 9)
        {
            if (SecondsRemaniing > 9)
            {
                GUI.Label(DrawRect, MinutesRemaining.ToString() + ":" + SecondsRemaniing.ToString(), Styler);
            }
            else
            {
                GUI.Label(DrawRect, MinutesRemaining.ToString() + ":0" + SecondsRemaniing.ToString(), Styler);
            }
        }
        else
        {
            if (SecondsRemaniing > 9)
            {
                GUI.Label(DrawRect, "0" + MinutesRemaining.ToString() + ":" + SecondsRemaniing.ToString(), Styler);
            }
            else
            {
                GUI.Label(DrawRect, "0" + MinutesRemaining.ToString() + ":0" + SecondsRemaniing.ToString(), Styler);
            }
        }
    }

    void UberM()
    {
        switch (Type)
        {
            case CountDownTypes.VolcanoCountDown:
                // Until the player is found the timer does not tick, though the camera shake below
                // still runs each frame.
                if (Exper == null)
                {
                    if(Trackingtong.PlayerFindingMethod3())
                    {
                        Exper = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerExperienceTracker>();
                    }
                }
                else
                {
                    // Time only runs in the NormalStuff state, so any other player state freezes
                    // the countdown and its saved value.
                    if(Exper.CurrState == PlayerExperienceTracker.States.NormalStuff)
                    {
                        TimeRenmant -= Time.deltaTime;
                        PlayerPrefs.SetFloat("CameraCountdownVal", TimeRenmant);
                        TimeSetterM();
                    }
                }
                Trackingtong.ShakeTheCamM2();
                if (TimeRenmant <= 0.0f)
                {
                    // The flag keeps the rise from being triggered twice; disabling stops Update
                    // until OnEnable runs again.
                    if(!FinishedVolcanoCountdown)
                    {
                        GameObject.Find("Killer Salsa").GetComponent<KillerSalsaScr>().CurrState = KillerSalsaScr.Staters.Rising;
                        FinishedVolcanoCountdown = true;
                        PlayerPrefs.SetInt("CameraCountdownDone", 1);
                        enabled = false;
                    }
                }
                else
                {
                    // The text colour goes from StartColor at 200 seconds or more to EndColor at
                    // 30 seconds or less; e.g. 115 seconds gives InverseLerp 0.5, halfway between.
                    Styler.normal.textColor = Color.Lerp(StartColor, EndColor, Mathf.InverseLerp(200.0f, 30.0f, TimeRenmant));
                }
                break;
        }
    }

    private void NoSceneSwitching()
    {

    }

    /// <summary>
    /// Splits the remaining seconds into whole minutes and rounded leftover seconds, testing each
    /// multiple of 60 up to 30 minutes.
    /// </summary>
    private void TimeSetterM()
    {
        if (TimeRenmant < 60.0f)
        {
            MinutesRemaining = 0;
            SecondsRemaniing = Mathf.RoundToInt(TimeRenmant);
        }
        else
        {
            MinutesRemaining = 0;
            float TimerTour = 0.0f;
            float TimerTour2 = 0.0f;
            // A minute counts only when the time is strictly above its multiple; e.g. 130.4 passes
            // 60 and 120 but not 180, giving 2 minutes and round(10.4) = 10 seconds.
            for (int i = 1; i <= 30; i++)
            {
                TimerTour2 = 60.0f * (float)i;
                if(TimeRenmant > TimerTour2)
                {
                    MinutesRemaining++;
                    TimerTour = TimerTour2;
                }
                else
                {
                    break;
                }
            }
            SecondsRemaniing = Mathf.RoundToInt(TimeRenmant - TimerTour);
        }
    }
}
