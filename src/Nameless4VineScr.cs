/*
 * Moves a climbable vine. On a fresh visit it waits a delay, then jumps to the Values[1] height
 * with climbing and its collider off. Once another script sets Downing, it slides down to the
 * Values[0] height and turns climbing back on. If the stored use value is already present, it
 * stays where it was placed and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nameless4VineScr : MonoBehaviour {
    public PrefsBuilderScript UsedPref;
    public GameObject VineObjt;
    VineToClimbScript VineScr;
    BoxCollider Boxer;
    public enum Staters {
        Away,Downing,AtPos,Waiting
    }
    public Staters CurrState;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void Start() {
        Boxer = VineObjt.GetComponent<BoxCollider>();
        VineScr = VineObjt.GetComponent<VineToClimbScript>();
        if (PlayerPrefs.GetInt(UsedPref.PrefName) == UsedPref.PrefValue) {
            CurrState = Staters.AtPos;
            this.enabled = false;
        } else {
            // Values[3] holds the deadline: a Time.time of 2 plus a delay of 1.5 in Values[4]
            // gives 3.5.
            Values[3].ParamValue = Time.time + Values[4].ParamValue;
            CurrState = Staters.Waiting;
        }
    }
    void Update()
    {
        switch (CurrState) {
            case Staters.Waiting: 
                if (Time.time > Values[3].ParamValue) {
                    VineScr.enabled = false;
                    Boxer.enabled = false;
                    this.transform.position = new Vector3(this.transform.position.x, Values[1].ParamValue,
                        this.transform.position.z);
                    CurrState = Staters.Away;
                }
                break;
            case Staters.Away: break;
            case Staters.Downing:
                // Moves down at Values[2] units per second until at or below Values[0]; the snap
                // corrects any overshoot from the last frame's step.
                if (this.transform.position.y <= Values[0].ParamValue) {
                    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
                    Trackingtong.PlayEureka();
                    Boxer.enabled = true;
                    VineScr.enabled = true;
                    this.transform.position = new Vector3(this.transform.position.x, Values[0].ParamValue,
                        this.transform.position.z);
                    CurrState = Staters.AtPos;
                    this.enabled = false;
                } else {
                    this.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
                }
                break;
        }
    }
}
