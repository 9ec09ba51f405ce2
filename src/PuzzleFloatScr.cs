using UnityEngine;

/// <summary>
/// Marks an object whose float values the puzzle fight manager can set. The manager's
/// MakeFloatVals takes it as a parameter and writes nothing, so it has no members.
/// </summary>
public class PuzzleFloatScr : MonoBehaviour {
}
