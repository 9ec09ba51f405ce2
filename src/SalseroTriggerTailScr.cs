/*
 * Damages and launches the player through SalserissimoManagerScr when they enter this trigger.
 */
using UnityEngine;

public class SalseroTriggerTailScr : MonoBehaviour
{
    public SalserissimoManagerScr Manager;
    public int Damage;
    public Vector3 LaunchVect;
    public float LaunchForce;

    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.tag == "Player")
        {
            // LaunchVect's x is mirrored so the push points away from this object. A player at
            // exactly the same x is pushed along positive x. The z component is always 0.
            if(Detektor.gameObject.transform.position.x >= this.transform.position.x)
            {
                Manager.PlayerDamageAndToss2(Damage, new Vector3(LaunchVect.x, LaunchVect.y, 0), LaunchForce);
            }
            else
            {
                Manager.PlayerDamageAndToss2(Damage, new Vector3(-(LaunchVect.x), LaunchVect.y, 0), LaunchForce);
            }
            
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

}
