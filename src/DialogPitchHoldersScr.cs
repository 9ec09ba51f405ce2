/*
 * Holds per-speaker pitch settings. Once the shared game database exists, it copies that
 * database's first running string into the first entry's speaker name, then disables itself so the
 * copy happens once; PitchHolders therefore needs at least one entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogPitchHoldersScr : MonoBehaviour {
	
	public List<DialogPitchShiftBuilder> PitchHolders = new List<DialogPitchShiftBuilder>();

	void Update () {
		if (GamePlayerPrefList.Database != null) {
			PitchHolders [0].SpeakerName = GamePlayerPrefList.Database.RunningLists.StringsList [0].Text;
			this.enabled = false;
		}
	}
}

[System.Serializable]
public class DialogPitchShiftBuilder {
	public string SpeakerName;

	[Range(-3f, 3f)]
	public float Pitcher = 1f;

	public DialogPitchShiftBuilder() {
		SpeakerName = string.Empty;
		// Entries made through this constructor start at 0.92, not at the field initializer's 1.
		Pitcher = 0.92f;
	}

	/// <summary>
	/// Copy constructor: copies both fields from an existing builder.
	/// </summary>
	public DialogPitchShiftBuilder(DialogPitchShiftBuilder Builder) {
		SpeakerName = Builder.SpeakerName;
		Pitcher = Builder.Pitcher;
	}
}
