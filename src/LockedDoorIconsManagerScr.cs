/*
 * Each frame, matches a door's action icon to its lock state: locked doors use InteractIcon and
 * hide EnterIcon, and all other doors use EnterIcon and hide InteractIcon.
 */
using UnityEngine;

public class LockedDoorIconsManagerScr : MonoBehaviour
{
    public EnterableDoorScript DoorScr;
    public GameObject InteractIcon;
    public GameObject EnterIcon;

    // Update is called once per frame
    void Update()
    {
        if(DoorScr.TypeOfDoor == EnterableDoorScript.DoorTypes.Locked)
        {
            // Icons are assigned and deactivated only when they differ from the wanted state.
            if(DoorScr.ActionIcon != InteractIcon)
            {
                DoorScr.ActionIcon = InteractIcon;
            }       
            if(EnterIcon.activeInHierarchy)
            {
                EnterIcon.SetActive(false);
            }
        }
        else
        {
            if (DoorScr.ActionIcon != EnterIcon)
            {
                DoorScr.ActionIcon = EnterIcon;
            }     
            if(InteractIcon.activeInHierarchy)
            {
                InteractIcon.SetActive(false);
            }
        }
    }
}
