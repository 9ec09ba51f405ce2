/*
 * Draws the candle fuel gauge and its border through DrawManagerScr.Drawer, keyed by two hashed
 * ids that OnDisable clears. Each frame it first waits until the player's HudAlphaManager is
 * found. It then sets the alpha and shake offset and sizes the fill from CandleLifeTime against
 * MaxCandleLife. Drawing runs every frame either way.
 */
using UnityEngine;

public class MrHandyGuiScript : MonoBehaviour {
	MrHandyCharacterScript HandyScript;
	public Texture2D GuageBorder;
	public Texture2D Guage;
	public Rect BaseRect;
	public Rect GuageBorderRect;
	public Rect GuageRect;
	public float GuageMinX;
	public float GuageMaxX;
	float GuageRealX;
	float GaugeRealSize;
	public int GuiDepth;
	public Color GuiColor;
	public float ReAlphaColor;
	Matrix4x4 Matrixty;
    PlayerTrackingFunctions Trackerton = new PlayerTrackingFunctions();
    int GaugeHash = Animator.StringToHash("GuiCharacterElementsHandyBarBackHash");
    int GaugeBackHash = Animator.StringToHash("GuiCharacterElementsHandyBarBorderHash");
    public float ShakeTime;
	float StartTimeHolder;
	float ShakeTimeHolder;
	public float ShakeOffset;
	public AnimationCurve CurveX;
	public AnimationCurve CurveY;
	HudAlphaManager PlayerAlphaScr;
	float CompLifer;
	// Use this for initialization
	void Start () {
		Trackerton.ScreenMatrixAdjuster(ref Matrixty);
		HandyScript = GetComponent<MrHandyCharacterScript>();
	}
    void OnDisable()
    {
        if (DrawManagerScr.Drawer)
        {
            DrawManagerScr.Drawer.ClearSpecificFabM(GaugeHash);
            DrawManagerScr.Drawer.ClearSpecificFabM(GaugeBackHash);
        }
    }
	// Update is called once per frame
	void Update () {
		Trackerton.ScreenMatrixAdjuster(ref Matrixty);
		// Until the player is found, alpha, shake and size are not updated, and drawing uses the
		// current values.
		if(PlayerAlphaScr == null)
		{
			if(HandyScript.PlayerS != null)
			{
				PlayerAlphaScr = HandyScript.PlayerS.GetComponent<HudAlphaManager>();
			}
		}
		else
		{
			ShakerM ();
			if(HandyScript.Inputter != null)
			{
                if (HandyScript.Inputter.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    // While exploring, the gauge fades in by ReAlphaColor per frame only when
                    // consuming; otherwise it follows the player HUD's alpha. Fighting always
                    // fades it in. The step can overshoot 1, for example 0.95 + 0.1.
                    if (HandyScript.Consuming == true)
                    {
                        if (GuiColor.a < 1.0f)
                        {
                            GuiColor.a += ReAlphaColor;
                        }
                    }
                    else
                    {
                        GuiColor.a = PlayerAlphaScr.AlphaColor.a;
                    }
                }
                else if(HandyScript.Inputter.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    if (GuiColor.a < 1.0f)
                    {
                        GuiColor.a += ReAlphaColor;
                    }
                }
                else
                {
                    GuiColor.a = PlayerAlphaScr.AlphaColor.a;
                }
				// Fuel above the maximum keeps the last size. Below it, width scales with fuel and
				// x moves between GuageMinX and GuageMaxX: a width of 200 with fuel 30 of 100
				// gives 60, with x 30% of the way along.
				if(HandyScript.CandleLifeTime == HandyScript.MaxCandleLife)
				{
					GaugeRealSize = GuageRect.width;
					GuageRealX = GuageRect.x;
				}
				else if(HandyScript.CandleLifeTime < HandyScript.MaxCandleLife)
				{
					float NnNnN = Mathf.InverseLerp (0.0f, (float)HandyScript.MaxCandleLife, (float)HandyScript.CandleLifeTime);
					GaugeRealSize = GuageRect.width * HandyScript.CandleLifeTime / HandyScript.MaxCandleLife;
					GuageRealX = Mathf.Lerp(GuageMinX, GuageMaxX, NnNnN);
				}
			}
		}
		RafaGUI();
	}
	void ShakerM()
	{
		// The shake plays only while consuming, visible and not charging.
		if(HandyScript.Consuming == true)
		{
			if(GuiColor.a > 0.0f)
			{
				if(HandyScript.Charging != true)
				{
					ShakeItM();
				}
			}
		}
		else
		{
			CompLifer = HandyScript.CandleLifeTime;
		}
	}
	void ShakeItM()
	{
		// Each shake lasts ShakeTime. BaseRect takes ShakeOffset times each curve at the progress
		// and is combined with both rects through RectsAdderM when drawing.
		if(Time.time > ShakeTimeHolder)
		{
			StartTimeHolder = Time.time;
			ShakeTimeHolder = StartTimeHolder + ShakeTime;
		}
		else
		{
            float nnn = Mathf.InverseLerp(StartTimeHolder, ShakeTimeHolder, Time.time);
            BaseRect = new Rect(ShakeOffset * CurveX.Evaluate(nnn), ShakeOffset * CurveY.Evaluate(nnn), 0.0f, 0.0f);
        }
    }
	void RafaGUI()
	{
        if (DrawManagerScr.Drawer != null)
        {
            DrawManagerScr.Drawer.DrawTextureM(GaugeHash, GuiDepth, GuiColor, Trackerton.RectsAdderM(new Rect(GuageRealX, GuageRect.y, GaugeRealSize, GuageRect.height), BaseRect), Guage);
            DrawManagerScr.Drawer.DrawTextureM(GaugeBackHash, GuiDepth, GuiColor, Trackerton.RectsAdderM(GuageBorderRect, BaseRect), GuageBorder);
        }
    }
}
