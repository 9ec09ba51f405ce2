using UnityEngine;

/// <summary>
/// A switch of the volcano's inside elevator: interacting with it while the player stands at it calls the manager's up
/// or down press.
/// </summary>
public class VolcanoInsideElevSwitchScr : MonoBehaviour
{
    public VolcanoInsideElevManager Manager;

    public Directions Direction;
    public enum Directions
    {
        Downer,
        Upper
    }
    private bool PlayerHere;
    private Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    private void Update()
    {
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            switch (Direction)
            {
                case Directions.Downer:
                    Manager.DownSwitchPressM();
                    break;
                case Directions.Upper:
                    Manager.UpSwitchPressM();
                    break;
            }
        }
    }
}
