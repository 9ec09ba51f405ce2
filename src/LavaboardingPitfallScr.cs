/*
 * Makes a lava trigger punish the player according to the player's movement state. Lava-boarding
 * players get the board damage routine and an upward impulse. Exploring, interacting or paused
 * players lose health, may be burnt and are tossed up, while players who are already tossed are
 * only tossed again. Entering the trigger also spawns a splash at the lava surface under the
 * player.
 */
using UnityEngine;

public class LavaboardingPitfallScr : MonoBehaviour {

	public int Damage;
	public float DamageTime;
	public float DamageForce;
	private float ChuteRedux;
	public int BurnChance;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{

			GameObject PlayerObj = Detektor.gameObject;

			Explore_Movement ExPlayer = PlayerObj.GetComponent<Explore_Movement>();

			switch(ExPlayer.Over_State)
			{
				case Explore_Movement.Player_States.LavaBoarding:
					PlayerObj.GetComponent<HudAlphaManager>().CallHudM();
					PlayerObj.GetComponent<Explore_Movement>().LavaBoardingDamageM(Damage, DamageTime);

					// LavaFling is zero, so the player's velocity is fully zeroed before the
					// upward impulse.
					Vector3 LavaFling = Vector3.zero;
					PlayerObj.GetComponent<Rigidbody>().velocity = new Vector3(LavaFling.x, 0,LavaFling.z);
					ExPlayer.MovementVector = new Vector3(LavaFling.x, 0,LavaFling.z);
					PlayerObj.GetComponent<Rigidbody>().AddForce(Vector3.up* DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Exploring:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Interacting:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Paused:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Tossed:
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
			}

			Vector3 Pooser = PlayerObj.transform.position;
			// The splash sits at the player's x, at the trigger's top, and just in front of the
			// trigger in z.
			Pooser.y = GetComponent<Collider>().bounds.max.y;
			Pooser.z = transform.position.z + 0.01f;

			SpawnSplashPartsM(Pooser);
		}
	}

	private void OnTriggerStay(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			
			GameObject PlayerObj = Detektor.gameObject;

			Explore_Movement ExPlayer = PlayerObj.GetComponent<Explore_Movement>();
			
			switch(ExPlayer.Over_State)
			{
				case Explore_Movement.Player_States.LavaBoarding:

					// Values 17 and 18 are set to now and to now plus DamageTime before the damage
					// call.
					ExPlayer.Values[17].ParamValue = Time.time;
					ExPlayer.Values[18].ParamValue = ExPlayer.Values[17].ParamValue + DamageTime;
			
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExPlayer.Over_State = Explore_Movement.Player_States.LavaBoardingDamage;
					PlayerObj.GetComponent<Explore_Movement>().LavaBoardingDamageM(Damage, DamageTime);
					PlayerObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
					ExPlayer.MovementVector = Vector3.zero;
					PlayerObj.GetComponent<Rigidbody>().AddForce(Vector3.up* DamageForce, ForceMode.Impulse);
					break;
				// PushThePlayerUpM sets the state to Tossed, so while the player stays Tossed,
				// later Stay calls only push and do not subtract health again.
				case Explore_Movement.Player_States.Exploring:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Interacting:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Paused:
					PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					GivePlayerBurn();
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
				case Explore_Movement.Player_States.Tossed:
					PushThePlayerUpM(ExPlayer, PlayerObj);
					break;
			}
		}
	}

	private void PushThePlayerUpM(Explore_Movement Exper, GameObject PlayerS)
	{
		// Nudges the player 0.1 units along its own up axis, then replaces all of its motion with
		// a single upward impulse of DamageForce.
		PlayerS.transform.position += PlayerS.transform.up*0.1f;
		Exper.Over_State = Explore_Movement.Player_States.Tossed;

		PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Exper.MovementVector = Vector3.zero;
		PlayerS.GetComponent<Rigidbody>().AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
	}

	private void GivePlayerBurn()
	{
		// BurnChance is a percentage scaled to the range 0 to 10000: a value of 15 gives a
		// threshold of 1500, about a 15% chance per call.
		if(Random.Range(0,10000f) <= BurnChance*100)
		{
			Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
		}
	}

	public void SpawnSplashPartsM(Vector3 Pooser)
	{
		Trackingtong.SpawnSalsaSplashFab(Pooser);
	}

	private void Start()
	{
		// These assignments overwrite any values set in the Inspector.
		BurnChance = 15;
		Damage = 6;
		DamageForce = 1.2f;
		ChuteRedux = 0.4f;
	}

}
