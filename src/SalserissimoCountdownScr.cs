/*
 * Counts down TimerTime seconds from each enable, draws the remaining time as m:ss, and tints the
 * text from StartColor toward EndColor. When time runs out, it calls the Manager's PlayerSpewingM
 * and disables itself. While the player is Interacting, Other or Teleporting, the countdown is
 * paused by pushing EndTime forward.
 */
using UnityEngine;

public class SalserissimoCountdownScr : MonoBehaviour {

    SalserissimoManagerScr Manager;

    float StartTime;
    float EndTime;
    public float TimerTime;
    public float MaxColorTimeDiff;

    public Rect DrawRect;
    public int GuiLayer;
    public GUIStyle Styler;

    public Color StartColor;
    public Color EndColor;

    Matrix4x4 Matrixt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnEnable()
    {
       // The Manager must be on this same object; each enable restarts the timer from now.
       if (Manager == null)
        {
            Manager = GetComponent<SalserissimoManagerScr>();
        }

        StartTime = Time.time;
        EndTime = StartTime + TimerTime;
    }

    /// <summary>
    /// Halves the remaining time after rounding it to whole seconds: with 41.3 s left, the rounded
    /// 41 takes 20.5 off EndTime, leaving 20.8 s.
    /// </summary>
    public void HalfTheTimeM()
    {
        EndTime -= Mathf.Round(EndTime - Time.time) * 0.5f;
    }

	void Update () {
        if (Manager.Explorer.Over_State == Explore_Movement.Player_States.Interacting || Manager.Explorer.Over_State == Explore_Movement.Player_States.Other || Manager.Explorer.Over_State == Explore_Movement.Player_States.Teleporting)
        {
            EndTime += Time.deltaTime;
        }
            
        if (Time.time >= EndTime)
        {
            Manager.PlayerSpewingM();
            this.enabled = false;
        }
        else
        {
            // The colour reaches EndColor MaxColorTimeDiff seconds before the end and stays there.
            Styler.normal.textColor = Color.Lerp(StartColor, EndColor, Mathf.InverseLerp(StartTime, EndTime - MaxColorTimeDiff, Time.time));
        }
	}

    void OnGUI()
    {
        GUI.depth = GuiLayer;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;

        // Shows minutes as 1 above 60 s and 0 otherwise; 65.4 s left gives 1:05, and 8.6 s gives
        // 0:09.
        if (Mathf.RoundToInt(EndTime - Time.time) > 60)
        {
            if (Mathf.RoundToInt((EndTime - 60) - Time.time) > 9)
            {
                GUI.Label(DrawRect, "1:" + (Mathf.RoundToInt((EndTime - 60) - Time.time)).ToString(), Styler);
            }
            else
            {
                GUI.Label(DrawRect, "1:0" + (Mathf.RoundToInt((EndTime - 60) - Time.time)).ToString(), Styler);
            }
        }
        else if (Mathf.RoundToInt(EndTime - Time.time) > 9)
		{
            GUI.Label(DrawRect, "0:" + (Mathf.RoundToInt(EndTime - Time.time)).ToString(), Styler);
		}
        else
        {
            GUI.Label(DrawRect, "0:0" + (Mathf.RoundToInt(EndTime - Time.time)).ToString(), Styler);
        }
    }
}
