using UnityEngine;

/// <summary>
/// Keeps BackLight at this object's x and y, just in front of the background behind it: a ray cast
/// forward on Masker finds the background and the light sits BackgroundOffsetZ before it, as Mr
/// Handy's back light is placed. ObjectLightOnSpritte enables it when its lamps are lit.
/// </summary>
public class LightBackPositionerScript : MonoBehaviour
{
    public GameObject BackLight;
    public LayerMask Masker;
    public float RayDistance = 12.0f;
    public float BackgroundOffsetZ;
    RaycastHit BackHitter;

    void LateUpdate()
    {
        if (Physics.Raycast(transform.position, Vector3.forward, out BackHitter, RayDistance, Masker))
        {
            BackLight.transform.position = new Vector3(transform.position.x, transform.position.y, BackHitter.transform.position.z - BackgroundOffsetZ);
        }
    }
}
