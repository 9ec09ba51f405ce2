/*
 * Fades a tk2d sprite in to SolidAlpha while the player's CurrRott equals AppearRott, and out to
 * transparent otherwise. Update waits until an Explore_Movement is found. StateChangerM then picks
 * the fade direction, and StateAndColorMakerM eases the alpha with SmoothDamp, snapping to the
 * target once it is within FadeOffset.
 */
using UnityEngine;

public class SpriteFaderOnPlayerRottScr : MonoBehaviour
{
    public enum Staters
    {
        Transparent,
        FadingIn,
        Solid,
        FadingOut
    }
    tk2dSprite Spritter;
    Explore_Movement Explorer;
    public Explore_Movement.PlayerRotts AppearRott;
    public float FadeSpeed;
    [Range(0f, 1f)]
    public float SolidAlpha;
    public Staters CurrState;
    /// <summary>
    /// SmoothDamp velocity, carried between frames and across direction changes.
    /// </summary>
    float Reffer;
    /// <summary>
    /// Snap band. SmoothDamp only approaches its target, so without this band the state would never
    /// settle at Solid or Transparent.
    /// </summary>
    float FadeOffset = 0.0125f;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        MakeSpritterColorAlphaM(0f);
        CurrState = Staters.Transparent;
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        else
        {
            StateChangerM();
            switch (CurrState)
            {
                case Staters.Transparent:
                    break;
                case Staters.FadingIn:
                    StateAndColorMakerM(Staters.Solid, SolidAlpha);
                    break;
                case Staters.Solid:
                    break;
                case Staters.FadingOut:
                    StateAndColorMakerM(Staters.Transparent, 0f);
                    break;
            }
        }
    }

    void StateAndColorMakerM(Staters ToMake, float ColorAlphaMaker)
    {
        // For example, with SolidAlpha 0.8 the alpha snaps once it is strictly between 0.7875 and
        // 0.8125.
        if (Spritter.color.a > ColorAlphaMaker - FadeOffset)
        {
            if (Spritter.color.a < ColorAlphaMaker + FadeOffset)
            {
                MakeSpritterColorAlphaM(ColorAlphaMaker);
                CurrState = ToMake;
                return;
            }
        }
        // FadeSpeed is SmoothDamp's smooth time in seconds, so a larger value fades more slowly.
        MakeSpritterColorAlphaM(Mathf.SmoothDamp(Spritter.color.a, ColorAlphaMaker, ref Reffer, FadeSpeed));
    }

    void StateChangerM()
    {
        if(SideDetectM())
        {
            // A fade already heading the right way is left alone; a fade heading the other way
            // reverses at once.
            if (CurrState != Staters.FadingIn && CurrState != Staters.Solid)
            {
                CurrState = Staters.FadingIn;
            }
        }
        else
        {
            if (CurrState != Staters.FadingOut && CurrState != Staters.Transparent)
            {
                CurrState = Staters.FadingOut;
            }
        }
    }

    bool SideDetectM()
    {
        bool InRott = false;
        
            if (Explorer.CurrRott == AppearRott)
            {
                InRott = true;
            }

        return InRott;
    }

    void MakeSpritterColorAlphaM(float ToMakeAlpha)
    {
        Color Colorr = Spritter.color;
        Colorr.a = ToMakeAlpha;
        Spritter.color = Colorr;
    }
}
