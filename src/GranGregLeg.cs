using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A leg of the knight made of pieces (see GrandGregFightScript). Idle it drifts to its place in
/// the formation. MakeAttackM sends it kicking toward where the player stands at Values[5] speed
/// for Values[6] seconds; a hit does Values[3] damage with a push of Values[4]. Then it is
/// Vulnerable, solid and tired, until Values[7], which BossHealthPointsScript.KeepStunnedM pushes
/// on while the player keeps hitting.
/// Left and right legs (" L " in the object name) use the even and odd Anims: 0/1 idle, 2/3 kick,
/// 4/5 tired, 6/7 death (played by BossHealthPointsScript).
/// Values: 0 drift speed, 1/2 its range, 3 damage, 4 push, 5 kick speed, 6 kick time, 7 end of the
/// tired time, 8 tired time.
/// </summary>
public class GranGregLeg : MonoBehaviour
{
	public Vector3 TargetPos, PrePos;
	public GrandGregFightScript.PieceStates CurrState;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	GrandGregFightScript GrandGreg;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;
	Collider Coll;
	Vector3 LaunchVector;
	float PhaseEnd;
	bool Hitted;
	int Sider;
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerHeatlhScript PlayerLife;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		if (CurrState == GrandGregFightScript.PieceStates.Attacking && Detektor.gameObject == PlayerS && !Hitted)
		{
			GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue),
				new Vector3(PlayerS.transform.position.x > transform.position.x ? 1 : -1, 0.4f, 0), Values[4].ParamValue);
			Hitted = true;
		}
	}

	void Start()
	{
		GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		Spritter = GetComponent<tk2dSprite>();
		Amminator = GetComponent<tk2dSpriteAnimator>();
		Coll = GetComponent<Collider>();
		Sider = gameObject.name.Contains(" L ") ? 0 : 1;
		CurrState = GrandGregFightScript.PieceStates.Idle;
		PrePos = transform.position;
		Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
	}

	void Update()
	{
		if (PlayerS == null) PlayerS = Trackingtong.PlayerFindingMethod3();
		else if (Explorer == null) { PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>(); Explorer = PlayerS.GetComponent<Explore_Movement>(); }
		else OverMethod();
	}

	void OverMethod()
	{
		switch (CurrState)
		{
			case GrandGregFightScript.PieceStates.Idle:
				GrandGreg.CollsManagerMethod(Coll, true, false);
				GrandGreg.MakeAnimPlay(Amminator, Anims[0 + Sider].Text);
				if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false))
				{
					PrePos = transform.position;
					Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
				}
				break;
			case GrandGregFightScript.PieceStates.Attacking:
				AttackingM();
				break;
			case GrandGregFightScript.PieceStates.Vulnerable:
				VulnerableM();
				break;
		}
	}

	void AttackingM()
	{
		GrandGreg.MakeAnimPlay(Amminator, Anims[2 + Sider].Text);
		GetComponent<Rigidbody>().velocity = LaunchVector * Values[5].ParamValue;
		if (Time.time > PhaseEnd)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			Values[7].ParamValue = Time.time + Values[8].ParamValue;
			CurrState = GrandGregFightScript.PieceStates.Vulnerable;
		}
	}

	void VulnerableM()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GrandGreg.CollsManagerMethod(Coll, false, true);
		GrandGreg.MakeAnimPlay(Amminator, Anims[4 + Sider].Text);
		if (Time.time > Values[7].ParamValue)
		{
			PrePos = transform.position;
			CurrState = GrandGregFightScript.PieceStates.Idle;
			if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}

	/// <summary>
	/// Called by GrandGregFightScript to start a kick.
	/// </summary>
	public void MakeAttackM()
	{
		Hitted = false;
		LaunchVector = (PlayerS.transform.position - transform.position).normalized;
		GrandGreg.CollsManagerMethod(Coll, true, true);
		PhaseEnd = Time.time + Values[6].ParamValue;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
	}

	public void AllStopper()
	{
		StopAllCoroutines();
	}
}
