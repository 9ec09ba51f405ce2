/*
 * Implements a one-press floor switch that shows its usable state only when no objects tagged
 * "Counting 1" remain. Each Update, DetectionM picks Active or Inactive from that count and the
 * Used flag, and the state methods swap between two box colliders and two sprites. When the player
 * lands on the switch in a qualifying way, it spawns through the assigned spawner if a stored
 * PlayerPrefs value matches, and otherwise plays a failure sound. Either way, the press is spent
 * until the player leaves.
 */
using UnityEngine;

public class LavaKeySpawnerSwitch : MonoBehaviour {

    [SerializeField]
	private ObjectSpawnerOnCmdScr Spawner;
    public PrefsBuilderScript KeyPref;
	public bool Used; 

	private tk2dSprite Spritter;
    
	private BoxCollider SmallColl;
	private BoxCollider BigColl;

	public string UseableSprite;
	public string PressedSprite;
    public AudioClip PressingSound;
    public AudioClip UnpressingSound;
    public AudioClip SpawnPressSound;
    public AudioClip BadPressSound;
    public enum Staters
    {
        Inactive,
        Active
    }
    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor)
	{
		// Reacts only while the usable sprite is shown, which ActiveM sets.
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();

			// A press counts only from above: the player's pivot is over the collider's top, the
			// first contact is at or above that top, and the player is Exploring and either
			// grounded or falling.
			if(Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y)
			{
				if(Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y
				&& Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{

						if(!Used)
						{
                            // PlayerPrefs.GetInt returns 0 for a missing key, so when PrefValue is
                            // 0 an unset pref counts as a match.
                            if (PlayerPrefs.GetInt(KeyPref.PrefName) == KeyPref.PrefValue)
                            {
                                Spawner.SpawnM();
                                Trackingtong.PlayOneShotOnSecondary(SpawnPressSound);
                            }
                            else
                            {
                                Trackingtong.PlayOneShotOnSecondary(BadPressSound);
                            }
                            // Used is set on success and failure alike, and it also makes
                            // DetectionM switch to Inactive on the next frame.
                            Used = true;
						}
					}
				}
			}
		}
	}

	void OnCollisionStay(Collision Detektor)
	{
		// Repeats the Enter check so that a press still registers when a player who is already
		// touching becomes grounded or starts falling.
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
		{
			
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			
			if(Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y)
			{
				if(Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y
				   && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{
						
						if(!Used)
						{
                            if (PlayerPrefs.GetInt(KeyPref.PrefName) == KeyPref.PrefValue)
                            {
                                Spawner.SpawnM();
                                Trackingtong.PlayOneShotOnSecondary(SpawnPressSound);
                            }
                            else
                            {
                                Trackingtong.PlayOneShotOnSecondary(BadPressSound);
                            }
                            Used = true;
						}
					}
				}
			}
		}
	}

    void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Leaving re-arms the switch; DetectionM then reactivates it if no Counting 1 objects
            // exist.
            Used = false;
        }
    }

	void Start()
	{
		Used = false;
        CurrState = Staters.Inactive;

	    Spritter = GetComponent<tk2dSprite>();
	    // Fixes the z depth and keeps x and y.
	    transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);

        // Needs at least two BoxColliders; the first in component order is treated as the big one
        // and the second as the small one.
        BoxCollider[] Colliers = GetComponents<BoxCollider>();
        BigColl = Colliers[0];
        SmallColl = Colliers[1];
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
	    DetectionM();
		switch (CurrState)
		{
			case Staters.Active:
				ActiveM();
				break;
			case Staters.Inactive:
				InactiveM();
				break;
		}
	}

	void DetectionM()
	{
		GameObject[] PickMes = GameObject.FindGameObjectsWithTag("Counting 1");

		if(PickMes.Length == 0 && !Used)
		{
			if(CurrState != Staters.Active)
			{
                // The sounds play only when the state changes, not every frame.
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UnpressingSound);
				CurrState = Staters.Active;
			}
		}
		else
		{
			if(CurrState == Staters.Active)
			{
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, PressingSound);
				CurrState = Staters.Inactive;
			}
		}
	}

	void ActiveM()
	{
		BigColl.enabled = true;
		SmallColl.enabled = false;

		if(Spritter.CurrentSprite.name != UseableSprite)
		{
			Spritter.SetSprite(UseableSprite);
		}
	}

	void InactiveM()
	{
		BigColl.enabled = false;
		SmallColl.enabled = true;

        if (Spritter.CurrentSprite.name != PressedSprite)
        {
			Spritter.SetSprite(PressedSprite);
		}
	}
}
