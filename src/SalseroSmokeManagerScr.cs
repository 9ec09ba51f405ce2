/*
 * Spawns pooled smoke prefabs at random points inside a spawn box while the count of active
 * objects carrying SearchTag stays below MaxSmokes. Update spawns one smoke after a random wait
 * between MinWaitTime and MaxWaitTime. SpawnSmokeOnDispM is called by SalseroSmokeScr when a smoke
 * fades out, and it spawns a replacement without checking the cap. Each new smoke is sent toward
 * the middle of the box, so it drifts across it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SalseroSmokeManagerScr : MonoBehaviour
{
    public int MaxSmokes;
    public Component[] SmokeFabs;
    public GameObject BackSalserissimo;

    public float MinSpawnX;
    public float MaxSpawnX;
    private float MiddleX;

    public float MinSpawnY;
    public float MaxSpawnY;

    public float OffsetFromSalsero;

    public float MinWaitTime = 0.1f; 
    public float MaxWaitTime = 0.4f;
    private float MaxTimeHolder;

    public string SearchTag = "Silver Key";

    private bool CreatedPools;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnEnable()
    {
        if (CreatedPools == false)
        {
            // MiddleX splits the box for direction. With MinSpawnX -10 and MaxSpawnX 10 it is 0,
            // so a smoke spawned at x 3 goes left.
            MiddleX = (MinSpawnX + MaxSpawnX) / 2;
            for (int i = 0; i < SmokeFabs.Length; i++)
            {
                // Each prefab gets its pool before any Spawn call uses it.
                ObjectPool.CreatePool(SmokeFabs[i]);
            }
        }
        MaxTimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
    }

    IEnumerator WaitToSpawnSmoke()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject[] Taggeds = GameObject.FindGameObjectsWithTag(SearchTag);

        if (Taggeds.Length < MaxSmokes)
        {
            Vector3 RandPos = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY), BackSalserissimo.transform.position.z - Random.Range(0f, OffsetFromSalsero));
            int RandSmokeInt = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);
            var Smoke = ObjectPool.Spawn(SmokeFabs[RandSmokeInt], RandPos);
            if (RandPos.x >= MiddleX)
            {
                Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
            }
            else
            {
                Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
            }
            StartCoroutine(WaitToSpawnSmoke());
        }
    }

    public void SpawnSmokeOnDispM()
    {
        // The z value lies between BackSalserissimo's z and that value minus OffsetFromSalsero, so
        // smokes spread in depth relative to it.
        Vector3 RandPos = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY), BackSalserissimo.transform.position.z - Random.Range(0f, OffsetFromSalsero));
        int RandSmokeInt = 0;
        // With a single prefab, the index stays at 0 and the randomizer is skipped.
        if (SmokeFabs.Length > 1)
        {
            // The randomizer's result indexes SmokeFabs directly.
            RandSmokeInt = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);
        }
        else
        {
            RandSmokeInt = 0;
        }

        var Smoke = ObjectPool.Spawn(SmokeFabs[RandSmokeInt], RandPos);
        if (RandPos.x >= MiddleX)
        {
            Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
        }
        else
        {
            Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
        }
    }

    void Update()
    {
        if(Time.time > MaxTimeHolder)
        {
            // FindGameObjectsWithTag returns only active objects, so only active objects with the
            // tag count toward MaxSmokes.
            GameObject[] Taggeds = GameObject.FindGameObjectsWithTag(SearchTag);

            if (Taggeds.Length < MaxSmokes)
            {
                Vector3 RandPos = new Vector3(Random.Range(MinSpawnX, MaxSpawnX), Random.Range(MinSpawnY, MaxSpawnY), BackSalserissimo.transform.position.z - Random.Range(0f, OffsetFromSalsero));
                int RandSmokeInt = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);
                var Smoke = ObjectPool.Spawn(SmokeFabs[RandSmokeInt], RandPos);
                if (RandPos.x >= MiddleX)
                {
                    Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
                }
                else
                {
                    Smoke.GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
                }
                // The next wait is drawn only after a spawn. While at the cap, the check repeats
                // every frame, so a new smoke appears as soon as the count drops.
                MaxTimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
            }
        }
    }
}
