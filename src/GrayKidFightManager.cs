using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the dialog lists of this scene piece; DialogObjectHolderScript reads them to build the
/// localization entries. Once the Gray Kid is beaten (BossHealthPointsScript's GrayKidDeath turns
/// his fight script off and holds the player in Interacting) it plays Dialogs[0] on DialogObjt,
/// whose DialogScript gives the player back when the talk closes.
/// </summary>
public class GrayKidFightManager : MonoBehaviour
{
	public enum Staters { Fighting, Done }
	public Staters CurrState;

	public GrayKidFightScript GrayKid;
	public GameObject DialogObjt;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	void Update()
	{
		if (CurrState == Staters.Fighting && !GrayKid.enabled)
		{
			DialogScript Dialogger = DialogObjt.GetComponent<DialogScript>();
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.Done;
		}
	}
}
