/*
 * Runs a repeating potion-throw cycle, but only while the fight manager is in one of the
 * OverwriteStates. Each cycle waits a random time and checks the player's id-0 stock plus potions
 * in the scene against the handler's cap. It then claims the crowd through the manager's
 * OverWrittenCrowd flag, shows a texture sliding up the screen and, after a further random delay,
 * spawns a potion near the player. Values slot 0 holds the current deadline and slot 1 the time it
 * was set. MaxPotionsPerFight limits the throws, and once it is spent the component turns itself
 * off.
 */
using UnityEngine;
using System.Collections.Generic;

public class PotionsFromCrowdScr : MonoBehaviour {
	//Members "of the master class";
	GameObject PlayerS;
	Explore_Movement Explorer;
	PotionHandlerScript PottHandler;
	
	//General Class Members;
	public StitchesFinalFightManager Manager;
	/// <summary>
	/// Lowered by one as each throw starts; at zero or below, the next due check disables the
	/// component instead of throwing.
	/// </summary>
	public int MaxPotionsPerFight;
	/// <summary>
	/// GUI transform from ScreenMatrixAdjuster, set in Start and recomputed on each frame of the
	/// Thowing state before drawing.
	/// </summary>
	Matrix4x4 Matrixt;
	public IconAndRectBuild PotionThrow;
	
	//Class State Enum and State Variable;
	public enum Staters{
		AwaitingState,
		AwaitingAtState,
		OverWritten,
		AwaitingThrow,
		Thowing,
		AwaitingActualDrop
	};
	public Staters CurrState;
	//Class Lists,Values,Channels,Crowd Members and Animation Members;
	public List<FloatsBuilder>Values = new List<FloatsBuilder>();
	Color GuiColor = Color.black;
	public List<AudioClipsBuilder>Sounds = new List<AudioClipsBuilder>();
	/// <summary>
	/// Manager states in which a cycle may start; with an empty list the component stays idle.
	/// </summary>
	public List<StitchesFinalFightManager.Staters>OverwriteStates = new List<StitchesFinalFightManager.Staters>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();	
	bool CanDoIt;
	
	//MonoBehavior Methods;
	void Start () {
		GuiColor.a = 1f;
		Manager.OverWrittenCrowd = false;
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		CurrState = Staters.AwaitingState;
	}//Start;
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}//Update;
	
	void OnGUI(){
		if (CurrState == Staters.Thowing) {
			GUI.matrix = Matrixt;
			GUI.color = GuiColor;
			GUI.DrawTexture (Trackingtong.CenteredRectTurnerM(PotionThrow.Recter), PotionThrow.Texturer);
		}//Ifs;
	}//OnGui;
	/// <summary>
	/// The player is found over at least two frames: one finds the object, a later one fetches its
	/// movement and potion handler. Only then does the state machine run.
	/// </summary>
	void UberM(){
		if (Explorer == null) {
			if (PlayerS == null) {
				PlayerS = Trackingtong.PlayerFindingMethod3();
			} else {
				PottHandler = PlayerS.GetComponent<PotionHandlerScript>()as PotionHandlerScript;
				Explorer = PlayerS.GetComponent<Explore_Movement>()as Explore_Movement;
			}//Ifs;
		} else {
			// Runs first, so a state change it makes is handled by the switch in the same frame.
			StateSelektorM();
			switch (CurrState) {
			case Staters.AwaitingState:
			break;
				
			case Staters.AwaitingAtState:
				AwaitingAtStateM();
			break;
				
			case Staters.AwaitingThrow:
				AwaitingThrowM();
			break;
				
			case Staters.Thowing:
				Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
				ThrowingM();
			break;
			
			case Staters.AwaitingActualDrop:
				AwaitingDropM();
			break;
			}//Switchs;
		}//Ifs;
	}//Ubarmethod;
	/// <summary>
	/// Once the drop delay passes, asks for a potion up to Values[14] left or right of the player
	/// and Values[15] above, then releases the crowd and goes idle.
	/// </summary>
	void AwaitingDropM(){
		if (Time.time > Values [0].ParamValue) {
			Trackingtong.FreePotionSpawnCheckM(
				new Vector3 (PlayerS.transform.position.x+UnityEngine.Random.Range(-Values[14].ParamValue, Values[14].ParamValue),
				             PlayerS.transform.position.y+Values[15].ParamValue, PlayerS.transform.position.z),101);
			Manager.OverWrittenCrowd = false;
			CurrState = Staters.AwaitingState;
		}//Ifs;
	}//AwaitingDrop;
	
	void ThrowingM(){
		// GUI y grows downward, so the texture rises at Values[10] per second until y reaches
		// Values[11]. E.g. from 500 at 200 per second down to 100 takes 2 seconds, and then the
		// drop is scheduled Values[12] to Values[13] seconds later.
		if (PotionThrow.Recter.y <= Values [11].ParamValue) {
			Manager.OverWrittenCrowd = false;
			Values [1].ParamValue = Time.time;
			Values [0].ParamValue = Values [1].ParamValue + UnityEngine.Random.Range (Values [12].ParamValue, Values [13].ParamValue);
			CurrState = Staters.AwaitingActualDrop;
		} else {
			PotionThrow.Recter.y -= Values[10].ParamValue*Time.deltaTime;
		}//Ifs;
	}//ThrowingM;
	void AwaitingThrowM(){
		// At the deadline, uses one throw of the quota and places the rectangle at a random x in
		// Values[6]–[7] and y in Values[8]–[9], keeping its size, then plays the throw sound.
		if (Time.time > Values [0].ParamValue) {
			MaxPotionsPerFight--;
			PotionThrow.Recter = new Rect(UnityEngine.Random.Range(Values[6].ParamValue,Values[7].ParamValue),
			                              UnityEngine.Random.Range(Values[8].ParamValue,Values[9].ParamValue),
			                              PotionThrow.Recter.width,PotionThrow.Recter.height);
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			CurrState = Staters.Thowing;
		} else {
			// While waiting, the first frame claims the crowd. Later frames turn the regular crowd
			// script back on if it is off, and the puzzle crowd too unless PuzzleManLeft is set.
			if(Manager.OverWrittenCrowd == false){
				Manager.OverWrittenCrowd = true;
			} else {
				if(!Manager.RegularCrowdScr.enabled){
					Manager.RegularCrowdScr.enabled = true;
					if(!Manager.PuzzleManLeft){
						Manager.PuzzleCrowdScr.enabled = true;
					}//Ifs;
				}//Ifs;
			}//Ifs;
		}//Ifs;
	}//AvaitingThrowM;
	
	void AwaitingAtStateM(){
		// At the deadline, a spent quota releases the crowd and disables this component, stopping
		// Update and OnGUI. A full stock retries after Values[2]–[3] seconds; otherwise the crowd
		// is claimed and the throw waits Values[4]–[5] seconds.
		if (Time.time > Values [0].ParamValue) {
			if(MaxPotionsPerFight <= 0){
				Manager.OverWrittenCrowd = false;
				this.enabled = false;
			} else if(PlayerS.GetComponent<PlayerInventory>().CheckHowManyOfId(0) 
				          +Trackingtong.CheckHowManyPotionsinSceneM() >=PottHandler.MaxPotions){
				Values [1].ParamValue = Time.time;
				Values [0].ParamValue = Values [1].ParamValue + UnityEngine.Random.Range (Values [2].ParamValue, Values [3].ParamValue);
			} else {
				Manager.OverWrittenCrowd = true;
				Values [1].ParamValue = Time.time;
				Values [0].ParamValue = Values [1].ParamValue + UnityEngine.Random.Range (Values [4].ParamValue, Values [5].ParamValue);
				CurrState = Staters.AwaitingThrow;
			}//Ifs;
		} else {
			if(PlayerS.GetComponent<PlayerInventory>().CheckHowManyOfId(0)<PottHandler.MaxPotions){
			}//Ifs;
		}//Ifs;
	}//AwaitingAtStateM;
	void StateSelektorM(){
		CanDoIt = false;
		// Looks for the manager's current state in OverwriteStates.
		if (OverwriteStates.Count > 0) {
			for (int h =0; h<OverwriteStates.Count; h++) {
				if(Manager.CurrState == OverwriteStates[h]){
					CanDoIt = true;
					break;
				}//Ifs;
			}//Fors;
		}//Ifs;
		
		if (CanDoIt) {
			// Only an idle component starts a cycle here; the other states keep running.
			switch (CurrState) {
			case Staters.AwaitingState:
				Manager.OverWrittenCrowd = false;
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue+UnityEngine.Random.Range(Values[2].ParamValue,Values[3].ParamValue);
				CurrState = Staters.AwaitingAtState;
			break;
				
			default:
			break;
			}//Switchs;
		} else {
			// Outside the listed manager states, the waiting states fall back to AwaitingState and
			// release the crowd, while a texture in flight or a pending drop still finishes.
			switch (CurrState) {
			case Staters.AwaitingState:
				
			break;
				
			case Staters.Thowing:
			break;
				
			case Staters.AwaitingActualDrop:
			break;
				
			default:
				Manager.OverWrittenCrowd = false;
				CurrState = Staters.AwaitingState;
			break;
			}//Switchs;
		}//Ifs;
	}//StateSelektorM;
}//Class;
