using UnityEngine;

/// <summary>
/// One of an Itormon robot's hands. ItormonHelperScr turns the hands back on and sets them Idle
/// when the robot reboots; nothing in the code sets any other state.
/// </summary>
public class ItormonHandScr : MonoBehaviour
{
    public enum Staters { Idle }
    public Staters CurrState;
}
