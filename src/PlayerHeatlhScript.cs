using UnityEngine;

/// <summary>
/// The player's health and status. Whatever hurts or heals the player changes CurrentHealth
/// directly; damage is not clamped, so it can go below 0. Below MinLifeForTired the movement plays
/// its tired animations. At 0 or less the player dies: the movement is put in its Dead state (which
/// plays the death clip, turns the collider off and then disables the movement), and once the
/// movement has stopped the game-over menu on the player (GameOverPlayerScript) is switched on.
/// A status is given by enemy attacks and hazards and cured by potions, Panacea and Cold Water.
/// </summary>
public class PlayerHeatlhScript : MonoBehaviour {

	public enum Statuses {
		Normal,
		Poisoned,
		Burnt,
		Frightened
	}

	public int CurrentHealth;
	public int MaxHealth;
	public int MinLifeForTired;
	public Statuses CurrStatus = Statuses.Normal;

	private Explore_Movement Explorer;
	private bool Died;
	private bool CalledGameOver;

	void Start () {
		Explorer = GetComponent<Explore_Movement>();
	}

	void Update () {
		if (CurrentHealth > 0) {
			// Health given back (a reload, a restore) makes the next death count again.
			Died = false;
			CalledGameOver = false;
		}
		else if (!Died) {
			Explorer.Over_State = Explore_Movement.Player_States.Dead;
			Died = true;
		}
		else if (!CalledGameOver && !Explorer.enabled) {
			// The game-over menu freezes the player itself, so it waits for the death state to
			// have run once.
			GetComponent<GameOverPlayerScript>().enabled = true;
			CalledGameOver = true;
		}
	}
}
