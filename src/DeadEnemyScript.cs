/*
 * Runs an enemy's death sequence once this component is active. Start disables the enemy's health
 * script and some per-type helpers, moves the body along z, finds the player object by name and,
 * when Defeated is set, closes any open dialog and credits GivenEXP. Update plays the death
 * animation once, either "Death Boom" or AnimName, and silences the enemy's audio source. The
 * Destroyer coroutine waits one second, spawns drops and places the floating number, waits one
 * more second and then returns the object to ObjectPool unless Remains is set. SpawnBools is
 * shared between drop calls so that successive drops fan out sideways around the body.
 */
using UnityEngine;
using System.Collections;

public class DeadEnemyScript : MonoBehaviour {
    public bool SpecialAnim;
	public string AnimName;
	public bool Remains;
	public bool UnderWaterEnemy;
	public int CapForXP;
	public int GivenEXP;
	public int GivenMaxCash;
	public Explore_Movement BattleEnder;
	public PlayerExperienceTracker EXPRecipient;
	public int PrimaryDropChance;
	public Component PrimaryDrop;
	public int SecondaryDropChance;
	public Component SecondaryDrop;
	[Range(0, 100)]
	public float PotionChance;
	public int LifeDropAmount;
	[Range(0, 100)]
	public float LifeDropChance;
	public int CoinMoneyYield;
	[Range(0, 100)]
	public float MoneyChance;
	public int PotionDropChance;
    public bool InstaYield;
	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	tk2dSpriteAnimator Animatoria;
	BonusValues Bonuser;
	/// <summary>
	/// Horizontal spacing between successive drop spots chosen by SpawnTurnerX.
	/// </summary>
	private float PerItemOffsetX = 0.1f;
	public AudioClip DeadSound;
    public AudioClip SpecialSound;
	bool SpawnedPotion;
	public bool Defeated;
	public GameObject ExpDisp;
	bool Exploded;
	public float DeadOffset;
    /// <summary>
    /// One flag per drop slot already used; entries are only ever set to true here, so each
    /// SpawnTurnerX call takes the next free slot.
    /// </summary>
    bool[] SpawnBools;
	public LayerMask Layers;

	/// <summary>
	/// Returns the x for the next drop, alternating right and left of the enemy. It claims the
	/// first false slot and counts the true ones before it. For example, on the third call two
	/// slots are taken, so CountThis is 2 and the result is x - 0.1. When all five are taken the
	/// loop never breaks, CountThis is 5, and every later call returns x + 0.3.
	/// </summary>
	float SpawnTurnerX() {
		float CurBaseSpawnX = 0;
		// A missing or zero-length array is replaced with five slots, matching the five offset
		// cases below.
		if (SpawnBools == null)
			SpawnBools = new bool[5];
		if (SpawnBools.Length <= 0)
			SpawnBools = new bool[5];

		int CountThis = 0;
		for (int IndexDex = 0; IndexDex < SpawnBools.Length; IndexDex++) {
			if (SpawnBools[IndexDex] == true)
				CountThis += 1;
			else {
				SpawnBools[IndexDex] = true;
				break;
			}
			
		}
		switch(CountThis) {
		case 0:
			CurBaseSpawnX = transform.position.x;
			break;
		case 1: 
			CurBaseSpawnX = PerItemOffsetX + transform.position.x;
			break;
		case 2: 
			CurBaseSpawnX = -PerItemOffsetX + transform.position.x;
			break;
		case 3: 
			CurBaseSpawnX = (PerItemOffsetX * 2) + transform.position.x;
			break;
		case 4: 
			CurBaseSpawnX = -(PerItemOffsetX * 2) + transform.position.x;
			break;
		case 5: 
			CurBaseSpawnX = (PerItemOffsetX * 3) + transform.position.x;
			break;
		}
	
		return CurBaseSpawnX;
	}

	/// <summary>
	/// Started once from Start. Potioner is passed a random value but the body does not read it.
	/// </summary>
	IEnumerator Destroyer(int Potioner) {
		yield return new WaitForSeconds(1);
		DoTheDropsM();
		if(ExpDisp!= null) {
			// Places the number display 0.5 in front of the enemy on z and tints it cyan.
			ExpDisp.transform.position = new Vector3(transform.position.x, transform.position.y,  transform.position.z - 0.5f);
			ExpDisp.GetComponent<HpNumberFloatScript>().DispDisper = 1;
			ExpDisp.GetComponent<TextMesh>().color = Color.cyan;
			
		}
		if (GivenEXP > 0) {
			// The EXP number is shown at the player only when the enemy gives a positive amount.
			Trackingtong.MakeExpNumbers(Trackingtong.PlayerFindingMethod3(), GivenEXP.ToString());
			
		} else {
			if (EXPRecipient.PlayerLevel >= CapForXP) {
				if (gameObject.name == "Evil Lock") {
				}
			}
		}
		yield return new WaitForSeconds(1);
		// With Remains set, the body stays in the scene. Otherwise it goes back to the pool two
		// seconds after Start.
		if (Remains) {
		} else {
			ObjectPool.Recycle(this);
		}
	}

	/// <summary>
	/// Rolls each drop chance and places the results. With InstaYield, the primary and secondary
	/// drops appear on the player. Otherwise they go to the next fanned-out x at the enemy's
	/// height, raised 0.35 for Zompos and PartyGhost. Z always comes from the player. Potion, life
	/// and coin each take a SpawnTurnerX slot even when their roll fails, so one call can use up to
	/// five slots.
	/// </summary>
	public void DoTheDropsM() {
		// GameObject.Find returns null when no object has this name, and reading transform from it
		// then throws.
		Vector3 PlayerHomer = GameObject.Find("Main Character(Clone)").transform.position;
		if (PrimaryDrop != null && Trackingtong.CheckIfPercentTrueM(PrimaryDropChance)==true) {
			if (InstaYield) {
				ObjectPool.Spawn(PrimaryDrop, PlayerHomer);
			} else if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
				ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z));
			else
				ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z));
		}
		if (SecondaryDrop != null && Trackingtong.CheckIfPercentTrueM(SecondaryDropChance)==true) {
			if (InstaYield) {
				ObjectPool.Spawn(SecondaryDrop, PlayerHomer);
			} else if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
				ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z));
			else
				ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z));
		}
		if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost) {
			// Percent chances are rounded to int before Trackingtong decides whether to spawn.
			Trackingtong.PotionSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z), Mathf.RoundToInt(PotionChance));
			Trackingtong.LifeDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z), Mathf.RoundToInt(LifeDropChance), LifeDropAmount);
			// For a stealing Monkan, 101 is added to the chance, which pushes it above 100, and
			// the stolen amount is added to the coin yield.
			Trackingtong.CoinDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z), Mathf.RoundToInt(MoneyChance + MonkanStealTurnerChanceM()), CoinMoneyYield + MonkanStealTurnerM());
		} else {
			Trackingtong.PotionSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z), Mathf.RoundToInt(PotionChance));
			Trackingtong.LifeDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z), Mathf.RoundToInt(LifeDropChance), LifeDropAmount);
			Trackingtong.CoinDropSpawnCheckM(new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z), Mathf.RoundToInt(MoneyChance + MonkanStealTurnerChanceM()), CoinMoneyYield + MonkanStealTurnerM()); 
		}
		
	}

	/// <summary>
	/// Extra coin chance: 101 for a Monkan whose Values[17].ParamValue is positive, otherwise 0.
	/// Enemies without a health script fail the first test and get 0. Example: MoneyChance 30
	/// becomes 131.
	/// </summary>
	int MonkanStealTurnerChanceM() {
		int Toner = 0;
		if (GetComponent<EnemyHealthPointsScript>() && GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan) {
			if (GetComponent<EnemyHealthPointsScript>().Values[17].ParamValue > 0)
				Toner = 101;
		}
		
		return Toner;
	}

	/// <summary>
	/// Extra coin amount: Values[17].ParamValue rounded, for Monkan only. Example: 12.6 adds 13.
	/// </summary>
	int MonkanStealTurnerM() {
		int Turner = 0;
		if (GetComponent<EnemyHealthPointsScript>() && GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan) {
			Turner = Mathf.RoundToInt(GetComponent<EnemyHealthPointsScript>().Values[17].ParamValue);
		}
		return Turner;
	}

	/// <summary>
	/// Applies the same placement rules as the first two blocks of DoTheDropsM, without the potion,
	/// life or coin rolls.
	/// </summary>
	public void DoTheSolidDropsM() {
		
		Vector3 PlayerHomer = GameObject.Find("Main Character(Clone)").transform.position;
		if (PrimaryDrop != null && Trackingtong.CheckIfPercentTrueM(PrimaryDropChance) == true) {
			if (InstaYield) {
				ObjectPool.Spawn(PrimaryDrop, PlayerHomer);
			} else if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
				ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z));
			else
				ObjectPool.Spawn(PrimaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z));
		}
		if (SecondaryDrop != null && Trackingtong.CheckIfPercentTrueM(SecondaryDropChance) == true) {
			if (InstaYield) {
				ObjectPool.Spawn(SecondaryDrop, PlayerHomer);
			} else if (GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos || GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
				ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y + 0.35f, PlayerHomer.z));
			else
				ObjectPool.Spawn(SecondaryDrop, new Vector3(SpawnTurnerX(), transform.position.y, PlayerHomer.z));
		}
		
	}

	/// <summary>
	/// Pools are created in Awake so that the drop methods can Spawn from them later.
	/// CreateFabPoolM skips null drops.
	/// </summary>
	void Awake() {
		CreateFabPoolM(ref PrimaryDrop);
		CreateFabPoolM(ref SecondaryDrop);
	}
	// Use this for initialization
	void Start () {
		EnemyHealthPointsScript HPScr = GetComponent<EnemyHealthPointsScript>();
		// Per-type cleanup: Aminowanas stops the coroutines on its health script, and Volcarilla
		// turns off its rage helper and that helper's bar.
		switch(HPScr.TypeOfEnemy) {
		case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
			HPScr.StopAllCoroutines();
			break;
		case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
			GetComponent<VolcarillaRageHelperScr>().enabled = false;
			GetComponent<VolcarillaRageHelperScr>().AnchorBar.SetActive(false);
			break;
		}
		Exploded = false;
		Bonuser = GetComponent<BonusValues>();
		GetComponent<EnemyHealthPointsScript>().enabled = false;
		Animatoria = GetComponent<tk2dSpriteAnimator>();
		// Replaces any DeadSound set in the Inspector with this resource.
		DeadSound = (AudioClip)Resources.Load("Sounds/Enemy Sounds/Otros/BOOM Dead");
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - DeadOffset);
		BattleEnder = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		// Puts the player's water movement flags into the bottom state.
		if (UnderWaterEnemy) {
			GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterDescend = false;
			GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterAscend = false;
			GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().WaterBottom = true;
		}
		EXPRecipient = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
		// Resets dialog progress, ends dialog that is still running, and adds EXP to both the
		// level and total counters.
		if (Defeated) {
			DialogScript DiagScr = EXPRecipient.gameObject.GetComponent<DialogScript>();
			PlayerDialogHolder DiagHoldScr = EXPRecipient.gameObject.GetComponent<PlayerDialogHolder>();
			DiagHoldScr.Progesser = DialogScript.DialogProgressTypes.NormalPress;
			if (DiagScr.enabled) {
				DiagScr.EndItM();
			}
			
			EXPRecipient.LevelEXP += GivenEXP;
			EXPRecipient.TotalEXP += GivenEXP;
			SpawnedPotion = false;
		}
		
		// Random.Range with ints excludes the upper bound, so the argument is 1 to 99.
		StartCoroutine(Destroyer(Random.Range(1,100)));

	}

    private void CreateFabPoolM(ref Component Fabber) {
        if (Fabber != null)
            ObjectPool.CreatePool(Fabber);
    }
	// Update is called once per frame
	void Update () {
        SpecialMethodByName();
		// Exploded makes the animation and sound start only once; later frames skip these blocks.
		if (!SpecialAnim) {
			if (!Animatoria.IsPlaying("Death Boom")) {
				if (Exploded == false) {
					Animatoria.Play("Death Boom");
					Exploded = true;
					// The one-shot clip plays at the enemy's x and y with the source's volume. The
					// source is then stopped and its clip cleared so that looping enemy audio
					// ends.
					AudioSource.PlayClipAtPoint(DeadSound, new Vector3 (transform.position.x, transform.position.y, -0.09283f), GetComponent<AudioSource>().volume);
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().loop = false;
					GetComponent<AudioSource>().clip = null;
				}
				
			}
		} else {
			if (SpecialAnim && !Animatoria.IsPlaying(AnimName)) {
					if (Exploded == false) {
						Animatoria.Play(AnimName);
						Exploded = true;
						GetComponent<AudioSource>().Stop();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().clip = null;
						if (SpecialSound != null) {
							// The special sound plays through the enemy's own source, after its
							// clip has been cleared.
							GetComponent<AudioSource>().PlayOneShot(SpecialSound);
						}
					}
					
				}
		}
		// References are fetched again if they are lost, for example if the player object is
		// replaced.
		if (BattleEnder == null) {
			BattleEnder = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		}
		if (EXPRecipient == null) {
			EXPRecipient = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
		}
		// Reassigned every frame. Plain assignment replaces any other completion handler on this
		// animator.
		Animatoria.AnimationCompleted = AnimCompleteDelegate;
	}

	/// <summary>
	/// Only an object named exactly "Party Ghost" is frozen when a clip ends: animator off, gravity
	/// off, collider off, velocity zero.
	/// </summary>
	void AnimCompleteDelegate (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
		if (gameObject.name == "Party Ghost") {
			GetComponent<tk2dSpriteAnimator>().enabled = false;
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<Collider>().enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

    private void SpecialMethodByName() {
        // Runs for objects whose name contains "Party" while they are still falling. A 0.12-unit
        // downward linecast against Layers detects the ground, and on a hit the body is stopped
        // the same way AnimCompleteDelegate stops it.
        if (gameObject.name.Contains("Party") && GetComponent<Rigidbody>().useGravity == true) {
			RaycastHit Forward;
			float Rec = 0.12f;
			if (Physics.Linecast(transform.position, transform.position + Vector3.down * Rec, Layers.value)) {
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Collider>().enabled = false;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
        }
    }
}
