/*
 * Chooses which dialog list the player's DialogScript plays and starts it. Update watches
 * Explorer.Over_State for edges: entering Fighting runs CheckFirstCombatM once, and leaving it
 * deactivates the reminder if that check armed ConbatedFirst. Update also switches an open
 * non-auto dialog into the Interacting state. MakeElizabethTalkM is the public entry point. In
 * combat it picks from EnemDialogs or BossDialogs by the touched enemy. Otherwise it picks from
 * Dialogs, by the PlayerPrefs flags named in DialogPref.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDialogHolder : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		// Resets the first-combat flag on load so that no reminder carries over.
		ConbatedFirst = false;
		
		Explorer = GetComponent<Explore_Movement>();
		Dialogger = GetComponent<DialogScript>();

		Amminator = GetComponent<tk2dSpriteAnimator>();
	}

	private		Explore_Movement Explorer;

	public		DialogScript.DialogProgressTypes Progesser;

	/// <summary>
	/// Index into whichever dialog list was chosen last; CheckFirstCombatM, CombatMakeTalkerM and
	/// NonCombatMakeTalkerM all overwrite it.
	/// </summary>
	private		int Counter;

	public		List<StringsBuilder> DialogPref = new List<StringsBuilder>();
	public		List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public		List<EnemCombatDialogBuilder> EnemDialogs = new List<EnemCombatDialogBuilder>();
	public		List<BossCombatDialogBuilder> BossDialogs = new List<BossCombatDialogBuilder>();

	/// <summary>
	/// Only Fighting or Exploring is ever stored here. That is enough to tell the frame a fight
	/// starts from the frame it ends, so each branch runs once per transition.
	/// </summary>
	private	Explore_Movement.Player_States PreOverState;
	private	DialogScript Dialogger;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private tk2dSpriteAnimator Amminator;
	
	// Update is called once per frame
	void Update () 
	{
		switch(Explorer.Over_State)
		{
		case Explore_Movement.Player_States.Fighting:
			if (PreOverState != Explore_Movement.Player_States.Fighting)
			{
				CheckFirstCombatM();
				PreOverState = Explore_Movement.Player_States.Fighting;
			}
			break;
		default:
			if (PreOverState == Explore_Movement.Player_States.Fighting)
			{
				if (ConbatedFirst == true)
				{
					Trackingtong.DeactivateLizaReminder();
					ConbatedFirst = false;
				}
				PreOverState = Explore_Movement.Player_States.Exploring;
			}
			break;
		}

		// An active non-auto dialog outside a fight zeroes horizontal velocity but keeps the
		// vertical part, so the player can still fall. It then marks the state Interacting. This
		// is also how the Other state set by NonCombatMakeTalkerM becomes Interacting on the next
		// frame.
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting && 
		    Explorer.Over_State != Explore_Movement.Player_States.Fighting)
		{
			if ((Dialogger.enabled == true) && (Progesser != DialogScript.DialogProgressTypes.AutoDialog))
			{
				GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
				Explorer.MovementVector = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
	}

	private			bool ConbatedFirst = false;

	/// <summary>
	/// Picks the first EnemDialogs entry whose EnemType matches the touched enemy; the break after
	/// the switch leaves the loop. Some named variants jump to fixed entries instead of the
	/// matching index. For example, a BeeBoop whose object name contains "Neo" uses entry 17, and a
	/// Battys containing "Fire" uses entry 22. So EnemDialogs needs at least 23 entries when such
	/// variants appear.
	/// </summary>
	private void CheckFirstCombatM()
	{
		bool Specifics = false;
		
		if (EnemDialogs.Count > 0 && Explorer.TouchedEnemy != null)
		{
			if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>() == true)
			{
				for (int a=0;a<EnemDialogs.Count;a++)
				{
					if (EnemDialogs[a].EnemType == Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy)
					{
						switch(EnemDialogs[a].EnemType)
						{
						case EnemyHealthPointsScript.TypesOfEnemies.BeeBoop:
							if (Explorer.TouchedEnemy.name.Contains("Neo") == true)
							{
								Counter = 17;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 18;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 19;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 20;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
							if (Explorer.TouchedEnemy.name.Contains("Fire") == true)
							{
								Counter = 21;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.Battys:
							if (Explorer.TouchedEnemy.name.Contains("Fire") == true)
							{
								Counter = 22;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						default:
							Counter = a;
							Specifics = true;
							break;
						}
						break;
					}
				}
			}
		}
		bool NowAblePull = false;
		// Specifics guards the indexing, so Counter is read only after a match. A pref value of 1
		// marks an unused first-time dialog. Aminowanas also needs CanBribeUse and Mothys needs
		// CanSlingUse. Only then is the pref set to 0 and ConbatedFirst armed.
		if ((Specifics == true) && (PlayerPrefs.GetInt(EnemDialogs[Counter].FirstTimePref.PrefName) == 1))
		{
			NowAblePull = true;
			switch (EnemDialogs[Counter].EnemType)
			{
			case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
				if (Explorer.CanBribeUse == false)
				{
					NowAblePull = false;
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
				if (Explorer.CanSlingUse == false)
				{
					NowAblePull = false;
				}
				break;
			}
			if (NowAblePull == true)
			{
				ConbatedFirst = true;
				PlayerPrefs.SetInt(EnemDialogs[Counter].FirstTimePref.PrefName, 0);
			}
		}
	}
	
	/// <summary>
	/// Turns the reminder off before choosing, then branches on whether the player is fighting.
	/// </summary>
	public void MakeElizabethTalkM()
	{
		Trackingtong.DeactivateLizaReminder();
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			CombatMakeTalkerM();
		}
		else
		{
			NonCombatMakeTalkerM();
		}
	}
	
	/// <summary>
	/// Combat dialog always uses AutoDialog progression. Regular enemies are mapped as in
	/// CheckFirstCombatM. For bosses the loop does not break, so the last matching BossDialogs
	/// entry wins. The exception is TheBoss, which always uses entry 0 in its first phase and entry
	/// 1 after. That boss's object must also carry MrStitchesSackFigthScr.
	/// </summary>
	private void CombatMakeTalkerM()
	{
		bool Specifics = false;
		Counter = 0;
		Dialogger.ProgressType = DialogScript.DialogProgressTypes.AutoDialog;

		if (EnemDialogs.Count > 0 && Explorer.TouchedEnemy != null)
		{
			if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>() == true)
			{
				for (int a=0;a<EnemDialogs.Count;a++)
				{
					if (EnemDialogs[a].EnemType == Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy)
					{
						switch(EnemDialogs[a].EnemType)
						{
						case EnemyHealthPointsScript.TypesOfEnemies.BeeBoop:
							if (Explorer.TouchedEnemy.name.Contains("Neo") == true)
							{
								Counter = 17;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 18;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 19;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
							if (Explorer.TouchedEnemy.name.Contains("Boss") == true)
							{
								Counter = 20;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
							if (Explorer.TouchedEnemy.name.Contains("Fire") == true)
							{
								Counter = 21;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						case EnemyHealthPointsScript.TypesOfEnemies.Battys:
							if (Explorer.TouchedEnemy.name.Contains("Fire") == true)
							{
								Counter = 22;
							}
							else
							{
								Counter = a;
							}
							Specifics = true;
							break;
						default:
							Counter = a;
							Specifics = true;
							break;
						}
						break;
					}
				}
			}
			else if ((Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>() == true) &&
			         BossDialogs.Count > 0)
			{
				for (int a=0;a<BossDialogs.Count;a++)
				{
					if (BossDialogs[a].BossType == Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
					{
						if(Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheBoss)
						{
							if(Explorer.TouchedEnemy.GetComponent<MrStitchesSackFigthScr>().Phase == MrStitchesSackFigthScr.Phases.FirstPhase)
							{
								Counter = 0;
							}
							else
							{
								Counter = 1;
							}
							Specifics = true;
						}
						else
						{
							Counter = a;
							Specifics = true;
						}
					}
				}
			}
		}
		if (Specifics == true)
		{
			// For a regular enemy, any still-armed first-time pref is consumed here as well. The
			// chosen entry's Dialogs list is handed to DialogScript, and if SetsPref is true,
			// PrefToSet is written with PrefValue.
			if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>() == true)
			{
				if (PlayerPrefs.GetInt(EnemDialogs[Counter].FirstTimePref.PrefName) == 1)
				{
					PlayerPrefs.SetInt(EnemDialogs[Counter].FirstTimePref.PrefName, 0);
				}
				Dialogger.Dialogs = EnemDialogs[Counter].Dialogs;
				if (EnemDialogs[Counter].SetsPref == true)
				{
					PlayerPrefs.SetInt(EnemDialogs[Counter].PrefToSet, EnemDialogs[Counter].PrefValue);
				}
			}
			else if (Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>() == true)
			{
				Dialogger.Dialogs = BossDialogs[Counter].Dialogs;
				if (BossDialogs[Counter].SetsPref == true)
				{
					PlayerPrefs.SetInt(BossDialogs[Counter].PrefToSet, BossDialogs[Counter].PrefValue);
				}
			}
			
			// If no entry matched, DialogScript is left disabled and nothing plays.
			Dialogger.CombatDialog = true;
			Dialogger.enabled = true;
		}
	}
	
	/// <summary>
	/// Proceeds only if DialogScript already holds a non-empty list. For non-auto progression it
	/// freezes horizontal motion and sets the state to Other.
	/// </summary>
	void NonCombatMakeTalkerM()
	{
		bool Specifics = true;
		
		if (Dialogger.Dialogs.Count <= 0)
		{
			Specifics = false;
		}

		if (Specifics == true)
		{
			Counter = 0;
			if (Progesser != DialogScript.DialogProgressTypes.AutoDialog)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
				Explorer.MovementVector = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
			}
			Dialogger.ProgressType = Progesser;
			// Counter defaults to 0, and the last DialogPref key whose pref equals 1 wins. For
			// example, if the keys at 0 and 2 are both 1, Dialogs[2] is used. Dialogs must
			// therefore have an entry for every DialogPref index.
			for (int a=0;a<DialogPref.Count;a++)
			{
				if (PlayerPrefs.GetInt(DialogPref[a].Text) == 1)
				{
					Counter = a;
				}
			}
			Dialogger.Dialogs = Dialogs[Counter].Dialogs;
			if (Dialogs[Counter].SetsPref == true)
			{
				PlayerPrefs.SetInt(Dialogs[Counter].PrefToSet, Dialogs[Counter].PrefValue);
			}
			
			Dialogger.CombatDialog = false;
			Dialogger.enabled = true;
		}
	}
}
