/*
 * Turns a touched pickup into a player upgrade. A trigger or collision with a "Player"-tagged
 * object applies the upgrade through PlayerTrackingFunctions according to UpgradeType and plays a
 * pickup sound. It then writes the OtherPreffers prefs if SetsPref is true, and deactivates itself
 * so later contacts do nothing. DoTheUpgradeM also caches the player's PlayerInventory in Invent,
 * which the tiered Add and Clean helpers read, so those helpers need DoTheUpgradeM to have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeDoerFabScr : MonoBehaviour
{
    public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeType;
    PlayerInventory Invent;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<PrefsBuilderScript> OtherPreffers = new List<PrefsBuilderScript>();
    public bool SetsPref;
    public bool NoSetter;
    /// <summary>
    /// The trigger and collision handlers do the same work, so the pickup works whether or not its
    /// collider is a trigger.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            DoTheUpgradeM();
            Trackingtong.PlayPickUpSecondary();
            if (SetsPref == true)
            {
                Trackingtong.PrefListSetterM(OtherPreffers);
            }
            gameObject.SetActive(false);
        }
    }
    void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            DoTheUpgradeM();
            Trackingtong.PlayPickUpSecondary();
            if (SetsPref == true)
            {
                Trackingtong.PrefListSetterM(OtherPreffers);
            }
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Invent is refreshed from the player on every call, before the switch. An UpgradeType with no
    /// matching case applies nothing, yet the caller still plays the sound and disables the pickup.
    /// </summary>
    void DoTheUpgradeM()
    {
        Invent = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerInventory>();
        switch (UpgradeType)
        {
            case StoreBoughtUpgradeScr.TypesOfUpgrades.LifeUpgrade:
                {
                    Trackingtong.UpgradePlayerHpM();
                    break;
                }
            case StoreBoughtUpgradeScr.TypesOfUpgrades.StaminaUpgrade:
                {
                    Trackingtong.UpgradeStaminaRegenM();
                    break;
                }
            case StoreBoughtUpgradeScr.TypesOfUpgrades.SwordUpgrade:
                {
                    Trackingtong.UpgradeTheSwordM();
                    break;
                }
            case StoreBoughtUpgradeScr.TypesOfUpgrades.HammerUpgrade:
                {
                    Trackingtong.UpgradeTheHammerM();
                    break;
                }
            case StoreBoughtUpgradeScr.TypesOfUpgrades.SlingUpgrade:
                {
                    Trackingtong.UpgradeTheSlingM();
                    break;
                }
        } 
    }
    /// <summary>
    /// Finds the player's stamina manager each call and asks it to recheck its regen upgrades.
    /// </summary>
    void RefreshPlayerValsM()
    {
        PlayerStaminaManagerScr Stamina = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>();

        Stamina.RegenUpgradesCheckerM();
    }
    /// <summary>
    /// Picks the next tier from what the inventory holds. Holding 83 but not 84 adds 84, holding
    /// both adds 85, and anything else adds 83, including holding only 84 or holding nothing.
    /// Exactly one item is added per call.
    /// </summary>
    void AddTheStaminaM()
    {
        int ToAdd = 0;

        if(Invent.CheckIfInventoryContains(83) == true && Invent.CheckIfInventoryContains(84) == false)
        {
            ToAdd = 84;
        }else if(Invent.CheckIfInventoryContains(84) == true && Invent.CheckIfInventoryContains(83) == true)
        {
            ToAdd = 85;
        }else
        {
            ToAdd = 83;
        }
        Invent.InventoryAdderNoLetterMethod(ToAdd);
    }
    /// <summary>
    /// Uses the same three-tier rule as the stamina helper, with 80, 81 and 82.
    /// </summary>
    void AddTheHammerM()
    {
        int ToAdd = 0;

        if (Invent.CheckIfInventoryContains(80) == true && Invent.CheckIfInventoryContains(81) == false)
        {
            ToAdd = 81;
        }
        else if (Invent.CheckIfInventoryContains(81) == true && Invent.CheckIfInventoryContains(80) == true)
        {
            ToAdd = 82;
        }
        else
        {
            ToAdd = 80;
        }
        Invent.InventoryAdderNoLetterMethod(ToAdd);
    }
    /// <summary>
    /// A four-tier version. Holding 76 alone adds 77, holding 76 and 77 adds 78, and holding 76, 77
    /// and 78 adds 79. Any other combination, such as holding only 77, falls back to 76.
    /// </summary>
    void AddTheSlingM()
    {
        int ToAdd = 0;

        if (Invent.CheckIfInventoryContains(76) == true && Invent.CheckIfInventoryContains(77) == false && Invent.CheckIfInventoryContains(78) == false)
        {
            ToAdd = 77;
        }
        else if (Invent.CheckIfInventoryContains(77) == true && Invent.CheckIfInventoryContains(76) == true && Invent.CheckIfInventoryContains(78) == false)
        {
            ToAdd = 78;
        }
        else if (Invent.CheckIfInventoryContains(78) == true && Invent.CheckIfInventoryContains(77) == true && Invent.CheckIfInventoryContains(76) == true)
        {
            ToAdd = 79;
        }else
        {
            ToAdd = 76;
        }
        Invent.InventoryAdderNoLetterMethod(ToAdd);
    }
    void AddTheSwordM()
    {
        int ToAdd = 0;

        if(Invent.CheckIfInventoryContains(73) == true && Invent.CheckIfInventoryContains(74) == false)
        {
            ToAdd = 74;
        }else if(Invent.CheckIfInventoryContains(74) == true && Invent.CheckIfInventoryContains(73) == true)
        {
            ToAdd = 75;
        }else
        {
            ToAdd = 73;
        }
        Invent.InventoryAdderNoLetterMethod(ToAdd);
    }
    /// <summary>
    /// Removes whichever IDs of this tier set are present. The Clean helpers for hammer, sling and
    /// sword do the same for their own IDs.
    /// </summary>
    void CleanTheStamina()
    {
        CleanInventaryIfM(83);
        CleanInventaryIfM(84);
        CleanInventaryIfM(85);
    }
    void CleanHammersM()
    {
        CleanInventaryIfM(80);
        CleanInventaryIfM(81);
        CleanInventaryIfM(82);
    }
    void CleanSlingsM()
    {
        CleanInventaryIfM(76);
        CleanInventaryIfM(77);
        CleanInventaryIfM(78);
        CleanInventaryIfM(79);
    }
    void CleanSwordsM()
    {
        CleanInventaryIfM(73);
        CleanInventaryIfM(74);
        CleanInventaryIfM(75);
    }
    /// <summary>
    /// Checking membership first means an ID that is absent is skipped rather than passed to
    /// RemoveItem.
    /// </summary>
    void CleanInventaryIfM(int CleanID)
    {
        if(Invent.CheckIfInventoryContains(CleanID) == true)
        {
            Invent.RemoveItem(CleanID);
        }
    }
}
