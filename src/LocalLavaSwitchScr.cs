/*
 * Drives a two-way lava switch: when the player lands on it, it asks the manager for a one-step
 * move down or up and passes the player's current y so the manager can restore it. A Used flag
 * limits this to one request per contact and is cleared when the player leaves while the switch is
 * armed. A BrokenOne switch re-arms its sprite and colliders whenever the lava rests below the top
 * level.
 */
using UnityEngine;

public class LocalLavaSwitchScr : MonoBehaviour
{
    [SerializeField]
    LocalLavaManager Manager;

    public Directions Direction;
    public enum Directions
    {
        Downer,
        Upper
    }
    private tk2dSprite Spritter;
    /// <summary>
    /// Set after a request and cleared on collision exit; it stops the Enter and Stay paths from
    /// sending a second request during one contact.
    /// </summary>
    private bool Used;
    public bool BrokenOne;

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Local lava switch 1")
        {

            Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            // Check if player is above platforms and in contact
            if (Detektor.gameObject.transform.position.y > (this.GetComponent<Collider>().bounds.max.y))
            {
                // Same landing test as the single switch: the contact point is at or above the
                // collider top, the player is exploring, and the player is either airborne and
                // falling or grounded.
                if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling || PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        if (!Used)
                        {
                            switch (Direction)
                            {
                                case Directions.Downer:
                                    // Passing true for transport puts the player in Interacting
                                    // until the manager's countdown ends.
                                    Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                    break;
                                case Directions.Upper:
                                    Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                    break;
                            }
                            Used = true;
                        }
                    }
                }
            }
        }
    }

    private void OnCollisionStay(Collision Detektor)
    {
        // The Stay path covers a player who was already on the switch when it became armed.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Local lava switch 1" && !Used)
        {
            Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            // Check if player is above platforms and in contact
            if (Detektor.gameObject.transform.position.y > (this.GetComponent<Collider>().bounds.max.y))
            {
                if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling || PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        if (!Used)
                        {
                            switch (Direction)
                            {
                                case Directions.Downer:
                                    Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                    break;
                                case Directions.Upper:
                                    Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                    break;
                            }
                            Used = true;
                        }
                    }
                }
            }
        }
    }

    private void OnCollisionExit(Collision Detektor)
    {
        // If the player leaves while the pressed sprite is showing, Used stays set until a later
        // exit happens while the armed sprite shows.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Local lava switch 1")
        {
            Used = false;
        }
    }

    private void Start()
    {
        Spritter = this.GetComponent<tk2dSprite>();
    }

    private void Update()
    {
        // Same re-arm rule as the single switch: the lava is idle, the level is below the top
        // index, and the pressed sprite is showing.
        if (BrokenOne && Manager != null && Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle
            && Manager.CurrSalsaLevel < Manager.SalsaLevels.Count - 1 && Spritter.CurrentSprite.name == "Local lava switch 2")
        {
            Spritter.SetSprite("Local lava switch 1");
            BoxCollider[] Cols = this.GetComponents<BoxCollider>();
            Cols[0].enabled = true;
            Cols[1].enabled = false;
        }
    }
}
