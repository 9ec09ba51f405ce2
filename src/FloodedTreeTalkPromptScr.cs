/*
 * Starts a dialog once the player has fallen face-first and got back up. Update first finds the
 * player and its Explore_Movement, then runs the state. FindingDownedPlayer waits for
 * FacePlanting, then for Exploring, then sets the player to Interacting and enables DialogScript
 * with the first Dialogs entry. Talking keeps the dialog on the player until it disables itself.
 * It then writes AblingPref as 0, optionally enables ToEnable and deactivates this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloodedTreeTalkPromptScr : MonoBehaviour {
public string AblingPref;

 private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

 private GameObject PlayerS;
 private Explore_Movement Explorer;
 
/*Dialogging variables*/
 public GameObject DialogObjt;
 private DialogScript Dialogger;
 /// <summary>
 /// Latches true so the Exploring check only fires after a face-plant.
 /// </summary>
 private bool FoundDowned;
 
/*Player disablings and enablings*/
 public bool EnablesOnFinish;
 public GameObject[] ToEnable;

/*Other previous scene stuffs*/ 
 
 public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

 public Staters CurrState;
 public enum Staters{
  FindingDownedPlayer,
  Talking,
  Done
 }
 
 void Start () {
  FoundDowned = false;
  Dialogger = DialogObjt.GetComponent<DialogScript>();
 }
 void Update () {
  if (Explorer == null) {
   if (PlayerS == null) {
    Trackingtong.PlayerFindingMethod2 (ref PlayerS);
   }
   else{
    Explorer = PlayerS.GetComponent<Explore_Movement>();
   }
  }
  else {
   switch (CurrState) {
    case Staters.FindingDownedPlayer:
     FindingDownedPlayerM();
     break;
    case Staters.Talking:
     TalkingM();
     break;
    case Staters.Done:
     break;
   }
  }
 }
 
 void TalkingM () {
  if (Dialogger.enabled == false) {
   PlayerPrefs.SetInt (AblingPref, 0);
   if (EnablesOnFinish) {Trackingtong.ObjectCheckEnabler (ToEnable);}
   gameObject.SetActive(false);
  }
  else{DialogObjt.transform.position = PlayerS.transform.position;}
 }
 void FindingDownedPlayerM () {
  if (FoundDowned == false) {
   if (Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
   {FoundDowned = true;}
  }
  else {
   if (Explorer.Over_State == Explore_Movement.Player_States.Exploring){
    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
    DialogObjt.transform.position = PlayerS.transform.position;
    Dialogger.Dialogs = Dialogs[0].Dialogs;
    Dialogger.enabled = true;
    CurrState = Staters.Talking;
   }
  }
 }
}
