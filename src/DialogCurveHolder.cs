/*
 * Inspector-only holder of a bounce duration, two animation curves and two colors; it has no
 * behavior.
 */
using UnityEngine;

public class DialogCurveHolder : MonoBehaviour {

	public float BounceTime;

	public AnimationCurve BounceCurve;
	public AnimationCurve SecondaryCurve;

	public Color BorderColor;
	public Color InsideColor;
}
