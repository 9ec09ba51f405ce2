using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On "Baron Fight Manager": holds the Baron's knight of pieces (GrandGreg, carrying the
/// GrandGregFightScript that BossHealthPointsScript releases when a piece dies there) and the fight's
/// dialogs, which the localization builder reads.
/// </summary>
public class VonGregFightManager : MonoBehaviour
{
	public GameObject GrandGreg;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
}
