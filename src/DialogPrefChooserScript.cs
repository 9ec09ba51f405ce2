/*
 * Serializable settings for one dialog choice: its text and number, an optional pref to set,
 * objects to enable or disable, and sound detection types.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogPrefChooserScript
{
    //Dialogs
    public string Dialog;
    public int DialogNumber;
    public bool SetsPref;
    public string PrefToSet;
    public int PrefValue;
    public GameObject[] EnableObjts, DisableObjts;
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
    public DialogScript.SoundDetectTypes EnableDetect = DialogScript.SoundDetectTypes.None, DisableDetect = DialogScript.SoundDetectTypes.None;

}
