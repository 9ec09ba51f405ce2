/*
 * Holds the big elevator until the tree switches are done, then starts it when the player
 * interacts inside this trigger. Update first finds the player and its Explore_Movement, and only
 * then runs the state machine: Inactive polls the switch manager, and AwaitingPlayer shows the
 * action icon and waits for an interaction. On interaction it enables the elevator's platform
 * scripts, points the camera at the player and moves to Done.
 */
using UnityEngine;

public class TreeBigElevatorStarterScr : MonoBehaviour {
	//note: here we are using the animation as a  sort-of trigger for an extra thing.
	//what it does:repersents the elevator release you lever
	public enum Staters
	{
		Inactive,
		AwaitingPlayer,
		Active,
		Done
	}
	public GameObject ActionIcon;
	public TreeSwitchesEventManagerScr SwitcherScr;
	GameObject PlayerS;
	Explore_Movement Explorer;
	bool PlayerHere;
	public GameObject BigElev;
	PlatformScript PlatScr;
	MovingPlatformScript MovingPlatScr;
	Character_Follow CameraMan;
	public Staters CurrState;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start () {
		PlatScr = BigElev.GetComponent<PlatformScript>();
		MovingPlatScr = BigElev.GetComponent<MovingPlatformScript>();
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// Start always resets to Inactive, so the elevator always waits on the switches first.
		CurrState = Staters.Inactive;
	}

	void OnTriggerEnter(Collider Detektor) 
	{
		if(CurrState == Staters.AwaitingPlayer)
		{
			// PlayerS stays null until Update finds it, so trigger events before that never match.
			if(Detektor.gameObject == PlayerS)
			{
				PlayerHere = true;
			}
		}
	}
	void OnTriggerExit(Collider Detektor) 
	{
		if(CurrState == Staters.AwaitingPlayer)
		{
			if(Detektor.gameObject == PlayerS)
			{
				PlayerHere = false;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(Explorer == null)// standard player finding
		{
			if(PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else// actual code
		{
			switch(CurrState)
			{
				case Staters.Inactive:
				InactiveM();
				break;
				case Staters.AwaitingPlayer:
				AwaitingPlayerM();
				break;
				case Staters.Active:
				
				break;
				case Staters.Done:
				
				break;
			}
		}
	}
	void AwaitingPlayerM()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		// The icon follows PlayerHere each frame, but the elevator only starts once
		// CheckIfCanInteract also passes.
		if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
		{
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PlatScr.enabled = true;
			MovingPlatScr.Active = true;
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			// This jumps straight to Done, skipping Active, so Update does nothing further and the
			// start runs once.
			CurrState = Staters.Done;
		}
	}
	void InactiveM()
	{
		if(SwitcherScr.CurrState == TreeSwitchesEventManagerScr.Staters.Done)
		{
			CurrState = Staters.AwaitingPlayer;
		}
		else
		{
			Trackingtong.ActionIconEnabler(ActionIcon, false);
		}
	}
}
