using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the dialog lists of this scene piece; DialogObjectHolderScript reads them to build the
/// localization entries.
/// </summary>
public class TreeHubEndCutsceneManager : MonoBehaviour
{
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
}
