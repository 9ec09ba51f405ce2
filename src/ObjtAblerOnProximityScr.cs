/*
 * Watches the 2D distance between this object and a target and passes ActivatingObjts to the
 * tracking helper's enabler when the target comes within range. While the target is null it is
 * looked up each frame, either as the player or by name, or else left to the inspector. A
 * three-state loop runs from Update: Inactive waits for the target to enter range, Active waits
 * out a timer, and InactiveInRange waits for the target to leave before detection can fire again.
 * Single detection instead switches the component off after the first hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjtAblerOnProximityScr : MonoBehaviour
{
    public enum DetectTypes
    {
        PlayerDetect,
        SpecificOtherDetect,
        SettedDetect
    }
    public DetectTypes DetectType;

    public enum DetectionForms
    {
        SingleDetect,
        LoopDetect
    }
    public DetectionForms DetectForm;

    public enum DetectionStates
    {
        Inactive,
        Active,
        InactiveInRange
    }
    public DetectionStates DetectionState;

    public string SpecificName;
    public GameObject DetectableObjt;
    public GameObject[] ActivatingObjts;
    /// <summary>
    /// Indices: 0 is the end time of the active period, 1 its start, 2 the current time, 3 the
    /// detection radius and 4 the active duration; LoopDetect needs all five.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start ()
    {
        Trackingtong.ObjectCheckDisabler(ActivatingObjts);
        DetectionState = DetectionStates.Inactive;
    }
	
	void Update ()
    {
        DetectObjtFillerM();
        switch (DetectionState)
        {
            case DetectionStates.Inactive:
                DetectionM();
                break;
            case DetectionStates.Active:
                ActiveM();
                break;
            case DetectionStates.InactiveInRange:
                InactiveInRangeM();
                break;
            default:
                break;
        }
    }

    private void InactiveInRangeM()
    {
        Vector2 transformX2D = new Vector2(transform.position.x, transform.position.y);
        Vector2 detectX2D = new Vector2(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);
        // Strictly greater than the radius, so a target exactly on the edge still counts as in
        // range.
        if (Vector2.Distance(transformX2D, detectX2D) > Values[3].ParamValue)
        {
            DetectionState = DetectionStates.Inactive;
        }
    }

    private void ActiveM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            DetectionState = DetectionStates.InactiveInRange;
        }
    }

    private void DetectionM()
    {
        if (DetectableObjt != null)
        {
            Vector2 transformX2D = new Vector2(transform.position.x, transform.position.y);
            Vector2 detectX2D = new Vector2(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);

            if (Vector2.Distance(transformX2D, detectX2D) <= Values[3].ParamValue)
            {
                Trackingtong.ObjectCheckEnabler(ActivatingObjts);
                switch (DetectForm)
                {
                    case DetectionForms.SingleDetect:
                        DetectionState = DetectionStates.Active;
                        // Disabling the component stops Update, so a single detection fires once
                        // until the component is enabled again.
                        this.enabled = false;
                        break;
                    case DetectionForms.LoopDetect:
                        Values[2].ParamValue = Time.time;
                        Values[1].ParamValue = Values[2].ParamValue;
                        // Example: at time 10 with Values[4]=3, the active period ends after 13,
                        // after which the target must leave and re-enter range.
                        Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
                        DetectionState = DetectionStates.Active;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void DetectObjtFillerM()
    {
        switch (DetectType)
        {
            case DetectTypes.PlayerDetect:
                if (DetectableObjt == null)
                {
                    Trackingtong.PlayerFindingMethod2(ref DetectableObjt);
                }
                break;
            case DetectTypes.SpecificOtherDetect:
                if (DetectableObjt == null)
                {
                    // GameObject.Find returns only active objects, so the lookup repeats every
                    // frame until one with that name appears.
                    DetectableObjt = GameObject.Find(SpecificName);
                }
                break;
            case DetectTypes.SettedDetect:
                break;
            default:
                break;
        }
    }
}
