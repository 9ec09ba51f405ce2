using UnityEngine;

/// <summary>
/// Shows the stamina bar's feeding piece while PlayerStaminaManagerScr adds stamina chunks: ActivateM
/// grows it from nothing to its inspector scale over GrowTime, DeactivateM shrinks it back over
/// ShrinkTime. It starts hidden.
/// </summary>
public class StaminaBarAnimScr : MonoBehaviour {

	public enum Staters {
		Inactive, Growing, Active, Shrinking
	}
	public Staters CurrState;

	public float GrowTime;
	public float ShrinkTime;
	Vector3 FullSize;
	Vector3 StartSize;
	Vector3 EndSize;
	float StartTimeHolder;
	float MaxTimeHolder;

	void Awake () {
		FullSize = transform.localScale;
		transform.localScale = Vector3.zero;
		CurrState = Staters.Inactive;
	}

	void Update () {
		switch (CurrState) {
		case Staters.Growing:
			if (ResizingM()) {
				CurrState = Staters.Active;
			}
			break;
		case Staters.Shrinking:
			if (ResizingM()) {
				CurrState = Staters.Inactive;
			}
			break;
		}
	}

	public void ActivateM () {
		MakeResizeM(FullSize, GrowTime);
		CurrState = Staters.Growing;
	}

	public void DeactivateM () {
		MakeResizeM(Vector3.zero, ShrinkTime);
		CurrState = Staters.Shrinking;
	}

	/// <summary>
	/// Starts from the present size, so a call halfway through the other change does not jump.
	/// </summary>
	void MakeResizeM (Vector3 ToSize, float ResizeTime) {
		StartSize = transform.localScale;
		EndSize = ToSize;
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + ResizeTime;
	}

	/// <summary>
	/// True once the change is over; InverseLerp clamps, so the size holds at its end.
	/// </summary>
	bool ResizingM () {
		transform.localScale = Vector3.Lerp(StartSize, EndSize, Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time));
		return Time.time >= MaxTimeHolder;
	}
}
