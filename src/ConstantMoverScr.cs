/*
 * Moves the object along MoveVect in local space at Speed units per second, and resets Speed to
 * its Awake value on each enable.
 */
using UnityEngine;

public class ConstantMoverScr : MonoBehaviour {
	
	public Vector3 MoveVect;
	public float Speed;
	private float SpeedHolder;
	
	void Awake(){
		SpeedHolder = Speed;
	}
	
	void OnEnable(){
		Speed = SpeedHolder;
	}
	
	void Update () {
		transform.Translate(MoveVect * Speed * Time.deltaTime);
	}
}
