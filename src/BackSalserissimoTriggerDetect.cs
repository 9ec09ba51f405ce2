/*
 * Forwards trigger contacts to SalserissimoManagerScr, reacting only when its CurrBackState fits
 * the contact.
 */
using UnityEngine;

public class BackSalserissimoTriggerDetect : MonoBehaviour {

	[SerializeField]
	SalserissimoManagerScr Manager;

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "ForestLeaves" && Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing) 
		{
			// Only while the manager is Dancing are ForestLeaves sent back to ObjectPool and their
			// ItemId passed to MakeEatingM.
			ObjectPool.Recycle (Detektor.transform);
			Manager.MakeEatingM (Detektor.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			// OnTriggerStay repeats for every physics step of overlap, so SlashDetectionM can be
			// called many times during one slash.
			if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingH ||
				Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingV) 
			{
				Manager.SlashDetectionM ();
			}
		}
	}
}
