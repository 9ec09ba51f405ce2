using UnityEngine;

public class KeepAtParentZero : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Resets position and rotation each frame so the object stays at its parent's origin,
        // undoing any other movement.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
}
