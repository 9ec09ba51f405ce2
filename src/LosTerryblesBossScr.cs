using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stadium announcer's boss. Each time it is shown it speaks one random entry of Dialogs through
/// the AutoDialogScript on DiagObjt and is Talking; once that dialog turns itself off it is Waiting,
/// which PublicAnnouncementManagerScr waits for before hiding it.
/// </summary>
public class LosTerryblesBossScr : MonoBehaviour
{
	public enum States { Waiting, Talking }
	public States CurrState;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public GameObject DiagObjt;
	AutoDialogScript Dialogger;

	void OnEnable()
	{
		if (Dialogger == null)
		{
			Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
		}
		Dialogger.Dialogs = Dialogs[Random.Range(0, Dialogs.Count)].Dialogs;
		Dialogger.enabled = true;
		CurrState = States.Talking;
	}

	void Update()
	{
		switch (CurrState)
		{
			case States.Talking:
				if (!Dialogger.enabled)
				{
					CurrState = States.Waiting;
				}
				break;
			case States.Waiting:
				break;
		}
	}
}
