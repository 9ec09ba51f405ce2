/*
 * Animates an object's scale through grow, hold and shrink phases of random length each time it is
 * enabled, then deactivates it. OnEnable picks one of three end shapes and times the growing
 * phase. Each Update first refreshes the current time and phase progress, then runs the current
 * phase, which lerps the scale by that progress and, once its end time passes, times the next
 * phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverheadspriteDisabler : MonoBehaviour
{
    public enum Staters
    {
        Growing,
        Holding,
        Shrinking
    }
    public Staters CurrState;
    public float Timer;
    public Vector3 StartSize;
    public Vector3 MaxSize;
    Vector3 FinalSizer;
    /// <summary>
    /// Indices: 0 is the phase end time, 1 the phase start, 2 the current time and 3 the progress
    /// from 0 to 1; 4 and 5 bound the grow and shrink durations, and 6 and 7 bound the hold
    /// duration.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    IEnumerator DispTimer()
    {
        yield return new WaitForSeconds(Timer);
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        transform.localScale = StartSize;
        // Integer Range excludes 15000: 0 to 5000 flattens y, 5001 to 10000 flattens x, and 10001
        // to 14999 shrinks to zero.
        int FinalSpecifier = UnityEngine.Random.Range(0,15000);
        if (FinalSpecifier <=5000)
        {
            FinalSizer = new Vector3(MaxSize.x, 0, MaxSize.z);
        }
        if (FinalSpecifier <= 10000)
        {
            if (FinalSpecifier > 5000)
            {
                FinalSizer = new Vector3(0, MaxSize.y, MaxSize.z);
            }
        }
        else
        {
            FinalSizer = Vector3.zero;
        }

        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue
            + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        CurrState = Staters.Growing;
    }

    private void Update()
    {
        LerperM();
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
            default:
                break;
        }
    }

    private void ShrinkingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.localScale = Vector3.Lerp(MaxSize, FinalSizer, Values[3].ParamValue);
        }
    }

    /// <summary>
    /// Holding leaves the scale as the last growing frame set it.
    /// </summary>
    private void HoldingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue
                + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            CurrState = Staters.Shrinking;
        }
    }

    private void GrowingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue
                + UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            CurrState = Staters.Holding;
        }
        else
        {
            transform.localScale = Vector3.Lerp(StartSize, MaxSize, Values[3].ParamValue);
        }
    }

    void LerperM()
    {
        Values[2].ParamValue = Time.time;
        // InverseLerp clamps to 0..1. Example: start 2, end 2.5 and time 2.25 give 0.5, so the
        // scale is halfway.
        Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
    }
}
