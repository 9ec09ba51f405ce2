/*
 * Serializable name/value pair used as an inspector tuning entry. The copy constructor duplicates
 * both fields, and the empty one gives an empty name and zero.
 */
using UnityEngine;

[System.Serializable]
public class FloatsBuilder {
 public string ParamName;
 public float ParamValue;
 
 /*Constructor building script*/
 public FloatsBuilder (string Namer, float Value) {
  ParamName = Namer;
  ParamValue = Value;
 }
 
 public FloatsBuilder (FloatsBuilder Builder) {
  ParamName = Builder.ParamName;
  ParamValue = Builder.ParamValue;
 }
 
 public FloatsBuilder () {
  ParamName = string.Empty;
  ParamValue = 0;
 }

}
