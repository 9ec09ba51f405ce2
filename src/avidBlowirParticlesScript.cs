/*
 * Sets CandleLifeTime to zero on any particle-hit object named "Mr Handy", and loops the blow
 * sound only while the particle system plays.
 */
using UnityEngine;

public class avidBlowirParticlesScript : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AudioClip BlowSound;

    void OnParticleCollision(GameObject Other)
    {
        if(Other.name == "Mr Handy")
        {
            Other.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
        }
    }

    void Update ()
    {
		// Checked each frame; needs a ParticleSystem and an AudioSource on this object.
		if(GetComponent<ParticleSystem>().isPlaying)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), BlowSound);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
	}
}
