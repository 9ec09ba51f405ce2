/*
 * Deactivates its GameObject once its ParticleSystem is no longer alive, checked every frame.
 */
using UnityEngine;

public class ObjectDisablerOnParticlerDead : MonoBehaviour
{
    void Update()
    {
        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            gameObject.SetActive(false);
        }
    }
}
