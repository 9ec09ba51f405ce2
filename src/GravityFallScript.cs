using UnityEngine;

/// <summary>
/// Sets the global gravity pull when this object starts; x and z are kept, and a positive
/// GravityPull points down.
/// </summary>
public class GravityFallScript : MonoBehaviour
{
    public float GravityPull;
    // Use this for initialization
    void Start ()
    {
        Physics.gravity = new Vector3(Physics.gravity.x, -GravityPull, Physics.gravity.z);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
