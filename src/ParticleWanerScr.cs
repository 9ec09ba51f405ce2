/*
 * Component with empty Start and Update, so it has no effect.
 */
using UnityEngine;

public class ParticleWanerScr : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }
}
