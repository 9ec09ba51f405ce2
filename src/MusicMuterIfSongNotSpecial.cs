/*
 * Mutes the tagged music box unless a special-song flag is stored, then deactivates its own
 * object.
 */
using UnityEngine;

public class MusicMuterIfSongNotSpecial : MonoBehaviour {
    private void Start() {
        MusicBoxScript MusicStuffs = GameObject.FindWithTag("MusicBox")
            .GetComponent<MusicBoxScript>();
        // An absent key reads as 0, so muting is the default; a set flag is cleared so it covers
        // only one scene.
        if (PlayerPrefs.GetInt("NextSceneSpecialSong") == 0) {
            MusicStuffs.SceneType = MusicBoxScript.SceneTypes.Muted;
        } else {
            PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
        }
        gameObject.SetActive(false);
    }

    private void Update() {

    }
}
