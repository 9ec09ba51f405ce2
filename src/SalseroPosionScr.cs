/*
 * Tints a tk2d sprite toward TargetColor while a particle system runs, holds the tint for
 * PoisonTime seconds, then fades back to white and disables itself once the particles have died
 * out. Update drives a three-state machine, ExtendM lets a repeat hit prolong or restart the
 * effect, and InstaKillM cuts it short.
 */
using UnityEngine;

public class SalseroPosionScr : MonoBehaviour
{
    private tk2dSprite Spritter;
    public Color TargetColor;
    public float LerpSpeed;
    public float PoisonTime;
    private float TimeHolder;
    public ParticleSystem Particler;
    public enum Staters
    {
        FadingIn,
        Holding,
        FadingOut
    };
    public Staters CurrState;

    void OnEnable()
    {
        if(Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        // Stop, Clear and Play restart the particles from empty, so leftovers from a previous run
        // don't carry over.
        Particler.Stop();
        Particler.Clear();
        Particler.Play();
        CurrState = Staters.FadingIn;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.FadingIn: FadingInM();
                break;
            case Staters.Holding: HoldingM();
                break;
            case Staters.FadingOut: FadingOutM();
                break;
        }
    }

    public void InstaKillM()
    {
        Particler.Stop();
        this.enabled = false;
    }

    public void ExtendM()
    {
        // In Holding only the deadline moves to now plus PoisonTime. In FadingOut the particles
        // restart and the tint fades back in. During FadingIn nothing is needed, because the
        // deadline is set when the target color is reached.
        if(CurrState == Staters.Holding)
        {
            TimeHolder = Time.time + PoisonTime;
        }
        else if(CurrState == Staters.FadingOut)
        {
            Particler.Play();
            CurrState = Staters.FadingIn;
        }
    }

    void FadingOutM()
    {
        // Disabling waits for two things: the sprite must reach white and every particle must have
        // expired.
        if (Spritter.color == Color.white)
        {
            if(!(Particler.IsAlive() == true))
            {
                this.enabled = false;
            }
        }
        else
        {
            // Lerp closes a fixed fraction of the gap each frame, so the speed depends on frame
            // rate. With LerpSpeed 0.1, each frame covers 10% of the remaining distance.
            Spritter.color = Color.Lerp(Spritter.color, Color.white, LerpSpeed);
        }
    }

    void HoldingM()
    {
        if(Time.time > TimeHolder)
        {
            Particler.Stop();
            CurrState = Staters.FadingOut;
        }
    }

    void FadingInM()
    {
        if(Spritter.color == TargetColor)
        {
            TimeHolder = Time.time + PoisonTime;
            CurrState = Staters.Holding;
        }
        else
        {
            Spritter.color = Color.Lerp(Spritter.color, TargetColor, LerpSpeed);
        }
    }
}
