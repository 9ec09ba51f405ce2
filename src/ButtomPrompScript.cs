/*
 * Runs one button prompt in a timed button sequence. On enable it binds to the anchor object
 * matching AllocatedKey. Each frame it moves toward and past the anchor, grows toward TargetSize,
 * and while Going checks that key's inputs. A press is graded by the prompt's height relative to
 * the anchor plus CorrectorOffsetY; each grade changes the ButtonsSequenceManager's HitAmount and
 * AccumulatedBeats and asks it to spawn feedback text. Falling GoodOffset below the anchor without
 * a press counts as an overshot. Missed and overshot prompts slide down, and every outcome
 * recycles the prompt after two seconds.
 */
using UnityEngine;
using System.Collections;

public class ButtomPrompScript : MonoBehaviour
{
    //Scalling Related
    private float StartSize;
    private float SizeDiff;
    /// <summary>
    /// Final uniform scale reached shortly before TargetTime; the y scale is always kept 0.2
    /// smaller.
    /// </summary>
    public float TargetSize;

    //Movement Related
    public GameObject TargetPromp;
    /// <summary>
    /// Position captured on enable; it is the start of the approach path.
    /// </summary>
    private Vector3 StartVector;
    private Vector3 MoveVector;
    
    //Specific Reference Containers
    private tk2dSprite OwnSpritter;
    private tk2dSpriteAnimator OwnAmminator;
    private tk2dSpriteAnimator PrompAmminator;
    private AnimDelegatorScript PrompDeler;

    //Sprite And Anims Related
    public string[] ButtonSpritte;
    public string[] HittedAnims;
    public string[] FailedAnims;
    public string[] PressAnims;
    public string[] DelegateAnims;

    //Time Related
    private float StartTime;
    /// <summary>
    /// The moment the prompt should sit exactly on the anchor, TimerDiffer seconds after enable.
    /// </summary>
    private float TargetTime;
    public float TimerDiffer;

    //Hit Borders
    public float HitOffset;
    /// <summary>
    /// The grading checks read these as heights above the corrected anchor, and they form separate
    /// bands only when HitOffset &gt; BawOffset &gt; NormalOffset &gt; GoodOffset &gt;
    /// PerfectOffset.
    /// </summary>
    public float BawOffset;
    public float NormalOffset;
    public float GoodOffset;
    public float PerfectOffset;

    //Specifics And States
    public float CorrectorOffsetY;
    private Explore_Movement Exporer;
    private ButtonsSequenceManager TargetManager;
    public enum ButtomPrompStates
    {
        Going,
        Hitted,
        Missed,
        OverShot
    }
    public enum SensitiveKeys
    {
        XorLeft,
        AorDown,
        YorUp,
        BorRight
    }
    public ButtomPrompStates CurrState;
    public SensitiveKeys AllocatedKey;

    /// <summary>
    /// Downward slide speed in units per second for Missed and OverShot prompts.
    /// </summary>
    private float OverShotSpeed = 2.0f;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private float TimeOffset = 0.1f;
	
	/// <summary>
	/// Each spawn from the pool, the first and every reuse, starts the prompt afresh.
	/// </summary>
	void OnEnable () 
    {
        // The player is found by the Player tag and the manager by the name Ice Manager on every
        // enable, so both must exist when a prompt spawns.
        Exporer = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
        TargetManager = GameObject.Find("Ice Manager").GetComponent<ButtonsSequenceManager>();
        // AllocatedKey must be set before the prompt is enabled, because the anchor is chosen from
        // it here.
        TargetPromp = AnchorFindingMethod(TargetPromp);
        this.CurrState = ButtomPrompStates.Going;
        //Scalling Related
        StartVector = transform.position;
        StartSize = transform.localScale.x;
        // SizeDiff is the growth from the enable-time x scale to TargetSize; e.g. 0.5 to 1.5 gives
        // 1.
        SizeDiff = TargetSize - StartSize;
        //Specific Reference Containers
        OwnSpritter = GetComponent<tk2dSprite>();
        OwnAmminator = GetComponent<tk2dSpriteAnimator>();
        PrompAmminator = TargetPromp.GetComponent<tk2dSpriteAnimator>();
        PrompDeler = TargetPromp.GetComponent<AnimDelegatorScript>();
        //Time Related
        StartTime = Time.time;
        // StartTime and TargetTime bound both the approach movement and the scaling.
        TargetTime = StartTime + TimerDiffer;
	}

	void Update () 
    {
        // Movement, sprite and scale updates run in every state; only Going reads input.
        MovingMethod();
        SpriteAndAnimsMethod();
        ScalingMethod();
        switch (CurrState)
        {
            case (ButtomPrompStates.Going):
                {
                    PressingMethod();
                    break;
                }
        }
	}

    private void SpriteAndAnimsMethod()
    {
        switch(CurrState)
        {
            case (ButtomPrompStates.Going):
                {
                    // Input types other than MouseAndKey and PcController leave the current
                    // animation unchanged.
                    switch (Exporer.CurrentInput)
                    {
                        case (Explore_Movement.InputType.MouseAndKey):
                            {
                                // The IsPlaying check keeps Play from being called again each
                                // frame while the clip runs.
                                if(!OwnAmminator.IsPlaying(ButtonSpritte[0]))
                                {
                                    OwnAmminator.Play(ButtonSpritte[0]);
                                }
                                break;
                            }

                        case (Explore_Movement.InputType.PcController):
                            {
                                if (!OwnAmminator.IsPlaying(ButtonSpritte[1]))
                                {
                                    OwnAmminator.Play(ButtonSpritte[1]);
                                }
                                break;
                            }
                    }
                    break;
                }

            // Missed and OverShot show the same failed animation. Hitted has no case because
            // PlayHittedAndPressMethod starts its animations once, at the moment of the hit.
            case (ButtomPrompStates.Missed):
                {
                    switch (Exporer.CurrentInput)
                    {
                        case (Explore_Movement.InputType.MouseAndKey):
                            {
                                if (!OwnAmminator.IsPlaying(FailedAnims[0]))
                                {
                                    OwnAmminator.Play(FailedAnims[0]);
                                }
                                break;
                            }

                        case (Explore_Movement.InputType.PcController):
                            {
                                if (!OwnAmminator.IsPlaying(FailedAnims[1]))
                                {
                                    OwnAmminator.Play(FailedAnims[1]);
                                }
                                break;
                            }
                    }
                    break;
                }

            case (ButtomPrompStates.OverShot):
                {
                    switch (Exporer.CurrentInput)
                    {
                        case (Explore_Movement.InputType.MouseAndKey):
                            {
                                if (!OwnAmminator.IsPlaying(FailedAnims[0]))
                                {
                                    OwnAmminator.Play(FailedAnims[0]);
                                }
                                break;
                            }

                        case (Explore_Movement.InputType.PcController):
                            {
                                if (!OwnAmminator.IsPlaying(FailedAnims[1]))
                                {
                                    OwnAmminator.Play(FailedAnims[1]);
                                }
                                break;
                            }
                    }
                    break;
                }
        }
    }

    void ScalingMethod()
    {

        // Scale grows linearly from StartSize to TargetSize between StartTime and HitOffset
        // seconds before TargetTime, then holds. E.g. StartSize 0.5 and TargetSize 1.5 halfway
        // through give a scale of 1 by 0.8 by 1.
        if (Time.time < TargetTime - HitOffset)
        {
            float TempPercent = Mathf.InverseLerp(StartTime, TargetTime - HitOffset, Time.time);

            transform.localScale = new Vector3(StartSize + (SizeDiff) * TempPercent, (StartSize + (SizeDiff) * TempPercent) - 0.2f, StartSize + (SizeDiff) * TempPercent);

        }
        else if (Time.time >= TargetTime - HitOffset)
        {
            // The equality check only skips rewriting the scale once the target has been set.
            if (transform.localScale.x != TargetSize)
            {
                transform.localScale = new Vector3(TargetSize, TargetSize - 0.2f, TargetSize);
            }
        }

    }

    void MovingMethod()
    {
        if (CurrState == ButtomPrompStates.Going)
        {
            // MoveVector is recomputed each frame from the anchor's current position, so the path
            // always ends on the anchor even if it moves.
            MoveVector = TargetPromp.transform.position - StartVector;
            if (transform.position.y > TargetPromp.transform.position.y - GoodOffset)
            {
                if (transform.position.y > TargetPromp.transform.position.y)
                {
                    // Above the anchor, the prompt sits at the anchor minus MoveVector times the
                    // remaining time fraction. InverseLerp(TargetTime, StartTime, now) falls from
                    // 1 at enable to 0 at TargetTime, so halfway through the prompt is half the
                    // path away.
                    transform.position = new Vector3(TargetPromp.transform.position.x - (MoveVector.x * Mathf.InverseLerp(TargetTime,StartTime,Time.time)), TargetPromp.transform.position.y - (MoveVector.y * Mathf.InverseLerp(TargetTime, StartTime, Time.time)), transform.position.z);
                }
                else
                {
                    // Below the anchor, the prompt keeps moving at the same rate: y is the
                    // anchor's y plus MoveVector.y times the fraction of a further TimerDiffer
                    // elapsed since TargetTime. MoveVector.y is negative when the prompt started
                    // above the anchor, so y keeps falling.
                    transform.position = new Vector3(TargetPromp.transform.position.x, TargetPromp.transform.position.y + (MoveVector.y * Mathf.InverseLerp(TargetTime, TargetTime + TimerDiffer, Time.time)), transform.position.z);
                }
            }
            else
            {
                // Passing GoodOffset below the anchor without a press is an overshot. The recycle
                // coroutine is started here because OverShotMethod doesn't start one itself.
                if (CurrState == ButtomPrompStates.Going)
                {
                    StartCoroutine(WaitToDisper());
                    OverShotMethod();
                }

            }
        }
        else if (CurrState == ButtomPrompStates.OverShot || CurrState == ButtomPrompStates.Missed)
        {
            // Translate defaults to local space, so the slide follows the prompt's own rotation.
            transform.Translate(Vector3.down * OverShotSpeed * Time.deltaTime);
        }
    }

    private void PressingMethod()
    {
        // Each key maps to a WASD key, an arrow key and a joystick button number; e.g. YorUp
        // listens for W, UpArrow and button 3.
        switch (AllocatedKey)
        {
            case (SensitiveKeys.XorLeft):
                {
                    OverPressingMethod(KeyCode.A, KeyCode.LeftArrow, 2);
                    break;
                }
            case (SensitiveKeys.AorDown):
                {
                    OverPressingMethod(KeyCode.S, KeyCode.DownArrow, 0);
                    break;
                }
            case (SensitiveKeys.YorUp):
                {
                    OverPressingMethod(KeyCode.W, KeyCode.UpArrow, 3);
                    break;
                }
            case (SensitiveKeys.BorRight):
                {
                    OverPressingMethod(KeyCode.D, KeyCode.RightArrow, 1);
                    break;
                }
        }
    }

    private void OverPressingMethod(KeyCode WasdKey, KeyCode ArrowsKey, int ButtonNumber)
    {
        // GetKeyDown is true only on the frame a key goes down, while GetButton stays true every
        // frame it is held.
        if(Input.GetKeyDown(WasdKey) || Input.GetKeyDown(ArrowsKey) || Input.GetButton("joystick button " + ButtonNumber))
        {
            // Heights relative to the corrected anchor grade a press: (BawOffset, HitOffset] miss,
            // (NormalOffset, BawOffset] Baw, (GoodOffset, NormalOffset] normal, (PerfectOffset,
            // GoodOffset] good, within plus or minus PerfectOffset perfect, and from minus
            // GoodOffset up to just under minus PerfectOffset normal. Presses outside these bands
            // do nothing. E.g. with offsets 1, 0.8, 0.5, 0.3 and 0.1, a prompt 0.2 above is good
            // and one 0.05 below is perfect.
            float TempVector = TargetPromp.transform.position.y + CorrectorOffsetY;
            if (transform.position.y <= TempVector + HitOffset)
            {
                if (transform.position.y > TempVector + BawOffset)
                {
                    MissPressMethod();
                }
            }
            if (transform.position.y <= TempVector + BawOffset)
            {
                if (transform.position.y > TempVector + NormalOffset)
                {
                    BawPressMethod();
                }
            }
            if (transform.position.y <= TempVector + NormalOffset)
            {
                if (transform.position.y > TempVector + GoodOffset)
                {
                    NormalPressMethod();
                }
            }
            if (transform.position.y <= TempVector + GoodOffset)
            {
                if (transform.position.y > TempVector + PerfectOffset)
                {
                    GoodPressMethod();
                }
            }
            if (transform.position.y <= TempVector + PerfectOffset)
            {
                if (transform.position.y >= TempVector - PerfectOffset)
                {
                    PerfectPressMethod();
                }
            }
            if (transform.position.y < TempVector - PerfectOffset)
            {
                if (transform.position.y >= TempVector - GoodOffset)
                {
                    NormalPressMethod();
                }
            }
        }
    }

    private void MissPressMethod()
    {
        // A miss takes one from HitAmount. The score is counted before the state leaves Going,
        // because HitsAmountHitMehtod only counts while Going.
        HitsAmountHitMehtod(-1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss, true);
        CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }

    private void BawPressMethod()
    {
        // A Baw adds 0 to both totals, but it is still treated as Missed for animation and
        // sliding.
        HitsAmountHitMehtod(0);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Baw, true);
        this.CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }

    private void NormalPressMethod()
    {
        // Normal, Good and Perfect add 1, 2 and 3 to both HitAmount and AccumulatedBeats, then
        // play the hit animations.
        HitsAmountHitMehtod(1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Normal, true);
        this.CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }

    private void GoodPressMethod()
    {
        HitsAmountHitMehtod(2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Good, true);
        this.CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }

    private void PerfectPressMethod()
    {
        HitsAmountHitMehtod(3);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Perfect, true);
        this.CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }

    private void OverShotMethod()
    {
        // An overshot takes two from HitAmount and passes false to the text spawner, where every
        // press passes true.
        HitsAmountHitMehtod(-2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss, false);
        this.CurrState = ButtomPrompStates.OverShot;
    }

    private void HitsAmountHitMehtod(int Amount)
    {
        // Counting only while Going means each prompt changes the totals at most once, since every
        // outcome leaves Going right after counting.
        if(CurrState == ButtomPrompStates.Going)
        {
            if (Amount < 0)
            {
                // A negative amount is applied only while HitAmount is at least that amount; e.g.
                // -2 applies at any HitAmount of -2 or more. AccumulatedBeats only ever grows.
                if (TargetManager.HitAmount >= Amount)
                {
                    TargetManager.HitAmount += Amount;
                }
            }
            else if (Amount >= 0)
            {
                TargetManager.HitAmount += Amount;
                TargetManager.AccumulatedBeats += Amount;
            }
        }
    }

    private void PlayHittedAndPressMethod()
    {
        // The prompt plays HittedAnims[0] for both input types. The anchor gets the delegate clip
        // and press animation for the current input type, and other input types play nothing.
        switch (Exporer.CurrentInput)
        {
            case (Explore_Movement.InputType.MouseAndKey):
                {
                    PrompDeler.DelegateAnim = DelegateAnims[0];
                    OwnAmminator.Play(HittedAnims[0]);
                    PrompAmminator.Play(PressAnims[0]);
                    break;
                }

            case (Explore_Movement.InputType.PcController):
                {
                    PrompDeler.DelegateAnim = DelegateAnims[1];
                    OwnAmminator.Play(HittedAnims[0]);
                    PrompAmminator.Play(PressAnims[1]);
                    break;
                }
        }
    }

    private GameObject AnchorFindingMethod(GameObject Turner)
    {
        // Anchors are found by name: Anchor 1 to Anchor 4 for XorLeft, AorDown, YorUp and
        // BorRight. The passed object is returned unchanged only if no case matches.
        switch (AllocatedKey)
        {
            case (SensitiveKeys.XorLeft):
                {
                    Turner = GameObject.Find("Anchor 1");
                    break;
                }
            case (SensitiveKeys.AorDown):
                {
                    Turner = GameObject.Find("Anchor 2");
                    break;
                }
            case (SensitiveKeys.YorUp):
                {
                    Turner = GameObject.Find("Anchor 3");
                    break;
                }
            case (SensitiveKeys.BorRight):
                {
                    Turner = GameObject.Find("Anchor 4");
                    break;
                }
        }
        return Turner;
    }

    private IEnumerator WaitToDisper()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 keeps the prompt on screen until
        // time resumes.
        yield return new WaitForSeconds(2);
        ObjectPool.Recycle(this);
    }
}
