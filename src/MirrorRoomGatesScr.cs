/*
 * Raises a gate once and remembers that through a saved preference. Start places the gate at rest
 * or already raised, based on that preference. MakeRiseM, called from outside, stores the
 * preference and starts the rise. Update then advances the rise until the move helper returns
 * true.
 */
using UnityEngine;

public class MirrorRoomGatesScr : MonoBehaviour {

    public PrefsBuilderScript GatePref;

    Vector3 IniPos;    Vector3 TopPos;
    public float Spped;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;
    public enum Staters
    {Idle, Rising, Topped}

    // Use this for initialization
    void Start()
    {
        IniPos = transform.position;
        // The raised point is four fifths of the box collider's local height above the start, so a
        // size.y of 5 lifts the gate 4 units.
        TopPos = new Vector3(IniPos.x, IniPos.y+GetComponent<BoxCollider>().size.y/5f*4f, IniPos.z);

        if (PlayerPrefs.GetInt(GatePref.PrefName) != GatePref.PrefValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            transform.position = TopPos;
            CurrState = Staters.Topped;
        }


    }
	
	// Update is called once per frame
	void Update () {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                break;
            case Staters.Rising:
                MovingToM();
                break;
            case Staters.Topped:
                break;
        }


    }
    void MovingToM()
    {
        if (Trackingtong.MoveToBoolerM(gameObject, TopPos, Spped, 0.005f))
        {
            CurrState = Staters.Topped;
        }
    }

    public void MakeRiseM()
    {
        // The preference is written before the move, so a reload during the rise shows the gate
        // already raised.
        PlayerPrefs.SetInt(GatePref.PrefName, GatePref.PrefValue);
        CurrState = Staters.Rising;
    }
}
