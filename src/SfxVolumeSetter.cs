/*
 * Fades this AudioSource from silence up to a tenth of the saved SFXVolume preference. Each frame
 * Update eases the volume with SmoothDamp; once the volume is within 0.01 of the target it snaps
 * exactly onto it and disables itself.
 */
using UnityEngine;

public class SfxVolumeSetter : MonoBehaviour {

   
 private float SpeedHolder; 
    private float SmothTime = 0.175f;
    public float TargetVol;
    void Awake()
    {
        GetComponent<AudioSource>().volume = 0; 
        TargetVol = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
        this.enabled = true; 
    }
    void Update()
    {
        if (GetComponent<AudioSource>().volume >= TargetVol - 0.01f && GetComponent<AudioSource>().volume <= TargetVol +0.01f)
        {
            GetComponent<AudioSource>().volume = TargetVol;
            this.enabled = false; 
        }
        else
        {
            GetComponent<AudioSource>().volume = Mathf.SmoothDamp (
                GetComponent<AudioSource>().volume, TargetVol,
                ref SpeedHolder, SmothTime);
        }

    }
}
