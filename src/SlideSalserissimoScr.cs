/*
 * Drives a sliding body. It stays Frozen for Values[0] seconds after Start, then in FixedUpdate
 * sets its horizontal velocity along its negative right axis and clamps its Z rotation. When the
 * player enters its trigger, the player is moved to the collider's lower corner, takes damage, has
 * its motion cleared and is tossed along TossVect. SetTheBrakesM then takes a braking amount off
 * the slide speed, and that amount decays back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlideSalserissimoScr : MonoBehaviour {
    public enum Staters
    {
        Frozen, Sliding
    }

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public Vector3 TossVect;

    public Staters CurrState;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Explorer is cached on first contact only, so later contacts reuse the first player
            // found.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            CapsuleCollider coll = this.GetComponent<CapsuleCollider>();
            // Places the player at the capsule's minimum X and 0.2 above its minimum Y, keeping
            // the player's own Z.
            PlayerS.transform.position = new Vector3(coll.bounds.min.x, (coll.bounds.min.y + 0.2f), PlayerS.transform.position.z);

            PlayerS.GetComponent<Explore_Movement>().LavaBoardingDamageM(Mathf.RoundToInt(Values[5].ParamValue), Values[4].ParamValue);
            // Velocity and movement vector are cleared before the impulse, so the toss alone sets
            // the player's motion, with size TossVect times Values[3].
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Explorer.MovementVector = Vector3.zero;
            PlayerS.GetComponent<Rigidbody>().AddForce(TossVect * Values[3].ParamValue, ForceMode.Impulse);
            SetTheBrakesM();
        }
    }

    // Use this for initialization
    void Start () {
        Values[1].ParamValue = Time.time + Values[0].ParamValue;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        UberM();
    }
    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.Frozen:
                {
                    FrozenM();
                    break;
                }
            case Staters.Sliding:
                {
                    SlidingM();
                    break;
                }
        }
    }
    private void FrozenM()
    {
        if (Time.time >= Values[1].ParamValue)
        {
            CurrState = Staters.Sliding;
        }
    }
    public void SetTheBrakesM()
    {
        // Values[7] is a speed deficit that starts at Values[6] and is taken off the slide speed.
        Values[7].ParamValue = Values[6].ParamValue;
    }
    private void SlidingM()
    {
        
        // The deficit drops by Values[8] per second and is pinned to 0 once it reaches zero; for
        // example, Values[6]=4 and Values[8]=2 restore full speed after 2 seconds.
        if (Values[7].ParamValue > 0)
        {
            Values[7].ParamValue -= Values[8].ParamValue * Time.deltaTime;
        }
        else
        {
            Values[7].ParamValue = 0;
        }

        // Horizontal speed is Values[2] minus the deficit; Y velocity is kept and Z velocity is
        // forced to 0.
        this.GetComponent<Rigidbody>().velocity = new Vector3(-this.transform.right.x * (Values[2].ParamValue - Values[7].ParamValue), this.GetComponent<Rigidbody>().velocity.y, 0);
        // Euler Z is reported from 0 to 360, so 180 or more is a tilt the other way and resets to
        // flat, while positive tilt is capped at 29 degrees.
        if (this.transform.rotation.eulerAngles.z >= 180)
        {
            this.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (this.transform.rotation.eulerAngles.z < 180)
        {
            if (this.transform.rotation.eulerAngles.z > 29)
            {
                this.transform.rotation = Quaternion.Euler(0, 0, 29);
            }
        }
    }
}
