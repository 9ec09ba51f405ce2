/*
 * Pulses a tk2d tiled sprite's scale in repeating windows of ResizingTime seconds. Each frame adds
 * SizeOffset times ResizingCurve at the window's 0–1 progress to the x and y scale captured on
 * enable.
 */
using UnityEngine;

public class TiledSpriteResizerScr : MonoBehaviour {
	private tk2dTiledSprite Spritter;
	private float BaseSizeX;
	private float BaseSizeY;
	public float SizeOffset;
	public float ResizingTime;
	private float StartTime;
	private float EndTime;
	public AnimationCurve ResizingCurve;
	// Use this for initialization
	void OnEnable () {
		Spritter = GetComponent<tk2dTiledSprite>();
		BaseSizeX = Spritter.scale.x;
		BaseSizeY = Spritter.scale.y;
		StartTime = Time.time;
		EndTime = StartTime + ResizingTime;
	}
	
	// Update is called once per frame
	void Update () {
		ResizerM();
	}

	void ResizerM() {
		if(Time.time <= EndTime) {
			// Example: base scale 2, SizeOffset 0.5 and a curve value of 0.4 at this moment give a
			// scale of 2.2 on x and y.
			float Havalue = SizeOffset * ResizingCurve.Evaluate(Mathf.InverseLerp(StartTime,EndTime,Time.time));
			Spritter.scale = new Vector3(BaseSizeX + Havalue,BaseSizeY + Havalue,Spritter.scale.z);
		}
		else {
			// The frame that passes the window's end only starts a new window and leaves the scale
			// unchanged.
			StartTime = Time.time;
			EndTime = StartTime + ResizingTime;
		}
	}
}
