using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moth Queen fight brain, on "Moth Queen Fight Manager"; MoothQueenFightStart enables it when the
/// intro ends. Flying: the queen (FlyingQueen, with BossHealthPointsScript) flies between random x
/// points at a fixed height, the larva spawner is on and she drops pooled larva shots. Stomping:
/// she hovers over the player with GoMarker under her, then drops; BossHealthPointsScript turns a
/// landing into Grounded and later takes off again (Flying). Defeated, which BossHealthPointsScript
/// sets, writes DefeatedMothQueen, unlocks trophy 20, sends the health bar away and the queen off.
/// Values: 0 flying height, 1/2 min and max x, 3 flying speed, 4/5 flying time range, 6/7 gap
/// between shots, 8 hover time, 9 drop speed, 10 life drop amount, 11 end of the flight or hover,
/// 12 next shot, 13 current flying target x.
/// </summary>
public class MoothQueenFightManager : MonoBehaviour
{
	public enum MothQueenFightState { Flying, Stomping, Grounded, Defeated }
	public MothQueenFightState CurrentState;
	MothQueenFightState PreState;

	public enum StompingStates { Hovering, Stomping }
	public StompingStates CurrStomper;

	public GameObject FlyingQueen;
	public GameObject FlyingQueenShadow;
	public GameObject TiredBallon;
	public GameObject GoMarker;
	public GameObject[] Plats;
	public AlexaFuzzyLarviesManagerScr FuzzyManager;
	public Component LandingFab;
	public Component LarvieShots;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	Rigidbody QueenBody;
	tk2dSpriteAnimator QueenMinator;
	GameObject PlayerS;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		ObjectPool.CreatePool(LandingFab);
		ObjectPool.CreatePool(LarvieShots);
		QueenBody = FlyingQueen.GetComponent<Rigidbody>();
		QueenMinator = FlyingQueen.GetComponent<tk2dSpriteAnimator>();
		FlyingQueen.SetActive(true);
		FlyingQueenShadow.SetActive(true);
		CurrentState = MothQueenFightState.Flying;
		MakeFlyingM();
	}

	void Update()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
			return;
		}
		// BossHealthPointsScript changes CurrentState from outside; entering a state is handled
		// here.
		if (CurrentState != PreState)
		{
			switch (CurrentState)
			{
				case MothQueenFightState.Flying:
					MakeFlyingM();
					break;
				case MothQueenFightState.Defeated:
					MakeDefeatedM();
					break;
			}
			PreState = CurrentState;
		}
		switch (CurrentState)
		{
			case MothQueenFightState.Flying:
				FlyingM();
				break;
			case MothQueenFightState.Stomping:
				switch (CurrStomper)
				{
					case StompingStates.Hovering:
						HoveringM();
						break;
					case StompingStates.Stomping:
						QueenBody.velocity = Vector3.down * Values[9].ParamValue;
						break;
				}
				break;
			case MothQueenFightState.Grounded:
				QueenBody.velocity = Vector3.zero;
				break;
			case MothQueenFightState.Defeated:
				break;
		}
	}

	void MakeFlyingM()
	{
		// As at a take-off in BossHealthPointsScript, the flying queen cannot be touched.
		FlyingQueen.GetComponent<Collider>().enabled = false;
		FlyingQueen.tag = "Untagged";
		QueenBody.useGravity = false;
		QueenBody.velocity = Vector3.zero;
		FuzzyManager.CurrState = AlexaFuzzyLarviesManagerScr.Staters.Active;
		for (int i = 0; i < Plats.Length; i++)
		{
			Plats[i].SetActive(true);
		}
		Values[13].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
		Values[11].ParamValue = Time.time + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
		Values[12].ParamValue = Time.time + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		CurrStomper = StompingStates.Hovering;
		PreState = MothQueenFightState.Flying;
	}

	void FlyingM()
	{
		if (FlyToM(Values[13].ParamValue))
		{
			Values[13].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
		}
		if (Time.time > Values[12].ParamValue)
		{
			ObjectPool.Spawn(LarvieShots, FlyingQueen.transform.position);
			Values[12].ParamValue = Time.time + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		}
		if (Time.time > Values[11].ParamValue)
		{
			GoMarker.SetActive(true);
			Values[11].ParamValue = Time.time + Values[8].ParamValue;
			CurrStomper = StompingStates.Hovering;
			CurrentState = MothQueenFightState.Stomping;
			PreState = CurrentState;
		}
	}

	void HoveringM()
	{
		FlyToM(PlayerS.transform.position.x);
		GoMarker.transform.position = new Vector3(FlyingQueen.transform.position.x, GoMarker.transform.position.y, GoMarker.transform.position.z);
		if (Time.time > Values[11].ParamValue)
		{
			// The collider is what lets BossHealthPointsScript see the landing and the hit on the
			// player; it was switched off at the last take-off.
			FlyingQueen.GetComponent<Collider>().enabled = true;
			CurrStomper = StompingStates.Stomping;
		}
	}

	/// <summary>
	/// Moves the queen one frame toward TargetX at the flying height and plays the flying clip for
	/// her heading; true once she is there.
	/// </summary>
	bool FlyToM(float TargetX)
	{
		Vector3 Pooser = FlyingQueen.transform.position;
		Vector3 Target = new Vector3(TargetX, Values[0].ParamValue, Pooser.z);
		QueenBody.velocity = Vector3.zero;
		float Step = Values[3].ParamValue * Time.deltaTime;
		float Dist = Vector3.Distance(Pooser, Target);
		FlyingQueen.transform.position = Dist <= Step ? Target : Vector3.Lerp(Pooser, Target, Step / Dist);
		if (Target.x < Pooser.x)
		{
			Trackingtong.MakeAnimPlay(QueenMinator, "Moth Queen L Fly");
		}
		else
		{
			Trackingtong.MakeAnimPlay(QueenMinator, "Moth Queen R Fly");
		}
		return FlyingQueen.transform.position == Target;
	}

	void MakeDefeatedM()
	{
		QueenBody.velocity = Vector3.zero;
		FuzzyManager.ExplodeThemLarviesM();
		GoMarkerClearer();
		FlyingQueenShadow.SetActive(false);
		if (FlyingQueen.GetComponent<AlexandriaHealthGuiScr>())
		{
			FlyingQueen.GetComponent<AlexandriaHealthGuiScr>().MakeLeaveM();
		}
		PlayerPrefs.SetInt("DefeatedMothQueen", 1);
		Trackingtong.UnlockTrophyM(20);
		// The beaten queen leaves (AlexandriaElizabethDialogsScr turns to the after-fight dialog
		// when she is gone) and the player's fight with her ends, as at a take-off.
		FlyingQueen.SetActive(false);
		if (PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
		{
			PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		}
	}

	public void GoMarkerClearer()
	{
		GoMarker.SetActive(false);
	}

	public void PlatsKillerM()
	{
		for (int i = 0; i < Plats.Length; i++)
		{
			Plats[i].SetActive(false);
		}
	}

	public void SpawnLandingFabAt(Vector3 Pooser)
	{
		ObjectPool.Spawn(LandingFab, Pooser);
	}

	/// <summary>
	/// FuzzyLarvieScr has already rolled its drop chance, so the drop always spawns here.
	/// </summary>
	public void SpawnLifeFab(Vector3 Pooser)
	{
		Trackingtong.LifeDropSpawnCheckM(Pooser, 100, Mathf.RoundToInt(Values[10].ParamValue));
	}
}
