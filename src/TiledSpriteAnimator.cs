/*
 * Cycles a tk2d tiled sprite through frames named BaseSprtName, a space and a frame number,
 * advancing once per FrameTime from Update while in OldMode. OnEnable restarts at FirstFrameNumber
 * and forces OldMode; in NewMode Update leaves the sprite alone. FrameChanger performs the same
 * step as a coroutine that restarts itself.
 */
using UnityEngine;
using System.Collections;

public class TiledSpriteAnimator : MonoBehaviour {
	public enum Modes
	{
		OldMode,NewMode
	}
	public int FramesPerSec;
	float FrameTime;
	float TimeHoldert;
	public string BaseSprtName;
	public int NumberOfFrames;
	public int FirstFrameNumber;
	int CurrFrameNumber;
		
	private tk2dSpriteAnimator Minator;
	private tk2dTiledSprite Spritter;
	public Modes CurrMode;

	void OnEnable () {
		Spritter = GetComponent<tk2dTiledSprite>();
		// With FramesPerSec 0 the float division gives infinity, so the deadline is never passed
		// and no frame advances.
		FrameTime = 1.0f/FramesPerSec;
		CurrFrameNumber = FirstFrameNumber;
		TimeHoldert = Time.time + FrameTime;
		CurrMode = Modes.OldMode;
	}
	void Update () {
		switch(CurrMode) {
			case Modes.OldMode:
				if(Time.time> TimeHoldert) {
					Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);
					// NumberOfFrames is the last frame number, inclusive: with FirstFrameNumber 1
					// and NumberOfFrames 4 the names run 1, 2, 3, 4, then back to 1.
					if(CurrFrameNumber >= NumberOfFrames) {
						CurrFrameNumber = FirstFrameNumber;
					}
					else {
						CurrFrameNumber++;
					}
					TimeHoldert = Time.time + FrameTime;
				}
				 break;
			case Modes.NewMode:
				break;
		}
	}

	IEnumerator FrameChanger () {
		yield return new WaitForSeconds(FrameTime);
		Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);
		if(CurrFrameNumber >= NumberOfFrames) {
			CurrFrameNumber = FirstFrameNumber;
		}
		else {
			CurrFrameNumber++;
		}
		StartCoroutine(FrameChanger());
	}
}
