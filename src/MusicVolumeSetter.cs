/*
 * Scales a plain audio source to one tenth of the stored music volume, skipping music boxes.
 */
using UnityEngine;

public class MusicVolumeSetter : MonoBehaviour {
    private void Awake() {
        if (!GetComponent<MusicBoxScript>()) {
            // A stored 0.8 gives 0.08.
            GetComponent<AudioSource>().volume = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
        }
        this.enabled = false;
    }
}
