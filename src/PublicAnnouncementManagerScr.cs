/*
 * Repeats a timed announcement cycle. After a random wait, and only while the player is exploring
 * or lava boarding, it plays an intro clip, then activates the boss object for the clip's length
 * and waits for it to talk and then return to waiting. Next it hides the object and plays an outro
 * before waiting again. All timing sits in Values, with slot 2 refreshed to Time.time each frame.
 * Whenever the player leaves those states mid-cycle, the failsafe hides the object and restarts
 * the wait.
 */
using UnityEngine;
using System.Collections.Generic;

public class PublicAnnouncementManagerScr : MonoBehaviour {
	Explore_Movement Explorer;
	public GameObject LosTerryblesObjt;
	LosTerryblesBossScr LosTerryblesSCr;
	
	public enum Staters{Starting, Awaiting, AwaitingLosTerrybles, LosTerryblesTalking, PlayingIntro, PlayingOuttro};
	public Staters CurrState;
	/// <summary>
	/// 0 is the next deadline, 1 when it was set, 2 the current time and 3–4 the range of the wait
	/// between announcements.
	/// </summary>
	public List<FloatsBuilder>Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder>Sounds = new List<AudioClipsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start () {
		CurrState = Staters.Starting;
		LosTerryblesSCr = LosTerryblesObjt.GetComponent<LosTerryblesBossScr>()as LosTerryblesBossScr;
		
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		CurrState = Staters.Awaiting;
	}//Start;
	
	// Update is called once per frame
	void Update () {
		Values[2].ParamValue = Time.time;
		switch(CurrState){
		case Staters.Awaiting:
			AwaitingM();
			break;
			
		case Staters.PlayingIntro:
			FailsafeM();
			PlayingIntroM();
			break;
			
		case Staters.AwaitingLosTerrybles:
			FailsafeM();
			AwaitingTerryblesM();
			break;
			
		case Staters.LosTerryblesTalking:
			FailsafeM();
			LosTerryblesTalkingM();
			break;
			
		case Staters.PlayingOuttro:
			FailsafeM();
			PlayingOutroM();
			break;
			
		}//Switchs;
	}//Update;
	
	/// <summary>
	/// Does nothing until the player's movement script is found, so an early abort can be missed
	/// for a frame or more.
	/// </summary>
	void FailsafeM(){
		if (Explorer == null) {
			Explorer = Trackingtong.ExploreFiller (Explorer);
		} else {
			if (Explorer.Over_State != Explore_Movement.Player_States.Exploring
				    && Explorer.Over_State != Explore_Movement.Player_States.LavaBoarding 
				    && Explorer.Over_State != Explore_Movement.Player_States.LavaBoardingDamage) {
				LosTerryblesObjt.SetActive(false);
				MakeWaitingM();
			}//Ifs;
		}//Ifs;
	}//FainsafeM;
	void MakeWaitingM(){
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// E.g. at time 30 with Values[3]=10 and Values[4]=20, the next announcement is due between
		// 40 and 50.
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		CurrState = Staters.Awaiting;
	}//AvaitingState;
	
	void PlayingOutroM(){
		if(Values[2].ParamValue>Values[0].ParamValue){
			MakeWaitingM();
		}//Ifs;
	}//PlayigOuttro;
	
	void LosTerryblesTalkingM(){
		if(LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Waiting)  {
			LosTerryblesObjt.SetActive(false);
			Values[1].ParamValue = Values[2].ParamValue;
			if(Sounds[1].Clip != null){
				// Without an outro clip, the outro state still lasts one second.
				Values[0].ParamValue = Values[1].ParamValue + Sounds[1].Clip.length;
			}else{
				Values[0].ParamValue = Values[1].ParamValue + 1f;
			}	//Ifs;
			Trackingtong.PlayOneShotOnSecondary (Sounds[1].Clip);
			CurrState = Staters.PlayingOuttro;
		}//Ifs;
	}//registeringTerry;
	
	void AwaitingTerryblesM(){
		if (LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Talking) {
			CurrState = Staters.LosTerryblesTalking;
		}//Ifs;
	}//AwaitingTerry;
	
	void PlayingIntroM(){
		if (Values[2].ParamValue > Values[0].ParamValue) {
			LosTerryblesObjt.SetActive(true);
			CurrState = Staters.AwaitingLosTerrybles;
		}//Ifs;
	}//PlayingIntro;
	
	void AwaitingM(){
		// Past the deadline this retries every frame until the player is found in a permitted
		// state, so the intro can start late but never during other player states.
		if(Values[2].ParamValue > Values[0].ParamValue){
			if (Explorer == null) {
				Explorer = Trackingtong.ExploreFiller (Explorer);
			} else {
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring 
				    || Explorer.Over_State == Explore_Movement.Player_States.LavaBoarding 
				    || Explorer.Over_State == Explore_Movement.Player_States.LavaBoardingDamage) {
					Values[1].ParamValue = Values[2].ParamValue;
					// The intro clip's length decides when the boss object is activated.
					Values[0].ParamValue = Values[1].ParamValue + Sounds[0].Clip.length;
					Trackingtong.PlayOneShotOnSecondary (Sounds[0].Clip);
					CurrState = Staters.PlayingIntro;
				}//Ifs;
			}//Ifs;
		}//Ifs;
	}//AwaitnfM;
}//Class;
