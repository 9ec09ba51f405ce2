/*
 * Each frame, copies the Main Camera's X position onto this object and keeps its own Y and Z.
 */
using UnityEngine;

public class CameraXFollowScript : MonoBehaviour
{
	private GameObject CameraMan;

	private void Start()
	{
		CameraMan = GameObject.Find("Main Camera");
	}

	private void Update()
	{
		base.transform.position = new Vector3(CameraMan.transform.position.x, base.transform.position.y, base.transform.position.z);
	}
}
