/*
 * Handles pickups touching the player: each collision callback routes the other object by tag to a
 * handler that adds an item to PlayerInventory, plays a pickup sound, shows the item above the
 * player and deactivates the pickup. Potions are capped by MaxPotions and turn into money when
 * full, run-away items are capped by MaxRunners, and each add also respects the inventory's
 * MaxItemsPosible. Start caches the inventory, the item database and the potion-to-money clip,
 * which the handlers need.
 */
using UnityEngine;

public class PotionHandlerScript : MonoBehaviour 
{
	public PlayerInventory PInventory;
	ItemDatabase ItemsDatabase;

	/// <summary>
	/// Caps on held id 0 (potion) and id 2 (run-away) items; MoneyForPotions is paid for a potion
	/// at the cap when OverPotionUseM returns false.
	/// </summary>
	public int MaxPotions;
	public int MaxRunners;
	public int MoneyForPotions;

	public AudioClip PickUpSound;
	public AudioSource SecondaryAudio;
	public AudioClip PotionToMoneySound;

	int Counter;
	bool CanAdd;

	public GameObject OverheadSprite;


	/// <summary>
	/// Enter, Stay and Exit run the same tag dispatch, so a pickup is handled on any of these
	/// contact events.
	/// </summary>
	void OnCollisionEnter(Collision Picker)
	{
		if (Picker.gameObject.tag == "Potion")
		{
			PotionPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Run Away")
		{
			RanAwayPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Silver Key")
		{
			SilverKeyPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Key Item")
		{
			KeyItemPickUpM(Picker.gameObject);
		}
	}

	void OnCollisionStay(Collision Picker)
	{
		if (Picker.gameObject.tag == "Potion")
		{
			PotionPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Run Away")
		{
			RanAwayPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Silver Key")
		{
			SilverKeyPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Key Item")
		{
			KeyItemPickUpM(Picker.gameObject);
		}
	}

	void OnCollisionExit(Collision Picker)
	{
		if (Picker.gameObject.tag == "Potion")
		{
			PotionPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Run Away")
		{
			RanAwayPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Silver Key")
		{
			SilverKeyPickUpM(Picker.gameObject);
		}
		if (Picker.gameObject.tag == "Key Item")
		{
			KeyItemPickUpM(Picker.gameObject);
		}
	}

	public void PotionPickUpM(GameObject Picker)
	{
			// All three state branches make the same call, so the result doesn't depend on the
			// player's state.
			Explore_Movement Explorert = GetComponent<Explore_Movement>();

		if (Explorert.Over_State == Explore_Movement.Player_States.Fighting)
		{

			LongPotionAddingM(Picker);
		}
		else if (Explorert.Over_State == Explore_Movement.Player_States.Interacting || Explorert.Over_State == Explore_Movement.Player_States.Other)
		{
			LongPotionAddingM(Picker);
		}
		else 
		{
			LongPotionAddingM(Picker);
		}
	}

	void LongPotionAddingM(GameObject Picker)
	{
		// Example: with MaxPotions 3 and two potions held, a third is added; with three held, the
		// pickup goes to FullOfPotionsM.
		if (CheckIfPotionsFullM() == false)
		{
			PInventory.InventoryAdderMethod(0);
			CanAdd = false;
			SetOverheadSprite(0);
			
			
			
			
			SecondaryAudio.PlayOneShot(PickUpSound);
			Picker.gameObject.SetActive(false);
		}
		else
		{
			FullOfPotionsM(Picker.gameObject);
		}
	}

	void FullOfPotionsM(GameObject Picker)
	{
		PInventory.CallFullPotions();
		// If OverPotionUseM returns true the pickup is just consumed; otherwise it turns into
		// MoneyForPotions gold, with gold numbers and two sounds.
		if (PInventory.OverPotionUseM())
		{
			SecondaryAudio.PlayOneShot(PickUpSound);
			Picker.SetActive(false);
		}
		else
		{

			GetComponent<PlayerPurseScript>().PlayerMoney += MoneyForPotions;
			GetComponent<Explore_Movement>().Trackingtong.MakeGoldNumbers(gameObject, MoneyForPotions.ToString());
			SecondaryAudio.PlayOneShot(GetComponent<Explore_Movement>().CharacterSounds[55].Clip);
			GetComponent<Explore_Movement>().Trackingtong.PlayOneShotOnSecondary(PotionToMoneySound);
			Picker.SetActive(false);
		}
	}

	void KeyItemPickUpM(GameObject Picker)
	{
		TestAddItemMethod(Picker.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
		// The overhead sprite uses the picked object's own sprite name, at scale 0.05 instead of
		// SetOverheadSprite's 0.2.
		OverheadSprite.GetComponent<tk2dSprite>().SetSprite(Picker.gameObject.GetComponent<tk2dSprite>().CurrentSprite.name);
		OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.05f, 0.05f, 0.05f);
		OverheadSprite.SetActive(true);
		SecondaryAudio.PlayOneShot(PickUpSound);
		Picker.gameObject.SetActive(false);
	}

	void SilverKeyPickUpM(GameObject Picker)
	{
		TestAddItemMethod(1);
		SecondaryAudio.PlayOneShot(PickUpSound);
		Picker.gameObject.SetActive(false);
		SetOverheadSprite(1);
	}

	void RanAwayPickUpM(GameObject Picker)
	{
		
		// Counts held id 2 items; CanAdd becomes true at the loop's last index or for an empty
		// inventory. Example: MaxRunners 2 with one held gives Counter 1, so one is added; with
		// two held none is added, but the pickup is still consumed with sound.
		Counter = 0;
		if (PInventory.Inventory.Count > 0)
		{
			for (int i = 0; i < PInventory.Inventory.Count; i++)
			{
				if (PInventory.Inventory[i].ItemID == 2)
				{
					Counter = Counter + 1;
				}
				if (i == PInventory.Inventory.Count-1)
				{
					CanAdd = true;
				}
			}
		}
		else if (PInventory.Inventory.Count == 0)
		{
			CanAdd = true;
		}
		if (Counter < MaxRunners && CanAdd == true)
		{
			TestAddItemMethod(2);
			CanAdd = false;
			SetOverheadSprite(2);
		}
		SecondaryAudio.PlayOneShot(PickUpSound);
		Picker.gameObject.SetActive(false);
	}

	bool CheckIfPotionsFullM()
	{
		bool Turner = true;
		// Full when the count of id 0 is at least MaxPotions; with MaxPotions 0 every potion
		// counts as full.
		if (PInventory.CheckHowManyOfId(0) < MaxPotions)
		{	Turner = false;	}

		return Turner;
	}

	void Start () 
	{
		// Loaded from Resources, replacing any value set in the inspector.
		PotionToMoneySound = Resources.Load<AudioClip>("Sounds/Otros/Save Station/Booth Paying Sound");
		PInventory = GetComponent<PlayerInventory>();
		ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
	}

	
	void TestAddItemMethod(int Id)
	{
		// Adds nothing when the inventory count is already at MaxItemsPosible.
		if (PInventory.Inventory.Count < PInventory.MaxItemsPosible)
		{
			
			PInventory.InventoryAdderMethod(Id);
		}
	}

	public void SetOverheadSprite(int Id)
	{
		// The sprite name comes from indexing ItemsCompendium by the id, so the compendium index
		// must match the item id.
		OverheadSprite.GetComponent<tk2dSprite>().SetSprite(ItemsDatabase.ItemsCompendium[Id].ItemName);
		OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
		OverheadSprite.SetActive(true);
	}
	public void SetOverheadSprite()
	{
		OverheadSprite.GetComponent<tk2dSprite>().SetSprite("Forest Stone");
		OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
		OverheadSprite.SetActive(true);
	}
}
