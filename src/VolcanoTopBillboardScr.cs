/*
 * Lets the grounded, exploring player start a lava-boarding sequence by pressing a button inside
 * this object's trigger. Trigger callbacks keep PlayerHere current. Each Update while Idling shows
 * the action icon from that flag, caches the player object and then its Explore_Movement, and
 * reads input. MakeSkateM hands the camera to this object, removes FinalBlocker, swaps the sprite,
 * and sets the player's skating direction and state.
 */
using UnityEngine;

public class VolcanoTopBillboardScr : MonoBehaviour 
{
    public enum Staters
    {
        Idling,
        Used
    }

    public GameObject ActionIcon;
    bool PlayerHere;
    public string UsedSprite;
    public GameObject FinalBlocker;
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSprite Spritter;
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idling:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                IdlingM();
                break;

            case Staters.Used:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
        }
    }

    /// <summary>
    /// The frame that finds the player reads no input; from the next frame Explorer is cached and
    /// input is checked. Both input types listed test the same button name, and any other input
    /// type never triggers.
    /// </summary>
    private void IdlingM()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            if (PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (Input.GetButtonDown("joystick button 2"))
                        {
                            MakeSkateM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (Input.GetButtonDown("joystick button 2"))
                        {
                            MakeSkateM();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The camera follows this object through its FollowingOther state. CurrState stays Idling
    /// here; a repeat press is blocked only because the player's Over_State is no longer Exploring.
    /// </summary>
    private void MakeSkateM()
    {
        Character_Follow CamMover = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        CamMover.OtherToFollow = this.gameObject;
        CamMover.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        FinalBlocker.SetActive(false);
        Spritter.SetSprite(UsedSprite);
        Explorer.SkateDirection = Explore_Movement.SkatingDirections.GoingLeft;
        Explorer.Over_State = Explore_Movement.Player_States.LavaBoarding;
    }
}
