/*
 * Component marking a floor as Normal, Snow or Sand.
 */
using UnityEngine;

public class FloorTypeScr : MonoBehaviour {

 public SoilTypes SoilType;
 
 public enum SoilTypes {
  Normal,
  Snow,
  Sand,
 }

}
