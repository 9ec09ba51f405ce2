using UnityEngine;

/// <summary>
/// A titled text, in the inspector lists (animation names, scene names ...) and in the save file's string list,
/// where Title is the PlayerPrefs key and Text its value.
/// </summary>
[System.Serializable]
public class StringsBuilder {

	public string Title;
	public string Text;

	public StringsBuilder (string Namer, string Value) {
		Title = Namer;
		Text = Value;
	}

}
