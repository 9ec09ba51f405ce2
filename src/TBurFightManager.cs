using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the T-Bur fight in the flooded factory. After the first talk (Dialogs[0]) T-Bur swims and
/// tackles (Swinming) while the switch panel is out; his tackles press the water switches and the
/// water goes down. With the water at its lowest he is Grounded for Values[0] s, then Sliding for
/// up to Values[1] s; meanwhile the big laser switch (MajorLazerSwitchScr) is up for the player. A
/// laser hit raises CurrDamageLevel and the fight is Damaged for Values[2] s, then the water comes
/// back (after the second talk, Dialogs[1], on reaching FirstPhase2). From FirstPhase2 on, the
/// floor and wall turrets fire every Values[3] s while he swims. The hit taken at SecondPhase ends
/// it: DefeatedPref is set and the third talk (Dialogs[2]) plays. With DefeatedPref already set
/// the fight is Done from the start and T-Bur is hidden.
/// </summary>
public class TBurFightManager : MonoBehaviour {

	public enum Staters {Starting, FirstTalk, Swinming, Grounded, Sliding, Damaged, SecondTalk, ThirdTalk, Done}
	public enum DamageLevels {None, FirstPhase, FirstPhase2, SecondPhase}
	public Staters CurrState;
	public DamageLevels CurrDamageLevel;

	public GameObject Tbur;
	private TburFightScr TburScr;
	public FactoryWorldWaterManager WaterManager;
	public TburSwitchesAnchorScr SwitchesAnchor;
	public TBurFloorTurretTimer[] FloorTurrets;
	public TBurWallTurretMover[] WallTurrets;
	public PrefsBuilderScript DefeatedPref;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private float MaxTime, TurretsTime;
	private bool Flooded;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		TburScr = Tbur.GetComponent<TburFightScr>();
		if(PlayerPrefs.GetInt(DefeatedPref.PrefName) == DefeatedPref.PrefValue){Tbur.SetActive(false); CurrState = Staters.Done;}
		else {CurrState = Staters.Starting;}
	}

	void Update(){
		if(Explorer == null){
			if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);} else {Explorer = PlayerS.GetComponent<Explore_Movement>();}
		} else {
			switch(CurrState){
				case Staters.Starting: StartTalkM(0, Staters.FirstTalk); break;
				case Staters.FirstTalk: if(TalkEndedM()){StartSwimmingM();} break;
				case Staters.Swinming: SwimmingM(); break;
				case Staters.Grounded: HitCheckM(); if(CurrState == Staters.Grounded && Time.time > MaxTime){MaxTime = Time.time + Values[1].ParamValue; CurrState = Staters.Sliding;} break;
				// A slide that runs out without a hit sends him back to the water.
				case Staters.Sliding: HitCheckM(); if(CurrState == Staters.Sliding && Time.time > MaxTime){StartSwimmingM();} break;
				case Staters.Damaged: DamagedM(); break;
				case Staters.SecondTalk: if(TalkEndedM()){StartSwimmingM();} break;
				case Staters.ThirdTalk: if(TalkEndedM()){CurrState = Staters.Done;} break;
				case Staters.Done: break;
			}
		}
	}

	void SwimmingM(){
		// The water must have been up during this swim, so the lowest level seen while it is
		// still rising back does not count.
		if(WaterManager.CurrFluidLevel > 0){Flooded = true;}
		if(Flooded && WaterManager.CurrFluidLevel <= 0 && WaterManager.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle){
			Flooded = false;
			SwitchesAnchor.CurrState = TburSwitchesAnchorScr.Staters.Hidding;
			MaxTime = Time.time + Values[0].ParamValue;
			CurrState = Staters.Grounded;
		} else if(CurrDamageLevel >= DamageLevels.FirstPhase2 && Time.time > TurretsTime){
			for(int i = 0; i < FloorTurrets.Length; i++){FloorTurrets[i].ActivateM();}
			for(int i = 0; i < WallTurrets.Length; i++){WallTurrets[i].ActivateM();}
			TurretsTime = Time.time + Values[3].ParamValue;
		}
	}

	void HitCheckM(){
		if(TburScr.CurrState == TburFightScr.Staters.Hurting){
			if(CurrDamageLevel == DamageLevels.SecondPhase){
				PlayerPrefs.SetInt(DefeatedPref.PrefName, DefeatedPref.PrefValue);
				StartTalkM(2, Staters.ThirdTalk);
			} else {
				CurrDamageLevel++;
				MaxTime = Time.time + Values[2].ParamValue;
				CurrState = Staters.Damaged;
			}
		}
	}

	void DamagedM(){
		if(Time.time > MaxTime){
			if(CurrDamageLevel == DamageLevels.FirstPhase2){StartTalkM(1, Staters.SecondTalk);} else {StartSwimmingM();}
		}
	}

	void StartSwimmingM(){
		// Back to the top water level, with the switch panel out for his tackles.
		if(WaterManager.CurrFluidLevel < WaterManager.FluidLevels.Count - 1){WaterManager.UpSwitchPressM3(WaterManager.FluidLevels.Count - 1, 0f, false);}
		SwitchesAnchor.CurrState = TburSwitchesAnchorScr.Staters.Unhidding;
		TurretsTime = Time.time + Values[3].ParamValue;
		CurrState = Staters.Swinming;
	}

	void StartTalkM(int DialogIndex, Staters TalkState){
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[DialogIndex].Dialogs;
		Dialogger.enabled = true;
		CurrState = TalkState;
	}

	bool TalkEndedM(){
		bool Ended = !Dialogger.enabled;
		if(Ended){Explorer.Over_State = Explore_Movement.Player_States.Exploring;}
		return Ended;
	}
}
