/*
 * Runs a timed attack sequence that an external fight manager drives, with Update routing to one
 * handler per state. The object waits, rises, waits for the player to fight, plays a windup, then
 * blows particles and a looped sound for a set time. During the blow, a call to MrStitchesHitM
 * from outside slides MrStitches along x. When the blow ends, MrStitches is marked defeated, the
 * object holds for a while, then sinks back to its start height and deactivates itself. Values[0]
 * is reused as the current deadline, Values[1] holds the hit time and Values[6] the push start x.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalSideSalseroScr : MonoBehaviour
{
    /// <summary>
    /// The explicit numbers give the states these values: Rising 0, RiseHolding 1, AttackHolding 2,
    /// BlowPrepping 7, Blowing 3, AfterAttackHold 4, Descending 5 and Done 6. Unity stores enum
    /// fields as ints, so renumbering changes the state saved in scenes.
    /// </summary>
    public enum Staters
    {
        Rising,
        RiseHolding,
        AttackHolding,
        BlowPrepping = 7,
        Blowing = 3,
        AfterAttackHold,
        Descending,
        Done
    }
    public FinalSideSalseroScr.Staters CurrState;

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public FinalFightSalseroScr Manager;

    tk2dSprite Spritter;
    /// <summary>
    /// Start height, recorded in Start; descending stops once the object drops below it.
    /// </summary>
    float BaseY;
    tk2dSpriteAnimator Minator;
    public ParticleSystem Particler;

    GameObject MrStitches;

    public bool Hitted;

    void Start()
    {
        BaseY = transform.position.y;
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        MrStitches = Manager.MrStitches;
        Particler.Stop(); Particler.Clear();

        Minator.Play(Anims[0].Text);
        // Sets the delay before rising, for example spawned at t=3 with Values[4]=2 so that rising
        // begins after t=5.
        Values[0].ParamValue = Time.time + Values[4].ParamValue;

        CurrState = Staters.RiseHolding;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch(CurrState)
        {
            case Staters.Rising:                RisingM(); break;
            case Staters.RiseHolding:           RiseHoldingM(); break;
            case Staters.AttackHolding:         AttackHoldingM(); break;
            case Staters.BlowPrepping:          BlowPreppingM(); break;
            case Staters.Blowing:               BlowingM(); break;
            case Staters.AfterAttackHold:       AfterAttackHoldM(); break;
            case Staters.Descending:            DescendingM(); break;
            case Staters.Done:                  break;
        }
    }

    void DescendingM()
    {
        // Uses a strict less-than against BaseY, so the object finishes up to one frame's movement
        // below its start height.
        if(transform.position.y < BaseY)
        {
            CurrState = Staters.Done;
            gameObject.SetActive(false);
        }
        else
        {
            // Sinks at the same speed, Values[2], that RisingM uses to climb.
            transform.Translate(- Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }
    }

    void AfterAttackHoldM()
    {
        if(Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.Descending;
        }
    }

    void BlowingM()
    {
        // Values[0] here is the blow deadline set in PreppingDelgator, Time.time plus Values[5].
        if(Time.time > Values[0].ParamValue)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Particler.Stop();

            MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
            Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageDroppingSoundM();
            // The impact effect is offset 0.01 along negative z so it does not share the sprite's
            // exact depth.
            Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position - Vector3.forward * 0.01f);
            tk2dSprite ThoseSpritesDahh = MrStitches.GetComponent<tk2dSprite>();
            ThoseSpritesDahh.FlipX = ! ThoseSpritesDahh.FlipX;

            Minator.Play(Anims[0].Text);
            // Reuses Values[0] as the deadline for the after-attack hold, which lasts Values[8]
            // seconds.
            Values[0].ParamValue = Time.time + Values[8].ParamValue;

            Manager.Explorer.left = true; Manager.Explorer.right = false;

            CurrState = Staters.AfterAttackHold;
        }
        else
        {
            if(! Hitted) { }
            else
            {
                // Gives the push progress from the hit time to the blow deadline, clamped to 0..1;
                // for example, hit at t=10, deadline 12 and now 11 gives 0.5, so MrStitches sits
                // halfway between the x it had when hit (Values[6]) and Values[7].
                float LerpValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
                Vector3 LocalPos = MrStitches.transform.position;
                MrStitches.transform.position = new Vector3(Mathf.Lerp(Values[6].ParamValue, Values[7].ParamValue, LerpValue), LocalPos.y, LocalPos.z);
            }
        }
    }

    /// <summary>
    /// Called from outside while blowing. It records the push start time and x that BlowingM
    /// interpolates from, and sets the player's state to Interacting.
    /// </summary>
    public void MrStitchesHitM()
    {
        Values[1].ParamValue = Time.time;
        Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
        Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
        Manager.Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        Values[6].ParamValue = MrStitches.transform.position.x;
        Hitted = true;
    }

    void BlowPreppingM()
    {
        // Assigning, not adding, the completion callback means repeating this every frame in this
        // state registers it only once; it fires when the windup clip started in AttackHoldingM
        // finishes.
        Minator.AnimationCompleted = PreppingDelgator;
    }
    void PreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Starts the blow window of Values[5] seconds, which also bounds how long MrStitches can
        // be pushed.
        Values[0].ParamValue = Time.time + Values[5].ParamValue;
        Minator.Play(Anims[2].Text);
        Particler.Play();
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
        CurrState = Staters.Blowing;
    }

    void AttackHoldingM()
    {
        // Stays in this state until the player's movement script reports Fighting.
        if(Manager.Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            Minator.Play(Anims[1].Text);
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
            CurrState = Staters.BlowPrepping;
        }
    }

    void RiseHoldingM()
    {
        if(Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.Rising;
        }
    }

    void RisingM()
    {
        // Values[3] is the top height; the climb stops on the first frame the object is above it.
        if(transform.position.y > Values[3].ParamValue)
        {
            CurrState = Staters.AttackHolding;
        }
        else
        {
            transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
         }
    }

}
