/*
 * Shows a full-screen upgrade notice: a black backdrop, an icon that cycles through a sprite list,
 * a header, a footer and a number line. The notice then fades out and hands control back to the
 * player. OnEnable picks the sprites, texts and a "before" value for the current upgrade. Without
 * a store it waits for the player to land; with a store it starts fading in at once. Each Update
 * runs UberM, which stamps the time into Values[2], advances the icon and steps the state machine
 * through fade-ins, a pause, a swap to the new value with a sound, a hold and fade-outs. OnGUI
 * draws with the four colours whose alphas those states change.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class StoreBoughtUpgradeScr : MonoBehaviour {


	 /// <summary>
	 /// Selects which sprite list, texts and stat OnEnable uses. It is also compared with other
	 /// active notices so that duplicates are dropped.
	 /// </summary>
	 public enum TypesOfUpgrades
	{ 
		LifeUpgrade = 0,
		AttackUpgrade = 1,
		StaminaUpgrade = 2,
		ShieldUpgrade = 3,
		PotionUpGrade = 4,
		SwordUpgrade = 5,
		SlingUpgrade = 6,
		HammerUpgrade = 7
	}

	 /// <summary>
	 /// UberM's states in the order they are used. AwaitingLanding is entered only when there is no
	 /// store, and then leads into BlackFadingIn like the store path.
	 /// </summary>
	 public enum Staters
	{ 
		BlackFadingIn = 0,
		SPriteFadingIn = 1,
		TextFadingIn = 2,
		NumbersFadingIn = 3,
		PreUpgradeHolding = 4,
		UpgradeHolding = 5,
		FadingOut1 = 6,
		FadingOut2 = 7,
		AwaitingLanding = 8
	}
	/// <summary>
	/// Timing slots addressed by index, as the code uses them: [0] time of the next icon swap, [1]
	/// deadline of the current pause, [2] current time, [3] icon swap interval, [4] fade speed in
	/// alpha per second, [5] delay before the new value shows, [6] hold after it, [7] target alpha
	/// of the backdrop. At least eight entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	GameObject PlayerS;
	Explore_Movement Explorer;
	/// <summary>
	/// Clips played on the player's tk2dSpriteAnimator when the notice starts; Explorer.left picks
	/// between them.
	/// </summary>
	public string  LeftJoyAnim;
	public string  RightJoyAnim;
	/// <summary>
	/// Null means a pickup notice. That case waits for landing at the start and is recycled at the
	/// end, instead of being deactivated and reactivating the store.
	/// </summary>
	public EvilStoreManagerScript StoreScr;

	/// <summary>
	/// The stat read at enable time. The number line first shows it minus that upgrade's step.
	/// </summary>
	int IniValHolder;
	/// <summary>
	/// The GUI scaling matrix, refreshed every frame. It applies to everything except the backdrop.
	/// </summary>
	Matrix4x4 Matrixt;

	public Texture2D BlackFilter;
	public Color BackColor;
	public List<IconAndRectBuild> LifeSprites;
	public List<IconAndRectBuild> AttackSprites;
	public List<IconAndRectBuild> StaminaSprites;
	public List<IconAndRectBuild> ShieldSprites;
	public List<IconAndRectBuild> PotionSprites;

	public List<IconAndRectBuild> SwordSprites;
	public List<IconAndRectBuild> SlingSprites;
	public List<IconAndRectBuild>  HammerSprites = new List<IconAndRectBuild> ();
	/// <summary>
	/// Points at one of the per-upgrade lists. CurrText indexes it and wraps, so the chosen list
	/// must not be empty.
	/// </summary>
	List<IconAndRectBuild> SpritesHolder = new List<IconAndRectBuild>();
	int CurrText;
	public Color SpriteColor;

	public TextAndRectBuilder LifeHeader;
	public TextAndRectBuilder AttackHeader;
	public TextAndRectBuilder StaminaHeader;
	public TextAndRectBuilder ShieldHeader;
	public TextAndRectBuilder PotionHeader;
	public TextAndRectBuilder SwordHeader;
	public TextAndRectBuilder SlingHeader;
	public TextAndRectBuilder HammerHeader;

	public TextAndRectBuilder LifeBottom;
	public TextAndRectBuilder AttackBottom;
	public TextAndRectBuilder StaminaBottom;
	public TextAndRectBuilder ShieldBottom;
	public TextAndRectBuilder PotionBottom;
	public TextAndRectBuilder SwordBottom;
	public TextAndRectBuilder SlingBottom;
	public TextAndRectBuilder HammerBottom;
	/// <summary>
	/// Only the ParamText of the two holders is drawn; position and style always come from
	/// LifeHeader and LifeBottom.
	/// </summary>
	public TextAndRectBuilder HeaderHolder;
	public TextAndRectBuilder BottomHolder;

	public Color TextColor;


	/// <summary>
	/// The number line text. Before the swap it shows the stat or level below the current one;
	/// after the swap it shows the current stat or level.
	/// </summary>
	public string Numberer;
	public TextAndRectBuilder LifeNumberer;
	public Color NumberersColor;
	public int GuiDepther;
	public TypesOfUpgrades CurrentUpgrade;
	public Staters CurrState;

	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	/// <summary>
	/// Shares the Life header and footer styles with four other upgrades' builders.
	/// </summary>
	void Awake(){

		AttackHeader.TextStyle = LifeHeader.TextStyle;
		StaminaHeader.TextStyle = LifeHeader.TextStyle;
		ShieldHeader.TextStyle = LifeHeader.TextStyle;
		PotionHeader.TextStyle = LifeHeader.TextStyle;

		AttackBottom.TextStyle = LifeBottom.TextStyle;
		StaminaBottom.TextStyle = LifeBottom.TextStyle;
		ShieldBottom.TextStyle = LifeBottom.TextStyle;
		PotionBottom.TextStyle = LifeBottom.TextStyle;

	}
	void OnEnable(){
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);//Screen Scaling Matrix 4X4 adjustment.
		// The player is looked up only once; later enables of a pooled object reuse the cached
		// references.
		if (Explorer==null) {
			PlayerS = Trackingtong.PlayerFindingMethod3 ();
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		}
		// All four alphas start at zero, so nothing is visible until the fade-in states raise
		// them.
		BackColor.a = 0;
		SpriteColor.a = 0;
		TextColor.a = 0;
		NumberersColor.a = 0;

		// Without a store, the upgrade type is found at run time. With a store, CurrentUpgrade is
		// already set, and the player is frozen and plays the joy animation right away.
		if (StoreScr==null) {
			CurrentUpgrade= Trackingtong.UpgradeFinderM ();
		} else {
			Explorer.Over_State=Explore_Movement.Player_States.Other;
			PlayerS.GetComponent<tk2dSpriteAnimator> ().Play (Explorer.left ? LeftJoyAnim : RightJoyAnim);

		}

		switch (CurrentUpgrade) {
		case TypesOfUpgrades.LifeUpgrade:
			SpritesHolder = LifeSprites;
			HeaderHolder = LifeHeader;
			BottomHolder = LifeBottom;
			// Example: with MaxHealth 20, the line first reads 15 and turns to 20 in
			// PreUpgradeHolding.
			IniValHolder = PlayerS.GetComponent<PlayerHeatlhScript> ().MaxHealth;
			Numberer = (IniValHolder - 5).ToString ();
			break;
		case TypesOfUpgrades.AttackUpgrade:
			SpritesHolder = AttackSprites;
			HeaderHolder = AttackHeader;
			BottomHolder = AttackBottom;
			// Shows power one lower first; PreUpgradeHolding then shows the current power.
			IniValHolder = Explorer.PlayerPower;
			Numberer = (Explorer.PlayerPower-1).ToString();
			break;
		case TypesOfUpgrades.StaminaUpgrade:

			SpritesHolder = StaminaSprites;
			HeaderHolder = StaminaHeader;
			BottomHolder = StaminaBottom;
			// Level upgrades show text, built from nested PlayerPrefs flags. The text shown is one
			// level below the highest consecutive flag that is set: flag 1 alone gives "None",
			// flags 1 and 2 give "+1". With flag 1 unset, Numberer keeps its earlier text.
			if (PlayerPrefs.GetInt ("StaminaRegenUpgrade1") == 1) {
				Numberer = "None";
				if (PlayerPrefs.GetInt ("StaminaRegenUpgrade2") == 1) {
					Numberer = "Stamina Upgrade +1";
					if (PlayerPrefs.GetInt ("StaminaRegenUpgrade3" )== 1) {
						Numberer = "Stamina Upgrade +2";
					}
				}
			}


			break;
		case TypesOfUpgrades.ShieldUpgrade:
			SpritesHolder = ShieldSprites;
			HeaderHolder = ShieldHeader;
			BottomHolder = ShieldBottom;
			// Example: ShieldMaxDura 60 shows 30 first, then 60.
			IniValHolder = Explorer.Shielder.ShieldMaxDura;
			Numberer = (IniValHolder-30).ToString ();

			break;
		case TypesOfUpgrades.PotionUpGrade:
			SpritesHolder = PotionSprites;
			HeaderHolder = PotionHeader;
			BottomHolder = PotionBottom;
			IniValHolder = PlayerS.GetComponent<PotionHandlerScript> ().MaxPotions;
			Numberer = (IniValHolder-1).ToString();

			break;
		case TypesOfUpgrades.SwordUpgrade:
			SpritesHolder = SwordSprites;
			HeaderHolder = SwordHeader;
			BottomHolder = SwordBottom;

			if (PlayerPrefs.GetInt ("SwordChargeUpgrade1") == 1) {
				Numberer = "None";
				if (PlayerPrefs.GetInt ("SwordChargeUpgrade2") == 1) {
					Numberer = "Sword +1: Charge Attack 1";
					if (PlayerPrefs.GetInt ("SwordStaminaUpgrade1" )== 1) {
						Numberer = "Sword +2: Charge Attack 2";
					}
				}
			}
			break;
		case TypesOfUpgrades.SlingUpgrade:
			SpritesHolder = SlingSprites;
			HeaderHolder = SlingHeader;
			BottomHolder = SlingBottom;
			// Sling has four flags in its chain, so it reaches one more level than the other text
			// upgrades.
			if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade1") == 1) {
				Numberer = "None";
				if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade2") == 1) {
					Numberer = "Slingshot +1: Bigger Pellet";
					if (PlayerPrefs.GetInt ("SlingshotReticuleUpgrade" )== 1) {
						Numberer = "Slingshot +2: Even Bigger Pellet";
						if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade3" )== 1) {
							Numberer = "Slingshot +3: Improved Aiming";
						}
					}
				}
			}
			break;
		case TypesOfUpgrades.HammerUpgrade:
			SpritesHolder = HammerSprites;
			HeaderHolder = HammerHeader;
			BottomHolder = HammerBottom;
			if (PlayerPrefs.GetInt ("HammerStaminaUpgrade1") == 1) {
				Numberer = "None";
				if (PlayerPrefs.GetInt ("HammerStaminaUpgrade2") == 1) {
					Numberer = "Hammer +1: -1 Stamina Cost";
					if (PlayerPrefs.GetInt ("HammerStunUpgrade" )== 1) {
						Numberer = "Hammer +2: -2 Stamina Cost";
					}
				}
			}
			break;
		}

		// Icon cycling restarts from the first sprite on every enable.
		CurrText = 0;

		// Any other object in this list that carries a StoreBoughtUpgradeScr with the same
		// CurrentUpgrade causes this object to be handed to ObjectPool.Recycle.
		List<GameObject> TempUpgr = Trackingtong.AllGameobjectsTurnerM ();
		if (TempUpgr.Count>0) {
			for (int i = 0; i < TempUpgr.Count; i++) {
				if (TempUpgr != null) {
					if (TempUpgr [i] != gameObject &&TempUpgr [i].GetComponent<StoreBoughtUpgradeScr> () && TempUpgr [i].GetComponent<StoreBoughtUpgradeScr> ().CurrentUpgrade==CurrentUpgrade) {
						ObjectPool.Recycle (transform);
					}
				}
			}
		}




		// The pickup path waits in AwaitingLanding, which stamps the clocks itself once the player
		// lands.
		if (StoreScr==null) {
			CurrState = Staters.AwaitingLanding;
		} else {
			// Values[0] becomes the current time plus the swap interval, so the first icon swap
			// happens one interval after the notice opens.
			Values [2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Values [3].ParamValue;
			CurrState = Staters.BlackFadingIn;
		}

	}

	void Update () {
		UberM ();
			
	}

	/// <summary>
	/// Draws every frame in every state; parts that should not show rely on zero alpha. The
	/// backdrop uses the identity matrix so it covers the whole screen, then Matrixt scales the
	/// icon and text. The icon rect always comes from LifeSprites[0].
	/// </summary>
	void OnGUI(){

		GUI.matrix = Matrix4x4.identity;
		GUI.depth = GuiDepther;

		GUI.color = BackColor;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), BlackFilter);

		GUI.matrix = Matrixt;
		GUI.color = SpriteColor;
		GUI.DrawTexture (Trackingtong.CenteredRectTurnerM (LifeSprites [0].Recter), SpritesHolder [CurrText].Texturer);

		GUI.color = TextColor;
		GUI.Label (LifeHeader.DrawRect, HeaderHolder.ParamText, LifeHeader.TextStyle);
		GUI.Label (LifeBottom.DrawRect, BottomHolder.ParamText,LifeBottom.TextStyle);

		GUI.color = NumberersColor;
		GUI.Label (LifeNumberer.DrawRect, Numberer, LifeNumberer.TextStyle);

	}
	/// <summary>
	/// Called every frame during the first three fade-ins so the player cannot move while the
	/// screen darkens.
	/// </summary>
	void KeepPlayerSteadyM(){
		Explorer.MovementVector = Vector3.zero;
		PlayerS.GetComponent<Rigidbody> ().velocity = Vector3.zero;

	}
	void UberM(){
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);

		// Values[2] is the clock that every timer compares against, so it is set before
		// SpriteChangerM and before the state checks.
		Values [2].ParamValue = Time.time;
		SpriteChangerM ();

		switch (CurrState) {
		case Staters.AwaitingLanding:
			AwaitingLandingM ();
			break;
		case Staters.BlackFadingIn:
			KeepPlayerSteadyM ();
			// The backdrop fades only up to Values[7], not to 1; a value below 1 leaves the scene
			// partly visible.
			if (MakeColorFullM (ref BackColor, Values [7].ParamValue)) {
				CurrState = Staters.SPriteFadingIn;
			}
			break;
		case Staters.SPriteFadingIn:
			KeepPlayerSteadyM ();
			if (MakeColorFullM (ref SpriteColor)) {
				CurrState = Staters.TextFadingIn;
			}
			break;
		case Staters.TextFadingIn:
			KeepPlayerSteadyM ();
			if (MakeColorFullM (ref TextColor)) {
				CurrState = Staters.NumbersFadingIn;
			}
			break;
		
		// Example: if the numbers become fully visible at time 12.0 and Values[5] is 1.5, the
		// value swaps after 13.5.
		case Staters.NumbersFadingIn:

			if (MakeColorFullM (ref NumberersColor)) {
				Values [1].ParamValue = Values [2].ParamValue + Values [5].ParamValue;

				CurrState = Staters.PreUpgradeHolding;
			}		
			break;
		case Staters.PreUpgradeHolding:
			// When the pause ends, Numberer is rebuilt from the current stats or flags, a sound
			// plays, and a second pause of Values[6] starts.
			if (Values [2].ParamValue > Values [1].ParamValue) {

				switch(CurrentUpgrade){
				case TypesOfUpgrades.LifeUpgrade:

					Numberer = PlayerS.GetComponent<PlayerHeatlhScript> ().MaxHealth.ToString ();
					break;
				case TypesOfUpgrades.AttackUpgrade:

					Numberer = Explorer.PlayerPower.ToString();
					break;
				case TypesOfUpgrades.StaminaUpgrade:
					if (PlayerPrefs.GetInt ("StaminaRegenUpgrade1") == 1) {
						Numberer = "Stamina Upgrade +1";
						if (PlayerPrefs.GetInt ("StaminaRegenUpgrade2") == 1) {
							Numberer = "Stamina Upgrade +2";
							if (PlayerPrefs.GetInt ("StaminaRegenUpgrade3" )== 1) {
								Numberer = "Stamina Upgrade +3";
							}
						}
					}
					break;
				case TypesOfUpgrades.ShieldUpgrade:

					Numberer = Explorer.Shielder.ShieldMaxDura.ToString ();
					break;
				case TypesOfUpgrades.PotionUpGrade:

					Numberer = PlayerS.GetComponent<PotionHandlerScript> ().MaxPotions.ToString();
					break;
				case TypesOfUpgrades.SwordUpgrade:
					if (PlayerPrefs.GetInt ("SwordChargeUpgrade1") == 1) {
						Numberer = "Sword +1: Charge Attack 1";
						if (PlayerPrefs.GetInt ("SwordChargeUpgrade2") == 1) {
							Numberer = "Sword +2: Charge Attack 2";
							if (PlayerPrefs.GetInt ("SwordStaminaUpgrade1" )== 1) {
								Numberer = "Sword +3: -1 Stamina Cost";
							}
						}
					}
					break;
				case TypesOfUpgrades.SlingUpgrade:
					if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade1") == 1) {
						Numberer = "Slingshot +1: Bigger Pellet";
						if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade2") == 1) {
							Numberer = "Slingshot +2: Even Bigger Pellet";
							if (PlayerPrefs.GetInt ("SlingshotReticuleUpgrade" )== 1) {
								Numberer = "Slingshot +3: Improved Aiming";
								if (PlayerPrefs.GetInt ("SlingshotSizeUpgrade3" )== 1) {
									Numberer = "Slingshot +4: Super-Sized Pellet";
								}
							}
						}
					}
					break;
				case TypesOfUpgrades.HammerUpgrade:
					if (PlayerPrefs.GetInt ("HammerStaminaUpgrade1") == 1) {
						Numberer = "Hammer +1: -1 Stamina Cost";
						if (PlayerPrefs.GetInt ("HammerStaminaUpgrade2") == 1) {
							Numberer = "Hammer +2: -2 Stamina Cost";
							if (PlayerPrefs.GetInt ("HammerStunUpgrade" )== 1) {
								Numberer = "Hammer +3: Stun Attack";
							}
						}
					}
					break;
				}
				Trackingtong.PlayOneShotOnSecondary (Sounds [0].Clip);
				Values [1].ParamValue = Values [2].ParamValue + Values[6].ParamValue;

				CurrState = Staters.UpgradeHolding;
			}
					break;
		case Staters.UpgradeHolding:
			if (Values [2].ParamValue > Values [1].ParamValue) {
				CurrState = Staters.FadingOut1;
			}
			break;
		// The nested checks fade one layer at a time: numbers, then text, then icon. Each layer
		// starts only after the one before it reaches zero.
		case Staters.FadingOut1:
			if (MakeColorZeroM (ref NumberersColor)) {
				if (MakeColorZeroM (ref TextColor)) {
					if (MakeColorZeroM (ref SpriteColor)) {
						CurrState = Staters.FadingOut2;
					}
				}
			}
			break;
		// When the backdrop is gone, the listed trophies are unlocked. A store notice then returns
		// the player to Interacting and reactivates the store; a pickup returns the player to
		// Exploring and is recycled.
		case Staters.FadingOut2:
			if (MakeColorZeroM (ref BackColor)) {
				Trackingtong.UnlockTrophyM (0);
				Trackingtong.UnlockTrophyM (1);
				Trackingtong.UnlockTrophyM (2);
				Trackingtong.UnlockTrophyM (3);
				Trackingtong.UnlockTrophyM (4);
				Trackingtong.UnlockTrophyM (5);
				Trackingtong.UnlockTrophyM (9);
				Trackingtong.UnlockTrophyM (10);
				Trackingtong.UnlockTrophyM (10);

				if (StoreScr != null) {
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					StoreScr.LimitedAccept = false;
					StoreScr.CurrState = EvilStoreManagerScript.Staters.Active;
					gameObject.SetActive (false);
				} else {
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					ObjectPool.Recycle (transform);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Waits until the player is exploring and GroundBelow is true. It then freezes the player,
	/// plays the joy animation, stops both audio sources and stamps the clocks the way the store
	/// path does in OnEnable.
	/// </summary>
	void AwaitingLandingM(){
		if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
			if (Explorer.GroundBelow) {
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				Explorer.MovementVector = Vector3.zero;
				PlayerS.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				PlayerS.GetComponent<tk2dSpriteAnimator> ().Play (Explorer.left ? LeftJoyAnim : RightJoyAnim);
				Trackingtong.AuSourceStopper (Explorer.AuSource1);
				Trackingtong.AuSourceStopper (Explorer.AuSource2);
				Values [2].ParamValue = Time.time;
				Values [1].ParamValue = Values [2].ParamValue;
				Values [0].ParamValue = Values [1].ParamValue + Values [3].ParamValue;
				CurrState = Staters.BlackFadingIn;
			}
		}
	}
	/// <summary>
	/// Runs every frame in every state. Once the clock passes Values[0], CurrText advances and
	/// wraps to 0 after the last sprite, and the next swap is set Values[3] later. Example: with 3
	/// sprites, CurrText 2 goes to 0.
	/// </summary>
	void SpriteChangerM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {
			if (CurrText >= SpritesHolder.Count - 1) {
				CurrText = 0;
			} else {
				CurrText++;
			}
			Values [0].ParamValue= Values [2].ParamValue+ Values [3].ParamValue;

		}
	}

	/// <summary>
	/// Lowers alpha by Values[4] per second and returns true only on a frame where alpha is already
	/// at or below zero, after clamping it to 0. Finishing therefore takes one extra frame.
	/// Example: at speed 2 and 60 fps, a full alpha takes about 30 frames.
	/// </summary>
	bool MakeColorZeroM(ref Color ModColor){

		bool FinishedR = false;
		if (ModColor.a <= 0) {
			ModColor.a = 0;
			FinishedR = true;
		} else {
			ModColor.a-= Values[4].ParamValue * Time.deltaTime;

		}
		return FinishedR;
	}
	/// <summary>
	/// Like the overload below, but stops at Target. The backdrop passes Values[7] here.
	/// </summary>
	bool MakeColorFullM(ref Color ModColor,float Target){

		bool FinishedR = false;
		if (ModColor.a >= Target) {
			ModColor.a = Target;
			FinishedR = true;
		} else {
			ModColor.a+= Values[4].ParamValue * Time.deltaTime;

		}
		return FinishedR;
	}
	/// <summary>
	/// Raises alpha at Values[4] per second. It clamps to 1 and returns true on the first frame
	/// that alpha is at or above 1.
	/// </summary>
	bool MakeColorFullM(ref Color ModColor){

		bool FinishedR = false;
		if (ModColor.a >= 1) {
			ModColor.a = 1;
			FinishedR = true;
		} else {
			ModColor.a+= Values[4].ParamValue * Time.deltaTime;

		}
		return FinishedR;
	}
}
