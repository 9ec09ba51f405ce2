using UnityEngine;

/// <summary>
/// Holds the factory door console's letter styles; FactorySecondConsoleScr on the same object
/// copies Letters, Letters2 and Letters3 from here in its Start.
/// </summary>
public class FactoryDoorConsoleScr : MonoBehaviour
{
    public GUIStyle Letters;
    public GUIStyle Letters2;
    public GUIStyle Letters3;
}
