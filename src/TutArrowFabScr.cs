using UnityEngine;

/// <summary>
/// The tutorial arrow ("Tutorial Arrow Fab"). MakeShowM makes it follow an object at an x/y offset,
/// scaled by SizerMult from its inspector size; StopMeM lets it go. PlayerTrackingFunctions turns its
/// renderer on and off around these calls.
/// </summary>
public class TutArrowFabScr : MonoBehaviour {

	public enum Staters {
		Inactive, Pointing
	}
	public Staters CurrState;

	GameObject PointedObjt;
	Vector2 Offset;
	Vector3 BaseSize;

	void Awake () {
		BaseSize = transform.localScale;
	}

	void LateUpdate () {
		if (CurrState == Staters.Pointing) {
			// Sits just in front of the pointed object's z so the two never share a depth.
			Vector3 Tvect = PointedObjt.transform.position;
			transform.position = new Vector3(Tvect.x + Offset.x, Tvect.y + Offset.y, Tvect.z - 0.0001f);
		}
	}

	public void MakeShowM (GameObject ToPoint, Vector2 Offsit) {
		MakeShowM(ToPoint, Offsit, 1f);
	}

	public void MakeShowM (GameObject ToPoint, Vector2 Offsit, float SizerMult) {
		PointedObjt = ToPoint;
		Offset = Offsit;
		transform.localScale = BaseSize * SizerMult;
		CurrState = Staters.Pointing;
	}

	public void StopMeM () {
		PointedObjt = null;
		CurrState = Staters.Inactive;
	}
}
