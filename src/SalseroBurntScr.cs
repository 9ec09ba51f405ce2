/*
 * Tints a sprite for a timed effect with three states run from Update. On enable it restarts the
 * particles and lerps the sprite toward TargetColor, then holds for PoisonTime seconds. After that
 * it stops the particles and lerps back to white, disabling itself once the sprite is white and no
 * particles remain. ExtendM prolongs or revives the effect, and InstaKillM stops it at once.
 */
using UnityEngine;

public class SalseroBurntScr : MonoBehaviour {
    public enum Staters { FadingIn, Holding, FadingOut}

    private tk2dSprite Spritter;

    public Color TargetColor;
    public float LerpSpeed;

    public float PoisonTime;
    private float TimeHolder;

    public ParticleSystem Particler;

    public Staters CurrState;

	 void OnEnable () {

        if (Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }

        // Stop and Clear before Play make every enable restart the particle system from empty.
        Particler.Stop();
        Particler.Clear();
        Particler.Play();

        CurrState = Staters.FadingIn;
	}

    void Update () {
      
        switch(CurrState)
        {
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
        }
	}

    public void InstaKillM()
    {
        Particler.Stop();

        // Disabling stops Update, so the sprite keeps whatever tint it has at that moment.
        enabled = false;
    }

    /// <summary>
    /// In Holding, the timer restarts from now. In FadingOut, the particles restart and the tint
    /// fades back in. During FadingIn nothing changes, because the hold timer is set when the
    /// fade-in finishes.
    /// </summary>
    public void ExtendM()
    {
        if (CurrState == Staters.Holding)
        {
            TimeHolder = Time.time + PoisonTime;
        }
        else if (CurrState == Staters.FadingOut)
        {
            Particler.Play();

            CurrState = Staters.FadingIn;
        }
    }

    void FadingOutM()
    {
        if (Spritter.color == Color.white)
        {
            // The tint must be back to white and every remaining particle must have died before
            // the component turns itself off.
            if (!Particler.IsAlive())
            {
                enabled = false;
            }
        }
        else
            Spritter.color = Color.Lerp(Spritter.color, Color.white, LerpSpeed);

    }

    void HoldingM()
    {
        if (Time.time > TimeHolder)
        {
            Particler.Stop();

            CurrState = Staters.FadingOut;

        }
    }

    void FadingInM()
    {
        // Each frame the colour closes LerpSpeed of the remaining gap, for example 0.1 closes 10%
        // per frame. The hold starts once the colour compares equal to the target.
        if (Spritter.color == TargetColor)
        {
            TimeHolder = Time.time + PoisonTime;

            CurrState = Staters.Holding;
        }
        else
            Spritter.color = Color.Lerp(Spritter.color, TargetColor, LerpSpeed);
    }
}
