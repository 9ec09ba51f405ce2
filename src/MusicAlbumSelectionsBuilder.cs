using UnityEngine;

/// <summary>
/// One entry of a save-room album page: the tape object and its highlight offset, the entry the
/// stick moves to in each direction (indices in the page's list), whether left or right turns the
/// page instead, the pref that says the cassette is owned and sets which song plays, and its song.
/// </summary>
[System.Serializable]
public class MusicAlbumSelectionsBuilder {

	public GameObject SelectionObjt;
	public Vector3 HiglightOffset;

	public bool SwitchAtLeft;
	public bool SwitchAtRight;

	public int LeftSwitch;
	public int RightSwitch;
	public int UpSwitch;
	public int DownSwitch;

	public PrefsBuilderScript CasettePref;
	public AudioClip CasetteSong;
}
