using UnityEngine;

/// <summary>
/// Component with empty lifecycle methods; it does nothing at runtime.
/// </summary>
public class SkatingPlayerMoverScr : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
