using UnityEngine;

/// <summary>
/// Marks a switch surface in the Salserissimo fight. SalserissimoManagerScr disables it (with its
/// colliders) while dropping the player through it and re-enables it afterwards, and
/// SalseroDebrisScr skips surfaces that carry it; nothing in the code shows behaviour of its own.
/// </summary>
public class DropSwitchScr : MonoBehaviour
{
}
