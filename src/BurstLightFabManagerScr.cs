/*
 * Keeps the object on the player and ramps the intensity of the Light on FrontLight around a
 * burst. Appearing raises intensity from 0 to slot 5 over slot 3 seconds and then enables the
 * LightWanerScr on FrontLight. Waning lasts while the player is fighting in the Bursting battle
 * state. Fading disables the waner, lowers intensity from slot 5 to 0 over slot 4 seconds, then
 * recycles the object. Slots 1 and 0 hold the start and end time of the current ramp, and slot 2
 * holds the current time; LightLerpingM turns these into progress.
 */
using UnityEngine;
using System.Collections.Generic;


public class BurstLightFabManagerScr : MonoBehaviour {

    public enum Staters
    {
        Appearing,
        Waning,
        Fading
    }

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Staters CurrState;
    public GameObject FrontLight;

    void OnEnable()
    {
        if(Explorer == null)
        {
            // The player lookup runs only on the first enable, and pooled reuses keep the same
            // reference.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        transform.position = PlayerS.transform.position;
        // Slot 2 is set first because slots 1 and 0 derive from it, giving an Appearing window
        // from now to now plus slot 3.
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        this.CurrState = Staters.Appearing;
    }
    void Update()
    {
        Values[2].ParamValue = Time.time;
        transform.position = PlayerS.transform.position;
        switch (CurrState) {
          case (Staters.Appearing): {
              AppearingM();
              break;
          }

          case (Staters.Waning): {
              WanningM();
              break;
          }

          case (Staters.Fading): {
              DisappearingM();
              break;
          }
      }
    }
    private void DisappearingM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            ObjectPool.Recycle(transform);
        }
        else
        {
            LightLerpingM(FrontLight.GetComponent<Light>(), Values[5].ParamValue, 0);
        }
    }

    private void WanningM()
    {
        // The condition holds whenever the player is not fighting, or is fighting outside the
        // Bursting battle state. It then opens a new window from now to now plus slot 4 and
        // disables the waner before Fading drives the intensity.
        if((Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting) || Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            FrontLight.GetComponent<LightWanerScr>().enabled = false;
            this.CurrState = Staters.Fading;

        }
    }

    private void AppearingM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            FrontLight.GetComponent<LightWanerScr>().enabled = true;
            this.CurrState = Staters.Waning;
        }
        else
        {
            LightLerpingM(FrontLight.GetComponent<Light>(), 0, Values[5].ParamValue);
        }
    }


    private void LightLerpingM(Light ToMod, float From, float To)
    {
        // InverseLerp clamps progress to 0..1, so intensity stays between From and To. E.g. a
        // window from 10 to 12 at time 11 gives 0.5, and fading from 4 to 0 that sets intensity 2.
        ToMod.intensity = Mathf.Lerp(From, To, Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue ,Values[2].ParamValue));
    }
}
