/*
 * Keeps this object alive across scene loads and picks up the main camera whenever none is
 * assigned, including after a load.
 */
using UnityEngine;

public class NewUiFabStarterScript : MonoBehaviour
{
	public GameObject CameraObjt;
	public Vector3 OffsetFromCamera_2D;
	public Vector3 OffsetFromCamera_3D;
	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () 
	{
		DontDestroyOnLoad (gameObject);
	}

	void Update () 
	{
		if (CameraObjt == null) 
		{
			if (Camera.main != null) 
			{
				CameraObjt = Camera.main.gameObject;
			}
		} 
	}

	void LateUpdate () 
	{
	}

	void PositioningM ()
	{
		// Orthographic cameras take a plain offset; perspective ones use the tracking helper with
		// the camera's forward and face the camera.
		if (Camera.main.orthographic) 
		{
			transform.position = CameraObjt.transform.position + OffsetFromCamera_2D;
		} 
		else 
		{
			transform.position = CameraObjt.transform.position + Trackingtong.Vector3MultiplierM (OffsetFromCamera_2D, CameraObjt.transform.forward);
			transform.LookAt (CameraObjt.transform);
		}
	}
}
