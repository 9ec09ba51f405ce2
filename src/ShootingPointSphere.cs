/*
 * A sphere under a PuzzleHandFightScr parent that grows in from zero scale, pulses while idle,
 * faces and spins toward the camera, then shrinks and deactivates itself. Each frame Update first
 * recomputes the target scale and eases localScale toward it (SizerM), re-aims and spins the
 * object (RottingM) and matches the hand's sorting order; only then does the state step decide
 * transitions from the scale it reached. Growing switches to Idling near the target, and Shrinking
 * ends by stopping the loop sound and disabling the object. Nothing in this class enters
 * Shrinking; it is reached only through the public CurrState field.
 */
using UnityEngine;

public class ShootingPointSphere : MonoBehaviour
{
    private PuzzleHandFightScr HandScr;
    private tk2dSprite HandSprite;
    private tk2dSprite Spritter;
    public Vector3 FrontSizer;
    public Vector3 SideSizer;
    public float GrowSpeed;
    public float ShrinkSpeed;
    public float RottingSpeed;
    /// <summary>
    /// Accumulated extra roll in degrees, added on top of the look-at rotation every frame; it
    /// keeps growing in the chosen direction and is never reset.
    /// </summary>
    private float RottHolder;
    public float IdleResizer;
    public float CurveTime;
    /// <summary>
    /// Start and end times of the current idle pulse window, CurveTime seconds long; both begin at
    /// 0, so the first Idling frame opens a new window.
    /// </summary>
    private float StartTimeHolder;
    private float MaxTimeHolder;
    public AnimationCurve IdleWoomCurve;
    public AudioClip IdleSound;

    public enum Staters
    {
        Growing,
        Idling,
        Shrinking
    }

    public enum Rotters
    {
        ToLeft,
        ToRight
    }

    public Staters CurrState;
    public Rotters Rotter;

    private Transform CameraMan;
    private Transform Former;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Target scale rebuilt every frame in SizerM; the Growing and Shrinking thresholds compare
    /// localScale against it.
    /// </summary>
    private Vector3 Syzter;

    private void OnEnable()
    {
        // References are looked up once and reused on later enables; a missing PuzzleHandFightScr
        // in the parents makes the next line throw.
        if(HandScr == null)
        {
            HandScr = gameObject.GetComponentInParent<PuzzleHandFightScr>();
            HandSprite = HandScr.gameObject.GetComponent<tk2dSprite>();
            Spritter = gameObject.GetComponent<tk2dSprite>();
        }

        if(CameraMan == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").transform;
        }

        // Reset to zero on every enable so each activation grows from nothing.
        gameObject.transform.localScale = Vector3.zero;
        gameObject.GetComponent<tk2dSpriteAnimator>().Play();

        Trackingtong.PlayLoopedOnSpecific(gameObject.GetComponent<AudioSource>(), IdleSound);
        CurrState = Staters.Growing;

        // Range(0,1000) on ints yields 0..999, so 501 of the 1000 values pick ToLeft.
        if(Random.Range(0,1000) <= 500)
        {
            Rotter = Rotters.ToLeft;
        }
        else
        {
            Rotter = Rotters.ToRight;
        }
    }

    private void Update()
    {
        // SizerM runs before the state step, so GrowingM and ShrinkingM test the scale already
        // eased this frame.
        SizerM();
        RottingM();
        SetRenderQueueM();

        switch (CurrState)
        {
            case Staters.Growing:
            {
                GrowingM();
            }
            break;

            case Staters.Idling:
            {
                IdlingM();
            }
            break;

            case Staters.Shrinking:
            {
                ShrinkingM();
            }
            break;
        }
    }

    private void SetRenderQueueM()
    {
        // Only the back-facing pose draws the sphere one step behind the hand, e.g. hand order 10
        // gives 9; every other facing shares the hand's order.
        switch (HandScr.FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                {
                    Spritter.SortingOrder = HandSprite.SortingOrder;
                }
                break;

            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                {
                    Spritter.SortingOrder = HandSprite.SortingOrder;
                }
                break;

            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                {
                    Spritter.SortingOrder = HandSprite.SortingOrder;
                }
                break;

            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                {
                    Spritter.SortingOrder = HandSprite.SortingOrder - 1;
                }
                break;
        }
    }

    private void ShrinkingM()
    {
        // While Shrinking the target is zero, so this fires once scale.x has eased down to 0.05 or
        // below.
        if(gameObject.transform.localScale.x <= (Syzter.x + 0.05f) )
        {
            Trackingtong.AuSourceStopper(gameObject.GetComponent<AudioSource>());
            gameObject.SetActive(false);
        }
    }

    private void IdlingM()
    {
        float Waitor = Time.time;
        // When a window has passed, a new one starts now; SizerM feeds the elapsed fraction of it
        // to IdleWoomCurve.
        if(Waitor > MaxTimeHolder)
        {
            StartTimeHolder = Waitor;
            MaxTimeHolder = StartTimeHolder + CurveTime;
        }
    }

    private void GrowingM()
    {
        // Switches 0.25 below the target, e.g. FrontSizer.x of 1 hands over at 0.75, after which
        // ShrinkSpeed eases the remaining gap.
        if(gameObject.transform.localScale.x >= Syzter.x - 0.25f)
        {
            CurrState = Staters.Idling;
        }
    }

    private void RottingM()
    {
        // Former is the same transform, so LookAt turns the object itself; x and y are kept and z
        // becomes the look-at roll plus RottHolder.
        Former = gameObject.transform;
        Former.LookAt(CameraMan);

        gameObject.transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y,
            gameObject.transform.localRotation.eulerAngles.z + RottHolder);


        switch (Rotter)
        {
            case Rotters.ToLeft:
                {
                    // RottingSpeed is degrees per second, scaled by frame time.
                    RottHolder -= RottingSpeed * Time.deltaTime;
                }
                break;

            case Rotters.ToRight:
                {
                    RottHolder += RottingSpeed * Time.deltaTime;
                }
                break;
        }
    }

    private void SizerM()
    {
        if(CurrState != Staters.Shrinking)
        {
            switch (HandScr.FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                    {
                        Syzter = FrontSizer;
                    }
                    break;

                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    {
                        Syzter = SideSizer;
                    }
                    break;

                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    {
                        Syzter = SideSizer;
                    }
                    break;

                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                    {
                        Syzter = FrontSizer;
                    }
                    break;
            }

            // During Idling each axis gets IdleResizer times the curve value at the window
            // fraction, e.g. IdleResizer 0.2 and a curve value of 0.5 add 0.1.
            if(CurrState == Staters.Idling)
            {
                float Waitortor = Time.time;

                if(Waitortor >= StartTimeHolder)
                {
                    float Xinger = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Waitortor);

                    Syzter += new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(Xinger);
                }
            }
        }
        else
        {
            // A zero target makes the default branch of SizeLerperM ease the sphere down.
            Syzter = Vector3.zero;
        }

        SizeLerperM(Syzter);
    }

    private void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 LerpFeed = gameObject.transform.localScale;
        // Each frame closes a fixed fraction of the remaining gap, e.g. GrowSpeed 0.1 takes scale
        // 0 to 0.1 toward a target of 1; Idling and Shrinking both use ShrinkSpeed.
        if (LerpFeed != FeedVect)
        {
            switch (CurrState)
            {
                case Staters.Growing:
                    {
                        LerpFeed = Vector3.Lerp(LerpFeed, FeedVect, GrowSpeed);
                    }
                break;

                default:
                    {
                        LerpFeed = Vector3.Lerp(LerpFeed, FeedVect, ShrinkSpeed);
                    }
                break;
            }

            gameObject.transform.localScale = LerpFeed;
        }
    }
}
