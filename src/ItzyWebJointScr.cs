/*
 * Trigger point for the spider enemy's web: when a collider belonging to an ItzySpider enemy
 * enters, its parent object is snapped onto this point and given a random launch vector.
 */
using UnityEngine;

public class ItzyWebJointScr : MonoBehaviour
{
    public Vector3[] PossibleVects;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript>())
        {
            EnemyHealthPointsScript ItzyEnemScr = Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript>();
            if (ItzyEnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                // Only x and y are copied, so the parent keeps its own depth.
                Detektor.gameObject.transform.parent.position = new Vector3(this.transform.position.x, this.transform.position.y, Detektor.gameObject.transform.parent.position.z);
                int Random = Trackingtong.RandomizerMethod(PossibleVects.Length, 0, PossibleVects.Length * 1000, 0);

                ItzyEnemScr.MothLaunchVect = PossibleVects[Random];
            }
        }
    }
}
