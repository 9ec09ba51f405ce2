/*
 * Fades a text mesh and a set of child sprites in when the player's CurrRott matches AppearRott,
 * and out when it does not. Each frame StateChangerM picks the state, and the state then writes
 * one shared alpha, OverAlphaHolder, to both the text and the sprites. Fades ease with SmoothDamp
 * and snap to their target once close. While solid, the alpha follows FadeCurve scaled by
 * SolidAlpha over windows of random length.
 */
using UnityEngine;

public class EndsHallwayDecorCompositeScr : MonoBehaviour 
{
    public enum Staters {Transparent, FadingIn, Solid, FadingOut}

    [Range(0.0f, 1.0f)]
    public float OverAlphaHolder;

    public TextMesh TextObjt;

    public GameObject SpritesAnchor;
    tk2dSprite[] Spritters;

    Explore_Movement Explorer;
    public Explore_Movement.PlayerRotts AppearRott;

    public float FadeSpeed;
    /// <summary>
    /// Half-width of the snap window: with SolidAlpha 0.8, a fade-in snaps once alpha is between
    /// 0.7875 and 0.8125.
    /// </summary>
    float FadeOffset = 0.0125f;

    [Range(0.0f, 1.0f)]
    public float SolidAlpha;

    public float MinCurveTime, MaxCurveTime;
    float StartTimeHolder, MaxTimeHolder;

    public AnimationCurve FadeCurve;

    public Staters CurrState;

    int FrameHolder;
    int FrameWaiter = 6;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// SmoothDamp velocity shared by fade-in and fade-out, so speed left over from one fade carries
    /// into the other.
    /// </summary>
    float Reffer;

    void Start () 
    {
        Spritters = SpritesAnchor.GetComponentsInChildren<tk2dSprite>();

        OverAlphaHolder = 0.0f;
        MakeTexterColorAlphaM(OverAlphaHolder);
        MakeSpritterColorAlphaM(OverAlphaHolder);

        CurrState = Staters.Transparent;
	
	}
	
	void Update () 
    {
        UberM();
	}

    void UberM()
    {
        // Nothing else runs until the Explore_Movement is found, so the object stays as
        // transparent as Start left it.
        if(Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        else
        {
            StateChangerM();
            switch(CurrState)
            {
                case Staters.Transparent:
                break;

                case Staters.FadingIn:
                    StateAndColorMakerM(Staters.Solid, SolidAlpha);
                break;

                case Staters.Solid:
                    SolidM();
                break;

                case Staters.FadingOut:
                    StateAndColorMakerM(Staters.Transparent, 0.0f);
                break;
            }
        }
    }
    void SolidM()
    {
       
        // When a window ends, a new one lasting between MinCurveTime and MaxCurveTime starts, and
        // the alpha is not updated that frame. Inside a window the curve is sampled at the 0-to-1
        // progress: with SolidAlpha 0.8 and a curve value of 0.5, alpha is 0.4.
        if(Time.time > MaxTimeHolder)
        {
            StartTimeHolder = Time.time;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinCurveTime, MaxCurveTime);
        }
        else
        {
            OverAlphaHolder = (SolidAlpha * FadeCurve.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time)));
            MakeTexterColorAlphaM(OverAlphaHolder);
            MakeSpritterColorAlphaM(OverAlphaHolder);
        }
    }

    void StateAndColorMakerM(Staters ToMake, float ColorAlphaMaker)
    {
        // Snapping sets the exact target and starts the first curve window, which SolidM uses when
        // the next state is Solid.
        if((OverAlphaHolder > ColorAlphaMaker - FadeOffset) &&
           (OverAlphaHolder < ColorAlphaMaker + FadeOffset))
        {
            OverAlphaHolder = ColorAlphaMaker;
            
            MakeTexterColorAlphaM(OverAlphaHolder);
            MakeSpritterColorAlphaM(OverAlphaHolder);

            StartTimeHolder = Time.time;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinCurveTime, MaxCurveTime);

            CurrState = ToMake;
        }
        else
        {
            OverAlphaHolder = Mathf.SmoothDamp(OverAlphaHolder, ColorAlphaMaker, ref Reffer, FadeSpeed);
            MakeTexterColorAlphaM(OverAlphaHolder);
            MakeSpritterColorAlphaM(OverAlphaHolder);
        }
    }

    /// <summary>
    /// A fade starts only when the state is not already heading to or sitting at the matching end,
    /// so a fade in progress is not restarted. The collider, if present, is on while fading in or
    /// solid and off otherwise.
    /// </summary>
    void StateChangerM()
    {
        if(SideDetectM())
        {
            if((CurrState !=  Staters.FadingIn) &&
               (CurrState != Staters.Solid))
            {
                if(this.GetComponent<Collider>())
                {
                    this.GetComponent<Collider>().enabled = true;
                }
                CurrState = Staters.FadingIn;
            }
        }
        else
        {
            if((CurrState != Staters.FadingOut) &&
               (CurrState != Staters.Transparent))
            {
                if(this.GetComponent<Collider>())
                {
                    this.GetComponent<Collider>().enabled = false;
                }
                CurrState = Staters.FadingOut;
            }
        }
    }

    bool SideDetectM()
    {
        bool MadeChoice = false;

        if(Explorer.CurrRott == AppearRott)
        {
            MadeChoice = true;
        }

        return MadeChoice;
    }
    void MakeTexterColorAlphaM(float ToMakeAlpha)
    {
        if(TextObjt != null)
        {
            Color Colorer = TextObjt.color;
            Colorer.a = ToMakeAlpha;
            TextObjt.color = Colorer;
        }
    }

    void MakeSpritterColorAlphaM(float ToMakeAlpha)
    {
        if(Spritters.Length > 0)
        {
            // Only alpha changes: each sprite keeps its RGB, and null entries are skipped.
            Color Colorer = Color.white;
            for(int i = 0; i < Spritters.Length; i++)
            {
                if(Spritters[i] != null)
                {
                    Colorer = Spritters[i].color;
                    Colorer.a = ToMakeAlpha;
                    Spritters[i].color = Colorer;
                }
            }
        }
    }
}
