/*
 * Keeps this object at a sprite-specific offset from a tk2d sprite. Each Update matches the
 * current sprite name in OffsetsX and applies that X offset, subtracted when unflipped and added
 * when flipped. It applies the Y offset at the same index in OffsetsY, which must be at least as
 * long, and keeps its own z. Unlisted names leave it in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowSpriteOffsets : MonoBehaviour {

 public GameObject Gregory;
 private tk2dSprite GregSpritter;
 
 public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
 public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();

 void Start () {
  GregSpritter = Gregory.GetComponent<tk2dSprite>();
 }

 void Update () {
  PositionerMethod();
 }
 
 void PositionerMethod() {
  bool ConstantTrue = true;
  bool FlipX;
  for (int a = 0; a < OffsetsX.Count; a++) {
   if (GregSpritter.CurrentSprite.name == OffsetsX[a].ParamName) {
    FlipX = GregSpritter.FlipX;
    if (FlipX == false) {
     transform.position = new Vector3 (Gregory.transform.position.x-OffsetsX[a].ParamValue, Gregory.transform.position.y+OffsetsY[a].ParamValue, transform.position.z);
    }else{
     if (FlipX == ConstantTrue) {
      transform.position = new Vector3 (Gregory.transform.position.x+OffsetsX[a].ParamValue, Gregory.transform.position.y+OffsetsY[a].ParamValue, transform.position.z);
     }
    }
   }
  }
 }
}
