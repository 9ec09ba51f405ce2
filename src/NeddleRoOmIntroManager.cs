using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the two dialog lists of the needle room intro, one per speaker; DialogObjectHolderScript
/// reads them to build the localization entries.
/// </summary>
public class NeddleRoOmIntroManager : MonoBehaviour
{
	public List<DialogPrefChooserScript> AminoDialogs = new List<DialogPrefChooserScript>();
	public List<DialogPrefChooserScript> LordDialogs = new List<DialogPrefChooserScript>();
}
