using UnityEngine;

/// <summary>
/// A flag in an inspector list; the tutorials and the puzzle fight mark steps done with it.
/// </summary>
[System.Serializable]
public class BoolsBuilder {

	public bool Booler;
}
