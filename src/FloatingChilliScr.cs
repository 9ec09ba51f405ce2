/*
 * Moves a rigidbody in the XY plane at a steady rate along a direction that bounces off surfaces.
 * Start takes its tuning list from the BoomFishScript on the same object and picks a random
 * direction, and FixedUpdate sets the velocity from that direction each physics step. In Normal
 * mode a collision reflects the direction and adds spin.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingChilliScr : MonoBehaviour {

 private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
 
/*Control Variables*/
 Vector3 MoveVector ;
 GameObject WaterPool;
 
 public TypeOfBounces Bounces;
 public enum TypeOfBounces{
  Normal,
  Aleatorio,
 }
 
 public List<FloatsBuilder> Values = new List<FloatsBuilder>();
 public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
 
 
 void OnCollisionEnter (Collision Detektor) {ContactPoint Contato = Detektor.contacts[0];Vector3 point = Contato.point;switch (Bounces) {
  
  case TypeOfBounces.Normal:MoveVector = Vector3.Reflect(MoveVector,Contato.normal);
   // Atan2(x, y) measures the angle from +Y. Adding the current z spin and taking the sine gives a
   // torque factor in [-1, 1], which Values[1] then scales.
   float Phi = Mathf.Atan2( MoveVector.x , MoveVector.y);
   float AnglePhi = Phi + GetComponent<Rigidbody>().angularVelocity.z;
   float Raul = Mathf.Sin(AnglePhi);
   GetComponent<Rigidbody>().AddTorque(new Vector3(0,0,Raul)*Values[1].ParamValue);   break;
  }
 }
 
 void OnTriggerStay(Collider Detektor) {if (Detektor.gameObject.tag == "Water" && WaterPool != Detektor.gameObject) {WaterPool = Detektor.gameObject;}}
 
 void Start () {
  Values = GetComponent<BoomFishScript>().Values;
  // The direction is not normalized, so the speed ranges from 0 to about 1.41 times Values[0].
  // Reflect keeps that length.
  MoveVector = new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),0);
 }
 void FixedUpdate () {
  GetComponent<Rigidbody>().velocity = new Vector3 (MoveVector.x*Values[0].ParamValue, MoveVector.y*Values[0].ParamValue, 0);
 }
 void Update () {UberM();}
 void UberM() {WaterEdgeBouncer();}
 void WaterEdgeBouncer () {if (gameObject.GetComponent<Collider>() && WaterPool != null){}}

}
