using UnityEngine;

/// <summary>
/// A light of a lightning layer and its full intensity, captured at start so the light can be
/// scaled from it and brought back.
/// </summary>
[System.Serializable]
public class LightAndIntentBuilder {

	public Light Lightt;
	public float MaxIntentHolder;
}
