/*
 * Draws a randomly built crowd of textures as an IMGUI overlay and moves it through a small state
 * machine. Awake builds the crowd once from the Audience list using tuning values read by index
 * from Values; OnEnable sizes the per-member arrays, gives each member a random starting drop and
 * enters Rising. Update advances the current state and fades the overlay alpha, while OnGUI draws
 * each member shifted down by a state-dependent offset array. The public MakeExcitedM starts
 * rounds of jumps and MakeDescendM sends the crowd off, after which it goes Away and disables
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCrowdScr : MonoBehaviour
{
    public enum Staters { Away, Rising, Idle, Excited, Leaving };
    public enum OverModes { Old, New };
    public enum Oppacities { Solid, Transparent };
    public int GuiDepth;
    public Color GuiColor;
    private Matrix4x4 Matrixt;
    public AnimationCurve Curver;
    public float[] MinTimers;
    public float[] MaxTimers;
    public float[] BaseOffsitters;
    public float[] JumpOffsitters;
    public float[] JumpOffsittersHolder;
    public float[] Zeroes;
    public int[] RepsCounter;
    public int[] RepsHolder;
    public Oppacities CurrOppacity;
    public Staters CurrState;
    public OverModes OverMode;
    /// <summary>
    /// Tuning values are read by fixed index: 0-1 start drop, 2 rise and leave speed, 3-8 excited
    /// jump height, duration and delay, 9-10 fade floor and rate, 11-18 placement, count and size
    /// jitter, 19-24 idle jumps, 25-26 repeat counts.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<IconAndRectBuild> Audience = new List<IconAndRectBuild>();
    public List<CrowdDrawerBuilder> Crowd = new List<CrowdDrawerBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Awake()
    {
        OverMode = OverModes.New;
        int taker = 0;
        // Crowd size is a random float between Values[13] and Values[14], rounded; e.g. a range of
        // 8 to 12 yields 8 to 12 members.
        int maybe = (Mathf.RoundToInt(Random.Range(Values[13].ParamValue, Values[14].ParamValue)));
        Crowd.Clear();
        for (int i = 0; i < maybe; i++)
        {
            // taker is used as an index into Audience, so Audience must be non-empty and the
            // result must fall inside it.
            taker = Trackingtong.RandomizerMethod(Audience.Count, 0, Audience.Count * 4000, 0);
            Crowd.Add(new CrowdDrawerBuilder());
            Crowd[i].Spritter = Audience[taker].Texturer;
            // x comes from Values[11..12] and y from Values[17..18]; the width is the icon width,
            // negated when the second randomizer call is non-zero (never for the first member),
            // plus up to ±Values[15]; the height is the icon height plus up to ±Values[16].
            Crowd[i].DrawRect = new Rect(Random.Range(Values[11].ParamValue, Values[12].ParamValue), Random.Range(Values[17].ParamValue, Values[18].ParamValue), Audience[taker].Recter.width * (i == 0 ? 1.0f : Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0 ? 1.0f : -1.0f) + Random.Range(-Values[15].ParamValue, Values[15].ParamValue), Audience[taker].Recter.height + Random.Range(-Values[16].ParamValue, Values[16].ParamValue));
        }
    }

    void OnEnable()
    {
        // Opacity is reset to full on each enable, since an earlier Transparent fade may have left
        // it lower.
        GuiColor.a = 1.0f;
        // All per-member arrays are rebuilt at Crowd's current size and share its indices; Unity
        // runs Awake before OnEnable, so Crowd is already filled.
        Zeroes = new float[Crowd.Count];
        MinTimers = new float[Crowd.Count];
        MaxTimers = new float[Crowd.Count];
        BaseOffsitters = new float[Crowd.Count];
        JumpOffsitters = new float[Crowd.Count];
        JumpOffsittersHolder = new float[Crowd.Count];
        RepsHolder = new int[Crowd.Count];
        RepsCounter = new int[Crowd.Count];
        for(int i = 0; i < Crowd.Count; i++)
        {
            Zeroes[i] = 0f;
            JumpOffsitters[i] = 0f;
            JumpOffsittersHolder[i] = 0f;
            // Each member starts pushed down by a random amount in [Values[0], Values[1]]; since
            // IMGUI y grows downward, shrinking this offset to 0 makes the member rise.
            BaseOffsitters[i] = Random.Range(Values[0].ParamValue, Values[1].ParamValue);
        }
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Rising;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.color = GuiColor;
        GUI.matrix = Matrixt;
        switch (CurrState)
        {
            case Staters.Rising:
                BaseCrowdDrawerM(BaseOffsitters);
                break;
            case Staters.Idle:
                switch (OverMode)
                {
                    case OverModes.Old:
                        BaseCrowdDrawerM(Zeroes);
                        break;
                    case OverModes.New:
                        // New mode draws idle jumps on top of the base offset, while Old mode
                        // draws every member at rest with zero offset.
                        float[] Jumpies = new float[JumpOffsitters.Length];
                        for (int i = 0; i < Jumpies.Length; i++)
                        {
                            Jumpies[i] = JumpOffsitters[i] + BaseOffsitters[i];
                        }
                        BaseCrowdDrawerM(Jumpies);
                        break;
                }
                break;
            case Staters.Excited:
                float[] Staggies = new float[JumpOffsitters.Length];
                for (int i = 0; i < Staggies.Length; i++)
                {
                    Staggies[i] = JumpOffsitters[i] + BaseOffsitters[i];
                }
                BaseCrowdDrawerM(Staggies);
                break;
            case Staters.Leaving:
                BaseCrowdDrawerM(BaseOffsitters);
                break;
        }
    }

    /// <summary>
    /// Draws each member with its y shifted by the matching POffset entry, so the array must be at
    /// least as long as Crowd.
    /// </summary>
    private void BaseCrowdDrawerM(float[] POffset)
    {
        for (int i = 0; i < Crowd.Count; i++)
        {
            GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(
                    new Rect(Crowd[i].DrawRect.x, Crowd[i].DrawRect.y + POffset[i], Crowd[i].DrawRect.width, Crowd[i].DrawRect.height)
                    ), Crowd[i].Spritter, ScaleMode.ScaleToFit);
        }
    }

    private void UberM()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch (CurrState)
        {
            case Staters.Away:
                break;
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Idle:
                IdleM();
                break;
            case Staters.Excited:
                ExcitedM();
                break;
            case Staters.Leaving:
                LeavingM();
                break;
        }
        // The fade runs every frame whatever the crowd state is.
        ColorMakingM();
    }

    private void IdleM()
    {
        if(Input.GetKeyDown(KeyCode.Alpha9))
        {
            MakeExcitedM();
        }
        switch (OverMode)
        {
            case OverModes.Old:
                break;
            case OverModes.New:
                float TimeTime = Time.time;
                for (int i = 0; i < Crowd.Count; i++)
                {
                    // Fresh timers are 0, so each member schedules a jump on its first idle frame;
                    // between windows InverseLerp clamps to 0, so the offset holds Curver(0) while
                    // waiting for the start.
                    if (TimeTime > MaxTimers[i])
                    {
                        JumpOffsittersHolder[i] = Random.Range(Values[21].ParamValue, Values[22].ParamValue);
                        MinTimers[i] = TimeTime + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
                    }
                    else
                    {
                        JumpOffsitters[i] = JumpOffsittersHolder[i] * Curver.Evaluate(Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeTime));
                    }
                }
                break;
        }
    }

    private void ColorMakingM()
    {
        switch (CurrOppacity)
        {
            case Oppacities.Solid:
                // Alpha rises by Values[10] per second until it reaches 1, or falls to the
                // Values[9] floor, and may pass either bound by up to one frame's step.
                if(GuiColor.a < 1.0f)
                {
                    GuiColor.a += Values[10].ParamValue * Time.deltaTime;
                }
                break;
            case Oppacities.Transparent:
                if (GuiColor.a > Values[9].ParamValue)
                {
                    GuiColor.a -= Values[10].ParamValue * Time.deltaTime;
                }
                break;
        }
    }

    /// <summary>
    /// Moves every offset back toward Values[0] at Values[2] per second and clamps it there; once
    /// all members arrive the crowd goes Away and Update stops.
    /// </summary>
    private void LeavingM()
    {
        bool Finishy = true;
        for (int i = 0; i < BaseOffsitters.Length; i++)
        {
            if (BaseOffsitters[i] < Values[0].ParamValue)
            {
                BaseOffsitters[i] += Values[2].ParamValue * Time.deltaTime;
                Finishy = false;
            }
            else
            {
                BaseOffsitters[i] = Values[0].ParamValue;
            }
        }
        if (Finishy)
        {
            CurrState = Staters.Away;
            enabled = false;
        }
    }

    /// <summary>
    /// Only acts from Idle or Excited, so calls during Rising or Leaving are ignored, and a call
    /// while Excited restarts every member's jumps.
    /// </summary>
    public void MakeExcitedM()
    {
        if (CurrState == Staters.Idle || CurrState == Staters.Excited)
        {
            float TimeTime = Time.time;
            switch (OverMode)
            {
                case OverModes.Old:
                    for (int i = 0; i < Crowd.Count; i++)
                    {
                        JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                        MinTimers[i] = TimeTime + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                    }
                    CurrState = Staters.Excited;
                    break;
                case OverModes.New:
                    float Waitter = 0.0f;
                    for (int i = 0; i < Crowd.Count; i++)
                    {
                        RepsCounter[i] = 0;
                        // Each member gets a random whole number of extra jumps between Values[25]
                        // and Values[26].
                        RepsHolder[i] = Mathf.RoundToInt(Random.Range(Values[25].ParamValue, Values[26].ParamValue));
                        // Waitter is how far the member was through its previous window, 0 to 1,
                        // and scales the new start delay; e.g. halfway through halves the delay,
                        // and a closed window (1) gets the full delay.
                        Waitter = Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeTime);
                        JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                        MinTimers[i] = TimeTime + Random.Range(Values[7].ParamValue, Values[8].ParamValue) * Waitter;
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                    }
                    CurrState = Staters.Excited;
                    break;
            }
        }
    }

    public void MakeDescendM()
    {
        CurrState = Staters.Leaving;
    }

    private void ExcitedM()
    {
        float TimeTime = Time.time;
        bool Finishy = true;
        for (int i = 0; i < JumpOffsittersHolder.Length; i++)
        {
            JumpOffsitters[i] = JumpOffsittersHolder[i] * Curver.Evaluate(Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeTime));
            switch (OverMode)
            {
                case OverModes.Old:
                    // Old mode leaves Excited only after every member's window has closed.
                    if (MaxTimers[i] > TimeTime)
                    {
                        Finishy = false;
                    }
                    break;
                case OverModes.New:
                    // A member whose window has closed gets a new jump while repeats remain; e.g.
                    // RepsHolder 2 gives 3 jumps in all. Excited ends only when every member is
                    // closed with no repeats left.
                    if (MaxTimers[i] < TimeTime)
                    {
                        if (RepsCounter[i] < RepsHolder[i])
                        {
                            JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                            MinTimers[i] = TimeTime + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
                            MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                            RepsCounter[i]++;
                            Finishy = false;
                        }
                    }
                    else
                    {
                        Finishy = false;
                    }
                    break;
            }
        }
        if (Finishy)
        {
            CurrState = Staters.Idle;
        }
    }

    /// <summary>
    /// Lowers each offset by Values[2] per second and clamps it at 0; e.g. a drop of 120 at speed
    /// 60 takes about 2 seconds. Idle begins once every member is at 0.
    /// </summary>
    private void RisingM()
    {
        bool Finishy = true;
        for (int i = 0; i < BaseOffsitters.Length; i++)
        {
            if (BaseOffsitters[i] > 0.0f)
            {
                BaseOffsitters[i] -= Values[2].ParamValue * Time.deltaTime;
                Finishy = false;
            }
            else
            {
                BaseOffsitters[i] = 0.0f;
            }
        }
        if (Finishy)
        {
            CurrState = Staters.Idle;
        }
    }
}
