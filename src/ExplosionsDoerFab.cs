/*
 * Spawns a burst of pooled explosion objects around this object's position at random intervals,
 * then returns itself to the pool. Each time it is enabled, the count is reset and a new random
 * total is picked.
 */
using KittyClasses;
using UnityEngine;
using Object = UnityEngine.Object;

public class ExplosionsDoerFab : MonoBehaviour
{
    private bool NotFirst;
    public Component ExplosionFab;
    private Vector3 SpawnVect;

    public int MinExplosions;
    public int MaxExplosions;
    private int ExplosionsLimitHolder;
    private int CurrExplosionsHolder;

    public float OffsetX;
    public float OffsetY;
    public float AdditerZ;
    public float MinPerBoomTime;
    public float MaxPerBoomTime;
    private float BoomTimeHolder;

    private void OnEnable()
    {
        // The pool for the explosion is created only on the first enable. Later re-spawns of this
        // object from the pool reuse it.
        if (!NotFirst)
        {
            ObjectPool.CreatePool(ExplosionFab);
            NotFirst = true;
        }

        SpawnVect.z = -.0025f;
        CurrExplosionsHolder = 0;
        // The int overload excludes the maximum, so Min 3 and Max 6 gives 3, 4 or 5 explosions.
        // Even a limit of 0 spawns one explosion, because the check runs after the spawn.
        ExplosionsLimitHolder = Random.Range(MinExplosions, MaxExplosions);
    }

    private void Update()
    {
        if (Time.time > BoomTimeHolder)
        {
            // Random X/Y offsets are taken within ±Offset. Z starts at -0.0025 and moves by
            // AdditerZ per explosion, so later ones sit progressively in front or behind.
            SpawnVect = new Vector3(Random.Range(-OffsetX, OffsetX), 
                Random.Range(-OffsetY, OffsetY), 
                SpawnVect.z + AdditerZ);
            ObjectPool.Spawn(ExplosionFab, transform.position + SpawnVect, Quaternion.Euler(Vector3.zero));
            CurrExplosionsHolder++;
            if (CurrExplosionsHolder >= ExplosionsLimitHolder)
            {
                ObjectPool.Recycle(transform);
            }
            else
            {
                // The delay before the next spawn is a random time between MinPerBoomTime and
                // MaxPerBoomTime. BoomTimeHolder is not reset on enable, so the first spawn can
                // happen on the first frame.
                BoomTimeHolder = Time.time + Random.Range(MinPerBoomTime, MaxPerBoomTime);
            }
        } 
    }
}
