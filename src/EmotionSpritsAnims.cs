/*
 * Pulses the sprite's x and y scale between BaseSize minus Offsetter and BaseSize plus Offsetter.
 * Each enable resets the sprite to its base size and picks a random starting direction.
 */
using UnityEngine;

public class EmotionSpritsAnims : MonoBehaviour {

	public enum Staters{
		Growing, Shrinking
	}
	private float BaseSize;
	public float Offsetter;
	public float Speed;
	private tk2dSprite Spritter;
	public Staters Stater;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();



	private void Awake () {
		Spritter = GetComponent<tk2dSprite> ();
		// The base size is read once, from the x scale, and is reused for x, y and z on every
		// enable.
		BaseSize = Spritter.scale.x;
	}
	private void OnEnable(){
		Spritter.scale = new Vector3 (BaseSize, BaseSize, BaseSize);
		switch (Trackingtong.RandomizerMethod (2, 0, 500, 0)) {
		case 0:
			Stater = Staters.Growing;
			break;
		case 1:
			Stater = Staters.Shrinking;
			break;
		}
	}
	private void Update () {
		SizerM ();
	}
	private void SizerM(){
		switch (Stater) {
		case Staters.Growing:
			if (Spritter.scale.x < BaseSize + Offsetter) {
				// Speed is added once per frame, not scaled by deltaTime. With a base of 1,
				// Offsetter 0.2 and Speed 0.05, the sprite grows until x reaches 1.2, then shrinks
				// until x reaches 0.8.
				Spritter.scale = new Vector3 (Spritter.scale.x + Speed, Spritter.scale.y + Speed, Spritter.scale.z);
			} else {
				Stater = Staters.Shrinking;
			}
			break;

		case Staters.Shrinking:
			if (Spritter.scale.x > BaseSize - Offsetter) {
				Spritter.scale = new Vector3 (Spritter.scale.x - Speed, Spritter.scale.y - Speed, Spritter.scale.z);
			} else {
				Stater = Staters.Growing;
			}
			break;
		}

	}

}
