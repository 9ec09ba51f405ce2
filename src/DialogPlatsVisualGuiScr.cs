/*
 * Draws the spawner's stored-platform count as an on-screen label that fades in once StoredPlats
 * is above zero. Update moves through the Staters states and eases the alpha, and OnGUI draws the
 * background and label unless the state is Faded.
 */
using UnityEngine;

public class DialogPlatsVisualGuiScr : MonoBehaviour
{
    DialogPlatsSpawnerScr SpawnScr;
    //Vars
    public string BaseText;
    public float FadeSpeed;
    private float RefFader;
    [Range(0, 1)]
    public float SolidAlpha;
    public Color OverColor;
    public Rect DrawRect;
    public GUIStyle LettersStyle;
    public IconAndRectBuild DrawBG;
    private Matrix4x4 Matrixt;
    public Staters CurrState;

    //Supports 
    float FadingOffset = 0.025f;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        // The spawner must sit on the same GameObject.
        SpawnScr = GetComponent<DialogPlatsSpawnerScr>();
        OverColor.a = 0;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Faded;
    }
    private void Update()
    {
        StateSetterM();


        switch (CurrState)
        {
            case Staters.Faded:
                break;
            case Staters.FadingIn:
                // The GUI matrix is recomputed every frame while visible, so it follows screen
                // size changes.
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                AlphaMakerM(Staters.Solid, SolidAlpha);
                break;
            case Staters.Solid:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                break;
            case Staters.FadingOut:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                AlphaMakerM(Staters.Faded, 0);
                break;
        }
    }

    /// <summary>
    /// GUI.color carries the faded alpha onto both the background texture and the label.
    /// </summary>
    private void OnGUI()
    {
        if (CurrState != Staters.Faded)
        {
            GUI.color = OverColor;
            GUI.matrix = Matrixt;
            GUI.DrawTexture(DrawBG.Recter, DrawBG.Texturer);
            GUI.Label(DrawRect, BaseText + SpawnScr.StoredPlats.ToString(), LettersStyle);
        }
    }

    void AlphaMakerM(Staters ToState, float TargetAlpha)
    {
        // Snaps once within FadingOffset of the target; for example, a target of 0.8 with alpha at
        // 0.79 sets alpha to exactly 0.8 and switches state.
        if (OverColor.a >= TargetAlpha - FadingOffset && OverColor.a <= TargetAlpha + FadingOffset)
        {
            OverColor.a = TargetAlpha;
            CurrState = ToState;
        }
        else
        {
            OverColor.a = Mathf.SmoothDamp(OverColor.a, TargetAlpha, ref RefFader, FadeSpeed);
        }
    }

    void StateSetterM()
    {
        // Only ever moves the state toward FadingIn.
        if (SpawnScr.StoredPlats > 0)
        {
            if (CurrState != Staters.FadingIn && CurrState != Staters.Solid)
            {
                CurrState = Staters.FadingIn;
            }
        }
    }

    void MakeColorAlphaM(float ToMake)
    {
        Color MyTrueOverColor = OverColor;
        MyTrueOverColor.a = ToMake;
        OverColor = MyTrueOverColor;
    }





    //Enums
    public enum Staters
    {
        Faded,
        FadingIn,
        Solid,
        FadingOut
    }
}
