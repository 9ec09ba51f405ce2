using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values is indexed by the fixed table below; the list must hold at least 22 entries or Awake
/// fails.
/// </summary>
public class MrShadowBackPatrolScr : MonoBehaviour {
	//===Publics===//
	//Spritter//
	private tk2dSprite Spritter;

	//Sfx//
	public AudioClip[] StepSounds;

	//On demand//
	private GameObject PlayerS;
	private Explore_Movement Explorer;

	//-----Containers-----//
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	//MesSelf Handlers//
	private float Tir; //Value of time//

	//Enums//
	public Staters CurrState;
	public MoveTypes MovingMode;
	public YMoveModes MoveY;

	private bool StepSounded;

	//Self Sets-ups//
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//===========Containers================//
	//
	// 0 == Max move time
	// 1 == Max Sprite time
	// 2 == Left Max Limit
	// 3 == right max limit
	// 4 == min speed
	// 5 == max speed
	// 6 == current speed
	// 7 == base Y Position
	// 8 == Oggshet Y position
	// 9 == Y offset speed
	// 10 == Offset limit
	// 11 == Min time to turn around
	// 12 == Max time to turn around
	// 13 == Min time to tot go to the side
	// 14 == max time to tot go to the side
	// 15 == Min time to still for turn
	// 16 == Max timr to still for turn
	// 17 == Min time to turn sprite
	// 18 == Max timr to turn sprite
	// 19 == Offset behind player in nearmoving mode
	// 20 == Step time timer
	// 21 == Step interval



	//Mes//
	void Awake () {
		// The base Y is taken from the starting position; the sway offset at index 8 is added to
		// it every frame.
		Values[7].ParamValue = transform.position.y;
		Values[8].ParamValue = 0;

		Spritter = GetComponent<tk2dSprite> ();
	}

	void OnEnable() {
		if(Explorer == null) {
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			// Assumes the finder always returns a player; if not, PlayerS is null here and this
			// line throws.
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		//Initializes the mr Shadow//
		InitializerM();
	}

	//Tick//
	void Update() {
		UberM();
	}

	/*/Methods/*/
	//====Uber Method====//
	private void UberM(){
		//Range controls//
		Tir = Time.time;

		//Main's//
		if(CurrState != Staters.StillTurning) {
			//Parts//
			SpritterModderM();
			OverMovingM();
			//Detekts//
			MovingTimeDetectM();
			MoveSpeedTimeDetectM();
			//Y Movers//
			OffsetYModderM();
		}else {
			TurningAroundM();
		}
	}

	//Just to mudder the spritters //
	private void SpritterModderM() {
		switch(CurrState) {
		case Staters.GoingLeft:
			Spritter.FlipX = false;
			break;
		case Staters.GoingRight:
			Spritter.FlipX = true;
			break;
		}
	}
	//Offsets the y so i can get a better feeling of the butt//
	private void OffsetYModderM() {
		//Mes//
		float InverseValue = Mathf.InverseLerp(Values[4].ParamValue , Values[5].ParamValue , Values[6].ParamValue);

		switch(MoveY) {
		case YMoveModes.GoingDown:
			Values[8].ParamValue -= Values[9].ParamValue*InverseValue;
			if(Values[8].ParamValue <= -Values[10].ParamValue) {
				MoveY = YMoveModes.GoingUp;
			}
			break;
		case YMoveModes.GoingUp:
			Values[8].ParamValue += Values[9].ParamValue*InverseValue;
			if(Values[8].ParamValue >= Values[10].ParamValue) {
				MoveY = YMoveModes.GoingDown;
			}
			break;
		}

		//StepSound//
		if(Time.time > Values[20].ParamValue) {
			// Plays one step sound every Values[21] seconds; StepSounds must not be empty.
			Values[20].ParamValue = Time.time + Values[21].ParamValue;
			Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>() , StepSounds[Random.Range(0, StepSounds.Length)]);
		}
	}

	//This one will determines if its time to chance the speed//
	private void MoveSpeedTimeDetectM() {
		if(Tir > Values[1].ParamValue) {
			Values[6].ParamValue = Random.Range(Values[4].ParamValue , Values[5].ParamValue);
			Values[1].ParamValue = Tir+Random.Range(Values[13].ParamValue , Values[14].ParamValue);
		}
	}

	//Sprite turn , the man will turn and look at you//
	private void TurningAroundM() {
		// Index 0 is reused as the end of the turning pause, and index 1 as the next sprite flip
		// time.
		if(Tir > Values[0].ParamValue) {
			InitializerM();
		}else if(Tir > Values[1].ParamValue) {
			Spritter.FlipX = !Spritter.FlipX;
			Values[1].ParamValue = Tir+Random.Range(Values[17].ParamValue , Values[18].ParamValue);
		}
	}
	//Will detekt and times the movement if the block comes too far//
	private void MovingTimeDetectM() {
		if(Tir > Values[0].ParamValue) {
			MakeTurningM();
		}
	}

	//Moving back and forth//
	private void OverMovingM() {
		switch(MovingMode) {
		case MoveTypes.FreeMoving:
			FreeMovingM();
			break;
		case MoveTypes.KeepingNear:
			NearMovingM();
			break;
		}
	}
	private void NearMovingM() {
		//Positions the stop for turn//
		Vector3 CurrPos = transform.position;
		Vector3 PlayerPos = PlayerS.transform.position;

		switch(CurrState) {
		case Staters.GoingLeft:
			// Y is rebuilt from base plus offset each frame rather than added to, so the sway
			// can't drift.
			CurrPos = new Vector3(CurrPos.x-Values[6].ParamValue*Time.deltaTime , Values[7].ParamValue+Values[8].ParamValue , CurrPos.z);
			if(CurrPos.x < PlayerPos.x-Values[19].ParamValue) {
				TurnAroundM();
			}
			break;
		case Staters.GoingRight:
			CurrPos = new Vector3(CurrPos.x+Values[6].ParamValue*Time.deltaTime , Values[7].ParamValue+Values[8].ParamValue , CurrPos.z);
			if(CurrPos.x > PlayerPos.x+Values[19].ParamValue) {
				TurnAroundM();
			}
			break;
		}
		transform.position = CurrPos;
	}
	private void FreeMovingM() {
		//Positions the stop for turn//
		Vector3 CurrPos = transform.position;
		switch(CurrState) {
		case Staters.GoingLeft:
			CurrPos = new Vector3(CurrPos.x-Values[6].ParamValue*Time.deltaTime , Values[7].ParamValue+Values[8].ParamValue , CurrPos.z);
			if(CurrPos.x< Values[2].ParamValue) {
				TurnAroundM();
			}
			break;
		case Staters.GoingRight:
			CurrPos = new Vector3(CurrPos.x+Values[6].ParamValue*Time.deltaTime , Values[7].ParamValue+Values[8].ParamValue , CurrPos.z);
			if(CurrPos.x > Values[3].ParamValue) {
				TurnAroundM();
			}
			break;
		}
		transform.position = CurrPos;
	}

	//Status Changers  and initializer//
	private void MakeTurningM() {
		Values[0].ParamValue = Tir+Random.Range(Values[15].ParamValue , Values[16].ParamValue);
		Values[1].ParamValue = Tir+Random.Range(Values[17].ParamValue , Values[18].ParamValue);

		CurrState = Staters.StillTurning;
	}

	private void TurnAroundM() {
		switch(CurrState) {
		case Staters.GoingLeft:
			CurrState = Staters.GoingRight;
			break;
		case Staters.GoingRight:
			CurrState = Staters.GoingLeft;
			break;
		}
	}

	private void InitializerM() {
		int Randomer = 0;
		//First , random the Y offset//
		Randomer = Random.Range(0,4000);
		// Both random splits are 50/50 choices.
		if( Randomer < 2000) {
			MoveY = YMoveModes.GoingDown;
		}else {
			MoveY = YMoveModes.GoingUp;
		}

		Tir = Time.time;
		Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue , Values[12].ParamValue);//Time to turn around//
		Values[1].ParamValue = Tir + Random.Range(Values[13].ParamValue , Values[14].ParamValue);//Time to switch speed//
		Values[6].ParamValue = Random.Range(Values[4].ParamValue , Values[5].ParamValue);

		Randomer = Random.Range(0 , 40000);
		if(Randomer < 20000) {
			CurrState = Staters.GoingLeft;
		}else {
			CurrState = Staters.GoingRight;
		}
	}

	//Enumerator//
	///<summary>
	///ENUMS
	///Enumerators.
	///
	/// </summary>
	public enum Staters {GoingLeft , GoingRight , StillTurning};
	public enum MoveTypes {FreeMoving , KeepingNear};
	public enum YMoveModes {GoingUp , GoingDown};
}
