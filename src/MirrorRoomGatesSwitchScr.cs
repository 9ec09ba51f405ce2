/*
 * Floor switch that raises a MirrorRoomGatesScr gate when the player comes down on it from above.
 * Each frame it copies the gate's state. While the gate is Idle the switch is active with the big
 * collider and the useable sprite. Otherwise it is inactive with the small collider and the
 * pressed sprite. The collision handler only acts while the useable sprite shows, so after one
 * press the switch stays pressed.
 */
using UnityEngine;

public class MirrorRoomGatesSwitchScr : MonoBehaviour
{
    [SerializeField]
    private MirrorRoomGatesScr GateScr;
    private tk2dSprite Spritter;
    private BoxCollider SmallColl; private BoxCollider BigColl;

    public string UseableSprite; public string PressedSprite;

    public Staters CurrState; public enum Staters { Inactive, Active}

    void OnCollisionEnter(Collision Detektor)
    {
        // The sprite name works as the active flag, so the sprite set by ActiveM or InactiveM
        // decides whether a touch counts.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
        {
            Explore_Movement ExpMoveScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            // The player's position and the first contact point must both be at or above this
            // collider's top, so touches from the side or from below do nothing.
            if (Detektor.gameObject.transform.position .y > GetComponent<Collider>().bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                {
                    if (ExpMoveScr.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // Only an exploring player counts, and then only while falling in the air,
                        // standing grounded, or sinking while swimming.
                        if ((ExpMoveScr.Exp_State == Explore_Movement.Exploring_States.Airborne && ExpMoveScr.Falling) ||
                            ((ExpMoveScr.Exp_State == Explore_Movement.Exploring_States.Grounded) || (ExpMoveScr.Exp_State == Explore_Movement.Exploring_States.Swinming && ExpMoveScr.WaterDescend) || (ExpMoveScr.Exp_State == Explore_Movement.Exploring_States.Grounded && ExpMoveScr.WaterBottom)))
                        {
                            GateScr.MakeRiseM();
                        }
                    }}}}
    }

    // Use this for initialization
    void Start () {
        CurrState = Staters.Inactive;

        Spritter = GetComponent<tk2dSprite>();
        // The z position is fixed here at start, overriding the scene's value.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);

        // Needs at least two BoxColliders. The first returned is used as the big one and the
        // second as the small one.
        BoxCollider[] Colls = GetComponents<BoxCollider>();
        BigColl = Colls[0];
        SmallColl = Colls[1];
    }
	
	// Update is called once per frame
	void Update () {
        UberM();
        
    }

    void UberM()
    {
        DetectionM();

        switch (CurrState)
        {
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Inactive:
                InactiveM();
                break;
        }
        
    }

    void DetectionM()
    {
        // A gate that is Rising or Topped keeps the switch pressed, including one loaded already
        // Topped.
        if (GateScr.CurrState == MirrorRoomGatesScr.Staters.Idle)
        {
            if (CurrState != Staters.Active)
            {
                CurrState = Staters.Active;
            }}
        else
        {
            if (CurrState != Staters.Inactive)
            {
                CurrState = Staters.Inactive;
            }}
    }

    void ActiveM()
    {
        BigColl.enabled = true;
        SmallColl.enabled = false;
        if (Spritter.CurrentSprite.name != UseableSprite)
        {
            Spritter.SetSprite(UseableSprite);
        }
    }
    void InactiveM()
    {
        BigColl.enabled = false;
        SmallColl.enabled = true;
        if (Spritter.CurrentSprite.name != PressedSprite)
        {
            Spritter.SetSprite(PressedSprite);
        }
    }
}
