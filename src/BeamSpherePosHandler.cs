/*
 * Keeps an effect sphere between two hand transforms, facing the camera while spinning, and scales
 * it in and out. Each frame, PoosingM places it and SizerM picks a target scale from the hand
 * script's facing direction, adding a repeating curve-driven pulse while idling, then eases toward
 * it. RottingM then turns the sphere, and the state check runs last. Enabling restarts growth from
 * zero scale with a looping sound and a random spin direction. Growing turns on Beam once the
 * sphere is near full size, and Shrinking deactivates the object once its scale is close to zero.
 */
using UnityEngine;

public class BeamSpherePosHandler : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Vector3 Syzter = new Vector3();
    public GameObject Beam;
    public Transform LeftHand;
    public Transform RightHand;
    public PuzzleHandFightScr HandScr;
    public Vector3 FrontSizer;
    public Vector3 SideSizer;
    public float GrowSpeed;
    public float ShrinkSpeed;
    public float RottingSpeed;
    /// <summary>
    /// Accumulated extra roll in degrees. It is never reset, so the spin continues across enables.
    /// </summary>
    float RottHolder;
    public float IdleResizer;
    public float CurveTime;
    float StartTimeHolder;
    float MaxTimeHolder;
    public AnimationCurve IdleWoomCurve;
    public float SideOffset;
    public AudioClip IdleSound;
    public enum Staters
    {
        Growing,
        Idling,
        Shrinking,
    };
    public Staters CurrState;

    Transform CameraMan;
    public enum Rotters
    {
        ToLeft,
        ToRight,
    };
    public Rotters Rotter;
    Transform Former;
    private void OnEnable()
    {
        if (HandScr == null)
        {
            HandScr = GetComponentInParent<PuzzleHandFightScr>();
        }
        if (CameraMan == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").transform;
        }

        transform.localScale = Vector3.zero;
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        GetComponent<tk2dSpriteAnimator>().Play();
        CurrState = Staters.Growing;
        // Random.Range with ints returns 0 to 999, so 501 of the 1000 values pick ToLeft.
        if (Random.Range(0, 1000) <= 500)
        {
            Rotter = Rotters.ToLeft;
        }
        else
        {
            Rotter = Rotters.ToRight;
        }
    }
    // Update is called once per frame
    void Update ()
    {
        PoosingM();
        SizerM();
        RottingM();
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Idling:
                IdlingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }
    void PoosingM ()
    {
        if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera || HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera)
        {
            // Front and back views use the hands' midpoint. Side views shift it along the hand
            // script's right axis, positively for the left side and negatively for the right.
            // Example: hands at x 0 and 2 with SideOffset 0.5 and right along +x give x 1.5 for
            // LeftSideToCamera.
            transform.position = (LeftHand.position + RightHand.position) * 0.5f;
        }
        else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.LeftSideToCamera)
        {
            Vector3 Newer = (LeftHand.position + RightHand.position) * 0.5f;
            Newer += HandScr.transform.right * SideOffset;
            transform.position = Newer;
        }
        else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.RightSideToCamera)
        {
            Vector3 Newer = (LeftHand.position + RightHand.position) * 0.5f;
            Newer += HandScr.transform.right * -SideOffset;
            transform.position = Newer;
        }
    }

    void ShrinkingM ()
    {
        // Shrinking sets the target scale to zero, so this stops the sound and deactivates the
        // object once x is within 0.05 of that target.
        if (transform.localScale.x <= Syzter.x +0.05f)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            gameObject.SetActive(false);
        }
    }
    void IdlingM ()
    {
        float Timers = Time.time;
        // Restarts the CurveTime-long pulse window whenever the previous one has ended; SizerM
        // maps the time inside it to 0..1 for IdleWoomCurve.
        if (Timers > MaxTimeHolder)
        {
            StartTimeHolder = Timers;
            MaxTimeHolder = StartTimeHolder + CurveTime;
        }
    }
    void GrowingM ()
    {
        // Growing ends within 0.25 of the target width because the eased scale only approaches its
        // target and never lands on it exactly.
        if (transform.localScale.x >= Syzter.x -0.25f)
        {
            Beam.SetActive(true);
            CurrState = Staters.Idling;
        }
    }
    void RottingM ()
    {
        // Former is this same transform, so LookAt faces the camera first. The roll read back
        // afterwards is the look-at roll, and RottHolder is added to it.
        Former = transform;
        Former.LookAt(CameraMan);
        transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + RottHolder);
        switch (Rotter)
        {
            case Rotters.ToLeft:
                RottHolder -= RottingSpeed * Time.deltaTime;
                break;
            case Rotters.ToRight:
                RottHolder += RottingSpeed * Time.deltaTime;
                break;
        }

    }
    void SizerM ()
    {
        if (CurrState != Staters.Shrinking)
        {
            switch (HandScr.FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                    Syzter = FrontSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    Syzter = SideSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    Syzter = SideSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                    Syzter = FrontSizer;
                    break;
            }
            if (CurrState == Staters.Idling)
            {
                float Timers = Time.time;
                if (Timers >= StartTimeHolder)
                {
                    float Lcl = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Timers);
                    // Example: IdleResizer 0.2 and a curve value of 0.5 add 0.1 to every axis of
                    // the base size.
                    Syzter += (new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(Lcl));
                }
            }
        }
        else
        {
            Syzter = Vector3.zero;
        }
        SizeLerperM(Syzter);
        
    }

    void SizeLerperM (Vector3 FeedVect)
    {
        Vector3 Oldster = transform.localScale;
        if (Oldster != FeedVect)
        {
            if (CurrState == Staters.Growing)
            {
                // A fixed lerp factor each frame moves that fraction of the remaining gap: from 0
                // toward 1 with GrowSpeed 0.1, the scale goes to 0.1 and then 0.19. Idling also
                // uses ShrinkSpeed.
                Oldster = Vector3.Lerp(Oldster, FeedVect, GrowSpeed);
            }
            else
            {
                Oldster = Vector3.Lerp(Oldster, FeedVect, ShrinkSpeed);
            }
            transform.localScale = Oldster;
        }
    }
}
