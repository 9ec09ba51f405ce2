/*
 * Moves this chain segment up or down following the inside elevator's MoveState. A GoDown chain
 * rises while Ascending and sinks while Idling, and a GoUp chain does the opposite. Any other
 * state leaves it still.
 */
using UnityEngine;

//---SCRIPT DOES: Activates and deactivates chains of each floor of the insides of the elevator depending on where it is

public class VolcanoElevChainScr : MonoBehaviour {
    public VolcanoInsideElevManager Manager;
    private float Speed;
    public enum Directions {GoUp, GoDown}
    public Directions Direction;

    void Start() {
        // Speed is read once at Start from the manager's Vals[0]. Later changes to that value
        // aren't picked up.
        Speed = Manager.Vals[0].ParamValue;
    }
    void Update() {
        switch (Direction) {
            case Directions.GoDown:
            if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending) {
                this.transform.Translate(Vector3.up * Speed * Time.deltaTime);
            } else if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Idling) {
                this.transform.Translate(Vector3.down * Speed * Time.deltaTime);
            }
            break;
            case Directions.GoUp:
            if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending) {
                this.transform.Translate(Vector3.down * Speed * Time.deltaTime);
            } else if (Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Idling) {
                this.transform.Translate(Vector3.up * Speed * Time.deltaTime);
            }
            break;
        }
    }
}
