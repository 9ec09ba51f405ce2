using UnityEngine;

/// <summary>
/// One dialog entry: the speaker's name, the index of the speaker's portrait in "Character Icons"
/// (Icon + 1 is its talking frame) and up to three lines typed one after the other.
/// </summary>
[System.Serializable]
public class DialogBuilder {

	public int Icon;
	public string Name;
	public string Line1;
	public string Line2;
	public string Line3;

	public DialogBuilder () {
		Icon = 0;
		Name = string.Empty;
		Line1 = string.Empty;
		Line2 = string.Empty;
		Line3 = string.Empty;
	}

	/// <summary>
	/// Copy constructor, so the copy can be edited without touching the source.
	/// </summary>
	public DialogBuilder (DialogBuilder Builder) {
		Icon = Builder.Icon;
		Name = Builder.Name;
		Line1 = Builder.Line1;
		Line2 = Builder.Line2;
		Line3 = Builder.Line3;
	}
}
