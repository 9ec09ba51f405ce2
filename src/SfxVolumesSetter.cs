/*
 * Fades every AudioSource on this object from zero toward a tenth of the saved SFXVolume
 * preference. Each frame SmoothDamp moves every source that is not yet exactly at the target, and
 * the first frame that finds all of them at the target disables the component.
 */
using UnityEngine;

public class SfxVolumesSetter : MonoBehaviour {

    private float SpeedHolder;
    private float SmothTime = 0.2f;
    public float TargetVol;
    private AudioSource[] Sources; 
    void Start()
    {
        Sources = GetComponents<AudioSource>();
        foreach (AudioSource SoundMaker in Sources)
        {
            SoundMaker.volume = 0;

        }

        TargetVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
        this.enabled = true;
    }
    void Update()
    {
        bool Checkator = true; 
        foreach (AudioSource SoundMaker in Sources)
        {
            if (SoundMaker.volume == TargetVol)
            {
                continue; 
            }
           
            SoundMaker.volume = Mathf.SmoothDamp(

                SoundMaker.volume, TargetVol,
                 ref SpeedHolder, SmothTime);
            Checkator = false; 
         }
        
        if (Checkator == true)
        {
            this.enabled = false;
        }
    }
}
