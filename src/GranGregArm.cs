using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An arm of the knight made of pieces (see GrandGregFightScript). Idle it drifts to its place in
/// the formation. MakeAttackM winds it up for Values[5] seconds, then it punches toward where the
/// player stood at Values[6] speed for Values[7] seconds; a hit does Values[3] damage with a push of
/// Values[4]. Then it is Vulnerable, solid and tired, until Values[15], which
/// BossHealthPointsScript.KeepStunnedM pushes on while the player keeps hitting.
/// Left and right arms (" L " in the object name) use the even and odd Anims: 0/1 idle,
/// 2/3 wind-up, 4/5 punch, 6/7 tired, 8/9 hurt, 12/13 death (played by BossHealthPointsScript).
/// Values: 0 drift speed, 1/2 its range, 3 damage, 4 push, 5 wind-up time, 6 punch speed,
/// 7 punch time, 15 end of the tired time, 16 tired time.
/// </summary>
public class GranGregArm : MonoBehaviour
{
	public Vector3 TargetPos, PrePos;
	public GrandGregFightScript.PieceStates CurrState;
	public enum AttackStates { WindingUp, Punching }
	public AttackStates CurrAttaState;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	GrandGregFightScript GrandGreg;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;
	Collider Coll;
	Vector3 LaunchVector;
	float PhaseEnd;
	bool Hitted;
	bool InCombat;
	int Sider;
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerHeatlhScript PlayerLife;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		if (CurrState == GrandGregFightScript.PieceStates.Attacking && CurrAttaState == AttackStates.Punching
			&& Detektor.gameObject == PlayerS && !Hitted)
		{
			GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue),
				new Vector3(PlayerS.transform.position.x > transform.position.x ? 1 : -1, 0.4f, 0), Values[4].ParamValue);
			Hitted = true;
		}
	}

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			InCombat = true;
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
		switch (CurrAttaState)
		{
			case AttackStates.WindingUp:
				GrandGreg.MakeAnimPlay(Amminator, Anims[2 + Sider].Text);
				if (Time.time > PhaseEnd)
				{
					LaunchVector = (PlayerS.transform.position - transform.position).normalized;
					GrandGreg.CollsManagerMethod(Coll, true, true);
					PhaseEnd = Time.time + Values[7].ParamValue;
					CurrAttaState = AttackStates.Punching;
				}
				break;
			case AttackStates.Punching:
				GrandGreg.MakeAnimPlay(Amminator, Anims[4 + Sider].Text);
				GetComponent<Rigidbody>().velocity = LaunchVector * Values[6].ParamValue;
				if (Time.time > PhaseEnd)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					Values[15].ParamValue = Time.time + Values[16].ParamValue;
					CurrState = GrandGregFightScript.PieceStates.Vulnerable;
				}
				break;
		}
	}

	void VulnerableM()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GrandGreg.CollsManagerMethod(Coll, false, true);
		if (Time.time > Values[15].ParamValue)
		{
			PrePos = transform.position;
			CurrState = GrandGregFightScript.PieceStates.Idle;
			if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
		else if (InCombat && Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
		{
			GrandGreg.MakeAnimPlay(Amminator, Anims[8 + Sider].Text);
		}
		else if (!Amminator.IsPlaying(Anims[8 + Sider].Text))
		{
			GrandGreg.MakeAnimPlay(Amminator, Anims[6 + Sider].Text);
		}
	}

	/// <summary>
	/// Called by GrandGregFightScript to start a punch.
	/// </summary>
	public void MakeAttackM()
	{
		Hitted = false;
		InCombat = false;
		PhaseEnd = Time.time + Values[5].ParamValue;
		CurrAttaState = AttackStates.WindingUp;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
	}

	public void AllStopper()
	{
		StopAllCoroutines();
	}
}
