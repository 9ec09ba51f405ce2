/*
 * Waits for the DialogScript on this object to be enabled and then disabled. After that it holds
 * the player in Interacting every frame and switches the main camera to FollowingOther. It
 * disables itself two frames after the camera is already following. The player and camera objects
 * are found by name on each of those frames.
 */
using UnityEngine;

public class CutsceneStartDialogEnd : MonoBehaviour {

	public bool StartedDialog;
	bool FollowedOther;

	// Use this for initialization
	void Start () {
		StartedDialog = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (StartedDialog == false && this.GetComponent<DialogScript> ().enabled == true) {
			StartedDialog = true;
		}
		if (StartedDialog == true && this.GetComponent<DialogScript> ().enabled == false) {
			GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			if( GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates != Character_Follow.CameraStates.FollowingOther){
				GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}
			else if( FollowedOther == false ){
				FollowedOther = true;
			}
			else{
				this.enabled = false;
			}
		}
	}
}
