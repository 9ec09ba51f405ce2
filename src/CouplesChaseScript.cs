/*
 * Patrols this object along x between PosXs[0] and PosXs[1] at Speed units per second. It plays
 * Anims[0] while heading left and Anims[1] while heading right, and restarts a clip only when it
 * is not already playing.
 */
using UnityEngine;

public class CouplesChaseScript : MonoBehaviour {

	public float[] PosXs;
	public float Speed;
	public enum GoingTo { Left, Right }
	public GoingTo Going;
	public string[] Anims;

	private tk2dSpriteAnimator Amminator;

	// Use this for initialization
	void Start () {
		Amminator = this.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		switch (Going) {
			case GoingTo.Left:
				// The turn takes effect next frame. This frame still moves left, so the object
				// ends slightly past PosXs[0].
				if (this.transform.position.x < PosXs[0]) {
					Going = GoingTo.Right;
				}
				this.transform.Translate(Vector3.left * Speed * Time.deltaTime);
				if (!Amminator.IsPlaying(Anims[0])) {
					Amminator.Play(Anims[0]);
				}
				break;
			case GoingTo.Right:
				if (this.transform.position.x > PosXs[1]) {
					Going = GoingTo.Left;
				}
				this.transform.Translate(Vector3.right * Speed * Time.deltaTime);
				if (!Amminator.IsPlaying(Anims[1])) {
					Amminator.Play(Anims[1]);
				}
				break;
		}
	}
}
