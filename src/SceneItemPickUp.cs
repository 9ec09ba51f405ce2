/*
 * Handles a pick-up whose presence is restored from PlayerPrefs at Start. ObjectPref decides
 * whether SceneObject is active, and a PickUpPref value of 0 hides this pick-up. In PressAndPick
 * mode, a button press while the player is inside, grounded and exploring picks the item up. In
 * PressAndTalk mode, the press enables a DialogScript and switches to Talking; the pick-up follows
 * once that script is disabled. Picking up writes the prefs, adds ItemID to the inventory, sets
 * the overhead sprite, plays a sound, toggles listed objects and deactivates this object.
 */
using UnityEngine;

public class SceneItemPickUp : MonoBehaviour {
	public GameObject SceneObject;
	public string PickUpPref;
	public string ObjectPref;
	public bool Disappears;
	public bool Enables;
	public bool Disables;
	public int ItemID;
	public GameObject ActionIcon;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	private GameObject PlayerS;
	private Explore_Movement ExplorerP;
	private bool PlayerHere;
	public GameObject[] ObjectsToEnable;
	public GameObject[] ObjectsToDisable;
	public AudioClip PickUpSound;
	public enum TypesAndStates
	{
		PressAndPick,
		PressAndTalk,
		Talking,
	}
	public TypesAndStates TypeStater;
	void OnTriggerEnter (Collider Detektor)
	{
		// Only the cached player counts. Before Update has found it, PlayerS is null and entries
		// are ignored, so OnTriggerStay sets the flag on a later frame.
		if (Detektor.gameObject == PlayerS && !PlayerHere)
		{
			PlayerHere = true;
		}
	}
	void OnTriggerStay (Collider Detektor)
	{
		if (Detektor.gameObject == PlayerS && !PlayerHere)
		{
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Detektor)
	{
		if (Detektor.gameObject == PlayerS && PlayerHere)
		{
			PlayerHere = false;
		}
	}
	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unset PickUpPref hides this
		// pick-up and an unset ObjectPref deactivates SceneObject.
		int PrefValue = PlayerPrefs.GetInt (PickUpPref);
		int ObjectValue = PlayerPrefs.GetInt (ObjectPref);
		if (ObjectValue == 1)
		{
			if(!SceneObject.activeInHierarchy)
			{
				SceneObject.SetActive (true);
			}
		}
		else
		{
			if (SceneObject.activeInHierarchy)
			{
				SceneObject.SetActive (false);
			}
		}
		if (PrefValue == 0)
		{
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!PlayerS)
		{
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}
		if (!ExplorerP)
		{
			ExplorerP = Trackingtong.ExploreFiller (ExplorerP);
		}
		switch (TypeStater)
		{
		case TypesAndStates.PressAndPick:
			Trackingtong.ActionIconEnabler (ActionIcon, PlayerHere);
			break;
		case TypesAndStates.PressAndTalk:
			Trackingtong.ActionIconEnabler (ActionIcon, PlayerHere);
			break;
		default:
			Trackingtong.ActionIconEnabler (ActionIcon, false);
			break;
		}
		if (ExplorerP != null && PlayerS != null)
		{
			switch (TypeStater)
			{
			case TypesAndStates.PressAndPick:
				// All four conditions must hold in one frame: the player is inside, the button is
				// pressed, and the player is both exploring and grounded.
				if (PlayerHere && Input.GetButtonDown("joystick button 2") && ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					PickUpMethod ();
				}
				break;
			case TypesAndStates.PressAndTalk:
				if (PlayerHere && Input.GetButtonDown("joystick button 2") && ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					ExplorerP.Over_State = Explore_Movement.Player_States.Interacting;
					GetComponent <DialogScript>().enabled = true;
					TypeStater = TypesAndStates.Talking;
				}
				break;
			case TypesAndStates.Talking:
				// Stays in Talking until the DialogScript on this object is disabled, then picks
				// up and releases the player to Exploring.
				if (!GetComponent <DialogScript>().enabled)
				{
					PickUpMethod ();
					ExplorerP.Over_State = Explore_Movement.Player_States.Exploring;
				}
				break;
			}
		}
	}

	void PickUpMethod ()
	{
		// A value of 0 here makes Start hide this pick-up on later loads.
		PlayerPrefs.SetInt (PickUpPref, 0);
		if (Disappears)
		{
			// A value of 0 here makes Start deactivate SceneObject on later loads as well.
			PlayerPrefs.SetInt (ObjectPref, 0);
			SceneObject.SetActive (false);
		}
		PlayerS.GetComponent <PlayerInventory>().InventoryAdderMethod (ItemID);
		PlayerS.GetComponent <PotionHandlerScript>().SetOverheadSprite (ItemID);
		Trackingtong.PlayOneShotOnSecondary (PickUpSound);
		if (Enables)
		{
			for (int i = 0; i < ObjectsToEnable.Length; i++)
			{
				// Null entries in ObjectsToEnable are skipped.
				if (ObjectsToEnable[i] != null)
				{
					ObjectsToEnable [i].SetActive (true);
				}
			}
		}
		if (Disables)
		{
			Trackingtong.ObjectCheckDisabler (ObjectsToDisable);
		}
		// Deactivating stops Update, so the pick-up cannot run twice. In Talking mode, the state
		// change after this call in Update still runs in the same frame.
		gameObject.SetActive (false);
	}
}
