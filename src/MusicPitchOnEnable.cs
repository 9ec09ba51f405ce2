/*
 * On its first LateUpdate it sets the music pitch to MakePitch in specific mode, then disables
 * itself so it runs only once.
 */
using UnityEngine;

public class MusicPitchOnEnable : MonoBehaviour {
    public float MakePitch;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void LateUpdate() {
        Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, MakePitch);
        this.enabled = false;
    }
}
