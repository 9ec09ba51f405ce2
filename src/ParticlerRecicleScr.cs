/*
 * Plays its particle system on each enable and returns the object to ObjectPool LifeTimer seconds
 * later, whatever the particles are doing.
 */
using UnityEngine;

public class ParticlerRecicleScr : MonoBehaviour
{
    float TimeHolder;
    public float LifeTimer;
    private void OnEnable()
    {
        GetComponent<ParticleSystem>().Play();
        TimeHolder = Time.time + LifeTimer;
    }
    void Update()
    {
        if (Time.time > TimeHolder)
        {
            ObjectPool.Recycle(transform);
        }
    }
}
