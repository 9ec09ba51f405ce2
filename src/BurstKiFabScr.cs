/*
 * Drives a pooled sprite placed behind the player whose alpha follows the player's animator. In
 * StartHold it waits until the player plays entry 84 or 85 of Explorer.Anims. In Waning it
 * flickers alpha toward a random target that is re-rolled at random intervals. In Fading it eases
 * alpha down and recycles itself below a threshold, or returns to Waning if entry 80, 81, 84 or 85
 * plays again. Values slot 1 holds the current time each frame, and the other slots hold ranges,
 * rates and deadlines. In every state it also spawns pooled ThunderFab copies at random intervals.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurstKiFabScr : MonoBehaviour 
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

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator MyMinator;
    public Component ThunderFab;

    void OnEnable()
    {
        // References are fetched only on the first enable, and later enables from the pool reuse
        // them. The ThunderFab pool is also created only here, so it is set up once per instance.
        if (Explorer == null) {
            ObjectPool.CreatePool<Component>(ThunderFab);
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            Spritter = GetComponent<tk2dSprite>();
            MyMinator = GetComponent<tk2dSpriteAnimator>();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // Each enable places the sprite Values[10] units opposite the player's forward direction;
        // e.g. a player at z 0 facing +z with Values[10] at 2 puts the sprite at z -2.
        transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[10].ParamValue);
        MyMinator.PlayFromFrame(0);
        this.CurrState = Staters.StartHold;
    }
    void Update()
    {
        // Slot 1 is written before any state method runs, so they and the thunder timer below all
        // read this frame's time.
        Values[1].ParamValue = Time.time;
        switch (CurrState) {
          case (Staters.StartHold): {
              StartHoldM();
              break;
          }

          case (Staters.Waning): {
              WaningM();
              break;
          }

          case (Staters.Fading): {
              FadingM();
              break;
          }
      }
        ThunderSpawningM();
    }
    private void ThunderSpawningM()
    {
        // Slot 13 is the next thunder deadline. After a spawn it moves forward by a random gap
        // between slots 11 and 12; e.g. time 10 with a range of 0.5 to 1.5 gives a deadline
        // between 10.5 and 11.5.
        if(Values[1].ParamValue > Values[13].ParamValue)
        {
            ObjectPool.Spawn(ThunderFab);
            Values[13].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        }
    }
    private void FadingM()
    {
        Color TempColor = Spritter.color;
        // Easing by a fixed fraction each frame approaches 0 without reaching it exactly, so the
        // slot 9 threshold below is what ends the fade.
        TempColor.a = Mathf.Lerp(TempColor.a, 0, Values[8].ParamValue);
        Spritter.color = TempColor;
        if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text))
        {
            this.CurrState = Staters.Waning;
        }
        else
        {
            if (TempColor.a <= Values[9].ParamValue)
            {
                ObjectPool.Recycle(transform);
            }
        }
    }
    private void WaningM()
    {
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text))
        {
            // Slot 0 is the deadline for re-rolling the flicker target in slot 6. Until it passes,
            // alpha moves the slot 7 fraction of the way toward slot 6 each frame.
            if (Values[1].ParamValue > Values[0].ParamValue)
            {
                Values[6].ParamValue = UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            }
            else
            {
                Color TempColor = Spritter.color;
                TempColor.a = Mathf.Lerp(TempColor.a, Values[6].ParamValue, Values[7].ParamValue);
                Spritter.color = TempColor;
            }

        }
        else
        {
            // Once none of the four entries plays, both branches set the state to Fading.
            if(Explorer.Over_State == Explore_Movement.Player_States.Tossed || (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged))
            {
                this.CurrState = Staters.Fading;
            }
            else
            {
                this.CurrState = Staters.Fading;
            }
        }
    }
    private void StartHoldM()
    {
        // Only entries 84 and 85 start the effect. The first target alpha and deadline are rolled
        // here, so Waning has valid slots 6 and 0 on its first frame.
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text))
        {
            Values[6].ParamValue = UnityEngine.Random.Range(Values[4].ParamValue,Values[5].ParamValue);
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue,Values[3].ParamValue);
            this.CurrState = Staters.Waning;
        }
    }
}
