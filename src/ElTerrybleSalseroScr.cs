/*
 * Cycles an NPC between waiting and talking. Starting picks a random deadline. Waiting then moves
 * the NPC to a random anchor and enables the auto dialog with a random dialog set. Talking waits
 * for the dialog component to disable itself and then starts over.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElTerrybleSalseroScr : MonoBehaviour {

	public enum States{
		Starting, Waiting, Talking
	}
	public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public GameObject DiagObjt;
	private AutoDialogScript Dialogger;
	public GameObject[] Anchors;
	public States CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();



	private void OnEnable(){
		if (Dialogger == null) {
			Dialogger = DiagObjt.GetComponent<AutoDialogScript> ();
		}
		CurrState = States.Starting;
	}
	private void Update () {
		UberM ();
	}
	private void UberM(){
		switch (CurrState) {
		case States.Starting:
			StartingM ();
			break;
		
		case States.Waiting:
			WaitingM ();
			break;

		case States.Talking:
			TalkingM ();
			break;
		}
	}
	private void TalkingM(){
		// The dialog component turning itself off marks the end of a conversation.
		if (!Dialogger.enabled) {
			CurrState = States.Starting;
		}
	}
	private void WaitingM(){
		if (Time.time > Vals [2].ParamValue) {
			int Numb = Trackingtong.RandomizerMethod (Anchors.Length, 0, Anchors.Length * 100, 0);
			transform.position = Anchors [Numb].transform.position;
			// The int Random.Range excludes Dialogs.Count, so every index from 0 up to the last
			// entry can be picked.
			Dialogger.Dialogs = Dialogs [Random.Range(0, Dialogs.Count)].Dialogs;
			Dialogger.enabled = true;
			CurrState = States.Talking;
		}
	}
	private void StartingM(){
		// With Vals[0] at 5, Vals[1] at 10 and a time of 100, the next conversation starts between
		// 100 and 110.
		Vals [2].ParamValue = Time.time + Random.Range (Vals [0].ParamValue, Vals [1].ParamValue);
		CurrState = States.Waiting;
	}


}
