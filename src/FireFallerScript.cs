/*
 * Rains pooled fire drops over an x span with random gaps, then hands control back to Greg.
 * OnEnable splits SpawnXs[0]..SpawnXs[1] into equal slots of a random width and marks some as
 * gaps, called windows, where no fire falls. Update then spawns one drop per frame at a random
 * point in an open slot, Drops times in all. After the last drop, a coroutine waits WaitTime, sets
 * Greg to fade and move, and deactivates this object. Re-enabling resets the counters and builds a
 * new pattern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireFallerScript : MonoBehaviour
{
    public Component FireFab;
    public int Drops;
    int Counter;
    public float[] SpawnXs;
    public float[] SpawnYs;
    public int MinWindows;
    public int MaxWindows;
    public float[] WindowsWidth;
    public int WindowChance;
    GameObject LastDrop;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<List<float>> AppearXs = new List<List<float>>();

    public GhostGregFightScript Greg;
    bool Ended;
    public float WaitTime;

    void Awake()
    {
        // Sets the prefab's volume to a tenth of the saved SFX volume before the pool is created
        // from it.
        float OverVol = 0.1f*PlayerPrefs.GetFloat("SFXVolume");
        FireFab.GetComponent<AudioSource>().volume = OverVol;
        ObjectPool.CreatePool<Component>(FireFab);
    }

    void OnEnable()
    {
        bool WindowFlag = true;
        Counter = 0;

        int AppearCounter = 0, WindowCounter = 0;
        // Unity's integer Random.Range excludes the maximum, so at most MaxWindows minus one
        // windows are made.
        int WindowsQuantity = Random.Range(MinWindows, MaxWindows);
        float StartX = SpawnXs[0];
        float WindowWidth = Random.Range(WindowsWidth[0], WindowsWidth[1]);
        bool IsOnWindowFlag = false;
        AppearXs.Clear();
        // Slot count is the span divided by the width, rounded; for example, a span of 10 with
        // width 2.4 gives 4 slots.
        for(int i = 0; i < Mathf.RoundToInt((SpawnXs[1]-SpawnXs[0]) / WindowWidth); i++)
        {

            // While windows remain, each open slot has a WindowChance percent chance of becoming a
            // window instead of being added to AppearXs.
            if(! IsOnWindowFlag)
            {
                if(WindowCounter < WindowsQuantity)
                {
                    if(Trackingtong.CheckIfPercentTrueM(WindowChance))
                    {
                        WindowCounter += 1;
                        IsOnWindowFlag = true;
                    }
                    else
                    {
                        AppearXs.Add(new List<float>());
                        AppearXs[AppearCounter].Add(StartX);
                        AppearXs[AppearCounter].Add(StartX + WindowWidth);
                        AppearCounter += 1;   
                    }
                }
                else
                {
                    AppearXs.Add(new List<float>());
                    AppearXs[AppearCounter].Add(StartX);
                    AppearXs[AppearCounter].Add(StartX + WindowWidth);
                    AppearCounter += 1;
                }
            }
            else
            {
                // WindowFlag is always true, so the slot right after a window is always added as
                // open and two windows are never adjacent.
                if(IsOnWindowFlag == WindowFlag)
                {
                    AppearXs.Add(new List<float>());
                    AppearXs[AppearCounter].Add(StartX);
                    AppearXs[AppearCounter].Add(StartX + WindowWidth);
                    AppearCounter += 1;
                    IsOnWindowFlag = false;
                }
            }

            StartX += WindowWidth;
        }
        Ended = false;
    }

    // Update is called once per frame
    void Update()
    {
        RainMethod();
    }

    void RainMethod()
    {
        int Coinstrict = 0;
        if(Counter < Drops)
        {
            // RainMethod needs AppearXs to hold at least one slot; Coinstrict is the slot index
            // used to pick the drop's x range.
            Coinstrict = Trackingtong.RandomizerMethod(AppearXs.Count, 0, AppearXs.Count * 1000, 0);
            ObjectPool.Spawn<Component>(FireFab, new Vector3(Random.Range(AppearXs[Coinstrict][0], AppearXs[Coinstrict][1]), Random.Range(SpawnYs[0], SpawnYs[1]), transform.position.z));
            // Only the final drop looks up a scene object by the prefab's clone name.
            if(Counter == Drops - 1)
            {
                LastDrop = GameObject.Find(FireFab.name + "(Clone)");
            }
            Counter += 1;
        }
        else if(! Ended)
        {
            StartCoroutine(WaitToMove());
            Ended = true;
        }
    }

    IEnumerator WaitToMove()
    {
        yield return new WaitForSeconds(WaitTime);
        Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
        Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
        this.gameObject.SetActive(false);
    }
}
