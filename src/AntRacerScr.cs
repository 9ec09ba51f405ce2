/*
 * This drives a racer along X through a fixed sequence of states. From Racing it runs toward lower
 * X at speed Values[0] until it reaches Values[1], then keeps running until Values[1] + Values[2],
 * then plays a victory or defeat clip depending on Won. Update chooses animations and checks
 * arrival, while FixedUpdate sets the Rigidbody velocity. The class never leaves AtStart by
 * itself; CurrState is public.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntRacerScr : MonoBehaviour {
	private tk2dSpriteAnimator Minator;
	public string StartingAnim, RacingAnim, VictoryAnim, DefeatedAnim;
	public bool Won;
	private Explore_Movement Explorer;

	public enum Staters {
		AtStart, Racing, Done, AfterMove
	}
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator>();
		CurrState = Staters.AtStart;
	}
	void Update () {
		
		switch (CurrState) {
			case Staters.AtStart:
				MakeAnimPlayM(StartingAnim);
			break;
			case Staters.Racing:
				MakeAnimPlayM(RacingAnim);
				// Values must hold at least four entries: speed, first mark, extra distance and
				// arrival tolerance.
				CheckIfArrivedAt(Values[1].ParamValue, Staters.AfterMove);
			break;
			case Staters.AfterMove:
				MakeAnimPlayM(RacingAnim);
				CheckIfArrivedAt(Values[1].ParamValue + Values[2].ParamValue, Staters.Done);
			break;
			case Staters.Done:
				if (Won) {
					MakeAnimPlayM(VictoryAnim);
				} else {
					MakeAnimPlayM(DefeatedAnim);
				}
			break;
		}
	}
	void FixedUpdate(){
		switch (CurrState) {
			case Staters.AtStart:
				MakeRigidSpeedM(0);
			break;
			case Staters.Racing:
				if (Explorer == null) {
					Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
				} else {
					// During Racing the racer holds still unless the player is exploring, fighting
					// or tossed; AfterMove keeps running regardless.
					if (Explorer.Over_State == Explore_Movement.Player_States.Exploring ||
						Explorer.Over_State == Explore_Movement.Player_States.Fighting ||
						Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
						// The speed is negated so the racer moves toward decreasing X.
						MakeRigidSpeedM(-Values[0].ParamValue);
					} else {
						MakeRigidSpeedM(0f);
					}
				} 
			break;
			case Staters.AfterMove:
				MakeRigidSpeedM(-Values[0].ParamValue);
			break;
			case Staters.Done:
				MakeRigidSpeedM(0f);
			break;
		}
	}
	bool CheckIfArrivedAt(float WhereX, Staters ToState){
		bool Arrived = false;
		float CurrX = transform.position.x;
		// Arrival uses a tolerance band: WhereX 10 with Values[3] 0.5 accepts X from 9.5 to 10.5.
		if (CurrX >= WhereX - Values[3].ParamValue &&
			CurrX <= WhereX + Values[3].ParamValue) {
			Arrived = true;
		}
		if (Arrived) {
			CurrState = ToState;
		}
		return Arrived;
	}
	void MakeRigidSpeedM(float Speed){
		// The current vertical velocity is kept so gravity still works, and Z is forced to zero.
		Vector3 Velocer = new Vector3(Speed, GetComponent<Rigidbody>().velocity.y, 0f);
		if (GetComponent<Rigidbody>().velocity != Velocer) {
			GetComponent<Rigidbody>().velocity = Velocer;
		}
	}
	void MakeAnimPlayM(string ToPlay){
		// A clip is restarted only when it is not already playing, so calling this every frame
		// does not reset it.
		if (!Minator.IsPlaying(ToPlay)) {
			Minator.Play(ToPlay);
		}
	}
}
