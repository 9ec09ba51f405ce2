using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brain of the knight made of pieces (GranGregHead, GranGregTorso, GranGregArm, GranGregLeg,
/// GranGregLance), on "Super Gregory Manager". While AllIdle it first sends every idle living piece
/// back to its place in the formation (IdleStates.Moving), waits Values[1] to Values[2] seconds and
/// then sets one idle living piece, picked at random, on its attack (Attacking) until that piece is
/// Idle again; the head, which has no way back from Vulnerable, is stood up after Values[3]
/// seconds. IdleFlip tells the idling pieces which way to face (toward the player), and the
/// pieces share its helpers for moving, colliders, damage and the tired balloon. Defeated once
/// every piece is down.
/// Values: 0 next attack time, 1/2 wait before an attack, 3 how long the landed head stays
/// Vulnerable, 4 when it gets up.
/// </summary>
public class GrandGregFightScript : MonoBehaviour
{
	public enum PieceStates { Idle, Attacking, Vulnerable }

	public enum IdleStates { Moving, Floating }
	public IdleStates CurrIdle;

	public enum ManagerStates { AllIdle, Attacking, Defeated }
	public ManagerStates CurrState;

	[System.Serializable]
	public class GregPiecesBuilder
	{
		public GameObject GregHeadObj;
		public GameObject GregTorsoObj;
		public GameObject LanceObj;
		public GameObject[] ArmsObjs;
		public GameObject[] LegsObjs;
	}
	public GregPiecesBuilder Pieces;

	/// <summary>
	/// The facing every idling piece takes: true faces +x, toward a player on the right.
	/// </summary>
	public bool IdleFlip;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	List<GameObject> AllPieces = new List<GameObject>();
	List<Vector3> PieceOffsets = new List<Vector3>();
	GameObject AttackingPiece;
	bool HeadLanded;
	GameObject PlayerS;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		AddPieceM(Pieces.GregHeadObj);
		AddPieceM(Pieces.GregTorsoObj);
		AddPieceM(Pieces.LanceObj);
		for (int i = 0; i < Pieces.ArmsObjs.Length; i++)
		{
			AddPieceM(Pieces.ArmsObjs[i]);
		}
		for (int i = 0; i < Pieces.LegsObjs.Length; i++)
		{
			AddPieceM(Pieces.LegsObjs[i]);
		}
		CurrIdle = IdleStates.Moving;
		CurrState = ManagerStates.AllIdle;
	}

	void AddPieceM(GameObject Piece)
	{
		if (Piece != null)
		{
			AllPieces.Add(Piece);
			// A piece's place in the formation is where it stands at the start, relative to this
			// manager.
			PieceOffsets.Add(Piece.transform.position - transform.position);
		}
	}

	void Update()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
			return;
		}
		IdleFlip = PlayerS.transform.position.x > transform.position.x;

		switch (CurrState)
		{
			case ManagerStates.AllIdle:
				AllIdleM();
				break;
			case ManagerStates.Attacking:
				// A piece that dies meanwhile sends this back to AllIdle from its death clip.
				if (!PieceAliveM(AttackingPiece) || PieceStateM(AttackingPiece) == PieceStates.Idle)
				{
					// A piece beaten while it lay tired lets the player go, as the end of its tired time would.
					Explore_Movement Explorer = PlayerS.GetComponent<Explore_Movement>();
					if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
					{
						Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					}
					CurrIdle = IdleStates.Moving;
					CurrState = ManagerStates.AllIdle;
				}
				else if (AttackingPiece.GetComponent<GranGregHead>())
				{
					HeadTiredM(AttackingPiece.GetComponent<GranGregHead>());
				}
				break;
			case ManagerStates.Defeated:
				break;
		}

		if (CurrState != ManagerStates.Defeated && !AnyPieceAliveM())
		{
			CurrState = ManagerStates.Defeated;
		}
	}

	void AllIdleM()
	{
		switch (CurrIdle)
		{
			case IdleStates.Moving:
				for (int i = 0; i < AllPieces.Count; i++)
				{
					if (PieceAliveM(AllPieces[i]) && PieceStateM(AllPieces[i]) == PieceStates.Idle)
					{
						SetPieceTargetM(AllPieces[i], transform.position + PieceOffsets[i]);
					}
				}
				Values[0].ParamValue = Time.time + Random.Range(Values[1].ParamValue, Values[2].ParamValue);
				CurrIdle = IdleStates.Floating;
				break;
			case IdleStates.Floating:
				if (Time.time > Values[0].ParamValue)
				{
					AttackChooserM();
				}
				break;
		}
	}

	/// <summary>
	/// The head has no way back from Vulnerable of its own: it is sent back to Idle Values[3]
	/// seconds after it lands, and the player is let go as the torso does.
	/// </summary>
	void HeadTiredM(GranGregHead Head)
	{
		if (Head.CurrState != PieceStates.Vulnerable)
		{
			HeadLanded = false;
		}
		else if (!HeadLanded)
		{
			Values[4].ParamValue = Time.time + Values[3].ParamValue;
			HeadLanded = true;
		}
		else if (Time.time > Values[4].ParamValue)
		{
			Head.PrePos = Head.transform.position;
			// its landing held it at the floor's height; its next launch must reach the floor again
			Head.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			Head.CurrState = PieceStates.Idle;
			HeadLanded = false;
			Explore_Movement Explorer = PlayerS.GetComponent<Explore_Movement>();
			if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			}
		}
	}

	void AttackChooserM()
	{
		List<GameObject> Ready = new List<GameObject>();
		for (int i = 0; i < AllPieces.Count; i++)
		{
			if (PieceAliveM(AllPieces[i]) && PieceStateM(AllPieces[i]) == PieceStates.Idle)
			{
				Ready.Add(AllPieces[i]);
			}
		}
		if (Ready.Count == 0)
		{
			return;
		}
		AttackingPiece = Ready[Random.Range(0, Ready.Count)];
		if (AttackingPiece.GetComponent<GranGregHead>())
		{
			AttackingPiece.GetComponent<GranGregHead>().LauncherMehtor();
		}
		else if (AttackingPiece.GetComponent<GranGregTorso>())
		{
			AttackingPiece.GetComponent<GranGregTorso>().MakeSlammingMethod();
		}
		else if (AttackingPiece.GetComponent<GranGregArm>())
		{
			AttackingPiece.GetComponent<GranGregArm>().MakeAttackM();
		}
		else if (AttackingPiece.GetComponent<GranGregLeg>())
		{
			AttackingPiece.GetComponent<GranGregLeg>().MakeAttackM();
		}
		else if (AttackingPiece.GetComponent<GranGregLance>())
		{
			AttackingPiece.GetComponent<GranGregLance>().MakeAttackM();
		}
		CurrState = ManagerStates.Attacking;
	}

	bool AnyPieceAliveM()
	{
		for (int i = 0; i < AllPieces.Count; i++)
		{
			if (PieceAliveM(AllPieces[i]))
			{
				return true;
			}
		}
		return false;
	}

	bool PieceAliveM(GameObject Piece)
	{
		// A dead piece is recycled (or destroyed) when its death clip ends.
		return Piece != null && Piece.activeInHierarchy && Piece.GetComponent<BossHealthPointsScript>().CurrentHp > 0;
	}

	PieceStates PieceStateM(GameObject Piece)
	{
		if (Piece.GetComponent<GranGregHead>()) return Piece.GetComponent<GranGregHead>().CurrState;
		if (Piece.GetComponent<GranGregTorso>()) return Piece.GetComponent<GranGregTorso>().CurrState;
		if (Piece.GetComponent<GranGregArm>()) return Piece.GetComponent<GranGregArm>().CurrState;
		if (Piece.GetComponent<GranGregLeg>()) return Piece.GetComponent<GranGregLeg>().CurrState;
		return Piece.GetComponent<GranGregLance>().CurrState;
	}

	void SetPieceTargetM(GameObject Piece, Vector3 Target)
	{
		if (Piece.GetComponent<GranGregHead>()) Piece.GetComponent<GranGregHead>().TargetPos = Target;
		else if (Piece.GetComponent<GranGregTorso>()) Piece.GetComponent<GranGregTorso>().TargetPos = Target;
		else if (Piece.GetComponent<GranGregArm>()) Piece.GetComponent<GranGregArm>().TargetPos = Target;
		else if (Piece.GetComponent<GranGregLeg>()) Piece.GetComponent<GranGregLeg>().TargetPos = Target;
		else Piece.GetComponent<GranGregLance>().TargetPos = Target;
	}

	/// <summary>
	/// Moves a piece one frame from where it is toward Target at Speed, slowing down over the last
	/// part of the way from PrePos, and sets its facing (Flip, or its heading when FaceHeading).
	/// Returns true once it is within the squared distance Closeness of Target.
	/// </summary>
	public bool GregPartFollowerMethod2(Vector3 Pooser, Vector3 Target, Vector3 PrePos, float Speed, tk2dSprite Spritter, bool Flip, float Closeness, Rigidbody Body, bool FaceHeading)
	{
		bool Facing = Flip;
		if (FaceHeading && Target.x != Pooser.x)
		{
			Facing = Target.x > Pooser.x;
		}
		if (Spritter.FlipX != Facing)
		{
			Spritter.FlipX = Facing;
		}

		Body.velocity = Vector3.zero;
		if ((Target - Pooser).sqrMagnitude <= Closeness)
		{
			return true;
		}
		// Full speed for the first half of the leg, then down to a quarter near the end.
		float Lerper = Mathf.InverseLerp(0f, Vector3.Distance(PrePos, Target) * 0.5f, Vector3.Distance(Pooser, Target));
		float Step = Speed * Mathf.Lerp(0.25f, 1f, Lerper) * Time.deltaTime;
		float Dist = Vector3.Distance(Pooser, Target);
		Body.transform.position = Dist <= Step ? Target : Vector3.Lerp(Pooser, Target, Step / Dist);
		return (Target - Body.transform.position).sqrMagnitude <= Closeness;
	}

	public void MakeAnimPlay(tk2dSpriteAnimator Minator, string Anim)
	{
		if (Minator.IsPlaying(Anim) == false)
		{
			Minator.Play(Anim);
		}
	}

	/// <summary>
	/// Sets a piece collider's trigger flag and on/off state, touching only what differs.
	/// </summary>
	public void CollsManagerMethod(Collider Coll, bool IsTrigger, bool IsEnabled)
	{
		if (Coll.isTrigger != IsTrigger)
		{
			Coll.isTrigger = IsTrigger;
		}
		if (Coll.enabled != IsEnabled)
		{
			Coll.enabled = IsEnabled;
		}
	}

	/// <summary>
	/// Unfreezes X and Y, removes Damage health and tosses the player. The Tossed state lasts 0.35
	/// seconds.
	/// </summary>
	public void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
	{
		Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Health.CurrentHealth -= Damage;
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;
		Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
		StartCoroutine(PlayerResetter(Explorer));
	}

	IEnumerator PlayerResetter(Explore_Movement PlayerStater)
	{
		yield return new WaitForSeconds(0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}

	/// <summary>
	/// Shows Ballon over a Vulnerable piece, OffsetX to the side away from the player and OffsetY
	/// up; hides it in any other state.
	/// </summary>
	public void TiredBallonManagerMethod(GameObject Ballon, Vector3 PiecePos, Vector3 PlayerPos, PieceStates PieceState, float OffsetX, float OffsetY)
	{
		if (PieceState == PieceStates.Vulnerable)
		{
			float Sider = PlayerPos.x > PiecePos.x ? -1f : 1f;
			Ballon.transform.position = new Vector3(PiecePos.x + OffsetX * Sider, PiecePos.y + OffsetY, PiecePos.z);
			if (!Ballon.activeInHierarchy)
			{
				Ballon.SetActive(true);
			}
		}
		else if (Ballon.activeInHierarchy)
		{
			Ballon.SetActive(false);
		}
	}
}
