/*
 * While the player stays inside this trigger, copies this zone's dialog lists and progression type
 * onto the player's PlayerDialogHolder, so the next talk outside combat uses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDialogSwitcher : MonoBehaviour {

	public		DialogScript.DialogProgressTypes Progresst;
	
	public		List<StringsBuilder> DialoggersPref = new List<StringsBuilder>();
	public		List<DialogPrefChooserScript> Dialoggers = new List<DialogPrefChooserScript>();
	
	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Detektor.gameObject.GetComponent<PlayerDialogHolder>() == true)
			{
				PlayerDialogHolder PlayerDiagBox = Detektor.gameObject.GetComponent<PlayerDialogHolder>();
				// The != checks compare list references, so each assignment happens only when the
				// holder points at another list. Afterwards the holder shares these List instances
				// rather than copies of them.
				if (PlayerDiagBox.Dialogs != Dialoggers)
				{
					PlayerDiagBox.Dialogs = Dialoggers;
				}
				if (PlayerDiagBox.DialogPref != DialoggersPref)
				{
					PlayerDiagBox.DialogPref = DialoggersPref;
				}
				if (PlayerDiagBox.Progesser != Progresst)
				{
					PlayerDiagBox.Progesser = Progresst;
				}
			}
		}
	}
}
