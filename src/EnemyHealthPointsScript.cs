using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tk2dRuntime.TileMap;

public partial class EnemyHealthPointsScript : MonoBehaviour {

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
					if(Attacks[AttackNumber].AttackType!=Weapon_Types.Weapon_Lethals)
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
			else if(Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Talking)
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
			   &&InCombat && !GetComponent<DialogScript>().enabled)
			{
				
				if(!GetComponent<BoxCollider>().enabled)
				{
					GetComponent<BoxCollider>().enabled=true;
				}

				InCombat=false;
			}
			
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

	#endregion
}
