/*
 * Keeps the OnIce flag of a Player-tagged collider's Explore_Movement true while it is inside this
 * trigger, and clears it when it leaves.
 */
using UnityEngine;

public class PlayerOnIceTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Sets the flag again if something cleared it while the player was still inside.
            if(Detektor.gameObject.GetComponent<Explore_Movement>().OnIce == false)
            {
                Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
            }
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = false;
        }
    }
}
