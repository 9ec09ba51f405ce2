/*
 * Serializable settings: an offset with its min and max, a curve time and one AnimationCurve per
 * axis.
 */
using UnityEngine;

[System.Serializable]
public class CurvesBuilder {

	public float Offset;
	public float MinOffset;
	public float MaxOffset;
	public float CurveTime;

	public AnimationCurve CurveX;
	public AnimationCurve CurveY;
	public AnimationCurve CurveZ;
}
