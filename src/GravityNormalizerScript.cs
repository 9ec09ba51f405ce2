using UnityEngine;

public class GravityNormalizerScript : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// Entering this trigger resets gravity for the whole scene to straight down at 0.92.
    /// </summary>
    private void OnTriggerEnter(Collider Unols)
    {
        if (Unols.gameObject.tag == "Player")
        {
            Physics.gravity = new Vector3(0,-0.92f,0);
        }
    }
}
