/*
 * Shows a talk icon and accepts a talk press while the player stands inside this trigger and the
 * manager is in NonCombatIdle. The trigger callbacks cache the player's Explore_Movement and keep
 * PlayerHere current, and Update reads both. A press hands the first Salsa item in the inventory
 * to the manager, or 0 when there is none.
 */
using UnityEngine;

public class SalserissimoTalkerScr : MonoBehaviour {
    public SalserissimoManagerScr Manager;
    public GameObject TalkIcon;


    private bool PlayerHere;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player and its Explore_Movement are cached on first contact only; later entries
            // just set the flag.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Stay repeats the Enter logic on every physics step of overlap, so PlayerHere stays true for
    /// as long as the player is inside.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Update () {

        // Talking is possible only while the manager is in the NonCombatIdle state; in any
        // other state the icon is hidden.
        if (Manager.CurrNonCombatState == SalserissimoManagerScr.NonCombatStates.NonCombatIdle)
        {
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);

            if (Explorer != null)
            {

                // Both handled input types check the same button; any other input type never
                // triggers a talk.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (Input.GetButtonDown("joystick button 2") && PlayerHere)
                        {
                            TalkPressM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (Input.GetButtonDown("joystick button 2") && PlayerHere)
                        {
                            TalkPressM();
                        }
                        break;
                }
            }
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, false);
        }
    }

    void TalkPressM()
    {
        // A press only counts while the player is exploring and grounded; otherwise it is ignored.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {

            PlayerInventory Tong = Explorer.GetComponent<PlayerInventory>();

            // Without a Salsa item the manager gets 0. Otherwise the first Salsa item is taken
            // from the inventory and its ID is passed on, so a Salsa with ID 12 is removed and
            // MakeTalkM(12) runs.
            if (!Tong.CheckIfInvContainsType(ItemAspects.ItemType.Salsa))
            {
                Manager.MakeTalkM(0);
            }
            else
            {
                int ID = Tong.GetIdOfFirstType(ItemAspects.ItemType.Salsa);
                Tong.RemoveItem(ID);
                Manager.MakeTalkM(ID);
            }
        }
    }

}
