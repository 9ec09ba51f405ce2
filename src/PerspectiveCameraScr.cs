using UnityEngine;


/// <summary>
/// Drives this camera's perspective field of view from another camera's orthographic size, so
/// zooming the primary camera zooms this one too.
/// </summary>
public class PerspectiveCameraScr : MonoBehaviour
{

    [SerializeField]
    Camera PrimaryCam;
    Camera CanCam;

    public float RatioToOrthoSize;

	// Use this for initialization
	void Start ()
    {
        CanCam = GetComponent<Camera>();

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Recomputed every frame so it tracks zoom changes. With orthographicSize 5 and
        // RatioToOrthoSize 6, fieldOfView becomes 30 degrees.
        CanCam.fieldOfView = PrimaryCam.orthographicSize * RatioToOrthoSize;
    }
}
