/*
 * Moves the player along world X while it stands inside this trigger, and sets
 * Explore_Movement.LizaRetained while the player is inside.
 */
using UnityEngine;

public class FactoryBeltMoverScr : MonoBehaviour
{
    public float MoveSpeed;

    void OnTriggerEnter(Collider Detektor)
    {
        // Both the tag and the Explore_Movement component are required before setting the flag;
        // OnTriggerExit uses the same test to clear it.
        if (Detektor.gameObject.tag == "Player" && Detektor.gameObject.GetComponent<Explore_Movement>())
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().LizaRetained = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Pushing happens only while the player's pivot lies within the collider's X extent,
            // even though the trigger may still overlap.
            if (Detektor.gameObject.transform.position.x >= GetComponent<Collider>().bounds.min.x)
            {
                if (Detektor.gameObject.transform.position.x <= GetComponent<Collider>().bounds.max.x)
                {
                    // Above this object's pivot the push goes +X at MoveSpeed per second; at or
                    // below it the push goes -X, so the two faces of the belt run in opposite
                    // directions.
                    if (Detektor.gameObject.transform.position.y > transform.position.y)
                    {
                        Detektor.gameObject.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime, Space.World);
                    }
                    else
                    {
                        Detektor.gameObject.transform.Translate(Vector3.right * -MoveSpeed * Time.deltaTime, Space.World);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Detektor.gameObject.GetComponent<Explore_Movement>())
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().LizaRetained = false;
        }
    }
}
