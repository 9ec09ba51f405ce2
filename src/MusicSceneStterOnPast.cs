/*
 * In Awake, picks the music type that matches the stored previous scene name and applies it to the
 * music box on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicSceneStterOnPast : MonoBehaviour {
    public List<PastSceneMusicTypesBuilder> Setters = new List<PastSceneMusicTypesBuilder>();

    private void Awake() {
        MusicBoxScript MusicStuffs = GetComponent<MusicBoxScript>();
        if (Setters.Count > 0) {
            // The first matching entry wins because of the break; with no match, both types keep
            // the values they already had.
            string PastSceneString = PlayerPrefs.GetString("PastScene");
            for (int i = 0; i < Setters.Count; i++) {
                if (Setters[i].PastSceneOption == PastSceneString) {
                    MusicStuffs.SceneType = Setters[i].Typer;
                    MusicStuffs.TargetType = Setters[i].Typer;
                    break;
                }
            }
        }
    }
}
