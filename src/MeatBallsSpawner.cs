/*
 * Spawns a pooled meatball each time a random delay between MinWaitTime and MaxWaitTime has
 * passed, starting as soon as the object is enabled. Normal spawns at the spawner's position;
 * LefterRighter alternates between x + OffsetX and x - OffsetX.
 */
using UnityEngine;
using System.Collections;

public class MeatBallsSpawner : MonoBehaviour
{
    public enum SpawnerTypes
    {
        Normal,
        LefterRighter
    }

    public Component MeatBaulls;
    public float MinWaitTime;
    public float MaxWaitTime;
    public float OffsetX;
    bool Dicter;
    public float SpecialZ;
    private bool Created;
    public SpawnerTypes SpawnType;

    void OnEnable()
    {
        if(!Created)
        {
            ObjectPool.CreatePool(MeatBaulls);
        }

        // The first spawn happens immediately; the random delay applies after it.
        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }

    IEnumerator SpawnerWaiter(float Waiter)
    {
        switch (SpawnType)
        {
            case SpawnerTypes.Normal:
                // A SpecialZ of zero selects the default depth.
                if (SpecialZ == 0)
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, -0.093f));
                }
                else
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, SpecialZ));
                }
                break;

            case SpawnerTypes.LefterRighter:
                // Dicter flips after each spawn, so spawns go to +OffsetX, then -OffsetX, and so
                // on.
                bool CachedBool = Dicter;
                if (!CachedBool)
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x + OffsetX, transform.position.y, -0.093f));
                    Dicter = true;
                }
                else if (CachedBool == true)
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x - OffsetX, transform.position.y, -0.093f));
                    Dicter = false;
                }
                break;
        }

        yield return new WaitForSeconds(Waiter);

        // Each cycle starts a fresh coroutine with a new random delay, and the current one then
        // ends.
        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }

   
}
