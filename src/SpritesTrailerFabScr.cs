/*
 * Each trail copy, on enable, takes the target sprite's collection, current frame, scale and flips
 * from its TrailerManager, plus a random trail colour at zero alpha. It then fades in, holds for
 * HoldTimer seconds, fades out and returns itself to the pool.
 */
using UnityEngine;

public class SpritesTrailerFabScr : MonoBehaviour
{
    public enum Staters
    {
        Appearing,
        Holding,
        Disappearing
    }
    /// <summary>
    /// Must be set before OnEnable runs, since OnEnable reads the target sprite and colours through
    /// it.
    /// </summary>
    public SpritesTrailRenderScr TrailerManager;
    tk2dSprite Spritter;
    public float AppearSpeed;
    public float DisappearSpeed;
    public float HoldTimer;
    float MaxTimeHolder;

    public Staters CurrState;

    // Use this for initialization
    void OnEnable()
    {
        if (Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        Spritter.Collection = TrailerManager.TargetSpritter.Collection;
        // The frame shown at spawn time is frozen on this copy; later frames of the target do not
        // change it.
        Spritter.SetSprite(TrailerManager.TargetSpritter.CurrentSprite.name);
        Color Coloree = TrailerManager.TrailColors[Random.Range(0, TrailerManager.TrailColors.Length)];
        Spritter.color = new Color(Coloree.r, Coloree.g, Coloree.b, 0);
        transform.localScale = TrailerManager.TargetObjtSizer;
        Spritter.scale = TrailerManager.TargetSprtSizer;
        Spritter.FlipX = TrailerManager.TargetSpritter.FlipX;
        Spritter.FlipY = TrailerManager.TargetSpritter.FlipY;
        CurrState = Staters.Appearing;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Appearing:
                AppearingM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.Disappearing:
                DisappearingM();
                break;
        }
    }

    void DisappearingM()
    {
        Color DisappearColor = Spritter.color;
        if (DisappearColor.a > 0)
        {
            // DisappearSpeed is alpha per frame. For example, 0.25 from 1 gives 0.75, 0.5, 0.25
            // and 0, and the copy is recycled on the fifth frame.
            DisappearColor.a -= DisappearSpeed;
            Spritter.color = DisappearColor;
        }
        else
        {
            ObjectPool.Recycle(gameObject.transform);
        }
    }

    void HoldingM()
    {
        if (Time.time > MaxTimeHolder)
        {
            CurrState = Staters.Disappearing;
        }
    }

    void AppearingM()
    {
        Color AppearColor = Spritter.color;
        if (AppearColor.a < 1)
        {
            // The alpha can pass 1 by up to AppearSpeed before the hold starts.
            AppearColor.a += AppearSpeed;
            Spritter.color = AppearColor;
        }
        else
        {
            // The hold timer starts only once the copy is fully opaque.
            MaxTimeHolder = Time.time + HoldTimer;
            CurrState = Staters.Holding;
        }
    }
}
