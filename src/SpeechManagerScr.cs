using UnityEngine;

/// <summary>
/// Parent of a speech: holds the dialog the speech is typed in and the crowd overlay that cheers
/// during it.
/// </summary>
public class SpeechManagerScr : MonoBehaviour {

	public DialogScript Dialogger;
	public CameraCrowdScr CrowdScr;
}
