using UnityEngine;

/// <summary>
/// Keeps this camera's orthographic size equal to the copied camera each frame.
/// </summary>
public class CameraElaizer : MonoBehaviour
{
    public Camera ToCopy;
    private Camera ToPaste;
    // Start is called before the first frame update
    void Start()
    {
        ToPaste = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        ToPaste.orthographicSize = ToCopy.orthographicSize;
    }
}
