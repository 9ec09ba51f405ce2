/*
 * Damages the player at a fixed interval while they stand in the trigger. Entering caches the
 * player's health component, and Update subtracts Damage every Timer seconds, also setting a
 * fighting player's battle state to Damaged.
 */
using UnityEngine;

public class SpikeTimedHazard : MonoBehaviour 
{
	PlayerHeatlhScript Lifert;
	public bool PlayerHere;
	public int Damage;
	public float Timer;
	float TimeHolder;
	
	void OnTriggerEnter(Collider Tracker)
	{
		if (Tracker.gameObject.tag == "Player")
		{
            if (Lifert == null)
            {
                Lifert = Tracker.gameObject.GetComponent<PlayerHeatlhScript>();
            }
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit(Collider Tracker)
	{
		if (Tracker.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}	
	}
	
	void Start () 
	{
	
	}
	
	void Update ()
	{
		if (PlayerHere)
		{
			if (Time.time > TimeHolder)
			{
				if (Lifert.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
				{
					Lifert.GetComponent<Explore_Movement>().CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
				}
				Lifert.CurrentHealth -= Damage;
				// TimeHolder starts at 0, so the first hit lands at once. Leaving and re-entering
				// within Timer seconds waits for the remaining cooldown.
				TimeHolder = Time.time + Timer;
			}
		}
	}
}
