/*
 * Component with no members; it adds no behaviour.
 */
using UnityEngine;

public class SetParticlerGradientsOnEnable : MonoBehaviour {
}
