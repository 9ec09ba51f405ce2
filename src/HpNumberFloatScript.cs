using UnityEngine;

/// <summary>
/// A number display that floats up at FloatSpeed per second while DispDisper is above zero;
/// DeadEnemyScript sets DispDisper to 1 when it shows a defeated enemy's display.
/// </summary>
public class HpNumberFloatScript : MonoBehaviour {

	public int DispDisper;
	public float FloatSpeed;

	void Update () {
		if (DispDisper > 0) {
			transform.Translate(Vector3.up * FloatSpeed * Time.deltaTime, Space.World);
		}
	}
}
