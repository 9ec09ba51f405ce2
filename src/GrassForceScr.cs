/*
 * Moves a physics-driven grass object when the player touches it, and can pull it back toward
 * where it started. Entering a trigger gives an impulse away from the player that grows with the
 * square of the player's speed. Staying inside adds a constant push every physics step. With
 * Normalizer set, FixedUpdate uses the start pose stored in Start to push the position and
 * rotation back.
 */
using UnityEngine;

public class GrassForceScr : MonoBehaviour
{
    public float ForceDampener;
    public bool Normalizer;
    Vector3 ReturnVector, ReturnRotter;
    public float ReturnForce, ConstantForcer;
    bool PlayerOn;
    PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerOn = true;
            // The impulse is the player's squared speed times ForceDampener. For example, a speed
            // of 4 gives 16, and with a dampener of 0.05 that is an impulse of 0.8 pointing from
            // the player to the grass.
            GetComponent<Rigidbody>().AddForce((transform.position - Detektor.gameObject.transform.position).normalized
                    * (Detektor.gameObject.GetComponent<Rigidbody>().velocity.sqrMagnitude * ForceDampener), ForceMode.Impulse);
        }
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Runs every physics step while overlapping, so the push keeps adding up for as long
            // as the player stays.
            GetComponent<Rigidbody>().AddForce((transform.position - Detektor.gameObject.transform.position).normalized
                    * (ConstantForcer * ForceDampener), ForceMode.Impulse);
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerOn = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The rest pose is stored only when Normalizer is set; without it FixedUpdate applies no
        // return force.
        if (Normalizer) { ReturnVector = transform.position; ReturnRotter = transform.rotation.eulerAngles; }
    }

    void FixedUpdate()
    {
        if (Normalizer)
        {
            if (this.transform.position.x < ReturnVector.x)
            {
                GetComponent<Rigidbody>().AddForce((ReturnVector - this.transform.position).normalized * ReturnForce, ForceMode.Force);
            }
            else if (this.transform.position.x > ReturnVector.x)
            {
                GetComponent<Rigidbody>().AddForce((ReturnVector - this.transform.position).normalized * ReturnForce, ForceMode.Force);
            }
            // Euler z is in [0,360), so tilts above 180 are treated as negative by adding 360. For
            // example, z=350 with a rest of 0 gives +10 and torque one way, and z=10 gives -10 and
            // torque the other way. At exactly 0 no torque is applied.
            if (this.transform.rotation.eulerAngles.z > 0 && this.transform.rotation.eulerAngles.z < 180)
            {
                GetComponent<Rigidbody>().AddTorque((ReturnRotter - this.transform.rotation.eulerAngles).normalized * ReturnForce, ForceMode.Force);
            }
            else if (this.transform.rotation.eulerAngles.z < 360 && this.transform.rotation.eulerAngles.z >= 180)
            {
                GetComponent<Rigidbody>().AddTorque((ReturnRotter - this.transform.rotation.eulerAngles + Vector3.forward * 360).normalized * ReturnForce, ForceMode.Force);
            }
            // Only a downward pull is applied, so grass below its rest height is pulled back up
            // only by the direction force above.
            if (this.transform.position.y > ReturnVector.y)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.down * ReturnForce, ForceMode.Force);
            }
        }
    }
}
