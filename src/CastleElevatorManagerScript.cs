using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the elevator's sound clips; VolcanoElevatorManagerScr on the same object takes its
/// AuClips list from here.
/// </summary>
public class CastleElevatorManagerScript : MonoBehaviour
{
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
}
