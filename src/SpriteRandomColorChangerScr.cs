/*
 * Drifts a tk2d sprite between randomly chosen colours. OnEnable sets a random starting colour.
 * Each frame, ColorSetterM picks a new target once the current blend time has passed, and
 * ColorChangerM lerps from the start colour toward that target over a random duration.
 */
using UnityEngine;

public class SpriteRandomColorChangerScr : MonoBehaviour
{
    tk2dSprite Spritter;
    public float MinChangeTime;
    public float MaxChangeTime;
    float StartTimeHolder;
    float MaxTimeHolder;
    float Tir;
    public Color[] TargetColors;
    Color StartColor;
    Color EndColor;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void OnEnable()
    {
        if (Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        int ColorChanger = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length * 1000, 0);
        Spritter.color = TargetColors[ColorChanger];
    }

    void Update()
    {
        Tir = Time.time;
        ColorSetterM();
        ColorChangerM();
    }

    void ColorChangerM()
    {
        // InverseLerp clamps to the range 0 to 1, so after the duration the colour holds at
        // EndColor until a new target is picked.
        float SongPercentage = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
        Spritter.color = Color.Lerp(StartColor, EndColor, SongPercentage);
    }

    void ColorSetterM()
    {
        if (Tir > MaxTimeHolder)
        {
            int ColorChanger = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length * 1000, 0);
            // A draw equal to the current colour sets no new blend, and another draw is made next
            // frame.
            if (TargetColors[ColorChanger] != Spritter.color)
            {
                StartColor = Spritter.color;
                EndColor = TargetColors[ColorChanger];
                StartTimeHolder = Tir;
                MaxTimeHolder = StartTimeHolder + (Random.Range(MinChangeTime, MaxChangeTime));
            }
        }
    }
}
