/*
 * Points an arrow along its belt's direction, turning it over TurnTime whenever the belt's
 * MoveSpeed changes. Positive speeds end at 0 degrees with PositiveColor, while zero or negative
 * speeds end at 180 degrees with NegativeColor.
 */
using UnityEngine;

public class BeltsArrowScr : MonoBehaviour
{
    tk2dSprite Spritter;
    public FactoryBeltMoverScr BeltScr;
    float CompareSpeed;
    public Color PositiveColor;
    public Color NegativeColor;
    public float TurnTime;
    float StartTime;
    float MaxTime;
    bool Turning;
	// Use this for initialization
	void Start ()
    {
        // Starting from 0 means a nonzero initial belt speed triggers a turn on the first frame,
        // while a zero speed leaves the arrow as placed.
        CompareSpeed = 0;
        Spritter = GetComponent<tk2dSprite>();
        transform.localPosition += transform.forward * -0.002f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (CompareSpeed != BeltScr.MoveSpeed)
        {
            StartTime = Time.time;
            MaxTime = StartTime + TurnTime;
            CompareSpeed = BeltScr.MoveSpeed;
            Turning = true;
        }
        else if (Turning)
        {
            // The frame that detects a change only records it, and later frames compute progress.
            // Each turn starts from the opposite end pose rather than from the current rotation.
            float Lcl = MaxTime > Time.time ? Mathf.InverseLerp(StartTime, MaxTime, Time.time) : 1f;
            if (Lcl >= 1f)
                Turning = false;
            if (CompareSpeed > 0)
            {
                transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 180), Quaternion.Euler(Vector3.zero), Lcl);
                Spritter.color = Color.Lerp(NegativeColor, PositiveColor, Lcl);
            }
            else
            {
                transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), Quaternion.Euler(0, 0, 180), Lcl);
                Spritter.color = Color.Lerp(PositiveColor, NegativeColor, Lcl);
            }
        }
	}
}
