/*
 * Drives one page of the save album menu by passing its selection list to the parent
 * SaveAlbumManagerSCr each frame. The manager highlights the current entry, a switcher may move
 * the index through the ref argument, and then the manager processes selection on the possibly new
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlbumPageSelectorScr : MonoBehaviour {

	private SaveAlbumManagerSCr Manager;
	public int CurrentSelection = 0;
	public List<MusicAlbumSelectionsBuilder> Selections = new List<MusicAlbumSelectionsBuilder> ();

	void OnEnable() {
		if (Manager == null) {
			Manager = GetComponentInParent <SaveAlbumManagerSCr> ();
		}
		CurrentSelection = 0;
	}

	void Update () {
		Manager.MakeHighlightM(Selections[CurrentSelection].SelectionObjt, Selections[CurrentSelection].HiglightOffset, Selections[CurrentSelection].SelectionObjt.GetComponent<SaveAlbumPerTapeManagerScr>(), Selections[CurrentSelection]);

		// An entry flagged only SwitchAtLeft or only SwitchAtRight uses the matching one-sided
		// switcher; entries with both flags or neither use the general one.
		if (Selections [CurrentSelection].SwitchAtLeft && !Selections [CurrentSelection].SwitchAtRight) {
			Manager.SelectionSwitcherLeftM (ref CurrentSelection, Selections [CurrentSelection]);
		} else if (!Selections [CurrentSelection].SwitchAtLeft && Selections [CurrentSelection].SwitchAtRight) {
			Manager.SelectionSwitcherRightM (ref CurrentSelection, Selections [CurrentSelection]);
		} else {
			Manager.SelectionSwitcherM (ref CurrentSelection, Selections [CurrentSelection]);
		}



		Manager.SelectingM(Selections[CurrentSelection].SelectionObjt.GetComponent<SaveAlbumPerTapeManagerScr>(), Selections[CurrentSelection]);
	}



}
