/*
 * Shows one belt set at a time, switching to the next index every ChangeEveryScs seconds and
 * wrapping to 0 after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeltsManagerScr : MonoBehaviour
{
    public float ChangeEveryScs;
    float TimeHoldert;
    int Act;
    public GameObject[] TopBelts;
    public GameObject[] BottomBelts;
    public GameObject[] StringBelts;
    private void OnEnable()
    {
        TimeHoldert = Time.time + ChangeEveryScs;
    }
    private void Update()
    {
        if (Time.time > TimeHoldert)
        {
            // Example with three top belts: Act goes 1, 2, 0, 1. Act starts at 0, so the first
            // switch shows index 1.
            if (Act < TopBelts.Length -1)
            {
                Act++;
            }
            else
            {
                Act = 0;
            }
            DisableBut(Act);
            TimeHoldert = Time.time + ChangeEveryScs;
        }
    }
    /// <summary>
    /// Performs the same step as Update on a WaitForSeconds timer and restarts itself after each
    /// step.
    /// </summary>
    IEnumerator ChangerWaiter ()
    {

        yield return new WaitForSeconds(ChangeEveryScs);
        if (Act < TopBelts.Length -1)
        {
            Act++;
        }
        else
        {
            Act = 0;
        }
        DisableBut(Act);
        StartCoroutine(ChangerWaiter());
    }
    void DisableBut (int LeaveOn)
    {
        // BottomBelts and StringBelts must have at least as many entries as TopBelts, because all
        // three arrays are indexed together.
        for (int i = 0; i < TopBelts.Length; i++)
        {
            TopBelts[i].SetActive(false);
            BottomBelts[i].SetActive(false);
            StringBelts[i].SetActive(false);
            if (i == LeaveOn)
            {
                TopBelts[i].SetActive(true);
                BottomBelts[i].SetActive(true);
                StringBelts[i].SetActive(true);
            }
           
        }
    }
}
