/*
 * This pops a sprite in from zero scale to MaxSizer, floats it upward, shrinks it to MinSizer, and
 * then deactivates it or recycles it to ObjectPool. Each phase gets a random duration between its
 * Min and Max times. Each frame UberM turns the current time into Lerper, the fraction of the
 * running phase, and then calls the handler for that phase. The sprite's yaw keeps following the
 * player's.
 */
using UnityEngine;
using System;

public class AnimatedNumbererScr : MonoBehaviour {
	private Transform PlayFormer;  
	public Vector3 MinSizer, MaxSizer;
	private Vector3 EndSize, StartSize;
	public float FloatSpeed, MinStartTime, MaxStartTime, MinFloatTime,  MaxFloatTime, MinShrinkTime,  MaxShrinkTime; 
	private float StartTimeHolder, MaxTimeHolder, Tir, Lerper;
	public bool SpecialColor;
	public Color Colorer;
	public Staters CurrState;
	public enum Staters	{
		Starting, Floating, Shrinking
	}
	public ObjtTypes TypeOfObjt;
	public enum ObjtTypes {
		SingleObjt, RecycleObjt
	}
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnEnable(){
		// SpecialColor forces opaque white; otherwise the colour comes from NumberersSpawnerScr on
		// the Item Database object.
		if (SpecialColor) {
			Color SetColor = Color.white;
			SetColor.a = 1f;
			GetComponent<tk2dSprite>().color = SetColor;
		} else {
			GetComponent<tk2dSprite>().color = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CurrColor;
		}
		// Zero scale must be set before BootingM, which captures it as StartSize.
		transform.localScale = Vector3.zero;
		BootingM();
	}
	void Update(){ 
		UberM();
	}
	void UberM(){
		RottCheckingM();
		Tir = Time.time;
		// InverseLerp clamps to 0..1: for a phase from 10 s to 12 s, time 11 gives 0.5 and time 13
		// gives 1.
		Lerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
		switch (CurrState){
			case Staters.Starting: 
				StartingM(); 
			break;
			case Staters.Floating: 
				FloatingM(); 
			break;
			case Staters.Shrinking: 
				ShrinkingM(); 
			break;
		}
	}
	void RottCheckingM(){
		if (PlayFormer == null) {
			PlayFormer = Trackingtong.PlayerFindingMethod3().transform;
		} else {
			// Only the Y euler angle is copied from the player; X and Z stay the sprite's own.
			if (transform.rotation.eulerAngles.y != PlayFormer.rotation.eulerAngles.y) {
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, PlayFormer.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
			}
		}
	}
	void ShrinkingM(){
		ResizingM(StartSize, EndSize);
		// Past the end time Lerper is clamped to 1, so the scale has reached MinSizer before
		// removal.
		if (Tir > MaxTimeHolder) {
			switch (TypeOfObjt){
				case ObjtTypes.SingleObjt:
					gameObject.SetActive(false);
				break;
				case ObjtTypes.RecycleObjt:
					ObjectPool.Recycle<Transform>(transform);
				break;
			}
		}
	}
	void FloatingM(){
		transform.Translate( transform.up * FloatSpeed * Time.deltaTime);
		if (Tir > MaxTimeHolder) {
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinShrinkTime,MaxShrinkTime);
			// On the frame Starting ended, Lerper was 1 and the scale reached MaxSizer, so EndSize
			// is the right start for shrinking.
			StartSize = EndSize;
			EndSize = MinSizer;
			CurrState = Staters.Shrinking;
		}
	}
	void StartingM(){
		ResizingM(StartSize, EndSize);
		if (Tir > MaxTimeHolder) {
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinFloatTime,MaxFloatTime);
			CurrState = Staters.Floating;
		}
	}
	void ResizingM(Vector3 From, Vector3 To){
		Vector3 Resizing = Vector3.Lerp(From, To, Lerper);
		transform.localScale = Resizing;
	}
	void BootingM(){
		StartSize = transform.localScale;
		EndSize = MaxSizer;
		Tir = Time.time;
		StartTimeHolder = Tir;
		MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinStartTime,MaxStartTime);
		CurrState = Staters.Starting;
	}
}
