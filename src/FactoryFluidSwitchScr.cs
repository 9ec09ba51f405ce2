/*
 * Acts as a floor switch that changes a FactoryWorldWaterManager's fluid level when the player
 * comes down onto its top. The enter and stay collision handlers run the same checks: player tag,
 * a usable sprite, the player above the collider's top with the first contact at or above it, and
 * a movement state that counts as landing. SimpleLevel switches call the manager's single-step
 * press methods. TargetLevel switches press only when the current level is on the correct side of
 * TargetLevel. The Used flag allows one press per contact, and the exit handler clears it.
 */
using UnityEngine;

public class FactoryFluidSwitchScr : MonoBehaviour {
    public enum PressesType { SimpleLevel, TargetLevel};
    public enum Directions { Downer, Upper};
    [SerializeField]
    private FactoryWorldWaterManager Manager;
    /// <summary>
    /// Only read for TargetLevel switches; a Downer presses while CurrFluidLevel is above it and an
    /// Upper while it is below. For example, with level 3 and target 1, a Downer calls
    /// DownSwitchPressM3(1, ...).
    /// </summary>
    public int TargetLevel;
    public PressesType PressType;
    public Directions Direction;
    tk2dSprite Spritter;
    public string UseableSprite;
    public string PressedSprite;
    /// <summary>
    /// Set after any qualifying contact, even when a TargetLevel switch made no call, so the player
    /// must leave the switch before it can fire again.
    /// </summary>
    bool Used;

    void OnCollisionEnter(Collision Detektor) {
        // The switch reacts only while its sprite shows UseableSprite.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite) {
            Explore_Movement Explorer1 = Detektor.gameObject.GetComponent<Explore_Movement>();
            // Both tests, the player's centre above the top and the first contact point at or
            // above it, reject touches from the side or from below.
            if (Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y) {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y) {
                    // Counts as a press when the player is exploring and is falling while
                    // airborne, is grounded, or is swimming while descending.
                    if (Explorer1.Over_State == Explore_Movement.Player_States.Exploring && (Explorer1.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer1.Falling || (Explorer1.Exp_State == Explore_Movement.Exploring_States.Grounded || (Explorer1.Exp_State == Explore_Movement.Exploring_States.Swinming && Explorer1.WaterDescend)))) {
                        if (!Used) {
                            switch (PressType) {
                                case PressesType.SimpleLevel:
                                    switch (Direction) {
                                        case Directions.Downer:
                                            // The player's y is passed along with the press.
                                            Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
                                            break;
                                        case Directions.Upper:
                                            Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true);
                                            break;
                                    }
                                    break;
                                case PressesType.TargetLevel:
                                    switch (Direction) {
                                        case Directions.Downer:
                                            if (Manager.CurrFluidLevel > TargetLevel) {
                                                Manager.DownSwitchPressM3(TargetLevel, Detektor.gameObject.transform.position.y, true);
                                            }
                                            break;
                                        case Directions.Upper:
                                            if (Manager.CurrFluidLevel < TargetLevel) {
                                                Manager.UpSwitchPressM3(TargetLevel, Detektor.gameObject.transform.position.y, true);
                                            }
                                            break;
                                    }
                                    break;
                            }
                            Used = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repeats the enter logic each physics step, so a contact that did not qualify on entry, such
    /// as one made while still rising, can press once the conditions are met.
    /// </summary>
    void OnCollisionStay(Collision Detektor) {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite) {
            Explore_Movement Explorer1 = Detektor.gameObject.GetComponent<Explore_Movement>();
            if (Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y) {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y) {
                    if (Explorer1.Over_State == Explore_Movement.Player_States.Exploring && (Explorer1.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer1.Falling || (Explorer1.Exp_State == Explore_Movement.Exploring_States.Grounded || (Explorer1.Exp_State == Explore_Movement.Exploring_States.Swinming && Explorer1.WaterDescend) || (Explorer1.Exp_State == Explore_Movement.Exploring_States.Grounded && Explorer1.WaterBottom)))) {
                        if (!Used) {
                            switch (PressType) {
                                case PressesType.SimpleLevel:
                                    switch (Direction) {
                                        case Directions.Downer:
                                            Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
                                            break;
                                        case Directions.Upper:
                                            Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true);
                                            break;
                                    }
                                    break;
                                case PressesType.TargetLevel:
                                    switch (Direction) {
                                        case Directions.Downer:
                                            if (Manager.CurrFluidLevel > TargetLevel) {
                                                Manager.DownSwitchPressM3(TargetLevel, Detektor.gameObject.transform.position.y, true);
                                            }
                                            break;
                                        case Directions.Upper:
                                            if (Manager.CurrFluidLevel < TargetLevel) {
                                                Manager.UpSwitchPressM3(TargetLevel, Detektor.gameObject.transform.position.y, true);
                                            }
                                            break;
                                    }
                                    break;
                            }
                            Used = true;
                        }
                    }
                }
            }
        }
    }

    void OnCollisionExit(Collision Detektor) {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite) {
            // Used is cleared only while the sprite still shows UseableSprite.
            Used = false;
        }
    }

    void Start () {
        Spritter = GetComponent<tk2dSprite>();
        // Fixes this object's z at a set depth and keeps its x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.0928f);
    }
}
