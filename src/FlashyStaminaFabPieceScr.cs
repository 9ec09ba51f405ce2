using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One piece of the stamina pickup effect. FlashyStaminaFabScr hands it TargetPos, its Values list
/// and the scale range, then enables it; the piece starts again from its place in the effect at a
/// random size, flies to EndPos (the stamina bar, re-aimed by the parent while GoingToTarget),
/// shrinks away there and switches itself off, which the parent waits for. Values[0] is the flying
/// speed and Values[1] the shrinking speed.
/// </summary>
public class FlashyStaminaFabPieceScr : MonoBehaviour {

	public enum Staters {GoingToTarget, Shrinking}
	public Staters CurrState;

	public Vector3 EndPos, TargetPos;
	public Vector3 MinScale, MaxScale;
	public bool Initialized;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private Vector3 StartLocalPos;

	void Awake(){
		StartLocalPos = transform.localPosition;
	}

	void OnEnable(){
		transform.localPosition = StartLocalPos;
		transform.localScale = Vector3.Lerp(MinScale, MaxScale, Random.Range(0f, 1f));
		EndPos = TargetPos;
		CurrState = Staters.GoingToTarget;
	}

	void Update(){
		switch(CurrState){
			case Staters.GoingToTarget: GoingToTargetM(); break;
			case Staters.Shrinking: ShrinkingM(); break;
		}
	}

	void GoingToTargetM(){
		transform.position = StepToM(transform.position, EndPos, Values[0].ParamValue * Time.deltaTime);
		if(transform.position == EndPos){CurrState = Staters.Shrinking;}
	}

	void ShrinkingM(){
		transform.localScale = StepToM(transform.localScale, Vector3.zero, Values[1].ParamValue * Time.deltaTime);
		if(transform.localScale == Vector3.zero){gameObject.SetActive(false);}
	}

	/// <summary>
	/// One step of at most Step from From toward To, landing on To when it is that close.
	/// </summary>
	Vector3 StepToM(Vector3 From, Vector3 To, float Step){
		Vector3 Gap = To - From;
		if(Gap.magnitude <= Step){return To;}
		return From + (Gap.normalized * Step);
	}
}
