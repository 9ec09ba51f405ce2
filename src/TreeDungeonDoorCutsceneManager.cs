using UnityEngine;
using System.Collections.Generic;

public class TreeDungeonDoorCutsceneManager : MonoBehaviour {
	//what it does: manages the cutscene for the dungeon door here!
	/*
	 * States:
	 * 1) Hold on the door for some time.
	 * 
	 * 2) Move to the kid, and hold for X time 
	 * 
	 * 3) Move to the player and hold for X time
	 * 
	 * 4) deactivate markers and done!
	 * */
	public enum Staters
	{
		AwaitingAtDoor,
		MovingToKid,
		HoldingAtKid,
		MovingToPlayer,
		HoldingAtPlayer
	}
	GameObject PlayerS;
	Explore_Movement Explorer;
	public PrefsBuilderScript CutscenePref;
	public DungeonDoorManager DoorScr;
	public GameObject GrayKid;
	public GameObject CameraAnchorObjt;
	public Character_Follow CameraMan;
	public Staters CurrState;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//0 float:endtime
	//1 float: return time
	//2 float: stay on door time
	//3 float: move time to kid
	//4 float: hold time with kid
	//5 float: move time to player, no need for a plar tstep
	//6 float: hold time with player
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// Use this for initialization
	void Start () {
		PlayerS = Trackingtong.PlayerFindingMethod3();
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		Trackingtong.MakeFollowOther(PlayerS);
		// Example: a door hold of 2 at time 10 moves on once Time.time passes 12.
		Values[0].ParamValue = Time.time + Values[2].ParamValue;
		CurrState = Staters.AwaitingAtDoor;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	void UberM()
	{
		switch(CurrState)
		{
			case Staters.AwaitingAtDoor:
			AwaitingAtDoorM();
			break;
			case Staters.MovingToKid:
			// Each move state spends its own move time and then arms the hold time of the next
			// state, so Values[4] is the kid hold and Values[6] the player hold.
			MovingToM(Staters.HoldingAtKid, Values[4].ParamValue);
			break;
			case Staters.HoldingAtKid:
			HoldingAtKidM();
			break;
			case Staters.MovingToPlayer:
			MovingToM(Staters.HoldingAtPlayer, Values[6].ParamValue);
			break;
			case Staters.HoldingAtPlayer:
			HoldingAtPlayerM();
			break;
		}
	}
	void HoldingAtPlayerM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			Trackingtong.MakeFollowPlayer();
			PlayerPrefs.SetInt(CutscenePref.PrefName, 
			                   CutscenePref.PrefValue);
			DoorScr.CurrState = DungeonDoorManager.Staters.Fading;
			// Disabling stops Update, so the pref and the door fade are set only once.
			enabled = false;
		}
	}
	void HoldingAtKidM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			// HoldingAtKid hands the camera back to the player and arms the move time to the player.
			Trackingtong.MakeFollowPlayer();
			Values[0].ParamValue = Time.time + Values[5].ParamValue;
			CurrState = Staters.MovingToPlayer;
		}
	}
	void MovingToM(Staters ToState, float NextTime)
	{
		if(Time.time > Values[0].ParamValue)
		{
			Values[0].ParamValue = Time.time + NextTime;
			CurrState = ToState;
		}
	}
	void AwaitingAtDoorM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			Trackingtong.MakeFollowOther(GrayKid);
			Values[0].ParamValue = Time.time + Values[3].ParamValue;
			CurrState = Staters.MovingToKid;
		} 
	}
}
