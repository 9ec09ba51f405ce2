/*
 * Briefly changes the global time scale. StartCombatSpasm sets Time.timeScale to Values[4] until
 * Values[3] seconds after the last recorded time, and Update then restores the scale saved at
 * Start. Values is used as fixed slots and needs at least five entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeManagerObjtScr : MonoBehaviour {
	public enum Staters
	{
		Idle,CombatSpasming
	}
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// Use this for initialization
	void Start () {
		Values[0].ParamValue = Time.timeScale;
	}
	
	// Update is called once per frame
	void Update () {
		Values[1].ParamValue = Time.time;
		switch(CurrState) {
			case Staters.Idle:
				break;
			case Staters.CombatSpasming:
				if(Values[1].ParamValue > Values[2].ParamValue) {
					Time.timeScale = Values[0].ParamValue;
					CurrState = Staters.Idle;
				}
				break;
		}
	}

	public void StartCombatSpasm() {
		// Values[1] is Time.time from the last Update, and Time.time advances at the changed
		// scale, so the duration is counted in scaled seconds.
		Values[2].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		Time.timeScale = Values[4].ParamValue;
		CurrState = Staters.CombatSpasming;
	}
}
