/*
 * Reports the first particle hit on the manager's MrStitches to the side script, then disables
 * itself so later hits are ignored until it is enabled again.
 */
using UnityEngine;

public class SalseroFinalSpewSCr : MonoBehaviour {

    public FinalSideSalseroScr SideSalseroScr;
    private ParticleSystem Particler;

	void OnParticleCollision(GameObject TouchedObjt)
    {
        if(enabled && TouchedObjt == SideSalseroScr.Manager.MrStitches)
        {
            SideSalseroScr.MrStitchesHitM();
            enabled = false;
        }
    }
}
