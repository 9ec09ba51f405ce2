using UnityEngine;

/// <summary>
/// The player's experience and level, shown on the character card (level, and RequiredEXP minus
/// LevelEXP still to go). Defeated enemies and bosses add to LevelEXP and TotalEXP. When LevelEXP
/// reaches RequiredEXP the player goes up a level, the rest carries over, and the next level needs
/// the first level's RequiredEXP times the new level. A boss's experience comes Retained: its level
/// ups wait until the player is exploring again. Level and experience live in the PlayerPrefs
/// "PlayerLevel", "LevelEXP" and "TotalEXP", read at start and written when they change, so they
/// last across scenes and saves.
/// </summary>
public class PlayerExperienceTracker : MonoBehaviour {

	public enum States {
		NormalStuff
	}

	public States CurrState = States.NormalStuff;

	public int PlayerLevel = 1;
	public int LevelEXP;
	public int TotalEXP;
	public int RequiredEXP = 100;

	public bool Retained;

	private Explore_Movement Explorer;
	private int FirstRequiredEXP;
	private int SavedLevel;
	private int SavedLevelEXP;
	private int SavedTotalEXP;

	void Start () {
		Explorer = GetComponent<Explore_Movement>();
		FirstRequiredEXP = RequiredEXP;

		PlayerLevel = PlayerPrefs.GetInt("PlayerLevel", PlayerLevel);
		LevelEXP = PlayerPrefs.GetInt("LevelEXP", LevelEXP);
		TotalEXP = PlayerPrefs.GetInt("TotalEXP", TotalEXP);
		RequiredEXP = FirstRequiredEXP * PlayerLevel;

		SavedLevel = PlayerLevel;
		SavedLevelEXP = LevelEXP;
		SavedTotalEXP = TotalEXP;
	}

	void Update () {
		if (Retained) {
			if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
				Retained = false;
			}
		}
		else if (LevelEXP >= RequiredEXP) {
			// One level a frame, so a big gain climbs over several frames.
			LevelEXP -= RequiredEXP;
			PlayerLevel++;
			RequiredEXP = FirstRequiredEXP * PlayerLevel;
		}

		if (PlayerLevel != SavedLevel) {
			PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
			SavedLevel = PlayerLevel;
		}
		if (LevelEXP != SavedLevelEXP) {
			PlayerPrefs.SetInt("LevelEXP", LevelEXP);
			SavedLevelEXP = LevelEXP;
		}
		if (TotalEXP != SavedTotalEXP) {
			PlayerPrefs.SetInt("TotalEXP", TotalEXP);
			SavedTotalEXP = TotalEXP;
		}
	}
}
