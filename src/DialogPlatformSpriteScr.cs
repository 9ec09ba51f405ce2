/*
 * Turns this sprite to face the object tagged MainCamera while the parent platform's AtSide flag
 * is set, and otherwise zeroes its local rotation; the camera is searched for by tag until found.
 */
using UnityEngine;

public class DialogPlatformSpriteScr : MonoBehaviour {

	private DialogPlatformScr PlatScr;
	private GameObject CameraMan;

	// Use this for initialization
	void Start () {
		PlatScr = this.GetComponentInParent<DialogPlatformScr> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (CameraMan == null) {
			CameraMan = GameObject.FindWithTag ("MainCamera");
		} else {
			if (PlatScr.AtSide == true) {
				this.transform.LookAt (CameraMan.transform);
			} else {
				this.transform.localRotation = Quaternion.Euler (Vector3.zero);
			}
		}
	}
}
