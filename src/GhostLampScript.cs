using UnityEngine;

/// <summary>
/// A lamp Mr Handy's candle trades fire with. An Off lamp touched by Mr Handy with a lit candle
/// turns On; an On lamp touched by Mr Handy with a burnt-out candle relights the candle to full
/// and is left Smoked for good. DarknessKillerByCandles waits for all its lamps On,
/// MirrorsRoomManagerScr counts Smoked lamps, CandlePlatScr frees its platform once the lamp is
/// Smoked.
/// </summary>
public class GhostLampScript : MonoBehaviour
{
    public enum LampStates { Off, On, Smoked }
    public LampStates CurrLampState;

    public GameObject FireObjt;
    public ParticleSystem SmokeParticles;
    public AudioClip LittingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        FireObjt.SetActive(CurrLampState == LampStates.On);
    }

    /// <summary>
    /// Matches only the object named exactly "Mr Handy", as MrHandyKillerTrigger does.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript HandyScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
            switch (CurrLampState)
            {
                case LampStates.Off:
                    if (HandyScr.CandleLifeTime > 0)
                    {
                        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, LittingSound);
                        FireObjt.SetActive(true);
                        CurrLampState = LampStates.On;
                    }
                    break;
                case LampStates.On:
                    if (HandyScr.CandleLifeTime <= 0)
                    {
                        // The candle's own CandleKillerMethod plays the lighting sound and shows
                        // its flame once the life is above zero.
                        HandyScr.CandleLifeTime = HandyScr.MaxCandleLife;
                        FireObjt.SetActive(false);
                        SmokeParticles.Play();
                        CurrLampState = LampStates.Smoked;
                    }
                    break;
            }
        }
    }
}
