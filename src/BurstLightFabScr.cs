/*
 * Drives a pooled Light behind the player whose intensity, and with it the volume of its
 * AudioSource, follows the player's animator. StartHold waits for entry 84 or 85 of
 * Explorer.Anims. Waning pulses intensity over each loop of the current clip through WaneCurve.
 * Fading eases intensity toward 0 and recycles below a threshold unless entry 80, 81, 84 or 85
 * plays again. Slots 0 and 1 hold the end and start time of one clip loop, slot 2 the current
 * time, and slot 10 the intensity Waning eases toward. UnAnim is set by StartHold and cleared by
 * the 80/81 branch and by Fading.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurstLightFabScr : MonoBehaviour 
{
    public enum Staters
    {
        StartHold,
        Waning,
        Fading
    }

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator Minator;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public bool UnAnim;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public AnimationCurve WaneCurve;
    public Staters CurrState;

    void OnEnable()
    {
        if (Explorer == null) {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            // Slot 11, the top volume, is 0.1 times the SFXVolume preference and is read only on
            // the first enable, so later changes to the preference don't reach pooled reuses.
            Values[11].ParamValue = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        UnAnim = false;
        // Intensity restarts at 0 on each spawn, so the volume computed from it also starts at 0.
        GetComponent<Light>().intensity = 0;
        transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[3].ParamValue);
        if(GetComponent<AudioSource>().clip != null)
        {
            GetComponent<AudioSource>().Play();
        }
        this.CurrState = Staters.StartHold;
	}
	void Update () 
    {
        switch(CurrState)
        {
            case (Staters.StartHold):
                {
                    StartHoldM();
                    break;
                }

            case (Staters.Waning):
                {
                    WaningM();
                    break;
                }

            case(Staters.Fading):
                {
                    FadingM();
                    break;
                }
        }
        WoomVolumerM();
	}

    private void WoomVolumerM()
    {
        // Volume tracks brightness. Intensity is mapped from 0..(slot 4 + slot 5) to 0..1 and then
        // to 0..slot 11; e.g. slots 4 and 5 of 2 each with intensity 2 give half of slot 11.
        // InverseLerp clamps, so brighter values don't raise volume further.
        float TempBritePoint = Mathf.InverseLerp(0, Values[4].ParamValue + Values[5].ParamValue, GetComponent<Light>().intensity);
        GetComponent<AudioSource>().volume = Mathf.Lerp(0, Values[11].ParamValue, TempBritePoint);
    }

    private void FadingM()
    {
        // Easing by the slot 8 fraction never reaches 0 exactly, so the slot 9 threshold below
        // ends the effect.
        GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, 0, Values[8].ParamValue);
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text))
        {
            UnAnim = false;
            this.CurrState = Staters.Waning;
        }
        else
        {
            if (GetComponent<Light>().intensity <= Values[9].ParamValue)
            {
                ObjectPool.Recycle(transform);
            }
        }
    }

    private void WaningM()
    {
        Values[2].ParamValue = Time.time;
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text))
        {
            if (UnAnim)
            {
                if (Values[2].ParamValue > Values[0].ParamValue)
                {
                    Values[2].ParamValue = Time.time;
                    Values[1].ParamValue = Values[2].ParamValue;
                    // A loop window lasts the clip's frame count divided by its fps; e.g. 24
                    // frames at 12 fps gives 2 seconds. A new window opens once the old one has
                    // passed.
                    Values[0].ParamValue = Values[1].ParamValue + Minator.CurrentClip.frames.Length / Minator.CurrentClip.fps;
                }
                else
                {
                    // Progress through the window is fed to WaneCurve and scaled by slot 5, and
                    // slot 10 becomes base intensity slot 4 plus that offset; e.g. a curve value
                    // of 0.5 with slot 5 at 2 and slot 4 at 1 gives a target of 2.
                    Values[6].ParamValue = WaneCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue)) * Values[5].ParamValue;
                    Values[10].ParamValue = Values[4].ParamValue + Values[6].ParamValue;
                }
            }
            else
            {
                // Without UnAnim, this branch only resets the window on each frame and leaves the
                // target in slot 10 as it is.
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Minator.CurrentClip.frames.Length / Minator.CurrentClip.fps;
            }
        }
        else if (Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text))
        {
            if (UnAnim)
            {
                // When the player switches to entry 80 or 81, the target drops back to the base
                // intensity. Clearing UnAnim makes this happen only on the first such frame.
                Values[10].ParamValue = Values[4].ParamValue;
                this.UnAnim = false;
            }
        }
        else
        {
            // Any other animation sends the light to Fading, and the easing after this if-chain
            // still runs on this frame.
            this.CurrState = Staters.Fading;
        }
        //Lerping Code
        GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, Values[10].ParamValue, Values[7].ParamValue);

    }


    private void StartHoldM()
    {
        // Only entries 84 and 85 start the effect. They open the first loop window and set UnAnim,
        // so Waning begins pulsing at once.
        if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text))
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Minator.CurrentClip.frames.Length / Minator.CurrentClip.fps;
            UnAnim = true;
            this.CurrState = Staters.Waning;
        }
    }
}
