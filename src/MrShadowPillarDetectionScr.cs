/*
 * Starts the manager's jump scare once when the player enters or is already inside this trigger,
 * and rearms each time the object is enabled.
 */
using UnityEngine;

public class MrShadowPillarDetectionScr : MonoBehaviour
{
    public MrShadowManagerScr Manager;
    private bool FoundOnEnable;
    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player" && FoundOnEnable == false)
        {
            Manager.MakeJumpScareM();
            FoundOnEnable = true;
        }
    }
    /// <summary>
    /// Stay also fires, which covers a player already inside when the figure lights.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && FoundOnEnable == false)
        {
            Manager.MakeJumpScareM();
            FoundOnEnable = true;
        }
    }

    private void OnEnable()
    {
        FoundOnEnable = false;
    }
}
