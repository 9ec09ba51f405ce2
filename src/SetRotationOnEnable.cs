/*
 * On each enable, sets an absolute world rotation from the Euler angles in Rott.
 */
using UnityEngine;

public class SetRotationOnEnable : MonoBehaviour {

    public Vector3 Rott; 
    void OnEnable()
    {
        transform.rotation = Quaternion.Euler(Rott);  
    }
}
