using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the boom fish's tunables; FloatingChilliScr on the same object takes its Values from
/// here (0 float speed, 1 bounce torque).
/// </summary>
public class BoomFishScript : MonoBehaviour
{
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
}
