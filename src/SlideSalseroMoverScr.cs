/*
 * Moves Salsero once. The first time the player is in this trigger while Idle, a HoldTime
 * countdown starts; when it runs out, Salsero goes to Pooser's X and Y, keeping its Z, and the
 * state becomes Done so it never repeats.
 */
using UnityEngine;

public class SlideSalseroMoverScr : MonoBehaviour {
    public enum Staters
    {
        Idle, Holding, Done
    }

    public GameObject Salsero;
    public Vector2 Pooser;
    public float HoldTime;
    private float TimerHolder;
    public Staters CurrState; 

    void OnTriggerStay(Collider Detektor)
    {
        if (CurrState == Staters.Idle)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                TimerHolder = Time.time + HoldTime;
                CurrState = Staters.Holding;
            }
        }
    }

    // Use this for initialization
    void Start () {
        CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () {
		// The player need not stay in the trigger once the countdown has started.
		if (CurrState == Staters.Holding)
        {
            if (Time.time > TimerHolder)
            {
                Salsero.transform.position = new Vector3(Pooser.x, Pooser.y, Salsero.transform.position.z);
                CurrState = Staters.Done;
            }
        }
	}
}
