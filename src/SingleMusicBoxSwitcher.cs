/*
 * On each enable, finds the object tagged "MusicBox", sets its SceneType to SwitchTo, and starts
 * or stops its BeatSoul to match, clearing the beat flag when muting. Other scene types change
 * only SceneType. It then deactivates itself, so it acts once per activation.
 */
using UnityEngine;

public class SingleMusicBoxSwitcher : MonoBehaviour
{
    public MusicBoxScript.SceneTypes SwitchTo;

    private void OnEnable()
    {
        MusicBoxScript Boxer = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();
        Boxer.SceneType = SwitchTo;

        switch (SwitchTo)
        {
            case MusicBoxScript.SceneTypes.Normal:
            {
                Boxer.BeatSoul.Play();
                // The position is copied after Play so the beat source lines up with the main
                // music source.
                Boxer.BeatSoul.timeSamples = Boxer.GetComponent<AudioSource>().timeSamples;
            }
            break;

            case MusicBoxScript.SceneTypes.Muted:
            {
                Boxer.BeatSoul.Stop();
                Boxer.BeatSoul.GetComponent<SpectrumDetektor>().Beated = false;
            }
            break;
        }

        gameObject.SetActive(false);
    }
}
