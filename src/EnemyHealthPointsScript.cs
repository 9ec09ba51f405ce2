using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tk2dRuntime.TileMap;

public partial class EnemyHealthPointsScript : MonoBehaviour {

	public enum TypesOfEnemies
	{
		Aminowanas,
		Mothys,
		AntRovers,
		Larvies,
		PvtSalty,
		Battys,
		Zompos,
		ItzySpider,
		DavidBlowie,
		PartyGhost,
		Volcanoid,
		ElDuro,
		Monkan,
		Volcarilla,
		Monitor,
		PolaDroid,
		BeeBoop,
		MaskedKid,
		Interacting
	}
	public enum CombatStates
	{
		Friendly,
		LookingAround,
		Prepping,
		Hinting,
		Attacking,
		Responding,
		SecondResponding,
		Stunned,
		Tired,
		Hurting,
		MovingIn,
		MovingOut,
		SecondMoveIn,
		SecondMoveOut,
		OtherAttacking,
		SecondaryIdle,
		AuxStateN1,
		ManualCOntrol
	}
	public enum HideStates
	{
		Outside,
		Hidden,
		DecoySet,
		DecoyHide,
		Rising
	}
	public enum EnemyStates
	{
		Grounded,
		Airborne,
		Hiding
	}

	public TypesOfEnemies TypeOfEnemy;
	public TypeOfEnemyInteraction InteractionType;
	public EnemyStates CurrEnemyState;
	public CombatStates CurrCombatState;
	public HideStates CurrHideState;
	public TacklingStates CurrTackle;
	private TacklingPos RestPos;

	public int HP;
	public int MaxHp;
	public int CompareHP;
	public int AccesHp;
	public int ShieldChance;
	public int MoneyChance;
	public float MaxStamina;
	private float CurrStamina;

	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public List<EnemyAttacksBuilder> Attacks = new List<EnemyAttacksBuilder>();
	public int AttackNumber;
	public int AttackLimiter;
	public float[] AttackTimes = new float[2];
	public float[] StunTimes = new float[2];
	public float ChargeTime;

	public AudioClip IdleSound, ChaseSound, AttackSound, ChargeSound, StunnedSound, TiredSound;

	public Component ShieldPrefab;
	public Component ProjectilePrefab;
	public Component SecondaryProjectileFab;
	public GameObject BlowParticles;
	public GameObject BlowieNpcObject;
	public Light[] EnemLights;
	public Vector3 ExclamationOffset;

	public bool CanChase;
	public bool Patrols;
	public bool GoingRight;
	public float ChaseSpeed;
	public float DistanceDiff;
	public float HeighDiff;
	public float InitialOffset;
	public float RowDistance;
	public float CollsDiffer;
	public bool Chibi;

	public Vector3 InitialPos;
	public Vector3 SecondaryPos;
	public float TackleOffset;
	public float BattiesSafeOffset;
	public float BendY;
	public float DetectFrac;
	public float DetectMult;

	public float ExpBonusTime;
	public float ItemBonusTime;
	public float TimeForCash;

	public bool InCombat;
	public bool PlayerLeft;
	public bool PlayerRight;
	public bool CanTalk;
	public bool FirstAttack;
	public bool Shielded;
	public bool SpawnedShield;
	public bool Charging;
	public bool AttackingAll;
	public bool BeatableGhost;
	public bool LampBounds;
	public Vector3 MothLaunchVect;

	public GameObject Player;
	public PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();
	tk2dSpriteAnimator EnemyAnimator;
	tk2dSprite Spritter;
	BonusValues Bonuser;
	IEnumerator AttackerRutine;
	IEnumerator StunnerRutine;
	RaycastHit hits;

	Vector3 MovementVector;
	float InitialX;
	float MinXChase;
	float MaxXChase;
	float ReturnSpeed;
	float TopPos;
	float BottomPos;
	float HeightUpperDiffer;
	bool AtStart;
	bool EnemyAhead;
	bool PlayerInBounds;
	bool WaiterTer;
	bool KidSideRight;
	bool SettedKidSide;
	bool SettedPlayerStartPos;
	bool CheckedGround;
	bool CalledSingleSound;
	bool Blowing;
	bool PartyFailSafe;
	bool ReadyToTackle;
	bool YieldsCash;
	bool Masochist;
	float CashTimer;
	float ExpTimer;
	float ItemTimer;

	Vector3 TargetVector;
	Vector3 TargetVector2;
	Vector3 LaunchPos;
	BoxCollider BoxerBox;
	CapsuleCollider CapsCap;
	SphereCollider EsperSpher;
	float IniBoxer;
	float IniCaps;

	#region MothyMethodsRegion
	
	/// <summary>
	/// Resolves a Mothy tackle against the player's current counter, defend or battle state, then
	/// leaves the enemy in Responding unless it was countered.
	/// </summary>
	private void MothyTackleDetectM () 
	{

		bool HasHit=false;
		Explore_Movement CurrentPlayer= Player.GetComponent<Explore_Movement>();

		// A counter takes precedence over every other outcome: the enemy is stunned and the method
		// returns before the Responding state is set below.
		if(Player.GetComponent<Explore_Movement>().Countering)
		{
			Values[1].ParamValue=Time.time;
			// Stun end time is the counter time plus a random span between StunTimes[0] and
			// StunTimes[1], e.g. counter at 10.0 with StunTimes 2..4 ends between 12.0 and 14.0.
			Values[0].ParamValue=Values[1].ParamValue+Random.Range(StunTimes[0],StunTimes[1]);
			ShieldCounterPartsM(Attacks[0].StaminaRegenOnMiss);
			Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);

			CurrCombatState=CombatStates.Stunned;
			return;
		}
		else if(!Player.GetComponent<Explore_Movement>().Defending)
		{
			for(int i=0;i<Attacks[AttackNumber].AreasOfHit.Length;i++)
			{
				// AttackLimiter set to 1 keeps a single tackle from dealing damage more than once
				// until AttackInKindDelegate resets it to 0.
				if(CurrentPlayer.CurrBattleState==Attacks[AttackNumber].AreasOfHit[i]&&!HasHit&&AttackLimiter==0)
				{
					AttackLimiter=1;
					PlayerHeatlhScript CurrPlayersHealth= Player.GetComponent<PlayerHeatlhScript>();
					CurrPlayersHealth.CurrentHealth-=Attacks[AttackNumber].Damage;

					// Lethal attacks only deal damage and never set a status on the player.
					if(Attacks[AttackNumber].AttackType!=PlayerHeatlhScript.Statuses.Normal)
					{
						// Range(0,100) with ints yields 0..99, so the inclusive check gives a
						// StatusChance of 0 a 1-in-100 chance and any value of 99 or more always
						// applies the status.
						if(Random.Range(0,100)<=Attacks[AttackNumber].StatusChance)
						{
							CurrPlayersHealth.CurrStatus=Attacks[AttackNumber].AttackType;
						}
					}

					// Hurting and Damaged are set only once, so a player who is already damaged is
					// not pushed into the hurt state again.
					if(CurrentPlayer.CurrBattleState!=Explore_Movement.PlayerBattleStates.Damaged)
					{
						CurrentPlayer.Fight_States=Explore_Movement.Fighting_States.Hurting;
						CurrentPlayer.CurrBattleState=Explore_Movement.PlayerBattleStates.Damaged;
					}

					HasHit=true;
					break;
				}
			}

			// After a miss the player regains stamina, and the enemy switches sides only half the
			// time (Range below 1500 out of 3000).
			if(!HasHit)
			{
				AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);

				if(Random.Range(0,3000)<1500)
				{
					PlayerLeft=!PlayerLeft;
					PlayerRight=!PlayerRight;
				}
			}
			else
			{
				// After a hit the enemy always switches to the other side of the player.
				PlayerLeft=!PlayerLeft;
				PlayerRight=!PlayerRight;
			}
		}
		else
		{
			// A blocked tackle damages the shield instead of health, then follows the same 50%
			// side switch.
			ShieldDamagingM(Attacks[AttackNumber].Damage);
			
			if(Random.Range(0,3000)<1500)
			{
				PlayerLeft=!PlayerLeft;
				PlayerRight=!PlayerRight;
			}
		}
		
		CurrCombatState=CombatStates.Responding;
	}

	#endregion
	#region AminowanaMethodsRegion
	
	/// <summary>
	/// Animation callback run after an attack: an enemy with no stamina goes Tired and waits out
	/// StunnerWaiter, otherwise it restarts the attack wait timer and goes back to Prepping.
	/// </summary>
	private void AttackInKindDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
	
	{
		if(Attacks.Count>0)
		{
			// Stamina is only checked when the enemy has attacks, so an enemy with an empty
			// Attacks list always returns straight to Prepping.
			if(CurrStamina<=0)
			{
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[13].Text);
				}
				else if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[12].Text);
				}
				AttackLimiter=0;
				CurrCombatState=CombatStates.Tired;
				// The old coroutine is stopped before the field is replaced; once the field points
				// at a new enumerator the running one can no longer be stopped.
				StopCoroutine(StunnerRutine);
				StunnerRutine=StunnerWaiter();
				StopCoroutine(AttackerRutine);
				CurrCombatState=CombatStates.Tired;
				StartCoroutine(StunnerRutine);
			}
			else
			{
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				else if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				AttackLimiter=0;
				StopCoroutine(AttackerRutine);
				AttackerRutine=AttackWaitingTimer();
				StartCoroutine(AttackerRutine);
				
				CurrCombatState=CombatStates.Prepping;
			}
			
		}
		else
		{
			if(PlayerLeft)
			{
				EnemyAnimator.Play(Anims[1].Text);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Anims[0].Text);
			}
			AttackLimiter=0;
			StopCoroutine(AttackerRutine);
			AttackerRutine=AttackWaitingTimer();
			StartCoroutine(AttackerRutine);
			
			CurrCombatState=CombatStates.Prepping;
		}
			
	}
	
	/// <summary>
	/// Waits a random time in AttackTimes, shortened by AccelTimeReducerM, then plays the hint
	/// animation for a randomly chosen attack.
	/// </summary>
	IEnumerator AttackWaitingTimer()
	{
		
		yield return new WaitForSeconds(AccelTimeReducerM(Random.Range(AttackTimes[0], AttackTimes[1])));

		CurrCombatState= CombatStates.Hinting;
		
		if(Attacks.Count>0)
		{
			// The int overload of Range excludes its upper bound, so AttackNumber is always a
			// valid index into Attacks.
			AttackNumber= Random.Range(0,Attacks.Count);
			
			if(PlayerLeft)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
			}
			
			Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound, 0.9f);
		}
		else
		{
			if(PlayerLeft)
			{
				EnemyAnimator.Play(Anims[9].Text);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Anims[8].Text);
			}
		}
		
	}

	/// <summary>
	/// Puts the enemy back to preparing: idle facing the player and a fresh AttackWaitingTimer,
	/// the same restart AttackInKindDelegate does after an attack. The tutorials call it when they
	/// hand the enemy back to its own combat.
	/// </summary>
	public void MakeAminoPrepM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		else if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}
		AttackLimiter=0;
		StopCoroutine(AttackerRutine);
		AttackerRutine=AttackWaitingTimer();
		StartCoroutine(AttackerRutine);

		CurrCombatState=CombatStates.Prepping;
	}

	/// <summary>
	/// Waits out a stun or a tired spell, a random time between StunTimes[0] and StunTimes[1],
	/// then refills stamina and sends the enemy back to preparing.
	/// </summary>
	IEnumerator StunnerWaiter()
	{
		yield return new WaitForSeconds(Random.Range(StunTimes[0], StunTimes[1]));

		CurrStamina=MaxStamina;
		MakeEnemyCombatPrepM();
	}
	#endregion
	#region PvtSaltyMethodsRegion

	/// <summary>
	/// PvtSalty's counterpart of MakeAminoPrepM: the wait before its attack is the fixed
	/// ChargeTime instead of a random AttackTimes span.
	/// </summary>
	public void MakeSaltyPrepM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		else if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}
		AttackLimiter=0;
		StopCoroutine(AttackerRutine);
		AttackerRutine=ChargeTimer(AccelTimeReducerM(ChargeTime));
		StartCoroutine(AttackerRutine);

		CurrCombatState=CombatStates.Prepping;
	}

	/// <summary>
	/// Same hint step as AttackWaitingTimer, after the given charge time.
	/// </summary>
	IEnumerator ChargeTimer(float Charger)
	{
		yield return new WaitForSeconds(Charger);

		CurrCombatState= CombatStates.Hinting;

		if(Attacks.Count>0)
		{
			AttackNumber= Random.Range(0,Attacks.Count);

			if(PlayerLeft)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
			}

			Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound, 0.9f);
		}
		else
		{
			if(PlayerLeft)
			{
				EnemyAnimator.Play(Anims[9].Text);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Anims[8].Text);
			}
		}
	}

	/// <summary>
	/// PvtSalty's end of attack: like AttackInKindDelegate, but the next wait is its charge.
	/// </summary>
	private void SaltyAttackDelgator(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if(Attacks.Count>0 && CurrStamina<=0)
		{
			MakeEnemyTiredM();
		}
		else
		{
			MakeSaltyPrepM();
		}
	}
	#endregion
	#region EnemyNormalandCombatMethodsRegion
	
	/// <summary>
	/// Sets up spawn state: stamina, HP copies, shield and cash rolls, chase bounds, object pools
	/// and per-type values kept in the Values slots.
	/// </summary>
	private void Start () 
	{		
		AcceleratorsBuilderM();
		CurrCombatState= CombatStates.Friendly;

		CurrStamina=MaxStamina;
		Spritter= GetComponent<tk2dSprite>();
		EnemyAnimator= GetComponent<tk2dSpriteAnimator>();
		
		
		MaxHp=HP;
		CompareHP= HP;


		AttackLimiter=0;
		ObjectPool.CreatePool(ShieldPrefab);
		Shielded=false;
		
		// ShieldChance is read as a percentage on a 0..10000 scale, e.g. 25 compares against 2500
		// for roughly a 25% roll; values below 1 never give a shield.
		if(ShieldChance>=1 && Random.Range(0,10000)<=ShieldChance*100)
		{
			Shielded=true;
		}


		YieldsCash=false;

		// As with StatusChance, the inclusive compare lets a MoneyChance of 0 still give cash 1
		// time in 100.
		if(Random.Range(0,100)<=MoneyChance)
		{
			YieldsCash=true;
		}

		if(Application.loadedLevelName!="Island Arena Scene")
		{
			FirstAttack=false;
		}
		SpawnedShield=false;
		Charging=false;
		
		InitialX= transform.position.x;
		// Chasing is bounded to DistanceDiff on each side of the spawn x, e.g. spawn 10 with diff
		// 3 gives 7..13.
		MinXChase= InitialX- DistanceDiff;
		MaxXChase= InitialX+ DistanceDiff;
		
		Bonuser= GetComponent<BonusValues>();
		
		ExpTimer= ExpBonusTime;
		ItemTimer=ItemBonusTime;

		if(YieldsCash)
		{
			CashTimer= TimeForCash;
		}
		if(!YieldsCash)
		{
			CashTimer=0;
		}
		
		// Masochist is only ever set to true here, about 21 in 100 spawns; nothing in Start clears
		// it.
		if(Random.Range(0,100)<=20)
		{
			Masochist=true;
		}

		// Returning to position uses half the chase speed.
		ReturnSpeed=ChaseSpeed/2;


		if(TypeOfEnemy!=TypesOfEnemies.Battys)
		{
			LampBounds=false;
		}
		

		if(ProjectilePrefab!=null)
		{
			ObjectPool.CreatePool(ProjectilePrefab);

			if(ProjectilePrefab.GetComponent<GhostFistFabScript>())
			{
				// Shooter is written onto the shared prefab, not onto an instance, so it holds
				// whichever enemy ran this last.
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Shooter= gameObject;
			}
		}
		if(SecondaryProjectileFab!=null)
		{
			ObjectPool.CreatePool(SecondaryProjectileFab);
		}

		if(TypeOfEnemy==TypesOfEnemies.ItzySpider)
		{
			BottomPos= transform.position.y-HeighDiff;
			// The top bound sits 10% higher above spawn than the bottom lies below it;
			// HeightUpperDiffer is half of the spawn-plus-HeighDiff to bottom span, which equals
			// HeighDiff.
			TopPos=transform.position.y+(HeighDiff*1.1f);
			
			HeightUpperDiffer=((transform.position.y+(HeighDiff))-BottomPos)/2;

			StartCoroutine(UpDownTimer());
		}
		
		if(TypeOfEnemy==TypesOfEnemies.DavidBlowie)
		{
			Values[4].ParamValue=EnemLights[0].intensity;
			Values[3].ParamValue=EnemLights[1].intensity;
			
			if(BlowParticles.activeInHierarchy)
			{
				BlowParticles.SetActive(false);
				Trackington.AuSourceStopper(GetComponent<AudioSource>());
			}
		}

		if(TypeOfEnemy==TypesOfEnemies.Zompos)
		{
			BlowieNpcObject.transform.parent=null;
		}

		if(TypeOfEnemy==TypesOfEnemies.ElDuro)
		{
			Values[24].ParamValue=transform.position.x;
		}
		if(TypeOfEnemy==TypesOfEnemies.Volcanoid)
		{
			CapsCap= GetComponent<CapsuleCollider>();
			Values[14].ParamValue=CapsCap.height;
			Values[15].ParamValue=CapsCap.center.y;
			Values[18].ParamValue=0.1f*PlayerPrefs.GetFloat("SFXVolume");
		}
		if(TypeOfEnemy==TypesOfEnemies.PolaDroid)
		{
			Values[25].ParamValue=transform.position.x;
			Values[24].ParamValue=transform.position.y;
		}

		if(TypeOfEnemy==TypesOfEnemies.MaskedKid)
		{
			Values[10].ParamValue=MaxStamina;
			Values[16].ParamValue=transform.position.y;
		}


		// A CollsDiffer of 0 means unset and falls back to 0.38.
		if(CollsDiffer==0)
		{
			CollsDiffer=0.38f;
		}

		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.Aminowanas:
				// Only these two types get an attack coroutine here; AttackInKindDelegate stops
				// AttackerRutine, so other types need it set elsewhere before that runs.
				AttackerRutine = AttackWaitingTimer();
			break;
			case TypesOfEnemies.PvtSalty:
				AttackerRutine = ChargeTimer(AccelTimeReducerM(ChargeTime));
			break;
		}
		

		StunnerRutine= StunnerWaiter();


		if(GetComponent<DialogScript>())
		{
			GetComponent<DialogScript>().MoverCleanerForEnemy(GetComponent<DialogScript>().Dialogs);
		}
	}
	
	/// <summary>
	/// MaskedKid repeats the spawn setup on every enable so a reused object rolls its shield, cash
	/// and stamina again; when Chibi is true the chase bounds from the earlier setup are kept.
	/// </summary>
	void OnEnable()
	{
		if(TypeOfEnemy==TypesOfEnemies.MaskedKid)
		{
			SettedKidSide=false;
			AcceleratorsBuilderM();
			CurrCombatState= CombatStates.Friendly;
			
			CurrStamina=MaxStamina;
			Spritter= GetComponent<tk2dSprite>();
			EnemyAnimator= GetComponent<tk2dSpriteAnimator>();
			
			
			MaxHp=HP;
			CompareHP= HP;
			
			
			AttackLimiter=0;
			ObjectPool.CreatePool(ShieldPrefab);
			Shielded=false;
			
			if(ShieldChance>=1 && Random.Range(0,10000)<=ShieldChance*100)
			{
				Shielded=true;
			}
			
			
			YieldsCash=false;
			
			if(Random.Range(0,100)<=MoneyChance)
			{
				YieldsCash=true;
			}
			
			if(Application.loadedLevelName!="Island Arena Scene")
			{
				FirstAttack=false;
			}
			SpawnedShield=false;
			Charging=false;
			
			if(!Chibi)
			{
				InitialX= transform.position.x;
				MinXChase= InitialX- DistanceDiff;
				MaxXChase= InitialX+ DistanceDiff;
			}
			
			Bonuser= GetComponent<BonusValues>();
			
			ExpTimer= ExpBonusTime;
			ItemTimer=ItemBonusTime;
			
			if(YieldsCash)
			{
				CashTimer= TimeForCash;
			}
			if(!YieldsCash)
			{
				CashTimer=0;
			}
			
			// The Masochist flag is never cleared here, so it stays true across re-enables once
			// rolled.
			if(Random.Range(0,100)<=20)
			{
				Masochist=true;
			}
			
			ReturnSpeed=ChaseSpeed/2;
			

			if(ProjectilePrefab!=null)
			{
				ObjectPool.CreatePool(ProjectilePrefab);
				
				if(ProjectilePrefab.GetComponent<GhostFistFabScript>())
				{
					ProjectilePrefab.GetComponent<GhostFistFabScript>().Shooter= gameObject;
				}
			}
			if(SecondaryProjectileFab!=null)
			{
				ObjectPool.CreatePool(SecondaryProjectileFab);
			}

			if(TypeOfEnemy==TypesOfEnemies.MaskedKid)
			{
				Values[10].ParamValue=MaxStamina;
				Values[16].ParamValue=transform.position.y;
			}
			
			
			if(CollsDiffer==0)
			{
				CollsDiffer=0.38f;
			}


			StunnerRutine= StunnerWaiter();			
		}
	}
	
	/// <summary>
	/// Outside combat the body is driven by MovementVector; in combat the vector is cleared so it
	/// doesn't carry over, except for ItzySpider.
	/// </summary>
	void FixedUpdate()
	{

		if(!InCombat)
		{
			GetComponent<Rigidbody>().velocity= MovementVector;
		}
		
		if(InCombat&&TypeOfEnemy!=TypesOfEnemies.ItzySpider)
		{
			MovementVector=Vector3.zero;
		}
	}	
	
	/// <summary>
	/// Casts from the enemy's x at the player's height toward the player for RowDistance to see
	/// whether something blocks the row.
	/// </summary>
	private void ChaserChecker()
	{

		if(Player.transform.position.x<transform.position.x)
		{
			if(Physics.Linecast(new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z),new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z)+Vector3.left*RowDistance,out hits))
			{
				RowRayProcessM(hits);
			}
			else
			{
				EnemyAhead=false;
			}
			
		}
		
		if(Player.transform.position.x>transform.position.x)
		{
			if(Physics.Linecast(new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z),new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z)+Vector3.right*RowDistance,out hits))
			{
				RowRayProcessM(hits);
			}
			else
			{
				EnemyAhead=false;
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Any hit counts as blocking except a MaskedKid out of combat, a player who is talking, or an
	/// untagged or other-tagged collider.
	/// </summary>
	private void RowRayProcessM(RaycastHit Fed)
	{
		
		if(Fed.collider.tag=="Enemy")
		{
			if(Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
			{
				if(Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy==TypesOfEnemies.MaskedKid)
				{
					if(Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript>().InCombat)
					{
						EnemyAhead=true;
					}
					else
					{
						EnemyAhead=false;
					}
				}
				else
				{
					EnemyAhead=true;
				}
			}
			else
			{
				EnemyAhead=true;
			}
		}
		else if(Fed.collider.tag=="Player")
		{
			if(Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Fighting)
			{
				EnemyAhead=true;
			}
			else if(Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Interacting)
			{
				EnemyAhead=false;
			}
			else
			{
				EnemyAhead=true;
			}
		}
		else
		{
			EnemyAhead=false;
		}
	}

	void Update () 
	{
		AccesHp=CompareHP;

		if(HP<MaxHp)
		{
			CanTalk=false;
		}
		
		// Looked up by name each frame until the player clone exists; the rest of Update waits for
		// it.
		if(Player == null)
		{
			Player=GameObject.Find("Main Character(Clone)");
		}
		else
		{
			if(TypeOfEnemy==TypesOfEnemies.DavidBlowie)
			{
				BlowieHelperMethod();
			}
			
			// Combat ends when the player leaves the Fighting and Other states, unless a dialog is
			// running; the box collider is switched back on so the enemy can be engaged again.
			if(Player.GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Fighting
			   &&Player.GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Other
			   &&InCombat && (!GetComponent<DialogScript>() || !GetComponent<DialogScript>().enabled))
			{
				
				if(!GetComponent<BoxCollider>().enabled)
				{
					GetComponent<BoxCollider>().enabled=true;
				}

				InCombat=false;
			}
			CombatJoinCheckM();
			
			// ItzySpider, Monitor and Interacting have no roaming step here; PolaDroid and
			// MaskedKid use their own idle methods.
			if(!InCombat&&TypeOfEnemy!=TypesOfEnemies.Interacting
			   &&TypeOfEnemy!=TypesOfEnemies.ItzySpider
			   &&TypeOfEnemy!=TypesOfEnemies.Monitor&&TypeOfEnemy!=TypesOfEnemies.PolaDroid&&TypeOfEnemy!=TypesOfEnemies.MaskedKid)
			{
				InNonCombatMethod();
			}
			else if(!InCombat&&TypeOfEnemy!=TypesOfEnemies.Interacting&&TypeOfEnemy==TypesOfEnemies.PolaDroid)
			{
				PoladroidIdleFlyingM();
			}
			
			if(!InCombat&&TypeOfEnemy!=TypesOfEnemies.Interacting && TypeOfEnemy==TypesOfEnemies.MaskedKid)
			{
				InNonCombatKidMethod();
			}
			
			if(InCombat&&TypeOfEnemy!=TypesOfEnemies.Interacting)
			{
				InCombatMethod();
			}
			
			if(TypeOfEnemy==TypesOfEnemies.Interacting)
			{
				InteractingEnemyMethod();
			}
			
			
			if(TypeOfEnemy==TypesOfEnemies.ItzySpider)
			{
				ItzyRotterM();
			}

			ShieldSpawnModesChecker();
			EnemyLoopedSoundsM();
		}
	}


	/// <summary>
	/// Joins the fight the player is in against this enemy (again, after a miss let it go): once the
	/// player is Fighting with this object as its touched enemy, the enemy enters combat too, touching
	/// or not (its roaming walks it home the frame the player stops exploring).
	/// </summary>
	void CombatJoinCheckM()
	{
		if(!InCombat && TypeOfEnemy!=TypesOfEnemies.Interacting)
		{
			Explore_Movement Explorer= Player.GetComponent<Explore_Movement>();
			if(Explorer.Over_State==Explore_Movement.Player_States.Fighting && Explorer.TouchedEnemy==gameObject)
			{
				MakeCombatStartM();
			}
		}
	}

	/// <summary>
	/// Stops the enemy where it is and switches its box collider off while the fight lasts; Update
	/// switches it back on when the fight ends. Friendly is the state InCombatMethod starts from.
	/// </summary>
	public void MakeCombatStartM()
	{
		InCombat=true;
		PlayerSidesSetterM();
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		// A blow cut short by the fight would otherwise keep the latch set afterwards.
		Blowing=false;

		if(GetComponent<BoxCollider>().enabled)
		{
			GetComponent<BoxCollider>().enabled=false;
		}

		CurrCombatState=CombatStates.Friendly;
	}

	/// <summary>
	/// PlayerLeft and PlayerRight say on which side of the enemy the player stands; every
	/// left/right clip choice reads them.
	/// </summary>
	private void PlayerSidesSetterM()
	{
		if(Player.transform.position.x<transform.position.x)
		{
			PlayerLeft=true;
			PlayerRight=false;
		}
		else
		{
			PlayerLeft=false;
			PlayerRight=true;
		}
	}

	/// <summary>
	/// The combat state machine, run every frame while InCombat. MaskedKid and PolaDroid have
	/// their own helpers for each state; the other types share the Aminowana cycle: Prepping
	/// (AttackWaitingTimer) to Hinting to Attacking, then AttackInKindDelegate back to Prepping or
	/// to Tired. ManualCOntrol is left to the script that set it.
	/// </summary>
	private void InCombatMethod()
	{
		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.MaskedKid:
				MaskedKidCombatM();
			break;
			case TypesOfEnemies.PolaDroid:
				PoladroidCombatM();
			break;
			default:
				GeneralCombatM();
			break;
		}
	}

	private void GeneralCombatM()
	{
		// Values[2] is the clock the Monitor's icons compare with the answer deadline in Values[0].
		if(TypeOfEnemy==TypesOfEnemies.Monitor)
		{
			Values[2].ParamValue=Time.time;
		}

		switch(CurrCombatState)
		{
			case CombatStates.Friendly:
				PlayerSidesSetterM();
				MakeEnemyCombatPrepM();
			break;
			case CombatStates.Hinting:
				GeneralHintingM();
			break;
			case CombatStates.Attacking:
				if(TypeOfEnemy==TypesOfEnemies.Monitor)
				{
					// The Monitor's attack is resolved by the player's answer to its icons
					// (ItormonMakeCorrectM or ItormonMakeErrorM), not by a damage frame.
					AttackEndDelegateSetterM();
				}
				else
				{
					GeneralAttackingM();
				}
			break;
			case CombatStates.Responding:
				// After a tackle the attack clip plays out before the enemy prepares again.
				AttackEndDelegateSetterM();
			break;
			case CombatStates.Tired:
				// Volcanoid and ElDuro can only be damaged in SecondaryIdle, so their worn-out spell
				// is spent there; StunnerWaiter ends it the same way.
				if(TypeOfEnemy==TypesOfEnemies.Volcanoid || TypeOfEnemy==TypesOfEnemies.ElDuro)
				{
					CurrCombatState=CombatStates.SecondaryIdle;
				}
			break;
			case CombatStates.Stunned:
				GeneralStunnedM();
			break;
			case CombatStates.Hurting:
				HurtingRecoveryM();
			break;
			case CombatStates.AuxStateN1:
				// El Duro's charge: its walls broken while they held ended it (the walls manager cleared
				// Charging), so it goes on before ElDuroChargeTimer pushes them.
				if(!Charging)
				{
					StopCoroutine(AttackerRutine);
					ElDuroAttackEndM();
				}
			break;
			case CombatStates.SecondMoveOut:
				// The walls are pushed; the attack ends once their manager is back in its pool.
				if(!GameObject.Find((ProjectilePrefab.name) + "(Clone)"))
				{
					ElDuroAttackEndM();
				}
			break;
		}

		if(TypeOfEnemy==TypesOfEnemies.Volcanoid)
		{
			VolcanoidCapsManagerM();
		}
	}

	/// <summary>
	/// Back to preparing with the type's own prep.
	/// </summary>
	private void MakeEnemyCombatPrepM()
	{
		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.MaskedKid:
				MakeMaskedKidCombatPrepM(true);
			break;
			case TypesOfEnemies.PolaDroid:
				MakeCombatPoladroidPrepM(true);
			break;
			case TypesOfEnemies.PvtSalty:
				MakeSaltyPrepM();
			break;
			default:
				MakeAminoPrepM();
			break;
		}
	}

	/// <summary>
	/// The Tired branch of AttackInKindDelegate, for the types that end their attack elsewhere.
	/// </summary>
	private void MakeEnemyTiredM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[13].Text);
		}
		else if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[12].Text);
		}
		AttackLimiter=0;
		StopCoroutine(StunnerRutine);
		StunnerRutine=StunnerWaiter();
		StopCoroutine(AttackerRutine);
		CurrCombatState=CombatStates.Tired;
		StartCoroutine(StunnerRutine);
	}

	/// <summary>
	/// The handler run when the attack clip ends: AttackInKindDelegate, or PvtSalty's own.
	/// </summary>
	private void AttackEndDelegateSetterM()
	{
		if(TypeOfEnemy==TypesOfEnemies.PvtSalty)
		{
			EnemyAnimator.AnimationCompleted = SaltyAttackDelgator;
		}
		else
		{
			EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
		}
	}

	/// <summary>
	/// The hint clip started by AttackWaitingTimer (or ChargeTimer) leads into the attack when it
	/// ends.
	/// </summary>
	private void GeneralHintingM()
	{
		EnemyAnimator.AnimationCompleted = GeneralHintingDelgator;
	}

	private void GeneralHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(Attacks.Count>0)
		{
			AttackLimiter=0;
			// Stamina is spent when the attack starts; AttackInKindDelegate sends the enemy to
			// Tired once it has run out.
			CurrStamina-=Attacks[AttackNumber].StaminaConsume;

			if(PlayerLeft)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
			}
			else if(PlayerRight)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
			}

			if(TypeOfEnemy==TypesOfEnemies.Monitor)
			{
				// The answer window: the icons count a missing answer as given once Values[2]
				// passes Values[0].
				Values[1].ParamValue=Time.time;
				Values[0].ParamValue=Values[1].ParamValue+Random.Range(AttackTimes[0],AttackTimes[1]);
			}

			CurrCombatState=CombatStates.Attacking;

			if(TypeOfEnemy==TypesOfEnemies.ElDuro)
			{
				ElDuroWallsM();
			}
		}
		else
		{
			MakeEnemyCombatPrepM();
		}
	}

	/// <summary>
	/// El Duro attacks with its walls: the walls manager (ProjectilePrefab) raises them beside the player
	/// and sets Charging, and the eye can be hit (AuxStateN1) while El Duro charges for ChargeTime.
	/// </summary>
	private void ElDuroWallsM()
	{
		// The attack clip just started must not run the hint's handler again when it ends.
		EnemyAnimator.AnimationCompleted = null;
		ObjectPool.Spawn(ProjectilePrefab, transform.position);
		StopCoroutine(AttackerRutine);
		AttackerRutine=ElDuroChargeTimer();
		StartCoroutine(AttackerRutine);
		CurrCombatState=CombatStates.AuxStateN1;
	}

	/// <summary>
	/// The end of the charge: with Charging cleared and El Duro in SecondMoveOut the walls manager
	/// pushes the held walls.
	/// </summary>
	IEnumerator ElDuroChargeTimer()
	{
		yield return new WaitForSeconds(AccelTimeReducerM(ChargeTime));

		Charging=false;
		CurrCombatState=CombatStates.SecondMoveOut;
	}

	/// <summary>
	/// After its walls El Duro goes on as PvtSalty does after its attack: Tired with no stamina left,
	/// else preparing.
	/// </summary>
	private void ElDuroAttackEndM()
	{
		if(Attacks.Count>0 && CurrStamina<=0)
		{
			MakeEnemyTiredM();
		}
		else
		{
			MakeEnemyCombatPrepM();
		}
	}

	/// <summary>
	/// The attack lands once, on the first frame at or after the attack's AnimDamageFrame; Mothys
	/// resolve their tackle with MothyTackleDetectM, and a type with a projectile throws it from
	/// BlowParticles as the Poladroid drops its bomb, the projectile doing the hitting.
	/// </summary>
	private void GeneralAttackingM()
	{
		if(AttackLimiter==0 && EnemyAnimator.CurrentFrame>=Attacks[AttackNumber].AnimDamageFrame)
		{
			if(TypeOfEnemy==TypesOfEnemies.Mothys)
			{
				MothyTackleDetectM();
			}
			else if(ProjectilePrefab!=null)
			{
				ObjectPool.Spawn(ProjectilePrefab, BlowParticles.transform.position);
			}
			else
			{
				AttackHitDetectM();
			}
			AttackLimiter=1;
		}
		AttackEndDelegateSetterM();
	}

	/// <summary>
	/// The same outcomes as the masked kid's punch: a counter stuns the enemy, an open hit goes
	/// through ComplexDamageM, a block costs the shield, and a dodge gives the player stamina.
	/// </summary>
	private void AttackHitDetectM()
	{
		bool CanHit=false;
		Explore_Movement Movester= Player.GetComponent<Explore_Movement>();

		for(int i=0;i<Attacks[AttackNumber].AreasOfHit.Length;i++)
		{
			if(Movester.CurrBattleState==Attacks[AttackNumber].AreasOfHit[i])
			{
				CanHit=true;
				break;
			}
		}

		if(CanHit)
		{
			if(Movester.Countering)
			{
				ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
				Trackington.PlayOneShotOnSecondary(Movester.CharacterSounds[11].Clip);
				StunTheEnemyM();
			}
			else if(!Movester.Defending)
			{
				ComplexDamageM();
				Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].AttackSound);
			}
			else
			{
				ShieldDamagingM(Attacks[AttackNumber].Damage);
			}
		}
		else
		{
			AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
		}
	}

	/// <summary>
	/// Stunned clip facing the player. Mothys and the masked kid wait on the stun end kept in
	/// Values[0]; the other types wait on StunnerWaiter.
	/// </summary>
	private void GeneralStunnedM()
	{
		if(PlayerLeft)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
		}
		else if(PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
		}
		// The attack that was cut short must not run its end handler while stunned.
		EnemyAnimator.AnimationCompleted = null;

		if(TypeOfEnemy==TypesOfEnemies.Mothys && Time.time>Values[0].ParamValue)
		{
			MakeEnemyCombatPrepM();
		}
	}

	/// <summary>
	/// Reassigned every frame like the other clip handlers: the enemy recovers when its hurt (or,
	/// for the Poladroid, stun) clip completes.
	/// </summary>
	private void HurtingRecoveryM()
	{
		EnemyAnimator.AnimationCompleted = HurtingRecoveryDelgator;
	}

	private void HurtingRecoveryDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		MakeEnemyCombatPrepM();
	}

	/// <summary>
	/// Called after a hit has lowered HP (the player's strikes, El Duro's walls). Like the boss
	/// health script, the difference to CompareHP is shown as damage numbers and fed to the
	/// player's burst meter, then the enemy is put in Hurting. An enemy in ManualCOntrol is being
	/// driven by a tutorial, which plays its reactions itself.
	/// </summary>
	public void MakeThemHurtM()
	{
		if(CompareHP!=HP)
		{
			if(CompareHP>HP)
			{
				Trackington.MakeDamageNumbers(gameObject, (CompareHP-HP).ToString());
			}
			Player.GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(CompareHP-HP, MaxHp);
			// Volcarilla's rage bar rises by the damage taken.
			if(TypeOfEnemy==TypesOfEnemies.Volcarilla)
			{
				GetComponent<VolcarillaRageHelperScr>().SpawnChunkM(CompareHP-HP);
			}
			CompareHP=HP;
		}

		if(CurrCombatState!=CombatStates.ManualCOntrol)
		{
			AttackLimiter=0;
			StopCoroutine(AttackerRutine);
			StopCoroutine(StunnerRutine);

			// The masked kid and the Poladroid play their hurt clips from their own helpers.
			if(TypeOfEnemy!=TypesOfEnemies.MaskedKid && TypeOfEnemy!=TypesOfEnemies.PolaDroid)
			{
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[15].Text);
				}
				else if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[14].Text);
				}
			}

			CurrCombatState=CombatStates.Hurting;
		}
	}

	/// <summary>
	/// Hammer stun and counter stun. Mothys and the masked kid keep the stun end in Values[0], as
	/// their counter code does; the Poladroid recovers when its stun clip ends; the others wait on
	/// StunnerWaiter.
	/// </summary>
	public void StunTheEnemyM()
	{
		if(CurrCombatState!=CombatStates.ManualCOntrol)
		{
			AttackLimiter=0;
			StopCoroutine(AttackerRutine);

			switch(TypeOfEnemy)
			{
				case TypesOfEnemies.MaskedKid:
				case TypesOfEnemies.Mothys:
					Values[1].ParamValue=Time.time;
					Values[0].ParamValue=Values[1].ParamValue+Random.Range(StunTimes[0],StunTimes[1]);
				break;
				case TypesOfEnemies.PolaDroid:
				break;
				default:
					StopCoroutine(StunnerRutine);
					StunnerRutine=StunnerWaiter();
					StartCoroutine(StunnerRutine);
				break;
			}

			CurrCombatState=CombatStates.Stunned;
		}
	}

	/// <summary>
	/// An open hit on the player: the damage, the attack's status at StatusChance (an attack of
	/// type Normal only deals damage), and the player's hurt state if not already damaged.
	/// </summary>
	private void ComplexDamageM()
	{
		Explore_Movement CurrentPlayer= Player.GetComponent<Explore_Movement>();
		PlayerHeatlhScript CurrPlayersHealth= Player.GetComponent<PlayerHeatlhScript>();
		CurrPlayersHealth.CurrentHealth-=Attacks[AttackNumber].Damage;
		// Volcarilla laughs its rage down by the damage it dealt.
		if(TypeOfEnemy==TypesOfEnemies.Volcarilla)
		{
			GetComponent<VolcarillaRageHelperScr>().SpawnChunkM(-Attacks[AttackNumber].Damage);
		}

		if(Attacks[AttackNumber].AttackType!=PlayerHeatlhScript.Statuses.Normal)
		{
			if(Random.Range(0,100)<=Attacks[AttackNumber].StatusChance)
			{
				CurrPlayersHealth.CurrStatus=Attacks[AttackNumber].AttackType;
			}
		}

		if(CurrentPlayer.CurrBattleState!=Explore_Movement.PlayerBattleStates.Damaged)
		{
			CurrentPlayer.Fight_States=Explore_Movement.Fighting_States.Hurting;
			CurrentPlayer.CurrBattleState=Explore_Movement.PlayerBattleStates.Damaged;
		}
	}

	/// <summary>
	/// A blocked attack wears the player's shield down by its damage.
	/// </summary>
	private void ShieldDamagingM(int Damager)
	{
		Explore_Movement CurrentPlayer= Player.GetComponent<Explore_Movement>();
		CurrentPlayer.Shielder.ShieldDuability-=Damager;
		Trackington.PlayOneShotOnSecondary(CurrentPlayer.CharacterSounds[8].Clip);
	}

	/// <summary>
	/// A counter gives the player the attack's stamina back (whole points) and plays the
	/// shield's counter effects.
	/// </summary>
	private void ShieldCounterPartsM(float StaminaRegenAmount)
	{
		float RegenAmount= Mathf.Floor(StaminaRegenAmount);
		Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingNoLettersM(RegenAmount);
		Player.GetComponent<Explore_Movement>().Shielder.MakeCounterEffects();
	}

	/// <summary>
	/// A dodged attack gives the player stamina.
	/// </summary>
	private void AttackMissPlayerStaminaRegenM(float RegenAmount)
	{
		Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(RegenAmount);
	}

	/// <summary>
	/// The attack and charge waits pass through AccelTimeReducerM. This enemy has no field that
	/// gives an amount to shorten them by, so nothing is built here and the waits keep the length
	/// set in AttackTimes and ChargeTime.
	/// </summary>
	private void AcceleratorsBuilderM()
	{
	}

	private float AccelTimeReducerM(float Timer)
	{
		return Timer;
	}

	/// <summary>
	/// A shielded enemy (rolled in Start from ShieldChance) gets its floating shield once per
	/// fight.
	/// </summary>
	private void ShieldSpawnModesChecker()
	{
		if(InCombat && Shielded && !SpawnedShield)
		{
			ObjectPool.Spawn(ShieldPrefab, transform.position);
			SpawnedShield=true;
		}
	}

	/// <summary>
	/// The Monitor's question was answered right (or rightly left unanswered): the attack misses
	/// and the player gets its stamina. MovingIn shows the right-answer icon.
	/// </summary>
	public void ItormonMakeCorrectM()
	{
		AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
		CurrCombatState=CombatStates.MovingIn;
	}

	/// <summary>
	/// A wrong or missing answer: the attack lands. MovingOut shows the wrong-answer icon.
	/// </summary>
	public void ItormonMakeErrorM()
	{
		ComplexDamageM();
		Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].AttackSound);
		CurrCombatState=CombatStates.MovingOut;
	}

	#endregion
	#region DifferentEnemiesSoundsRegion	

	/// <summary>
	/// Types with an empty case play no looping sound here.
	/// </summary>
	private void EnemyLoopedSoundsM()
	{
		
		switch (TypeOfEnemy)
		{
			case TypesOfEnemies.Aminowanas:
				AminowanaLoopedSoundsM();
			break;
			
			case TypesOfEnemies.Mothys:
				MothyLoopedSoundsM();
			break;
			case TypesOfEnemies.AntRovers:
				AntRoversLoopedSoundsM();
			break;
			case TypesOfEnemies.Larvies:
				LarviesLoopedSoundsM();
			break;
			case TypesOfEnemies.PvtSalty:
				PvtSaltyLoopedSoundsM();
			break;
			case TypesOfEnemies.Battys:
				BattyLoopedSoundsM();
			break;
			case TypesOfEnemies.Zompos:
				ZompoLoopedSoundsM();
			break;
			case TypesOfEnemies.ItzySpider:
				ItzyLoopedSoundsM();
			break;
			case TypesOfEnemies.DavidBlowie:
				BlowieLoopedSoundsM();
			break;
			case TypesOfEnemies.PartyGhost:
				PartyGhostLoopedSounds();
			break;
			case TypesOfEnemies.Volcanoid:
			break;
			case TypesOfEnemies.ElDuro:
			break;
			case TypesOfEnemies.Monkan:
			break;
			case TypesOfEnemies.Volcarilla:
			break;
			case TypesOfEnemies.Monitor:
			break;
			case TypesOfEnemies.PolaDroid:
				PoladroidLoopedSoundsM();
			break;
		}
	}
	
	private void ElDuroLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.OtherAttacking || CurrCombatState==CombatStates.MovingIn|| CurrCombatState==CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else if(CurrCombatState!=CombatStates.Stunned && CurrCombatState!=CombatStates.Responding)
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	private void PoladroidLoopedSoundsM()
	{
		if(InCombat)
		{
			MakeIdleSoundPlayerM(Sounds[0].Clip);
		}
		else
		{
			MakeIdleSoundPlayerM(Sounds[0].Clip);
		}
	}
	
	private void ZompoLoopedSoundsM()
	{
		if(InCombat)
		{
			// Zompo's sound in MovingOut follows the hide state: it is silent while hidden or
			// rising and idles once outside.
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.Hinting)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.MovingOut)
			{
				switch(CurrHideState)
				{
					case HideStates.Hidden :
						StopTheSourceIfPlaying(IdleSound);
						StopTheSourceIfPlaying(StunnedSound);
					break;
					case(HideStates.Rising):
						StopTheSourceIfPlaying(IdleSound);
						StopTheSourceIfPlaying(StunnedSound);
					break;
					case(HideStates.Outside):
						MakeIdleSoundPlayerM(IdleSound);
					break;
				}
				
				if(CurrHideState!=HideStates.Hidden&&CurrHideState!=HideStates.Rising&&CurrHideState!=HideStates.Outside)
				{
					StopTheSourceIfPlaying(IdleSound);
					StopTheSourceIfPlaying(StunnedSound);
					StopTheSourceIfPlaying(Sounds[3].Clip);
				}
			}
			else if(CurrCombatState==CombatStates.Attacking)
			{
				MakeIdleSoundPlayerM(Sounds[3].Clip);
			}
			else if(CurrCombatState==CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState!=CombatStates.OtherAttacking)
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(StunnedSound);
				StopTheSourceIfPlaying(Sounds[3].Clip);
			}
		}
	}

	private void BlowieLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Responding || CurrCombatState==CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Attacking)
			{

			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
			}
			else if(CurrCombatState==CombatStates.SecondResponding)
			{
				Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}
	
	private void PartyGhostLoopedSounds()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(Sounds[4].Clip);
			}
			else if(CurrCombatState!=CombatStates.Hinting)
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
				StopTheSourceIfPlaying(Sounds[4].Clip);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	public void SoundTheHatHit()
	{
		
	}

	private void ItzyLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.OtherAttacking || CurrCombatState==CombatStates.MovingIn|| CurrCombatState==CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else if(CurrCombatState==CombatStates.Responding)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	private void BattyLoopedSoundsM()
	{
		
		// Batty sounds play once per animation loop on frame 2; CalledSingleSound keeps the sound
		// from repeating every Update while that frame is shown, and is reset on any other frame.
		AudioClip[] Grasses= new AudioClip[]{IdleSound};

		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping)
			{
				
				if(EnemyAnimator.CurrentFrame==2)
				{
					if(!CalledSingleSound)
					{
						PlaySingleRandomSoundAt(2,Grasses);

						CalledSingleSound=true;
					}
				}
				else
				{
					if(CalledSingleSound)
					{
						CalledSingleSound=false;
					}
				}
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState!=CombatStates.Tired)
			{
				if(CurrCombatState==CombatStates.MovingIn || CurrCombatState==CombatStates.MovingOut)
				{
					MakeIdleSoundPlayerM(Sounds[1].Clip);
				}
				else if(CurrCombatState==CombatStates.Attacking)
				{
					MakeIdleSoundPlayerM(Sounds[3].Clip);
				}
				else if(CurrCombatState==CombatStates.OtherAttacking)
				{
					MakeIdleSoundPlayerM(Sounds[4].Clip);
				}
				else
				{
					StopTheSourceIfPlaying(ChaseSound);
					StopTheSourceIfPlaying(TiredSound);
					StopTheSourceIfPlaying(StunnedSound);
					StopTheSourceIfPlaying(Sounds[1].Clip);
					StopTheSourceIfPlaying(Sounds[3].Clip);
					StopTheSourceIfPlaying(Sounds[4].Clip);
				}
			}
		}
		else
		{
			if(EnemyAnimator.CurrentFrame==2)
			{
				if(!CalledSingleSound)
				{
					PlaySingleRandomSoundAt(2,Grasses);
					
					CalledSingleSound=true;
				}
			}
			else
			{
				if(CalledSingleSound)
				{
					CalledSingleSound=false;
				}
			}
		}
	}

	private void LarviesLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.OtherAttacking || CurrCombatState==CombatStates.MovingIn|| CurrCombatState==CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	private void PvtSaltyLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else if(CurrCombatState!=CombatStates.MovingIn && CurrCombatState!=CombatStates.MovingOut)
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}


	private void AminowanaLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	private void MothyLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.Responding)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	private void AntRoversLoopedSoundsM()
	{
		if(InCombat)
		{
			if(CurrCombatState==CombatStates.LookingAround || CurrCombatState==CombatStates.Prepping || CurrCombatState==CombatStates.OtherAttacking || CurrCombatState==CombatStates.MovingIn|| CurrCombatState==CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else if(CurrCombatState==CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else if(CurrCombatState==CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}

	/// <summary>
	/// Loops the clip on the enemy's own source; a clip already looping there is not restarted.
	/// </summary>
	private void MakeIdleSoundPlayerM(AudioClip Clipper)
	{
		Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Clipper);
	}

	/// <summary>
	/// Stops the enemy's source only when it is playing this clip, so other sounds go on.
	/// </summary>
	private void StopTheSourceIfPlaying(AudioClip Clipper)
	{
		AudioSource Sourcer= GetComponent<AudioSource>();
		if(Sourcer.isPlaying && Sourcer.clip==Clipper)
		{
			Trackington.AuSourceStopper(Sourcer);
		}
	}

	/// <summary>
	/// Out of combat the chase loop plays while the enemy moves and stops when it halts, and the
	/// combat loops left over from a fight are stopped.
	/// </summary>
	private void NormalNonCombatSoundsM()
	{
		if(MovementVector.x!=0)
		{
			MakeIdleSoundPlayerM(ChaseSound);
		}
		else
		{
			StopTheSourceIfPlaying(ChaseSound);
		}
		StopTheSourceIfPlaying(TiredSound);
		StopTheSourceIfPlaying(StunnedSound);
	}

	/// <summary>
	/// Plays one clip picked at random from Clips when the animation shows frame Framer. The
	/// enemy's source keeps any loop it is playing; a busy source hands the clip to the secondary
	/// sources.
	/// </summary>
	private void PlaySingleRandomSoundAt(int Framer, AudioClip[] Clips)
	{
		if(EnemyAnimator.CurrentFrame==Framer)
		{
			Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Clips[Random.Range(0, Clips.Length)]);
		}
	}

	#endregion
}
