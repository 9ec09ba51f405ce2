/*
 * Drives the candle-carrying hand companion: each physics tick it waits until the player and the
 * player's movement input are found, then records any state change, runs the behaviour for the
 * current state and picks the left or right hand animation from the sprite flip. The states are
 * following beside the player, drifting to a lighting spot, a chase mode, staying still and
 * carrying another object. CandleLifeTime is the shared candle fuel: consumption lowers it, other
 * scripts may zero it, and the kill logic blows out or relights the flame from it. After each
 * frame's updates, both lights are scaled by that fuel and given a random flicker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MrHandyCharacterScript : MonoBehaviour {
	public GameObject Bella;
	/// <summary>
	/// MaxCandleLife is full fuel and CandleLifeTime is current fuel, which can drop below zero
	/// when ConsumeRate exceeds what is left.
	/// </summary>
	public int MaxCandleLife;
	public int CandleLifeTime;
	public GameObject PlayerS;
    public Explore_Movement Inputter;
	public float MoveSpeed;
	public float ChaseSpeed;
	public float PlayerOffsetY;
	public float PlayerOffsetX;
	public float PlayerOffsetZ;
	/// <summary>
	/// Vertical bob offset added to the follow target's y, moved between -FloatDiff and FloatDiff
	/// by UpperDifferMethod.
	/// </summary>
	float Differ;
	public float FloaterSpeed;
	public float FloatDiff;
	public GameObject ParticleSystemObject;
    public ParticleSystem BlowoutParticles;
	public float ParticlesXOffset;
	public float ParticlesYOffset;
	public tk2dSprite HandSprite;
	tk2dSpriteAnimator HandAnimator;
	public tk2dSprite CandleSprite;
	public GameObject PrimaryLightObject;
	public Flare BlueFlare;
	public GameObject SecondaryLightObject;
	public float BackgroundOffsetZ;
	public bool Consuming;
	public bool Charging;
	/// <summary>
	/// Time after which the next fuel deduction is allowed.
	/// </summary>
	float MinusTimer;
	public float TimeDiff;
	public int ConsumeRate;
	Light PrimaryLight;
	Light SecondaryLight;
	float PrimaryLightMax;
	float SecondaryLightMax;
	/// <summary>
	/// Divisor for the dimmest light level: a starting intensity of 2 with a value of 4 gives 0.5
	/// when the candle is burnt down.
	/// </summary>
	public float LightMinFraction;
	float PrimaryLightMin;
	float SecondaryLightMin;
	public int MinDampeningValue;
	/// <summary>
	/// Frame count before which the relight sound is not played.
	/// </summary>
	int FramesHolderVar;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AnimationCurve WaneCurve;
    public AudioClip LittingSound;
	public AudioClip BlowingSound;
	public AudioClip ConsumingSound;
	public GameObject CarryObjt;
	public Vector3 CarryOffset;
    public bool RunningAway = true;
    /// <summary>
    /// Flicker parameters read by index in CandleNonCarryDamperM, which needs at least twelve
    /// entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public enum MrHandyStates {Following, LittingCandles, Chase, Still, CarryingOther};
    public MrHandyStates CurrHandyState;
    /// <summary>
    /// Last tick's state, compared with CurrHandyState to detect a change.
    /// </summary>
    public MrHandyStates PreHandyState;
    public bool LightsLocked;
    /// <summary>
    /// Target point for the lighting and chase movement, which the chase triggers set.
    /// </summary>
    public Vector3 LittinVector;
    public Vector3 LightsLockingPosPrimary;
    public Vector3 LightsLockingPosSecondary;
    public LayerMask Masker;
    /// <summary>
    /// Frames between background raycasts; Start overwrites this with 50.
    /// </summary>
    private int FramesPerCheck = 30;
    bool Upping;
    private float Temp1;
    private float Temp2;
	// Use this for initialization
	void Start () {
        LightsLocked = false;
        FramesPerCheck = 50;
        HandAnimator = GetComponent<tk2dSpriteAnimator>();
		PrimaryLightObject.GetComponent<Light>().flare = BlueFlare;
		PrimaryLight = PrimaryLightObject.GetComponent<Light>();
		SecondaryLight = SecondaryLightObject.GetComponent<Light>();
		PrimaryLightMax = PrimaryLight.intensity;
		SecondaryLightMax = SecondaryLight.intensity;
		// The starting intensities are the maxima, and the dimmest levels are those intensities
		// divided by LightMinFraction.
		PrimaryLightMin = PrimaryLightMax / LightMinFraction;
		SecondaryLightMin = SecondaryLightMax / LightMinFraction;
        // The bob coroutine only starts here if the object begins in Chase; switching into Chase
        // later does not start it from here.
        if (CurrHandyState == MrHandyStates.Chase)
        {
            StartCoroutine(UppingDowning());
        }
        // Gives a 120-frame window after Start in which relighting stays silent.
        FramesHolderVar = Time.frameCount + 120;
    }
	
	/// <summary>
	/// Finding the player and the input take one tick each, and nothing else runs until both are
	/// set. Time.deltaTime read inside FixedUpdate is the fixed step, so the Translate speeds below
	/// are per physics tick.
	/// </summary>
	void FixedUpdate () {
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if(Inputter == null)
        {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }
        else
        {
            // a method for stateing and locking things
            PreStateSetterAndLockerM();
            // Runs after the state check, so LightsLocked and the snapshot positions are already
            // current for BackLightZPlacerMethod on this tick.
            switch (CurrHandyState)
            {
                case MrHandyStates.Following:
                    CandleKillerMethod();
                    PlayerCandleFollowingMethod();
                    CandleConsumingMethod();
                    break;
                case MrHandyStates.LittingCandles:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    LittingCandlesMethod();
                    break;
                case MrHandyStates.Chase:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    ChaseMethod();
                    break;
                case MrHandyStates.Still:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    CandleKillerMethod();
                    break;
                case MrHandyStates.CarryingOther:
                    CandleKillerMethod();
                    PlayerCarryFollowingMethod();
                    break;
            }
            // Runs in every state, after movement has set HandSprite.FlipX.
            CandleFlipperMethod();
        }
    }
    /// <summary>
    /// Acts only on the tick a change is seen. Entering LittingCandles snapshots both light
    /// positions and locks the secondary light's z. Entering any other state unlocks it, so the
    /// raycast placement resumes.
    /// </summary>
    private void PreStateSetterAndLockerM()
    {
        if(CurrHandyState != MrHandyStates.LittingCandles)
        {
            if(PreHandyState != CurrHandyState)
            {
                // The important shit of the statery thing, the actual changing
                LightsLocked = false;
                PreHandyState = CurrHandyState;
            }
        }
        else
        {
            if (PreHandyState != CurrHandyState)
            {
                // The important shit of the statery thing, the actual changing
                LightsLockingPosPrimary = PrimaryLightObject.transform.position;
                LightsLockingPosSecondary = SecondaryLightObject.transform.position;
                LightsLocked = true;
                PreHandyState = CurrHandyState;
            }
        }
    }
    /// <summary>
    /// Light intensity is set after the frame's updates; the fixed ticks only change the fuel it
    /// depends on.
    /// </summary>
    void LateUpdate ()
    {
		CandleDampeningMethod();
	}
    /// <summary>
    /// Handy moves toward LittinVector only while the player is within one unit on both x and y and
    /// RunningAway is set. Otherwise it bobs up or down at 0.05 units per second, depending on
    /// Upping.
    /// </summary>
    void ChaseMethod()
    {
        // Just for the thang, if he's within a close enough range to the player
        if(PlayerS.transform.position.y >= transform.position.y - 1.0f && PlayerS.transform.position.y <= transform.position.y + 1.0f && PlayerS.transform.position.x >= transform.position.x - 1.0f && PlayerS.transform.position.x <= transform.position.x + 1.0f)
        {
            if (RunningAway)
            {
                // The sprite flipper thing, because of the background trigger system
                HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, HandSprite.FlipX);
                CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, CandleSprite.FlipX);
                CandleSideShifterMethod();

                // if the player is right of you return 1, if not (left) return -1
                float nineThousandnineHundredOne;
                if (PlayerS.transform.position.x > transform.position.x)
                {
                    // Right
                    nineThousandnineHundredOne = 1.0f;
                }
                else
                {
                    // Left
                    nineThousandnineHundredOne = -1.0f;
                }
                // Translates it and affects the value of the speed's (MoveSpeed) prefixation on how close it is
                // to the player, so if it's closer, it'll be slow and more closer, and far, fast and faaaaaar
                transform.Translate((Vector3.Normalize(LittinVector - transform.position)) * (MoveSpeed * Mathf.InverseLerp(transform.position.x + nineThousandnineHundredOne, transform.position.x, PlayerS.transform.position.x)) * Time.deltaTime);
            }
            else
            {
                if (Upping)
                {
                    transform.Translate(Vector3.up * 0.05f * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * -0.05f * Time.deltaTime);
                }
            }
        }
        else
        {
            if (Upping)
            {
                transform.Translate(Vector3.up * 0.05f * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.up * -0.05f * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Leaves Upping as it is for one second, sets it true for one second, then false, and restarts
    /// by starting a fresh copy of itself.
    /// </summary>
    IEnumerator UppingDowning()
    {
        yield return new WaitForSeconds(1.0f);
        Upping = true;
        yield return new WaitForSeconds(1.0f);
        Upping = false;
        StartCoroutine(UppingDowning());
    }
	/// <summary>
	/// Plays the clip only when it is not already playing, so it isn't restarted every tick.
	/// </summary>
	void CandleFlipperMethod()
	{
		if(HandSprite.FlipX)
		{
			if(!HandAnimator.IsPlaying("Mr Handy L"))
			{
				HandAnimator.Play("Mr Handy L");
			}
		}
		else
		{
			if(!HandAnimator.IsPlaying("Mr Handy R"))
			{
				HandAnimator.Play ("Mr Handy R");
			}	
		}
	}
    void CandleDampeningMethod()
    {
        // While carrying, the lights keep their last intensity.
        if(CurrHandyState != MrHandyStates.CarryingOther)
        {
            CandleNonCarryDamperM();
        }
    }
    void CandleNonCarryDamperM()
    {
        // Flicker cycle: [1] and [0] are the start and end times of the current cycle, and
        // [3]..[4] is the range of its length. [6] and [9] are the flicker amounts for the two
        // lights, drawn from [7]..[8] and [10]..[11]. [5] is the 0 to 1 progress through the
        // cycle.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // When a cycle ends, new amounts and a new end time are drawn; [5] keeps its old value
            // on this frame.
            Values[6].ParamValue = Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[9].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else
        {
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }
        // Fuel at or above the maximum clamps to the starting intensity, and fuel at or under
        // MinDampeningValue clamps to the minimum.
        if (CandleLifeTime >= MaxCandleLife)
        {
            Temp1 = (PrimaryLightMax);
            Temp2 = (SecondaryLightMax);
        }
        else if (CandleLifeTime <= MinDampeningValue)
        {
            Temp1 = (PrimaryLightMin);
            Temp2 = (SecondaryLightMin);
        }
        else
        {
            // The bracket reduces to CandleLifeTime, so the level is linear in fuel: with Min 0.5,
            // Max 2 and fuel 50 of 100, the level is 0.5 + 1.5 × 0.5 = 1.25.
            Temp1 = (PrimaryLightMin + ((PrimaryLightMax - PrimaryLightMin) / MaxCandleLife) * ((MaxCandleLife) - (MaxCandleLife - CandleLifeTime)));
            Temp2 = (SecondaryLightMin + ((SecondaryLightMax - SecondaryLightMin) / MaxCandleLife) * ((MaxCandleLife) - (MaxCandleLife - CandleLifeTime)));
        }
        // Flicker is added on top of the fuel level and shaped over the cycle by WaneCurve.
        PrimaryLight.intensity = Temp1 + Values[6].ParamValue * WaneCurve.Evaluate(Values[5].ParamValue);
        SecondaryLight.intensity = Temp2 + Values[9].ParamValue * WaneCurve.Evaluate(Values[5].ParamValue);
    }
	void CandleConsumingMethod()
	{
		// Takes ConsumeRate off every TimeDiff seconds while Consuming is set, fuel remains, and
		// the player is exploring or fighting. Fuel 3 with a rate of 5 gives -2.
		if (Consuming == true && MinusTimer < Time.time && CandleLifeTime > 0)
		{
            if (Inputter.Over_State == Explore_Movement.Player_States.Exploring || Inputter.Over_State == Explore_Movement.Player_States.Fighting)
            {
                CandleLifeTime -= ConsumeRate;
                MinusTimer = Time.time + TimeDiff;
            }
		}
    }
    void LittingCandlesMethod()
    {
        // Flips both sprites toward LittinVector and keeps the flame at the hand.
        HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, HandSprite.FlipX);
        CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, CandleSprite.FlipX);
        CandleSideShifterMethod();
        Vector3 Tempor = LittinVector - transform.position;
        Tempor = new Vector3(Tempor.x, Tempor.y, 0.0f);
        // The step is the whole remaining offset times MoveSpeed × 7.5 × delta, so each tick
        // covers a fixed share of the gap and movement slows near the target. With MoveSpeed 1 and
        // a 0.02 step, that share is 15%.
        transform.Translate((LittinVector - transform.position) * (MoveSpeed * 7.5f) * Time.deltaTime);
    }
	void CandleKillerMethod()
	{
        // The first call only sets Firsted, so a candle that starts at zero fuel skips the blowout
        // effect and sound.
        if (CurrHandyState != MrHandyStates.CarryingOther)
        {
            if (CandleLifeTime <= 0)
            {
                // When fuel is out and the flame is showing, the blowout particles and sound play
                // and the flame object is hidden, so this fires once per blowout.
                if (ParticleSystemObject.activeInHierarchy == true && Firsted == true)
                {
                    BlowoutParticles.Play();
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BlowingSound);
                    Trackingtong.ObjectCheckDisabler(ParticleSystemObject);
                }
            }
            else if (CandleLifeTime > 0 && ParticleSystemObject.activeInHierarchy != true && Firsted == true)
            {
                // When fuel is back above zero and the flame is hidden, it relights; the sound is
                // skipped during the first 120 frames.
                if (Time.frameCount > FramesHolderVar)
                {
                    Trackingtong.PlayOneShotOnSecondary(LittingSound);
                }
                Trackingtong.ObjectCheckEnabler(ParticleSystemObject);
            }
            if (Firsted != true)
            {
                Firsted = !Firsted;
            }
        }
        else if(CandleLifeTime > 0)
        {
            // In the carrying state the flame is hidden and the fuel is zeroed without effects.
            Trackingtong.ObjectCheckDisabler(ParticleSystemObject);
            CandleLifeTime = 0;
        }
	}
    int FramesHolder;
    // The background object detection method, on which background to get the location from
    void BackLightZPlacerMethod()
    {
        // When locked, only the secondary light's z is pinned to the snapshot. When unlocked, a
        // 12-unit forward raycast on the Masker layers runs every FramesPerCheck frames and puts
        // the light BackgroundOffsetZ in front of the hit object's z. A miss leaves z unchanged
        // until the next check.
        if (LightsLocked)
        {
            SecondaryLightObject.transform.position = new Vector3(SecondaryLightObject.transform.position.x, SecondaryLightObject.transform.position.y, LightsLockingPosSecondary.z);
        }
        else
        {
            if (Time.frameCount > FramesHolder)
            {
                if (Physics.Raycast(this.transform.position, Vector3.forward, out BackHitter, 12.0f, Masker))
                {
                    SecondaryLightObject.transform.position = new Vector3(SecondaryLightObject.transform.position.x, SecondaryLightObject.transform.position.y, BackHitter.transform.position.z - BackgroundOffsetZ);
                }
                FramesHolder = Time.frameCount + FramesPerCheck;
            }
        }
    }
    RaycastHit BackHitter;
    void CandleSideShifterMethod()
	{
		// Places the flame ParticlesXOffset out on the side the hand faces and ParticlesYOffset
		// up.
		if(HandSprite.FlipX == false)
		{
			ParticleSystemObject.transform.position = new Vector3(transform.position.x + ParticlesXOffset, transform.position.y + ParticlesYOffset, transform.position.z);
		}
		else
		{
			ParticleSystemObject.transform.position = new Vector3(transform.position.x - ParticlesXOffset, transform.position.y + ParticlesYOffset, transform.position.z);
		}
	}
    public bool Firsted;
    // !!!! THE FOLLOWING ONE !!!!
    void PlayerCandleFollowingMethod()
	{
		// The target sits PlayerOffsetX to the side chosen by Inputter.right, PlayerOffsetY plus
		// the bob above the player, and PlayerOffsetZ in depth.
		bool TempBoo = true;
        BellaAblingM(true);
		HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, HandSprite.FlipX);
		CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, CandleSprite.FlipX);
		CandleSideShifterMethod();
		Vector3 TempVector3 = new Vector3();
		if(Inputter.right == false)
		{
				TempVector3 = new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ);
				if(transform.position != TempVector3)
				{
                    // SmoothDamp takes these speeds as smoothing times, so a larger value moves
                    // more slowly, and Dampener carries the velocity between calls. MoveSpeed
                    // applies when the target's length from the world origin exceeds Handy's
                    // distance to the player; otherwise ChaseSpeed applies.
                    if (Vector3.Magnitude(TempVector3) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, TempVector3, ref Dampener, MoveSpeed);
                    }
                    else
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, TempVector3, ref Dampener, ChaseSpeed);
                    }
				}
		}
		else if(Inputter.right == TempBoo)
		{
				TempVector3 = new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ);
				if(transform.position != TempVector3)
				{
                    if (Vector3.Magnitude(TempVector3) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, TempVector3, ref Dampener, MoveSpeed);
                    }
                    else
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, TempVector3, ref Dampener, ChaseSpeed);
                    }
				}
		}
		BackLightZPlacerMethod ();
		// The bob only advances while the player is at or below Handy's height.
		if(PlayerS.transform.position.y <= transform.position.y)
		{
			UpperDifferMethod();
		}
	}
    Vector3 Dampener;
    // !!!! THE CARRYING ONE !!!!
    void PlayerCarryFollowingMethod()
    {
        // Carrying hides the candle and moves by Translate instead of SmoothDamp; the candle
        // sprite and flame are not flipped.
        bool TempBoo = true;
        BellaAblingM(false);
        HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, HandSprite.FlipX);
        if (Inputter.right == false)
        {
            if (transform.position != new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ))
            {
                Vector3 Distan = new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ) - transform.position;
                // When the gap to the target exceeds the distance to the player, the step is the
                // gap times MoveSpeed. Otherwise ChaseSpeed is scaled by where the player's
                // distance falls between one and three gaps: a gap of 2 with the player 4 away
                // gives 0.5.
                if (Vector3.Magnitude(Distan) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                {
                    GetComponent<Rigidbody>().transform.Translate(Distan * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    GetComponent<Rigidbody>().transform.Translate((Distan) * ChaseSpeed * Mathf.InverseLerp(Vector3.Magnitude(Distan), Vector3.Magnitude(Distan) * 3.0f, Vector3.Magnitude(PlayerS.transform.position - transform.position)) * Time.deltaTime);
                }
            }
        }
        else if (Inputter.right == TempBoo)
        {
            if (transform.position != new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ))
            {
                Vector3 Distan = new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ) - transform.position;
                if (Vector3.Magnitude(Distan) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                {
                    GetComponent<Rigidbody>().transform.Translate(Distan * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    GetComponent<Rigidbody>().transform.Translate((Distan) * ChaseSpeed * Mathf.InverseLerp(Vector3.Magnitude(Distan), Vector3.Magnitude(Distan) * 3.0f, Vector3.Magnitude(PlayerS.transform.position - transform.position) )* Time.deltaTime);
                }
            }
        }
        if (PlayerS.transform.position.y <= transform.position.y)
        {
            UpperDifferMethod();
        }
        // The carried object follows only after Handy has moved on this tick.
        if (CarryObjt != null)
        {
            OtherSpriteFlipperM();
            OtherCarryingM();
        }
    }
    void BellaAblingM(bool ToMake)
    {
        // SetActive is called only when the current state differs.
        if (Bella.activeInHierarchy != ToMake)
        {
            Bella.SetActive(ToMake);
        }
    }
    void OtherCarryingM()
    {
        // Facing left (FlipX) uses (-x, y, +z) of CarryOffset and facing right uses (x, y, -z), so
        // the object swaps both side and depth.
        CarryObjt.transform.position = transform.position + new Vector3(CarryOffset.x * (HandSprite.FlipX ? -1.0f : 1.0f),
                                                                        CarryOffset.y,
                                                                        CarryOffset.z * (HandSprite.FlipX ? 1.0f : -1.0f));
    }
    void OtherSpriteFlipperM()
    {
        if (CarryObjt.GetComponent<tk2dSprite>())
        {
            // The carried sprite faces opposite to what the flip helper returns for Handy against
            // the player.
            CarryObjt.GetComponent<tk2dSprite>().FlipX = !Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, CandleSprite.FlipX);
        }
    }
    /// <summary>
    /// Ping-pongs Differ between -FloatDiff and FloatDiff in FloaterSpeed steps, and a call at a
    /// limit only reverses direction. With a limit of 0.2 and a step of 0.05 it goes 0, -0.05 …
    /// -0.2, then back up.
    /// </summary>
    void UpperDifferMethod()
	{
		bool TempBoo = true;
		if(Increasing == false)
		{
			if(Differ <= -FloatDiff)
			{
				Increasing = true;
			}
			else
			{
				Differ -= FloaterSpeed;
			}
		}
		else if(Increasing == TempBoo)
		{
			if(Differ >= FloatDiff)
			{
				Increasing = false;
			}
			else
			{
				Differ += FloaterSpeed;
			}
		}
	}
	public bool Increasing;
	public void KillTheFireMethod()
	{
		// Immediate blowout without sound. The flame object is then inactive, so
		// CandleKillerMethod does not repeat the blowout.
		CandleLifeTime = 0;
		ParticleSystemObject.SetActive(false);
		BlowoutParticles.Play();
	}
}
