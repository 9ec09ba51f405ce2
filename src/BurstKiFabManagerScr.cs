using UnityEngine;

/// <summary>
/// The burst particle fab ("Burst Particler Objt"): stays on the player with KiParticles playing
/// while the player is bursting; Explore_Movement calls PlayBeatParticler on each beat hit to rain
/// BeatParticler around the player. When bursting ends both stop and the fab is recycled, as
/// BurstLightFabManagerScr recycles its light.
/// </summary>
public class BurstKiFabManagerScr : MonoBehaviour {

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public ParticleSystem KiParticles;
    public ParticleSystem BeatParticler;
    // Set once the player is seen bursting, so a fab spawned just before the burst state is set
    // is not recycled at once.
    private bool SawBurst;

    void OnEnable()
    {
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        transform.position = PlayerS.transform.position;
        SawBurst = false;
        KiParticles.Play();
    }

    void Update()
    {
        transform.position = PlayerS.transform.position;
        bool Bursting = Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting;
        if (Bursting)
        {
            SawBurst = true;
        }
        else if (SawBurst)
        {
            KiParticles.Stop();
            BeatParticler.Stop();
            ObjectPool.Recycle(transform);
        }
    }

    public void PlayBeatParticler()
    {
        BeatParticler.Play();
    }
}
