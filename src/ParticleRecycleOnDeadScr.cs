/*
 * Returns its object to ObjectPool once its ParticleSystem is no longer alive, optionally
 * replaying the system on each enable.
 */
using UnityEngine;

public class ParticleRecycleOnDeadScr : MonoBehaviour
{
    public bool PlayParticlerOnEnable;

    void Awake()
    {
        if (GetComponent<ParticleSystem>())
        {
            if (GetComponent<ParticleSystem>().emission.burstCount > 0)
            {
                ParticleSystem.Burst Fueguiix;
                Fueguiix = new ParticleSystem.Burst();
                // Each burst is forced to fire with probability 1 for a single cycle; Burst is a
                // struct, so the edited copy must be written back with SetBurst.
                for (int FuegoN = 0; FuegoN < GetComponent<ParticleSystem>().emission.burstCount; FuegoN++)
                {
                    Fueguiix = GetComponent<ParticleSystem>().emission.GetBurst(FuegoN);
                    Fueguiix.probability = 1;
                    Fueguiix.cycleCount = 1;
                    GetComponent<ParticleSystem>().emission.SetBurst(FuegoN, Fueguiix);
                }
            }
        }
    }

    private void OnEnable()
    {
        if (PlayParticlerOnEnable)
        {
            GetComponent<ParticleSystem>().Play();
        }
    }
    void Update()
    {
        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            ObjectPool.Recycle(transform);
        }
    }
}
