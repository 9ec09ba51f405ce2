using UnityEngine;

/// <summary>
/// The filler of an enemy's stamina (rage) bar: its x scale is the inspector scale times
/// EnemScr.Values[CurrStaminaIndex] over EnemScr.Values[MaxStaminaIndex], and its sprite colour runs
/// from MinColor when empty to MaxColor when full. VolcarillaRageHelperScr eases both colours toward
/// its rage or laugh colour.
/// </summary>
public class StaminaBarSizer : MonoBehaviour {

	public EnemyHealthPointsScript EnemScr;
	public int CurrStaminaIndex;
	public int MaxStaminaIndex;
	public Color MinColor;
	public Color MaxColor;
	tk2dSprite Spritter;
	Vector3 FullSize;

	void Start () {
		Spritter = GetComponent<tk2dSprite>();
		FullSize = transform.localScale;
	}

	void Update () {
		float Filler = Mathf.InverseLerp(0f, EnemScr.Values[MaxStaminaIndex].ParamValue, EnemScr.Values[CurrStaminaIndex].ParamValue);
		transform.localScale = new Vector3(FullSize.x * Filler, FullSize.y, FullSize.z);
		Spritter.color = Color.Lerp(MinColor, MaxColor, Filler);
	}
}
