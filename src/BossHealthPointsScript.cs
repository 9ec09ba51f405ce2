/*
 * Tracks a boss's hit points, reacts to each change and runs its death sequence, with a separate
 * branch for each boss type. Other scripts lower CurrentHp; Update compares it with CompareHp
 * every frame, shows damage numbers, gives the player stamina, plays hurt reactions and, once HP
 * reaches zero or below, calls the matching death method every frame. Death methods use the
 * StartedBoom and YieldedXp flags so explosions and experience happen once. The knight pieces
 * chain the DeathBoomers coroutine, which sets Delgates, so the death method hooks
 * KnightPieceDelgator to recycle the object. The Moth Queen's stun window is kept in Values[2] and
 * Values[3] and shared by collisions, Update and KeepStunnedM.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BossHealthPointsScript : MonoBehaviour 
{
	/// <summary>
	/// Selects which branch every switch in this class takes; KnightPiece covers the arm, leg,
	/// torso, lance and head components and tells them apart by which one is attached.
	/// </summary>
	public enum TypesOfBosses
	{
		MothQueen,
		ZombieKnight,
		GhostKnight,
		KnightPiece,
		ElFuegoDragon,
		Abomination,
		TheBoss,
		TheEndsMan,
		GrayKid,
		TiBurcio,
	}

	/// <summary>
	/// Added once to both LevelEXP and TotalEXP of the player's PlayerExperienceTracker when a
	/// death method first runs.
	/// </summary>
	public int XpAmount;
	public AudioClip BoomSound, AuxSound;

	public int MaxHp;
	/// <summary>
	/// CompareHp holds the HP seen last frame; a gap between it and CurrentHp is how Update detects
	/// damage.
	/// </summary>
	public int CurrentHp, CompareHp;
	/// <summary>
	/// Tuning and scratch values read by index; the meaning of an index depends on Boss, for
	/// example a stun duration, a timestamp and a deadline for the Moth Queen, or a counter and
	/// limit for the death explosions.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public GameObject Numberer, Sparks;
	private  tk2dSpriteAnimator BossMaitor;
	public GameObject PlayerS;

	/// <summary>
	/// YieldedXp stops experience being awarded more than once; HelperBool marks that the Moth
	/// Queen's grounded timer is running.
	/// </summary>
	bool YieldedXp, HelperBool;

	/// <summary>
	/// Delgates is set by DeathBoomers after its last explosion; StartedBoom keeps the death
	/// explosion chain from starting twice.
	/// </summary>
	public bool Defending, Delgates, StartedBoom;
	/// <summary>
	/// Pooled prefab component for death explosions; Start registers its pool only when it is set.
	/// </summary>
	public Component Booms;
	public TypesOfBosses Boss;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	/// <summary>
	/// Gives a tossed player 0.3 seconds of knockback before handing control back in the Exploring
	/// state.
	/// </summary>
	public IEnumerator PlayerRestore(GameObject Player)
	{
		yield return new WaitForSeconds (0.3f);
		Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Exploring;
	}

	/// <summary>
	/// Extends a stun that is already running. For most types it moves the boss component's own
	/// stun deadline to now plus that boss's stun length.
	/// </summary>
	public void KeepStunnedM()
	{
		switch (Boss) 
		{
		case TypesOfBosses.MothQueen:
			// Values[2] is refreshed to Time.time every frame while the timer runs, so the
			// deadline becomes now plus a quarter of the stun length; with Values[0] at 4 and now
			// at 10, the queen takes off at 11.
			Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue/4;
			break;

		case TypesOfBosses.GrayKid:
			GrayKidFightScript Kido = this.GetComponent<GrayKidFightScript> ();
			Kido.Values [33].ParamValue = Kido.Values [34].ParamValue;
			Kido.Values [32].ParamValue = Kido.Values [33].ParamValue + Kido.Values [12].ParamValue;
			break;

		case TypesOfBosses.ZombieKnight:
			ZombGregFightScript Zombie = this.GetComponent<ZombGregFightScript> ();
			Zombie.Values [16].ParamValue = Time.time + Zombie.Values [6].ParamValue;
			break;

		case TypesOfBosses.GhostKnight:
			GhostGregFightScript Ghost = this.GetComponent<GhostGregFightScript> ();
			Ghost.Values [21].ParamValue = Time.time + Ghost.Values [6].ParamValue;
			break;

		case TypesOfBosses.KnightPiece:
			// Only one piece script is expected per object; the first match found wins, and a head
			// gets no extension.
			if (this.GetComponent<GranGregArm> ()) 
			{
				GranGregArm Arm = this.GetComponent<GranGregArm> ();
				Arm.Values [15].ParamValue = Time.time + Arm.Values [16].ParamValue;
			} 
			else if (this.GetComponent<GranGregLeg> ()) 
			{
				GranGregLeg Leg = this.GetComponent<GranGregLeg> ();
				Leg.Values [7].ParamValue = Time.time + Leg.Values [8].ParamValue;
			} else if (this.GetComponent<GranGregTorso> ()) 
			{
				GranGregTorso Torso = this.GetComponent<GranGregTorso> ();
				Torso.Values [11].ParamValue = Time.time + Torso.Values [8].ParamValue;
			} else if (this.GetComponent<GranGregLance> ()) 
			{
				GranGregLance Lance = this.GetComponent<GranGregLance> ();
				Lance.Values [7].ParamValue = Time.time + Lance.Values [8].ParamValue;
			}
			break;

		case TypesOfBosses.TheBoss:
			MrStitchesSackFigthScr Mr = this.GetComponent<MrStitchesSackFigthScr> ();
			// Forces the stunned state if it is not already set before the deadline is pushed.
			if (Mr.CurrState != MrStitchesSackFigthScr.Staters.CombatStunned)
			{
				Mr.CurrState = MrStitchesSackFigthScr.Staters.CombatStunned;
			}
			Mr.Values [0].ParamValue = Time.time + Mr.Values [26].ParamValue;
			break;
		case TypesOfBosses.TheEndsMan:
			PuzzleHeadFightScr Puzzli = this.GetComponent<PuzzleHeadFightScr> ();
			// Only acts when memory is at or above three quarters of the maximum; with MaxMemory
			// 100, CurrMemory 80 drops by GlitchRegenSpeed, while 70 is left alone.
			if (Puzzli.Manager.CurrMemory >= Puzzli.Manager.MaxMemory * 0.75f) 
			{
				Puzzli.Manager.CurrMemory -= Puzzli.Manager.GlitchRegenSpeed;
			}
			break;
		}
	}
	/// <summary>
	/// Waits one stun length, then makes the same take-off changes as the timer branch in Update,
	/// apart from hiding the tired balloon and clearing HelperBool.
	/// </summary>
	private IEnumerator MothQueenTakeOffTime(Explore_Movement Player)
	{
		yield return new WaitForSeconds (Values [0].ParamValue);
		GetComponent<Collider> ().enabled = false;
		this.gameObject.tag = "Untagged";
		GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().GoMarkerClearer ();
		GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
		GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().FlyingQueenShadow.SetActive (true);
		if (Player.Over_State == Explore_Movement.Player_States.Fighting) {
			Player.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}
	/// <summary>
	/// Bobs the camera's explore height up 0.1 and back every 0.1 seconds, five times, ending at
	/// the starting height after 0.9 seconds.
	/// </summary>
	private IEnumerator CameraShakeGroundingb()
	{
		Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		float NorHeigh = CameraMan.Heigh_for_Explore;
		float UpHeigh = NorHeigh + 0.1f;

		CameraMan.Heigh_for_Explore = UpHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;

		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
	}
	/// <summary>
	/// Hooked up every frame as the Moth Queen's animation-complete callback; while Defending it
	/// loops a tired clip facing the player, otherwise it leaves the last clip as it is.
	/// </summary>
	void MothQueenDamageDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if (Defending) 
		{
			if (PlayerS.transform.position.x < this.transform.position.x) 
			{
				BossMaitor.Play ("Moth Queen L Tired");
			}
			else
			{
				BossMaitor.Play ("Moth Queen R Tired");
			}
		}
		else
		{
		}
	}

	void OnCollisionEnter (Collision Bollision)
	{
		switch (Boss) 
		{
		// The fight manager is looked up by object name on every collision, so it must exist with
		// that exact name.
		case TypesOfBosses.MothQueen:
			MoothQueenFightManager Struct = GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ();
			if (Bollision.gameObject.tag == "Floor") {
				// The tired balloon is shown on any floor contact while the queen is alive, not
				// only when she lands from a stomp.
				if (CurrentHp > 0) 
				{
					Struct.TiredBallon.SetActive (true);
				}
				// A landing counts only when both the fight state and the stomp sub-state are
				// Stomping, so the landing effects fire once per stomp.
				if (Struct.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && Struct.CurrStomper == MoothQueenFightManager.StompingStates.Stomping) {
					Struct.FlyingQueenShadow.SetActive (false);
					Trackingtong.ShakeTheCamM ();
					// The landing prefab is placed 0.1 units lower on z than the contact point.
					Struct.SpawnLandingFabAt (Bollision.contacts [0].point + Vector3.forward * -0.1f);

					Struct.FuzzyManager.ExplodeThemLarviesM ();
					bool WhatIf = false;
					// Rumble only happens when the saved ControllerVib setting is exactly 1; a
					// missing setting reads as 0.
					if (PlayerPrefs.GetInt ("ControllerVib") == 1) {
						WhatIf = true;
					}
					PlayerS.GetComponent<Explore_Movement> ().RumbleController (WhatIf, 0.2f);
					Struct.CurrentState = MoothQueenFightManager.MothQueenFightState.Grounded;
					// Retagged Enemy on landing; take-off sets it back to Untagged.
					this.gameObject.tag = "Enemy";

					if (PlayerS.transform.position.x < this.transform.position.x) {
						BossMaitor.Play ("Moth Queen L Tired");
					}
					if (PlayerS.transform.position.x > this.transform.position.x) {
						BossMaitor.Play ("Moth Queen R Tired");
					}

					// Starts the grounded window: Values[3] becomes now plus the stun length in
					// Values[0], and HelperBool lets Update count it down.
					Values [2].ParamValue = Time.time;

					Values [3].ParamValue = Values [2].ParamValue + Values [0].ParamValue;
					HelperBool = true;
				}
			}

			if (Bollision.gameObject.tag == "Player") {
				GameObject PlayerObj = Bollision.gameObject;
				if (Struct.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && Struct.CurrStomper == MoothQueenFightManager.StompingStates.Stomping) {
					// Stomp damage comes from Values[1], rounded to a whole number of health
					// points.
					PlayerObj.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Mathf.RoundToInt(Values [1].ParamValue);

					// Any open dialog is closed so it does not stay on screen while the player is
					// knocked away.
					if (PlayerObj.GetComponent<DialogScript> ().enabled == true) {
						PlayerObj.GetComponent<DialogIconScript> ().enabled = false;
						PlayerObj.GetComponent<DialogBoxScript> ().enabled = false;
						PlayerObj.GetComponent<DialogScript> ().enabled = false;
					}

					// A player at exactly the same x is pushed left; either side applies an
					// impulse of 8 and returns control after 0.3 seconds.
					if (PlayerObj.transform.position.x <= this.transform.position.x) {
						PlayerObj.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Tossed;
						PlayerObj.GetComponent<Rigidbody> ().AddForce (Vector3.left * 8, ForceMode.Impulse);
						StartCoroutine (PlayerRestore (PlayerObj));
					}
					if (PlayerObj.transform.position.x > this.transform.position.x) {
						PlayerObj.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Tossed;
						PlayerObj.GetComponent<Rigidbody> ().AddForce (Vector3.right * 8, ForceMode.Impulse);
						StartCoroutine (PlayerRestore (PlayerObj));
					}
				}	



				// Any player contact, even outside a stomp, restarts the grounded timer and clears
				// the platforms.
				Values [2].ParamValue = Time.time;

				Values [3].ParamValue = Values [2].ParamValue + Values [0].ParamValue;
				Struct.PlatsKillerM ();
				HelperBool = true;
			}
			break; 

		case TypesOfBosses.TheEndsMan:
			if (Bollision.gameObject.tag == "Player") {
				GameObject PlayerObj = Bollision.gameObject;
				Explore_Movement Straster = PlayerObj.GetComponent<Explore_Movement> ();
				PuzzleHeadFightScr Puzzle = this.GetComponent<PuzzleHeadFightScr> ();

				// Tells the player's movement which side the enemy is on from the boss's facing,
				// then puts the boss into its combat idle.
				switch (Puzzle.FacingDirection) 
				{
				case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
					Straster.EnemyLeft = true;
					Straster.EnemyRight = false;
					break;
				case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
					Straster.EnemyLeft = false;
					Straster.EnemyRight = true;
					break;
				}
				Puzzle.CurrState = PuzzleHeadFightScr.Staters.InCombatIdle;
			}
			break;
		}

	}

	// Use this for initialization
	void Start () 
	{
		// ObjectPool.CreatePool must run before DeathBoomers can spawn Booms.
		BossMaitor = GetComponent<tk2dSpriteAnimator> ();
		HelperBool = false;
		YieldedXp = false;
		Delgates = false;
		// Both HP fields start equal, so no damage is reported on the first frame.
		CurrentHp = MaxHp;
		CompareHp = MaxHp;
		if (Booms != null)
		{
			ObjectPool.CreatePool(Booms);
			StartedBoom = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (PlayerS == null) 
		{
			// The player is found by its clone name and searched for again on any frame the
			// reference is empty.
			PlayerS = GameObject.Find("Main Character(Clone)");
		}
		if (CompareHp != CurrentHp) 
		{
			// TiBurcio skips the damage numbers and stamina, and CompareHp is not updated for it
			// here.
			if (Boss != TypesOfBosses.TiBurcio) 
			{
				if (CompareHp > CurrentHp) 
				{
					if (Boss != TypesOfBosses.TheBoss) 
					{
						// The difference is the damage taken since last frame: CompareHp 50 and
						// CurrentHp 42 show "8".
						Trackingtong.MakeDamageNumbers (this.gameObject, (CompareHp - CurrentHp).ToString ());
					} else if (Defending && this.GetComponent <MrStitchesSackFigthScr> ().Phase == MrStitchesSackFigthScr.Phases.FirstPhase) {
						// Mr Stitches shows shield numbers instead while defending in his first
						// phase.
						Trackingtong.MakeShieldNumbers (this.gameObject, (CompareHp - CurrentHp).ToString ());
					} else {
						Trackingtong.MakeDamageNumbers (this.gameObject, (CompareHp - CurrentHp).ToString ());
					}
				}
				// The HP change and MaxHp go to the player's burst energy manager; healing, where
				// CurrentHp rose, passes a negative amount and shows no number.
				Trackingtong.PlayerFindingMethod3 ().GetComponent<PlayerBurstEnergyManagerScr> ().EnemyAddingStaminaM (CompareHp - CurrentHp, MaxHp);
				CompareHp = CurrentHp;
			}
			switch (Boss) {
			case TypesOfBosses.MothQueen:
				if (PlayerS.transform.position.x < this.transform.position.x) {
					BossMaitor.Play ("Moth Queen L Damage");
				}
				if (PlayerS.transform.position.x > this.transform.position.x) {
					BossMaitor.Play ("Moth Queen R Damage");
				}
				
				break;

			case TypesOfBosses.ElFuegoDragon:
				Trackingtong.MakeAnimPlay (BossMaitor, "Appendage Damage");
				
				break;

			case TypesOfBosses.TheBoss:

				if (this.GetComponent<MrStitchesSackFigthScr> ()) 
				{
					MrStitchesSackFigthScr Straster = this.GetComponent<MrStitchesSackFigthScr> ();
					// A first-phase hit while Vulnerable plays the drop sound and moves to
					// Damaged, so later hits in that window skip it.
					if (Straster.Phase == MrStitchesSackFigthScr.Phases.FirstPhase &&
					    Straster.CurrAttackState == MrStitchesSackFigthScr.AttackStaters.Vulnerable) {
						Straster.PlayDamageDroppingSoundM ();
						Straster.CurrAttackState = MrStitchesSackFigthScr.AttackStaters.Damaged;
					}
					if (Straster.DamageColorScr != null) 
					{
						Straster.DamageColorScr.MakeChangeM ();
					}
				}
				break;

			case TypesOfBosses.TheEndsMan:
				PuzzleHeadFightScr Freddy = this.GetComponent<PuzzleHeadFightScr> ();
				if (Freddy.CurrState != PuzzleHeadFightScr.Staters.Hurting)
				{
					Freddy.CurrState = PuzzleHeadFightScr.Staters.Hurting;
				}
				break;
			}
		}
			
		switch (Boss) {
		case TypesOfBosses.MothQueen:
			// The callback is reassigned every frame, which replaces any other handler set on this
			// animator.
			BossMaitor.AnimationCompleted = MothQueenDamageDelegate;

			// Grounded timer: once Time.time passes the deadline in Values[3], the queen takes off
			// again and the timer stops; it is not checked once she is dead.
			if (HelperBool && CurrentHp > 0) {
				Values [2].ParamValue = Time.time;
				if (Values [2].ParamValue > Values [3].ParamValue) {
					GetComponent<Collider> ().enabled = false;
					this.gameObject.tag = "Untagged";
					GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().GoMarkerClearer ();
					GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
					GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().FlyingQueenShadow.SetActive (true);
					GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().TiredBallon.SetActive (false);
					if (Trackingtong.PlayerFindingMethod3 ().GetComponent<Explore_Movement> ().Over_State == Explore_Movement.Player_States.Fighting) {
						Trackingtong.PlayerFindingMethod3 ().GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Exploring;
					}

					HelperBool = false;
				}
			}

			break;

		case TypesOfBosses.ElFuegoDragon:
			// While defending, the damage clip is requested every frame; otherwise it plays only
			// while the player is in the Attacking fight state with IsAttacking set.
			if (Defending) 
			{
				Trackingtong.MakeAnimPlay (BossMaitor, "Appendage Damage");
			}
			else if (PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting) 
			{
				Explore_Movement Lala = PlayerS.GetComponent<Explore_Movement> ();
				if (Lala.Fight_States == Explore_Movement.Fighting_States.Attacking)
				{
					if (Lala.IsAttacking) 
					{
						Trackingtong.MakeAnimPlay (BossMaitor, "Appendage Damage");
					}
				}
				else 
				{
					// When no hit is in progress, the end of the current clip sends the appendage
					// back to its idle clip.
					BossMaitor.AnimationCompleted = AppendAageDelgatorM;
				}
			}
			else
			{
				BossMaitor.AnimationCompleted = AppendAageDelgatorM;
			}
			break;
		}



		// Runs every frame while HP is zero or below, so each death method guards its one-time
		// work with flags.
		if (CurrentHp <= 0) 
		{
			switch (Boss) 
			{
			case TypesOfBosses.MothQueen:
				MothQueenDeath ();
				break;

			case TypesOfBosses.GrayKid:
				GrayKidDeath ();
				break;

			case TypesOfBosses.KnightPiece:
				KnightPieceDeath ();
				break;

			case TypesOfBosses.GhostKnight:
				GhostKnightDeath ();
				break;
			case TypesOfBosses.ElFuegoDragon:
				
				break;
				
			case TypesOfBosses.TheEndsMan:
				
				break;
			}
		}
	}
	/// <summary>
	/// Stops and freezes the ghost knight, turns off its fight script and colliders, then starts
	/// the explosion chain once.
	/// </summary>
	void GhostKnightDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		this.transform.rotation = Quaternion.Euler (Vector3.zero);
		// Constraints are cleared while the rotation is reset, then every axis is frozen so the
		// body stays put during the explosions.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		GhostGregFightScript Ghosticlo = this.GetComponent<GhostGregFightScript> ();
		Ghosticlo.StopAllCoroutines ();
		Ghosticlo.enabled = false;
		Collider[] Polys = this.GetComponents<Collider> ();
		foreach (Collider ColStar in Polys) 
		{
			ColStar.enabled = false;
		}

		if (!StartedBoom) 
		{
			// Values[1] is the explosion counter and restarts at zero for the chain.
			Values [1].ParamValue = 0;
			GetComponent<AudioSource> ().Stop ();

			// Moves the knight to a fixed z before the explosions begin.
			this.transform.position = new Vector3 (transform.position.x, transform.position.y, -0.093f);

			// Arguments in order: explosion limit, delay between explosions, upward speed, and the
			// x, y and z spread.
			StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
			StartedBoom = true;
		}
		// After the last explosion, the end of the Death Boom2 clip runs KnightPieceDelgator.
		if (Delgates) 
		{
			BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}
	}
	/// <summary>
	/// Each piece type gets the same handling: stop its script, disable its colliders, start the
	/// explosions once and play its own death clip.
	/// </summary>
	void KnightPieceDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		this.transform.rotation = Quaternion.Euler (Vector3.zero);
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		if (GetComponent<GranGregTorso> ()) {
			GetComponent<GranGregTorso> ().AllStopper ();
			GetComponent<GranGregTorso> ().enabled = false;
			Collider[] Polys = this.GetComponents<Collider> ();
			foreach (Collider ColStar in Polys) 
			{
				ColStar.enabled = false;
			}
			if (!StartedBoom) 
			{
				
				Values [1].ParamValue = 0;
				GetComponent<AudioSource> ().Stop ();

				StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
				StartedBoom = true;
			}
			Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregTorso> ().Anims [4].Text);
		}
		else if (GetComponent<GranGregArm> ()) {
			GetComponent<GranGregArm> ().AllStopper ();
			GetComponent<GranGregArm> ().enabled = false;
			Collider[] Polys = this.GetComponents<Collider> ();
			foreach (Collider ColStar in Polys) 
			{
				ColStar.enabled = false;
			}
			if (!StartedBoom) 
			{
				
				Values [1].ParamValue = 0;
				GetComponent<AudioSource> ().Stop ();

				StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
				StartedBoom = true;
			}
			// Arm and leg pieces choose their left or right death clip by whether the object name
			// contains " L ".
			if (gameObject.name.Contains (" L ")) 
			{
				Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregArm> ().Anims [12].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregArm> ().Anims [13].Text);
			}
		}
		else if (GetComponent<GranGregLeg> ()) {
			GetComponent<GranGregLeg> ().AllStopper ();
			GetComponent<GranGregLeg> ().enabled = false;
			Collider[] Polys = this.GetComponents<Collider> ();
			foreach (Collider ColStar in Polys) 
			{
				ColStar.enabled = false;
			}
			if (!StartedBoom) 
			{
				
				Values [1].ParamValue = 0;
				GetComponent<AudioSource> ().Stop ();

				StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
				StartedBoom = true;
			}
			if (gameObject.name.Contains (" L ")) 
			{
				Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregLeg> ().Anims [6].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregLeg> ().Anims [7].Text);
			}
		} 
		else if (GetComponent<GranGregLance> ()) 
		{
			GetComponent<GranGregLance> ().AllStopper ();
			GetComponent<GranGregLance> ().enabled = false;
			Collider[] Polys = this.GetComponents<Collider> ();
			foreach (Collider ColStar in Polys) 
			{
				ColStar.enabled = false;
			}
			if (!StartedBoom) 
			{

				Values [1].ParamValue = 0;
				GetComponent<AudioSource> ().Stop ();

				StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
				StartedBoom = true;
			}
			Trackingtong.MakeAnimPlay (BossMaitor, GetComponent<GranGregLance> ().Anims [3].Text);
		}
		else if (GetComponent<GranGregHead>())
		{
			GetComponent<GranGregHead>().enabled = false;
			Collider[] Polys = this.GetComponents<Collider> ();
			foreach (Collider ColStar in Polys) 
			{
				ColStar.enabled = false;
			}
			this.gameObject.tag = "Untagged";
		}
		// Experience is granted once for every knight piece type, the head included.
		if (!YieldedXp) 
		{
			PlayerS.GetComponent<PlayerExperienceTracker> ().Retained = true;

			PlayerS.GetComponent<PlayerExperienceTracker> ().LevelEXP += XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker> ().TotalEXP += XpAmount;
			YieldedXp = true;
		}
		if (Delgates) 
		{
			BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}
	}

	/// <summary>
	/// Explosions are chained by recursion. Each run waits Timer seconds; while the counter in
	/// Values[1] is below the limit it spawns one pooled boom at a random offset and starts the
	/// next run.
	/// </summary>
	IEnumerator DeathBoomers(float Maxer, float Timer, float Upper, float DiffX, float DiffY, float DiffZ)
	{
		// Nudges the object up once per run by Upper times the frame time.
		transform.Translate (Vector3.up * Upper * Time.deltaTime);
		yield return new WaitForSeconds (Timer);
		if (Values [1].ParamValue < Maxer) 
		{
			// The z offset is always subtracted, so each boom sits between 0.000001 and DiffZ
			// lower on z than the piece.
			ObjectPool.Spawn(Booms, new Vector3(transform.position.x + UnityEngine.Random.Range(-DiffX,DiffX), 
				transform.position.y + UnityEngine.Random.Range(-DiffY,DiffY), transform.position.z - UnityEngine.Random.Range(0.000001f, DiffZ)));
			// The next run stops at its first wait, so the counter is incremented before it checks
			// the limit; with a limit of 5, five booms spawn and the sixth run ends the chain.
			StartCoroutine (DeathBoomers (Values [2].ParamValue, Values [0].ParamValue, Values [6].ParamValue, Values [3].ParamValue, Values [4].ParamValue, Values [5].ParamValue));
			Values [1].ParamValue++;
		} else 
		{
			// Delgates tells the death method, still running each frame, to hook
			// KnightPieceDelgator for the end of this clip.
			Delgates = true;
			BossMaitor.Play ("Death Boom2");
			GetComponent<AudioSource>().PlayOneShot (BoomSound);
		}
	}
	/// <summary>
	/// Returns the fight manager to moving idle, checking the Super Gregory manager name first and
	/// the Baron manager second, then hands this object back to ObjectPool.
	/// </summary>
	void KnightPieceDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (GameObject.Find ("Super Gregory Manager")) 
		{
			GrandGregFightScript GreggBoss = GameObject.Find ("Super Gregory Manager").GetComponent<GrandGregFightScript> ();
			GreggBoss.CurrIdle = GrandGregFightScript.IdleStates.Moving;
			GreggBoss.CurrState = GrandGregFightScript.ManagerStates.AllIdle;
		} else if (GameObject.Find ("Baron Fight Manager")) 
		{
			GrandGregFightScript GreggBoss = GameObject.Find ("Baron Fight Manager").GetComponent<VonGregFightManager>().GrandGreg.GetComponent<GrandGregFightScript> ();
			GreggBoss.CurrIdle = GrandGregFightScript.IdleStates.Moving;
			GreggBoss.CurrState = GrandGregFightScript.ManagerStates.AllIdle;
		}
		ObjectPool.Recycle(this);
	}
	/// <summary>
	/// The Defeated state is set only while the player is fighting and selecting; since Update
	/// calls this every frame, it waits until that is true.
	/// </summary>
	void MothQueenDeath()
	{
		if (PlayerS.GetComponent<Explore_Movement> ().Over_State == Explore_Movement.Player_States.Fighting && PlayerS.GetComponent<Explore_Movement> ().Fight_States == Explore_Movement.Fighting_States.Selecting) 
		{
			GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().CurrentState = MoothQueenFightManager.MothQueenFightState.Defeated;
		}

		if (!YieldedXp) 
		{
			// The tired balloon is hidden and experience granted on the first call only.
			GameObject.Find ("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager> ().TiredBallon.SetActive (false);
			PlayerS.GetComponent<PlayerExperienceTracker> ().Retained = true;
			PlayerS.GetComponent<PlayerExperienceTracker> ().LevelEXP += XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker> ().TotalEXP += XpAmount;
			YieldedXp = true;
		}
	}
	/// <summary>
	/// Stops and freezes the body except for z rotation; the rest of the work happens once.
	/// </summary>
	void GrayKidDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;

		if (!YieldedXp) 
		{
			PlayerS.GetComponent<PlayerExperienceTracker> ().Retained = true;

			PlayerS.GetComponent<PlayerExperienceTracker> ().LevelEXP += XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker> ().TotalEXP += XpAmount;
			YieldedXp = true;

			// The player is held in Interacting while the fight script is stopped, its colliders
			// turned off, and the kid turned toward the player to play its first clip.
			PlayerS.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Interacting;
			GrayKidFightScript GooseB = this.GetComponent<GrayKidFightScript> ();
			GooseB.StopEverything ();
			GooseB.enabled = false;
			GooseB.NonCaps.enabled = false;
			GooseB.CapsColl.enabled = false;
			this.GetComponent<BoxCollider> ().enabled = false;
			GetComponent<tk2dSprite> ().FlipX = Trackingtong.SpriteHorizontalFlip (this.transform.position.x, PlayerS.transform.position.x, false);
			GetComponent<tk2dSpriteAnimator> ().Play (GooseB.Anims [0].Text);
			PlayerS.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Interacting;

		}
	}

	/// <summary>
	/// Animation-complete callback for the dragon's appendage: after a clip ends, it goes back to
	/// its idle clip.
	/// </summary>
	void AppendAageDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Trackingtong.MakeAnimPlay (BossMaitor, "Appendage Idle");
	}
}
