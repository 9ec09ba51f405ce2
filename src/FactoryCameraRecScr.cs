using UnityEngine;

/// <summary>
/// Component on the main camera in the factory. Its only use in the code is being disabled by
/// FactorySecondConsoleScr when the console is used; nothing in the code shows what it does while
/// enabled, so it carries no behaviour.
/// </summary>
public class FactoryCameraRecScr : MonoBehaviour
{
}
