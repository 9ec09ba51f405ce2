using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dialog bubble of NPCs, enemies, doors, cutscene managers and the player. Enabling it slides
/// the bubble in and types Dialogs[CurrentDialog] letter by letter, with the speaker's portrait and
/// letter sounds pitched per speaker, the way AutoDialogScript does. With NormalPress, "joystick
/// button 2" or "joystick button 0" completes the typing of a line (unless CantSkip) or, once the
/// line is complete (NextDialog), goes on to the next one; with AutoDialog each line goes on by
/// itself DialogWaitTime after it is complete. After the last line the bubble slides out, the
/// dialog switches itself, its box and its icon off and gives the player back (ReturnPlayerM).
/// Callers learn that it ended from enabled turning false.
/// </summary>
public class DialogScript : MonoBehaviour {

	public enum TalkIconOffsets {
		Small,
		Medium,
		Large
	}

	public enum DialogProgressTypes {
		NormalPress,
		AutoDialog
	}

	public enum SoundDetectTypes {
		None,
		AtStart,
		AtEnd
	}

	public enum CallOVerStates {
		OnFront,
		OffFront
	}

	public enum Staters {
		BouncingIn,
		Talking,
		BouncingOut
	}

	public int GuiDepth;
	Matrix4x4 matrix1;
	// Resting place of the bubble on the 1024x768 layout; it slides in from OffScreenOffset
	// above or below the screen.
	public Rect BaseRect;
	public float OffScreenOffset;
	public float BounceTime;
	public AnimationCurve BounceCurve = new AnimationCurve();
	public float DialogWaitTime;
	public float LettersTime;
	public int LetterPerIcon;
	public GUIStyle LettersStyle = new GUIStyle();
	public GUIStyle NameStyle = new GUIStyle();

	// Offsets: 0-2 the three lines, 3 the name, 4 the icon, 5 the box, 6 the bounce height (as in
	// AutoDialogScript).
	public List<GuiXYoffsets> Offsets = new List<GuiXYoffsets>();
	public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
	public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
	List<Texture2D> Icons = new List<Texture2D>();

	public int CurrentDialog;
	public bool NextDialog;
	public bool CombatDialog;
	public bool CantSkip;
	public DialogProgressTypes ProgressType;
	public Staters CurrState;

	string[] Lines = new string[3];
	string Name;
	int IconNumber;
	int LettersIconCounter;
	float PosY;
	float OffTarget;
	float[] Timers = new float[2];
	IEnumerator Typer;
	DialogPitchShiftBuilder ActingPitcher;

	DialogIconScript Iconner;
	DialogBoxScript Boxer;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Awake () {
		Iconner = GetComponent<DialogIconScript>();
		Boxer = GetComponent<DialogBoxScript>();
	}

	/// <summary>
	/// Every enable starts again from the first entry of whatever Dialogs the caller has just set.
	/// </summary>
	void OnEnable () {
		// A stored value of 1 types faster and flips the portrait every second letter.
		if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1) {
			LettersTime = 0.04f;
			LetterPerIcon = 1;
		}
		else {
			LettersTime = 0.06f;
			LetterPerIcon = 0;
		}
		// Portraits are loaded by index: an entry's Icon is its place here, Icon + 1 its talking frame.
		if (Icons.Count == 0) {
			for (int i = 0; i < 164; i++) {
				Icons.Add(Resources.Load<Texture2D>("Character Icons/Icon " + i.ToString()));
			}
		}

		CurrentDialog = 0;
		NextDialog = false;
		Name = string.Empty;
		Lines[0] = string.Empty;
		Lines[1] = string.Empty;
		Lines[2] = string.Empty;
		OffTarget = (Random.Range(0, 100) <= 50) ? 0 - OffScreenOffset : 768 + OffScreenOffset;
		PosY = OffTarget;
		IconNumber = Dialogs[CurrentDialog].Icon;
		Iconner.Icon = Icons[IconNumber];
		PosM();
		Boxer.enabled = true;
		Iconner.enabled = true;
		Timers[0] = Time.time;
		Timers[1] = Time.time + BounceTime;
		CurrState = Staters.BouncingIn;
	}

	void OnDisable () {
		StopAllCoroutines();
	}

	void Update () {
		matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));

		switch (CurrState) {
		case Staters.BouncingIn:
			// Input is read only from the frame after the slide-in, so the press that opened the
			// dialog does not also skip its first line.
			if (Time.time <= Timers[1]) {
				float Lerper = Mathf.InverseLerp(Timers[0], Timers[1], Time.time);
				PosY = Mathf.Lerp(OffTarget, BaseRect.y + (Offsets[6].OffsetY * BounceCurve.Evaluate(Lerper)), Lerper);
			}
			else {
				PosY = BaseRect.y;
				CurrState = Staters.Talking;
				StartLineM();
			}
			break;

		case Staters.Talking:
			if (ProgressType == DialogProgressTypes.NormalPress && (Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))) {
				if (NextDialog) {
					NextLineM();
				}
				else if (!CantSkip) {
					CompleteLineM();
				}
			}
			break;

		case Staters.BouncingOut:
			if (Time.time <= Timers[1]) {
				float Lerper = Mathf.InverseLerp(Timers[0], Timers[1], Time.time);
				PosY = Mathf.Lerp(BaseRect.y, OffTarget + (Offsets[6].OffsetY * BounceCurve.Evaluate(Lerper)), Lerper);
			}
			else {
				EndItM();
			}
			break;
		}
		PosM();
	}

	void PosM () {
		Iconner.IconPosX = BaseRect.x + Offsets[4].OffsetX;
		Iconner.IconPosY = PosY + Offsets[4].OffsetY;
		Boxer.BoxPosX = BaseRect.x + Offsets[5].OffsetX;
		Boxer.BoxPosY = PosY + Offsets[5].OffsetY;
	}

	void StartLineM () {
		NextDialog = false;
		Lines[0] = string.Empty;
		Lines[1] = string.Empty;
		Lines[2] = string.Empty;
		LettersIconCounter = 0;
		Name = Dialogs[CurrentDialog].Name;
		IconNumber = Dialogs[CurrentDialog].Icon;
		Iconner.Icon = Icons[IconNumber];
		ActingPitcMakerM();
		Typer = TypingM();
		StartCoroutine(Typer);
	}

	IEnumerator TypingM () {
		string[] Full = { Dialogs[CurrentDialog].Line1, Dialogs[CurrentDialog].Line2, Dialogs[CurrentDialog].Line3 };
		for (int i = 0; i < 3; i++) {
			foreach (char letter in Full[i].ToCharArray()) {
				Lines[i] = Lines[i] + letter;
				IconsSwitchingM();
				if (GetComponent<AudioSource>() != null) {
					LetterSoundSelect(letter.ToString());
					yield return 0;
				}
				yield return new WaitForSeconds(LettersTime);
			}
		}
		LineDoneM();
	}

	/// <summary>
	/// A press while typing shows the rest of the entry at once.
	/// </summary>
	void CompleteLineM () {
		StopCoroutine(Typer);
		Lines[0] = Dialogs[CurrentDialog].Line1;
		Lines[1] = Dialogs[CurrentDialog].Line2;
		Lines[2] = Dialogs[CurrentDialog].Line3;
		LineDoneM();
	}

	/// <summary>
	/// NextDialog stays true from the end of the typing until the dialog moves on, so watchers can
	/// act at the end of a line.
	/// </summary>
	void LineDoneM () {
		Iconner.Icon = Icons[IconNumber];
		NextDialog = true;
		if (ProgressType == DialogProgressTypes.AutoDialog) {
			StartCoroutine(WaitToNextM());
		}
	}

	IEnumerator WaitToNextM () {
		yield return new WaitForSeconds(DialogWaitTime);
		NextLineM();
	}

	void NextLineM () {
		if (CurrentDialog >= Dialogs.Count - 1) {
			MakeDialogLeaveEnd();
		}
		else {
			CurrentDialog += 1;
			StartLineM();
		}
	}

	/// <summary>
	/// Stops the talk where it is and slides the bubble out (in half the slide-in time); the dialog
	/// then ends as after its last line.
	/// </summary>
	public void MakeDialogLeaveEnd () {
		if (CurrState != Staters.BouncingOut) {
			StopAllCoroutines();
			Timers[0] = Time.time;
			Timers[1] = Time.time + (BounceTime / 2);
			CurrState = Staters.BouncingOut;
		}
	}

	/// <summary>
	/// Ends the dialog at once: gives the player back, then switches the icon, the box and itself off.
	/// </summary>
	public void EndItM () {
		ReturnPlayerM();
		Iconner.enabled = false;
		Boxer.enabled = false;
		this.enabled = false;
	}

	/// <summary>
	/// A player sent to Other by the combat talk (DelegateOtherToInteract), or handed on to
	/// Interacting when its talk clip ended (OtherCompleteDelegate), goes back to Fighting after a
	/// combat dialog; a player left Interacting by a dialog outside combat goes back to Exploring.
	/// Any other state was set by the caller and is kept.
	/// </summary>
	void ReturnPlayerM () {
		GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
		if (PlayerS != null) {
			Explore_Movement Explorer = PlayerS.GetComponent<Explore_Movement>();
			if (Explorer.DelegateOtherToInteract && Explorer.Over_State == Explore_Movement.Player_States.Other
				|| CombatDialog && Explorer.Over_State == Explore_Movement.Player_States.Interacting) {
				Explorer.DelegateOtherToInteract = false;
				Explorer.Over_State = Explore_Movement.Player_States.Fighting;
			}
			else if (!CombatDialog && Explorer.Over_State == Explore_Movement.Player_States.Interacting) {
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			}
		}
	}

	/// <summary>
	/// Gives this dialog its own copies of the entries, so changes made at run time stay with it.
	/// </summary>
	public void MoverCleanerForEnemy (List<DialogBuilder> ToClean) {
		List<DialogBuilder> Cleaned = new List<DialogBuilder>();
		for (int i = 0; i < ToClean.Count; i++) {
			Cleaned.Add(new DialogBuilder(ToClean[i]));
		}
		Dialogs = Cleaned;
	}

	void ActingPitcMakerM () {
		ActingPitcher = new DialogPitchShiftBuilder();
		List<DialogPitchShiftBuilder> TempList = Trackingtong.FindListOfOverPitcherM();
		for (int i = 0; i < TempList.Count; i++) {
			if (Dialogs[CurrentDialog].Name == TempList[i].SpeakerName) {
				ActingPitcher = TempList[i];
				break;
			}
		}
	}

	/// <summary>
	/// Flips between the resting portrait and its talking frame every LetterPerIcon + 1 letters.
	/// </summary>
	void IconsSwitchingM () {
		if (LettersIconCounter >= LetterPerIcon) {
			if (Icons.Count > IconNumber + 1 && Iconner.Icon == Icons[IconNumber]) {
				Iconner.Icon = Icons[IconNumber + 1];
			}
			else {
				Iconner.Icon = Icons[IconNumber];
			}
			LettersIconCounter = 0;
		}
		else {
			LettersIconCounter += 1;
		}
	}

	void LetterSoundSelect (string EnteredLetter) {
		for (int i = 0; i < LetterSounds.Count; i++) {
			if (EnteredLetter == LetterSounds[i].Letter) {
				if (LetterSounds[i].Sound != null) {
					Trackingtong.PlayOneShotOnSecondaryPitch(LetterSounds[i].Sound, ActingPitcher.Pitcher);
					break;
				}
			}
		}
	}

	void OnGUI () {
		if (CurrState == Staters.Talking) {
			GUI.depth = GuiDepth;
			GUI.matrix = matrix1;
			for (int i = 0; i < 3; i++) {
				GUI.Label(new Rect(BaseRect.x + Offsets[i].OffsetX, PosY + Offsets[i].OffsetY, 0, 0), Lines[i], LettersStyle);
			}
			GUI.Label(new Rect(BaseRect.x + Offsets[3].OffsetX, PosY + Offsets[3].OffsetY, 0, 0), Name, NameStyle);
		}
	}
}
