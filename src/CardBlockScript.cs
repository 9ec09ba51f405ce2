/*
 * Update keeps searching for the player and caches its movement component. The first collision
 * with the player sets the player to Interacting, stores the BlockedAccessDialog pref and enables
 * the dialog.
 */
using UnityEngine;

public class CardBlockScript : MonoBehaviour
{
	private bool Talker;

	public DialogScript Dialogger;

	private GameObject PlayerS;

	private Explore_Movement Explorer;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS && Talker)
		{
			PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			PlayerPrefs.SetInt("BlockedAccessDialog", 1);
			Dialogger.enabled = true;
			// Cleared so that later collisions do not start the dialog again.
			Talker = false;
		}
	}

	private void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS && Talker)
		{
			Talker = true;
		}
	}

	private void Start()
	{
		Talker = true;
	}

	private void Update()
	{
		if (PlayerS == null)
		{
			// Tried again every frame until the player is found.
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else if (Explorer == null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
	}
}
