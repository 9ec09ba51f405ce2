using UnityEngine;

/// <summary>
/// A host animation for a speech: from dialog DialogNumber on, Anim plays at the start of the line
/// (AtStart, Middle) or once the line is finished (AtEnd); Walks tells whether the host walks.
/// </summary>
[System.Serializable]
public class SpeechAnimsBuilder {

	public enum DialogPoint {
		AtStart,
		Middle,
		AtEnd
	}

	public int DialogNumber;
	public string Anim;
	public DialogPoint When;
	public bool Walks;
}
