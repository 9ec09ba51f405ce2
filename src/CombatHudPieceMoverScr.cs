using UnityEngine;

/// <summary>
/// A combat HUD piece that slides in when it is turned on: it starts at StartPos and eases toward
/// EndPos (local positions), closing LerpSpeed times the frame time of the gap each frame. The sixth
/// tutorial waits for it to come within a margin of EndPos on y.
/// </summary>
public class CombatHudPieceMoverScr : MonoBehaviour {

	public Vector3 StartPos;
	public Vector3 EndPos;
	public float LerpSpeed;

	void OnEnable () {
		transform.localPosition = StartPos;
	}

	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, EndPos, LerpSpeed * Time.deltaTime);
	}
}
