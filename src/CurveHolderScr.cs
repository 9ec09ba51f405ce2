/*
 * Component that only exposes one inspector-editable AnimationCurve.
 */
using UnityEngine;

public class CurveHolderScr : MonoBehaviour {
	
	public AnimationCurve Curver;

}
