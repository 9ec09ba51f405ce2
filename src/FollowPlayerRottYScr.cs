/*
 * Copies the player's Y rotation onto this object each frame while keeping its own X and Z. The
 * player is located when PlayFormer is unassigned.
 */
using UnityEngine;

public class FollowPlayerRottYScr : MonoBehaviour {

 public Transform PlayFormer;
 
 private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
 
 void Update () {
  if (PlayFormer == null) {
   PlayFormer = Trackingtong.PlayerFindingMethod3().transform;
  }
  else {
   transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, PlayFormer.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
  }
 }
}
