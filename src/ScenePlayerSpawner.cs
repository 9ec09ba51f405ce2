/*
 * Places the player when a scene starts, picking the entry point from the "PastScene" preference,
 * and fades a full-screen filter out over the start. Start either spawns the character prefab
 * through ObjectPool or moves a character that already exists. Both paths match the previous scene
 * against six fixed slots, then the additional arrays, and otherwise fall back to ElseSpawn.
 * Direct entries set Nomal, so Update can finish the fade, run journal and volume checks and
 * disable the component. Portal entries set Moving instead: PortalMovingSpawning and the
 * CharacterPortalSpawning coroutine carry the player through a rise and a sideways arc, and then
 * the spawner recycles itself.
 */
using UnityEngine;
using System.Collections;
	using System.Collections.Generic;

public class ScenePlayerSpawner : MonoBehaviour {

	/// <summary>
	/// Facing used when StartAtState is set; LookAtLeft sets left and clears right, LookAtRight
	/// does the reverse.
	/// </summary>
	public enum PlayerDirs {
		LookAtLeft,
		LookAtRight
	}

	/// <summary>
	/// Passed unchanged to MakeBypassModesM at the end of Start.
	/// </summary>
	public enum BypasserModes {
		None,
		JustSfx,
		JustMusic,
		Everything
	}
	
	public Component PlayerFab;
	public Component HandyComp;
	public Component JournalMinder;
	
	/// <summary>
	/// Set by direct (non-portal) entries; lets ForceLookAtDirM re-apply the spawn facing during
	/// the first fade frames, and is cleared once the filter alpha falls to 0.95 or below.
	/// </summary>
	private bool CanForce;
	/// <summary>
	/// Which slot matched: 1 to 5 for the fixed slots, 6 + index for the additional arrays. Slot 6,
	/// the ghost spawn and ElseSpawn leave it at 0, which turns forced facing off.
	/// </summary>
	private int AlternativeCount;
	
	/// <summary>
	/// Compared with the "PastScene" preference; Right picks the facing and Portal chooses the jump
	/// entry over direct placement. Slots 1 to 6 are tested with separate ifs, so if two slots name
	/// the same scene, the later one's position and count are what remain.
	/// </summary>
	public string Scene1Alternative;
	public bool SpawnPoint1Portal, SpawnPoint1Right;
	public Vector3 SpawnPosition1;

	public string Scene2Alternative;
	public bool SpawnPoint2Portal, SpawnPoint2Right;
	public Vector3 SpawnPosition2;
	
	public string Scene3Alternative;
	public bool SpawnPoint3Portal, SpawnPoint3Right;
	public Vector3 SpawnPosition3;
	
	public string Scene4Alternative;
	public bool SpawnPoint4Portal, SpawnPoint4Right;
	public Vector3 SpawnPosition4;
	
	public string Scene5Alternative;
	public bool SpawnPoint5Portal, SpawnPoint5Right;
	public Vector3 SpawnPosition5;

	/// <summary>
	/// Slot 6 also matches the "Main Menu" scene and never sets AlternativeCount.
	/// </summary>
	public string Scene6Alternative;
	public bool SpawnPoint6Portal, SpawnPoint6Right;
	public Vector3 SpawnPosition6;
	
	
	// These are specifically for scenes that have more spawn points than just 6 (additional scenes) Same with the other scripts.
	public string[] AdditionalSceneAlternatives;
	/// <summary>
	/// Parallel to AdditionalSceneAlternatives by index, so each array must be at least as long;
	/// additional entries are never portal entries.
	/// </summary>
	public bool[] AdditionalScenesRight;
	public Vector3[] AdditionalScenesPositions;
	
	/// <summary>
	/// Used instead of any slot when the "TakenByGhost" preference is 1; the player is placed
	/// facing right in the FacePlanting state.
	/// </summary>
	public Vector3 PlantingSpawn;
	/// <summary>
	/// Fallback position when no slot matches; the current facing is kept.
	/// </summary>
	public Vector3 ElseSpawn;
	
	public Texture2D Filter;
	public Texture2D WhiteFilter;
	private Texture2D GuiFilter;
	/// <summary>
	/// If the previous scene is listed here, WhiteFilter is drawn instead of Filter.
	/// </summary>
	public List<string> WhitePrevs = new List<string>();
	/// <summary>
	/// Alpha starts at 1 in Start and drops by 0.025 each Update, so the filter fades over about 40
	/// frames.
	/// </summary>
	public Color GuiColor;

	/// <summary>
	/// Total portal jump time: the first 5/8 is the rise and the last 3/8 the sideways arc, e.g.
	/// UpTime 1.6 gives 1.0 s and 0.6 s.
	/// </summary>
	public float UpTime;
	public float UpDistance; // These variables are obviously related to the portal jumps that Swapper / Switcher's use 
	public float SideDistance;
	/// <summary>
	/// Each frame Translate covers Sspeed × deltaTime of the remaining gap to the target, e.g. 5 at
	/// 60 fps closes about 8% of the gap per frame.
	/// </summary>
	public float Sspeed;
	/// <summary>
	/// Bending is Vector3.up, so the x offset scaled by UpLerpMult is always zero; SideLerpMult
	/// scales the y bump.
	/// </summary>
	public float UpLerpMult;
	public float SideLerpMult;

    // Choosing the filter is automatically choosen by the previous scene names, but currently will not be able to tell if
    // the player is in a later scene from the room before AND after the shifters/brackies, to disable that, make your
    // WhitePrevs scene list an empty one, this is prefferable for shorter games if you only have a few rooms before leading
    // toward the darker parts of the game...

	private bool Spawned;
	/// <summary>
	/// Set once the filter alpha reaches 0.
	/// </summary>
	private bool Bleached;
	
	/// <summary>
	/// When set, MakeState, InterState and PlayerLookAt replace the default reset to exploring.
	/// </summary>
	public bool StartAtState;
	public Explore_Movement.Player_States MakeState;
	
	public bool InteractState;
	public Explore_Movement.InteractingStates InterState;
	
	public PlayerDirs PlayerLookAt;
	public BypasserModes BypassMode;
	
	/// <summary>
	/// Mirrors GuiColor.a every Update so other code can read the fade level.
	/// </summary>
	public float FadeVal;
	/// <summary>
	/// Always true, so Start pins targetFrameRate to 60.
	/// </summary>
	private bool TestingFPS = true;
	
	/// <summary>
	/// Never assigned in this class, so it stays zero and FixedUpdate holds the rigidbody's
	/// velocity at zero while Translate moves the player.
	/// </summary>
	private Vector3 Vectoria;
	private GameObject Player;
	/// <summary>
	/// Moving runs the portal motion; Upping and Siding mark the rise and arc phases; Nomal marks a
	/// direct placement so Update can finish and disable the component.
	/// </summary>
	private bool Moving, Upping, Siding, Nomal;
	private float TimeStamp, speed = 0.8f;
	/// <summary>
	/// UppingPos is the top of the rise and FinalPos the end of the arc, both computed from the
	/// spawn point.
	/// </summary>
	private Vector3 UppingPos, FinalPos, Bending = Vector3.up;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		bool DrawGUI = true; // Again this is how drawing of the filter is handled.

	void Awake() {
		DrawGUI = true;
	}

	void Start () {
		if (GamePlayerPrefList.Database != null) {GamePlayerPrefList.Database.CallGarbageCollector();}
		CanForce = false;
		AlternativeCount = 0;

		if (TestingFPS == true && Application.targetFrameRate != 60) { Application.targetFrameRate = 60; }
	
		GuiColor = Color.white;
		GuiColor.a = 1f;

		// An empty WhitePrevs list always yields Filter.
		bool WhiteTester = false;
		string PasterScene = PlayerPrefs.GetString("PastScene");

		if (WhitePrevs.Count > 0) {
			for (int i = 0; i < WhitePrevs.Count; i++) {
				if (PasterScene == WhitePrevs[i]) {
					WhiteTester = true;
					break;
				}
			}
		} else {
			WhiteTester = false;
		}

		if (WhiteTester == true) {
			GuiFilter = WhiteFilter;
		} else {
			GuiFilter = Filter;
		}

		// A character already in the scene is moved rather than spawned again.
		if (Trackingtong.CheckForPlayerInScene() == false) {
			PlayerSpawningM(PasterScene);
		} else {
			PlayerReUsingM(PasterScene);
		}

		if (Trackingtong.PlayerFindingMethod3() != null &&
			Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>() &&
			Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().MaxBurstEnergy != 24f) { 
				// This makes sure the player's STP limit is properly reset if they don't have it.
			Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().MaxBurstEnergy = 24f;
			}
        
        Trackingtong.KillAllTheShadowsM();
        Trackingtong.PlayerExperienceFailsafeM();
		
		// && binds tighter than ||, so this reads (throne room and not a demo) or the mansion
		// front scene.
		if (Application.loadedLevelName == "Forest Scene Throne Room" && PlayerPrefs.GetInt("GameIsDemo") != 1 ||
			Application.loadedLevelName == "Mansion Front Scene 2") {
				// This is a failsafe for the 2nd demo build (Throne Ambush is for the first), for the final build/level, player powers should be reset.
				
			Explore_Movement CheckChar = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();

			// A single missing ability flag is enough to trigger the all-abilities failsafe.
			if (!CheckChar.CanBribeUse || !CheckChar.CanBurstUse || !CheckChar.CanDuckUse || !CheckChar.CanHammerUse || !CheckChar.CanJumpUse || !CheckChar.CanSlingUse) {
				Trackingtong.PlayerActivateAllFailsafeM();
			}
		}
        
		Trackingtong.MakeBypassModesM(BypassMode);
	}

	/// <summary>
	/// Resets an existing character for the new scene, then places it with CharacterResumingMethod
	/// using the same slot rules as PlayerSpawningM.
	/// </summary>
	void PlayerReUsingM(string PasterScene) {
		GameObject PlayChar = Trackingtong.PlayerFindingMethod3();
		if (PlayChar.GetComponent<GamePausewrScr>()) {
			PlayChar.GetComponent<GamePausewrScr>().RestoreTimeM();
			PlayChar.GetComponent<GamePausewrScr>().Acting = true;
		}
		Explore_Movement CharMoves = PlayChar.GetComponent<Explore_Movement>();
		// Keeps the character from rotating or leaving its Z plane.
		PlayChar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		if (PlayChar.GetComponent<DialogScript>()) {
			DialogScript DialogScr = PlayChar.GetComponent<DialogScript>();
			DialogScr.CantSkip = false;
			DialogScr.ProgressType = DialogScript.DialogProgressTypes.NormalPress;
		}

		// Without StartAtState the character returns to a neutral exploring state: the combat HUD
		// is hidden, enemy contacts are cleared, water and ramp flags are reset and vertical
		// movement is zeroed.
		if (StartAtState == false) {
			CharMoves.InWater = false;
			CharMoves.ForcedWalk = false;
			CharMoves.DoGroundChecks = true;
			CharMoves.Battle_HUD.SetActive(false);
			CharMoves.Fight_States = Explore_Movement.Fighting_States.Selecting;
			CharMoves.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
			CharMoves.Battle_Attack_HUD.SetActive(false);
			CharMoves.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
			CharMoves.EnemyLeft = false;
			CharMoves.EnemyRight = false;
			CharMoves.TouchedEnemy = null;
			CharMoves.Jump_Enabler = true;
			CharMoves.OnRamp = false;
			CharMoves.WaterRestrict = true;
			CharMoves.CombatUseRefreshM();
			CharMoves.CheckIfNotIntroSceneM();
			CharMoves.GetComponent<PlayerInventory>().JournalLocked = false;
			CharMoves.MovementVector.y = 0f;
			CharMoves.Over_State = Explore_Movement.Player_States.Exploring;
		} else {
			CharMoves.Over_State = MakeState;
			if (InteractState == true) {CharMoves.InteractState = InterState;}

			switch(PlayerLookAt) {
				case PlayerDirs.LookAtLeft:
				CharMoves.left = true;
				CharMoves.right = false;
				break;

				case PlayerDirs.LookAtRight:
				CharMoves.left = false;
				CharMoves.right = true;
				break;
			}
		}

        if (PlayChar.GetComponent<tk2dSprite>().FlipX) { PlayChar.GetComponent<tk2dSprite>().FlipX = false; }

		// The pools must exist before the Spawn calls further down.
		ObjectPool.CreatePool(HandyComp);
		ObjectPool.CreatePool(JournalMinder);

		// The ghost flag is cleared as soon as it is read, so the face-plant entry happens once.
		if (PlayerPrefs.GetInt("TakenByGhost") == 1) {PlayerPrefs.SetInt("TakenByGhost", 0);
			CharMoves.Over_State = Explore_Movement.Player_States.FacePlanting;
			CharacterResumingMethod(true, PlantingSpawn, false);
			
		} else {

		if (PasterScene == Scene1Alternative) {CharacterResumingMethod(SpawnPoint1Right, SpawnPosition1, SpawnPoint1Portal); AlternativeCount = 1;}
		if (PasterScene == Scene2Alternative) {CharacterResumingMethod(SpawnPoint2Right, SpawnPosition2, SpawnPoint2Portal); AlternativeCount = 2;}
		if (PasterScene == Scene3Alternative) {CharacterResumingMethod(SpawnPoint3Right, SpawnPosition3, SpawnPoint3Portal); AlternativeCount = 3;}
		if (PasterScene == Scene4Alternative) {CharacterResumingMethod(SpawnPoint4Right, SpawnPosition4, SpawnPoint4Portal); AlternativeCount = 4;}
		if (PasterScene == Scene5Alternative) {CharacterResumingMethod(SpawnPoint5Right, SpawnPosition5, SpawnPoint5Portal); AlternativeCount = 5;}
		if (PasterScene == Scene6Alternative || PasterScene == "Main Menu") {CharacterResumingMethod(SpawnPoint6Right, SpawnPosition6, SpawnPoint6Portal);}
		
		// Reached only when no fixed slot matched, and the first matching entry wins, e.g. a match
		// at index 2 places the player at AdditionalScenesPositions[2] and sets AlternativeCount
		// to 8.
		if (Spawned == false && AdditionalSceneAlternatives.Length > 0) {
			for (int aa = 0; aa < AdditionalSceneAlternatives.Length; aa++) {
				if (PasterScene == AdditionalSceneAlternatives[aa]) {
					CharacterResumingMethod(AdditionalScenesRight[aa], AdditionalScenesPositions[aa], false);
					AlternativeCount = 6 + aa;
					break;
				}
			}
		}

		if (Spawned == false) {
				PlayChar.transform.position = ElseSpawn;
				Spawned = true;
				Nomal = true;
			}
		
		}

			// The helper object appears 0.2 units above whichever object carries the "Player" tag
			// after placement.
			GameObject ObjFind = GameObject.FindGameObjectWithTag("Player");
			ObjectPool.Spawn(HandyComp, new Vector3(ObjFind.transform.position.x, ObjFind.transform.position.y + 0.2f, ObjFind.transform.position.z));
			
			Trackingtong.PlayerMakeAllSfxVolsM(1);
			Trackingtong.SpawnShieldReCheckingM();
			Trackingtong.DeactivateLizaReminder();
			Trackingtong.StopLoopedInSecondary();
	}

	/// <summary>
	/// Moves the player back to the entry point for the current "PastScene". Unlike the spawn
	/// paths, it ignores facing, portal entries and the ghost spawn.
	/// </summary>
	public void PlayerPosResetM() { // This simply resets the player position if the player dies....
	string PasterScene = PlayerPrefs.GetString("PastScene");
		Spawned = false;

		if (PasterScene == Scene1Alternative) { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition1; Spawned = true;}
		if (PasterScene == Scene2Alternative) { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition2; Spawned = true;}
		if (PasterScene == Scene3Alternative) { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition3; Spawned = true;}
		if (PasterScene == Scene4Alternative) { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition4; Spawned = true;}
		if (PasterScene == Scene5Alternative) { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition5; Spawned = true;}
		if (PasterScene == Scene6Alternative || PasterScene == "Main Menu") { Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition6; Spawned = true;}
		
		if (Spawned == false && AdditionalSceneAlternatives.Length > 0) {
			for (int aa = 0; aa < AdditionalSceneAlternatives.Length; aa++) {
				if (PasterScene == AdditionalSceneAlternatives[aa]) {
					Trackingtong.PlayerFindingMethod3().transform.position = AdditionalScenesPositions[aa];
					Spawned = true;
					break;
				}
			}
		}

		if (Spawned == false) {
			Trackingtong.PlayerFindingMethod3().transform.position = ElseSpawn;
			Spawned = true;
			Nomal = true;
		}
	}
	
	/// <summary>
	/// Spawns a new character from the "Main Character(Clone)" resource, first loading the data
	/// manager if none exists. Settings are written to the loaded prefab before ObjectPool.Spawn,
	/// so the spawned copy starts with them.
	/// </summary>
	void PlayerSpawningM(string PasterScene) {
		Time.timeScale = 1f;
		
		if (GamePlayerPrefList.Database == null) {
		    Component DataMan = Resources.Load<Component>("Prefabs/Data Manager");
		    ObjectPool.CreatePool(DataMan);
		    ObjectPool.Spawn(DataMan);
		}

		// Replaces whatever PlayerFab held from the inspector.
		PlayerFab = Resources.Load<Component>("Prefabs/Main Character(Clone)");
		
		Explore_Movement CharMoves = PlayerFab.GetComponent<Explore_Movement>();
		
		if (StartAtState == false) {
			CharMoves.Over_State = Explore_Movement.Player_States.Exploring;
		} else {
			CharMoves.Over_State = MakeState;
			if (InteractState == true) {CharMoves.InteractState = InterState;}

			switch(PlayerLookAt) {
				case PlayerDirs.LookAtLeft:
				CharMoves.left = true;
				CharMoves.right = false;
				break;

				case PlayerDirs.LookAtRight:
				CharMoves.left = false;
				CharMoves.right = true;
				break;
			}
		} // This makes the special checks for Lizalfossil / Promestea / Evander (bossbattle times)

		PlayerTempprefSaver.PrefSetter(PlayerFab);

		if (PlayerFab.GetComponent<tk2dSprite>().FlipX) { PlayerFab.GetComponent<tk2dSprite>().FlipX = false; }

		ObjectPool.CreatePool(PlayerFab);
		ObjectPool.CreatePool(HandyComp);
		ObjectPool.CreatePool(JournalMinder);
		

		if (PlayerPrefs.GetInt("TakenByGhost") == 1) {PlayerPrefs.SetInt("TakenByGhost", 0);
			PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.FacePlanting;
			CharacterSpawningMethod(true, PlantingSpawn, false);
			
		} else {

		if (PasterScene == Scene1Alternative) {CharacterSpawningMethod(SpawnPoint1Right, SpawnPosition1, SpawnPoint1Portal); AlternativeCount = 1;}
		if (PasterScene == Scene2Alternative) {CharacterSpawningMethod(SpawnPoint2Right, SpawnPosition2, SpawnPoint2Portal); AlternativeCount = 2;}
		if (PasterScene == Scene3Alternative) {CharacterSpawningMethod(SpawnPoint3Right, SpawnPosition3, SpawnPoint3Portal); AlternativeCount = 3;}
		if (PasterScene == Scene4Alternative) {CharacterSpawningMethod(SpawnPoint4Right, SpawnPosition4, SpawnPoint4Portal); AlternativeCount = 4;}
		if (PasterScene == Scene5Alternative) {CharacterSpawningMethod(SpawnPoint5Right, SpawnPosition5, SpawnPoint5Portal); AlternativeCount = 5;}
		if (PasterScene == Scene6Alternative || PasterScene == "Main Menu") {CharacterSpawningMethod(SpawnPoint6Right, SpawnPosition6, SpawnPoint6Portal);}
		
		if (Spawned == false && AdditionalSceneAlternatives.Length > 0) {
			for (int aa = 0; aa < AdditionalSceneAlternatives.Length; aa++) {
				if (PasterScene == AdditionalSceneAlternatives[aa]) {
					CharacterSpawningMethod(AdditionalScenesRight[aa], AdditionalScenesPositions[aa], false);
					AlternativeCount = 6 + aa;
					break;
				}
			}
		}

		if (Spawned == false) {
				ObjectPool.Spawn(PlayerFab, ElseSpawn);
				Spawned = true;
				Nomal = true;
			}
		
		}

		GameObject ObjFind = GameObject.FindGameObjectWithTag("Player");
		ObjectPool.Spawn(HandyComp, new Vector3(ObjFind.transform.position.x, ObjFind.transform.position.y + 0.2f, ObjFind.transform.position.z));
		
		// Called last, so the new character already exists.
		Trackingtong.ActivatePlayerDontDestroy();
    }
	
	/// <summary>
	/// Draws the filter over the whole screen, tinted by GuiColor, until Update clears DrawGUI.
	/// </summary>
	void OnGUI() {
		if (DrawGUI == true) {
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GuiFilter);
		}
	}

	/// <summary>
	/// Sets facing on the prefab before it is spawned.
	/// </summary>
	void CharacterLookChooser(bool Right) {
		if (Right == true) {
			PlayerFab.GetComponent<Explore_Movement>().right = true;
			PlayerFab.GetComponent<Explore_Movement>().left = false;
		} else {
			PlayerFab.GetComponent<Explore_Movement>().left = true;
			PlayerFab.GetComponent<Explore_Movement>().right = false;
		}
	}
	

	/// <summary>
	/// Runs only during a portal entry, once the player has been found.
	/// </summary>
	void FixedUpdate () {
		if (Moving == true && Player != null) {
			Player.GetComponent<Rigidbody>().velocity = Vectoria;
		}
	}
	
	
	/// <summary>
	/// Fades the filter; once it has faded after a direct placement, runs the journal and volume
	/// checks, stops drawing and disables this component. Portal entries leave Nomal false, so the
	/// component stays active until the coroutine recycles it.
	/// </summary>
	void Update () {
	FadeVal = GuiColor.a;
		if (Bleached == false) {
			if (GuiColor.a > 0f) { ForceLookAtDirM(); GuiColor.a = GuiColor.a - 0.025f; }
			if (GuiColor.a <= 0f) {Bleached = true;}
		}

		if (Bleached == true && Nomal == true) {

			// Journal counters and achievements are handled only after a load, or when arriving
			// from the scene stored as "CheckSpawnPoint".
			if (PlayerPrefs.GetString("PastScene") == "Load Scene" ||
				PlayerPrefs.GetString("PastScene") == PlayerPrefs.GetString("CheckSpawnPoint")) {
					// Specifying journal counters assuming the player has revisited lizalfossil db or ruins db or chose new game to reset data...
					ObjectPool.Spawn(JournalMinder);
					Trackingtong.AllAchievementsCheckerM();
			}
			
			Trackingtong.PlayerVolumesCheckerM();
			DrawGUI = false; // There is a reason why this specific action is completed after the player should be spawned....
			// Disabling does not stop the rest of this Update, so PortalMovingSpawning still runs
			// once more.
			enabled = false;
		}
		
		PortalMovingSpawning();
	}

	/// <summary>
	/// Re-applies the slot's facing while the filter is still almost opaque and no horizontal input
	/// is held. With the 0.025 step this covers about the first two frames, after which CanForce is
	/// cleared for good.
	/// </summary>
	void ForceLookAtDirM() {
		if (CanForce == true) {
			if (GuiColor.a > 0.95f) {
				if (AlternativeCount != 0) {
					float paxis = Input.GetAxis("X axis");
					if (paxis == 0) {
						switch (AlternativeCount) {
							case 1: ForceLookM(SpawnPoint1Right);
							break;
							case 2: ForceLookM(SpawnPoint2Right);
							break;
							case 3: ForceLookM(SpawnPoint3Right);
							break;
							case 4: ForceLookM(SpawnPoint4Right);
							break;
							case 5: ForceLookM(SpawnPoint5Right);
							break;
							// Additional entry N maps to AlternativeCount 6 + N; counts above 9
							// match no case, so no facing is forced.
							case 6: ForceLookM(AdditionalScenesRight[0]);
							break;
							case 7: ForceLookM(AdditionalScenesRight[1]);
							break;
							case 8: ForceLookM(AdditionalScenesRight[2]);
							break;
							case 9: ForceLookM(AdditionalScenesRight[3]);
							break;
						} 
						// There is usually only going to be 4 additional scene alternatives, hopefully this wont give me an error somewhere....
					}
				}
			} else {
				CanForce = false;
			}
		}
	}

	/// <summary>
	/// Does nothing if the found player has no Explore_Movement.
	/// </summary>
	void ForceLookM(bool Rightter) {
		Explore_Movement CharMoves = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		if (CharMoves != null) {
			if (Rightter == true) {
				CharMoves.left = false;
				CharMoves.right = true;
			} else {
				CharMoves.left = true;
				CharMoves.right = false;
			}
		}
	}
	
	/// <summary>
	/// Same as CharacterLookChooser, but on the character already in the scene.
	/// </summary>
	void CharacterResumeLookChooser(bool Right) {
		Explore_Movement CharMoves = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		if (Right == true) {
			CharMoves.right = true;
			CharMoves.left = false;
		} else {
			CharMoves.left = true;
			CharMoves.right = false;
		}
	}

	/// <summary>
	/// A direct entry puts the character at the spawn point at once; a portal entry puts it there
	/// in the Spawning state and sets the jump targets. Example: spawn (0,0,0), UpDistance 8,
	/// SideDistance 2, facing right gives UppingPos (0,5,0) and FinalPos (2,8,0), so the rise is
	/// 5/8 of UpDistance and the arc adds the other 3/8.
	/// </summary>
	void CharacterResumingMethod(bool Righter, Vector3 SpawnPosition, bool IsPortal) {
		bool IsPeepingM = true;
		GameObject PlayChar = Trackingtong.PlayerFindingMethod3();
		
		if (IsPortal == false) {
			CanForce = true;
			PlayChar.GetComponent<Rigidbody>().useGravity = true;
			CharacterResumeLookChooser(Righter);
			PlayChar.transform.position = SpawnPosition;
			Spawned = true;
			Nomal = true;
		} else if (IsPortal == IsPeepingM) {
			PlayChar.GetComponent<Rigidbody>().useGravity = true;
			UppingPos = new Vector3(SpawnPosition.x, SpawnPosition.y + UpDistance / 8 * 5, SpawnPosition.z);
			if (Righter == true) {
				FinalPos = new Vector3(UppingPos.x + SideDistance, UppingPos.y + UpDistance / 8 * 3, UppingPos.z);
			} else if (Righter == false) {
				FinalPos = new Vector3(UppingPos.x - SideDistance, UppingPos.y + UpDistance / 8 * 3, UppingPos.z);
			}
			PlayChar.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Spawning;
			CharacterResumeLookChooser(Righter);
			PlayChar.transform.position = SpawnPosition;
			Spawned = true;
			Moving = true;
		}
	}

	/// <summary>
	/// Same logic as CharacterResumingMethod, but applied to the prefab and followed by
	/// ObjectPool.Spawn.
	/// </summary>
	void CharacterSpawningMethod(bool Righter, Vector3 SpawnPosition, bool IsPortal) {
		bool IsPeepingM = true;
		if (IsPortal == false) {
			CanForce = true;
			if (PlayerFab.GetComponent<Rigidbody>()) { PlayerFab.GetComponent<Rigidbody>().useGravity = true; }
			CharacterLookChooser(Righter);
			ObjectPool.Spawn(PlayerFab, SpawnPosition);
			Spawned = true;
			Nomal = true;
		} else if (IsPortal == IsPeepingM) {
			PlayerFab.GetComponent<Rigidbody>().useGravity = true;
			UppingPos = new Vector3(SpawnPosition.x, SpawnPosition.y + UpDistance / 8 * 5, SpawnPosition.z);
			if (Righter == true) {
				FinalPos = new Vector3(UppingPos.x + SideDistance, UppingPos.y + UpDistance / 8 * 3, UppingPos.z);
			} else if (Righter == false) {
				FinalPos = new Vector3(UppingPos.x - SideDistance, UppingPos.y + UpDistance / 8 * 3, UppingPos.z);
			}
			PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Spawning;
			CharacterLookChooser(Righter);
			ObjectPool.Spawn(PlayerFab, SpawnPosition);
			Spawned = true;
			Moving = true;
		}
	}
	
	/// <summary>
	/// Times the portal jump: the rise lasts 5/8 of UpTime and the arc 3/8, starting at TimeStamp.
	/// Afterwards gravity and the exploring state are restored and this spawner is returned to the
	/// pool.
	/// </summary>
	IEnumerator CharacterPortalSpawning() {
		Upping = true;
		yield return new WaitForSeconds(UpTime / 8 * 5); Siding = true;
		TimeStamp = Time.time;
		yield return new WaitForSeconds(UpTime / 8 * 3);
		Moving = false;
		Trackingtong.PlayerVolumesCheckerM();
		Player.GetComponent<Rigidbody>().useGravity = true;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		StopAllCoroutines();
		ObjectPool.Recycle<ScenePlayerSpawner>(this);
	}
	
	/// <summary>
	/// On the first frame Moving is set, the player is found by name and the coroutine starts.
	/// After that, each frame plays the jump-down clip for the current facing and pulls the player
	/// toward the target of the current phase.
	/// </summary>
	void PortalMovingSpawning() {
		if (Moving == true) {
			if (Player == null) {
				Player = GameObject.Find("Main Character(Clone)");
				StartCoroutine(CharacterPortalSpawning());
			}

			if (Player != null) {
				if (Player.GetComponent<Explore_Movement>().right == true && !Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("R Jump D")) {
					Player.GetComponent<tk2dSpriteAnimator>().Play("R Jump D");
				}

				if (Player.GetComponent<Explore_Movement>().left == true && !Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("L Jump D")) {
					Player.GetComponent<tk2dSpriteAnimator>().Play("L Jump D");
				}

				if (Moving == true) {
					Vector3 AddedJumpPos = FinalPos - UppingPos;

					// Progress runs from 0 at TimeStamp to 1 after 3/8 of UpTime, e.g. 0.3 s into
					// a 0.6 s arc gives the midpoint of UppingPos and FinalPos.
					Vector3 LerpedPos = Vector3.Lerp(UppingPos, FinalPos, (Time.time - TimeStamp) / (UpTime / 8 * 3));
					// Clamp01 wraps the whole product including PI, so the sine input stays in
					// 0..1. The bump grows to sin(1), about 0.84 times the multiplier, after
					// UpTime/(8π) seconds and then holds.
					LerpedPos.x += UpLerpMult * (Bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / (UpTime / 8) * Mathf.PI)));
					LerpedPos.y += SideLerpMult * (Bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / (UpTime / 8) * Mathf.PI)));

					if (Upping == true && Siding == false) { Player.GetComponent<Rigidbody>().transform.Translate((UppingPos - Player.transform.position) * Sspeed * Time.deltaTime, Space.World); }
					if (Upping == true && Siding == true) { Player.GetComponent<Rigidbody>().transform.Translate((LerpedPos - Player.transform.position) * Sspeed * Time.deltaTime, Space.World); }
				}
			}
		}
	}
}
