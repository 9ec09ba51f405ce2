using UnityEngine;

/// <summary>
/// A party ghost's hat. PickUpGhostScr carries it (BeingBrought, gravity off) and drops it
/// (Falling, gravity on); the hat's Rigidbody does the falling.
/// </summary>
public class PartyGhostHatScr : MonoBehaviour
{
    public enum Staters { BeingBrought, Falling }
    public Staters CurrState;
}
