using UnityEngine;

/// <summary>
/// Particle effects left where the chased Mr Handy vanishes: MrHandyChaseTriggersScript calls
/// SpawnThemAtM with the hand's position before teleporting it, and every system in Parts plays
/// there.
/// </summary>
public class HandyChasePartsHolder : MonoBehaviour
{
    public ParticleSystem[] Parts;

    public void SpawnThemAtM(Vector3 Pos)
    {
        transform.position = Pos;
        for (int i = 0; i < Parts.Length; i++)
        {
            Parts[i].Play();
        }
    }
}
