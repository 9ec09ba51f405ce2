/*
 * Runs an in-world shop for nine items. The player opens it by entering this object's trigger and
 * interacting, moves between items with the stick, and buys with a button. Update waits until the
 * player movement component is found, then handles opening and closing the shop and the money
 * readout. While the shop is Active it redraws the items and calls the selected item's pricing
 * method, which both computes the shown price and handles a buy press. Purchases are saved as
 * PlayerPrefs flags, which later price checks and CheckForSoldOutsMethod read back to swap in the
 * sold-out sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvilStoreManagerScript : MonoBehaviour {

	/// <summary>
	/// Player movement component. It is filled in lazily by ExploreFiller in Update. Almost every
	/// method dereferences it, so Update does nothing else until it is set.
	/// </summary>
	Explore_Movement Inputter;
	/// <summary>
	/// Set on trigger entry and cleared on exit. Update then refills it from Inputter's object in
	/// the next frame, so it usually still points at the player's purse.
	/// </summary>
	PlayerPurseScript PlayPurse;
	/// <summary>
	/// Only assigned on trigger entry and never cleared. The refill methods add items to this
	/// inventory, and StoreEnterM counts refillables from it.
	/// </summary>
	PlayerInventory Pinventory;
	public GameObject UpgradeObjt;
	StoreBoughtUpgradeScr UpgradeSCr;
	public GameObject ObjectToCamera;
	public GameObject TalkIcon;

	public bool PlayerHere;

	/// <summary>
	/// Last price computed for the selected item. StoreStringsFillerMethod reads it directly, so
	/// every selection case assigns it before calling that method. Several pricing methods also
	/// receive it as their starting value.
	/// </summary>
	int Price;

	/// <summary>
	/// Counted by AmountOfRefillablesGetter when the shop opens. They are not updated by purchases
	/// until the next time the shop opens.
	/// </summary>
	int PotionsInInventory;
	int EscapesInInventory;

	public string PotionReplenishText;
	public string ShieldRepairText;

	public GameObject PotionReplenish;
	tk2dSprite PotionReplenishSprite;
	public GameObject PotionUpgrade;
	tk2dSprite PotionUpgradeSprite;
	public GameObject HealthUpgrade;
	tk2dSprite HealthUpgradeSprite;
	public GameObject ShieldRepair;
	tk2dSprite ShieldRepairSprite;
	public GameObject ShieldUpgrade;
	tk2dSprite ShieldUpgradeSprite;
	public GameObject MagicAnvil;
	tk2dSprite MagicAnvilSprite;
	public GameObject SwordUpgrade;
	tk2dSprite SwordUpgradeSprite;
	public GameObject SlingUpgrade;
	tk2dSprite SlingUpgradeSprite;
	public GameObject HammerUpgrade;
	tk2dSprite HammerUpgradeSprite;

	public GameObject PriceCoin;
	public GameObject PriceString;
	TextMesh PriceStringText;
	public GameObject ItemName;
	TextMesh ItemNameText;
	public GameObject ItemLine1;
	TextMesh ItemLine1Text;
	public GameObject ItemLine2;
	TextMesh ItemLine2Text;
	public GameObject ItemLine3;
	TextMesh ItemLine3Text;
	public GameObject ItemLine4;
	TextMesh ItemLine4Text;
	public GameObject PlayerCoin;
	tk2dSpriteAnimator PCoinAminator;
	public TextMesh PlayerMoneyN;

	/// <summary>
	/// Number of units a refill purchase will add. Each refill method resets it to 0 and recomputes
	/// it from money and missing units every frame.
	/// </summary>
	int ItemCanBuy;

	/// <summary>
	/// Latch that makes one buy press act at most once. A consumed press sets it true. It is
	/// cleared when the button is released, when the selection moves, and after some purchases.
	/// StoreEnterM sets it true so the press that opens the shop cannot also buy.
	/// </summary>
	public bool LimitedAccept;
	/// <summary>
	/// True after a stick push has moved the selection. It stays true until both axes return inside
	/// the ±0.5 dead zone, so holding the stick moves the selection only one step.
	/// </summary>
	bool LimitedStick;
	PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();


	public StoreItemsBuilderScript PotionsReplenishSetting;
	public StoreItemsBuilderScript PotionsUpgradeSetting;
	public StoreItemsBuilderScript HealthUpgradeSetting;
	public StoreItemsBuilderScript ShieldRepairSetting;
	public StoreItemsBuilderScript ShieldUpgradeSetting;
	public StoreItemsBuilderScript MagicAnvilSetting;
	public StoreItemsBuilderScript SwordUpgradeSetting;
	public StoreItemsBuilderScript SlingUpgradeSetting;
	public StoreItemsBuilderScript HammerUpgradeSetting;

	/// <summary>
	/// PlayerPrefs keys, one per upgrade level. A key set to 1 means that level was bought.
	/// ItemUpgradeMethod counts these keys and sets the first unset one in array order.
	/// CheckForSoldOutsMethod reads HealthPref's last element, so HealthPref must not be empty.
	/// </summary>
	public string[] PotionsPref;
	public string[] HealthPref;
	public string SwordUpgradePref;
	public string HammerUpgradePref;
	public string SlingUpgradePref;

	/// <summary>
	/// Sprite applied to items that can no longer be bought. If it is left empty,
	/// SoldOutSpriteSetter does nothing.
	/// </summary>
	public string SoldOutSpriteName;


	/// <summary>
	/// Clips are used by index: 0 opening the shop, 1 closing it, 2 moving the selection, 3 a
	/// successful purchase, 4 a failed purchase. The list therefore needs at least five entries.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	/// <summary>
	/// Tint for every unselected item. The selected item is tinted white each frame.
	/// </summary>
	public Color OffSpriteColor;

	public enum ObjectSelections{PotionReplenish,PotionUpgrade,HealthUpgrade,ShieldRepair,ShieldUpgrade,MagicAnvil,SwordUpgrade,SlingUpgrade,HammerUpgrade}
	/// <summary>
	/// Index 0 is used for normal price text. Index 1 is used when the price is more than the
	/// player's money.
	/// </summary>
	public Material[] LettersMats;

	/// <summary>
	/// Idle shows the talk icon while the player is in range. Active is browsing. In StandBy,
	/// Update still shows the money but does no shop logic.
	/// </summary>
	public enum Staters{Idle,Active,StandBy}
	public Staters CurrState;
	public ObjectSelections CurrSelection;

	/// <summary>
	/// Only objects tagged Player count. Their purse and inventory are cached for the pricing
	/// methods.
	/// </summary>
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayPurse = Detektor.gameObject.GetComponent<PlayerPurseScript>();
			Pinventory = Detektor.gameObject.GetComponent<PlayerInventory>();
			PlayerHere = true;
		}
	}
	/// <summary>
	/// Only the purse is cleared here, and Update refills it from Inputter next frame. PlayerHere
	/// going false is what stops the shop from opening.
	/// </summary>
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayPurse = null;
			PlayerHere = false;
		}
	}
	// Use this for initialization
	void Start () {
		PlayerHere = false;
		// Caches sprite and text components once. Every item and text object must be assigned in
		// the inspector, or Start fails here.
		PotionReplenishSprite = PotionReplenish.GetComponent<tk2dSprite>();
		PotionUpgradeSprite = PotionUpgrade.GetComponent<tk2dSprite>();
		HealthUpgradeSprite = HealthUpgrade.GetComponent<tk2dSprite>();
		ShieldRepairSprite = ShieldRepair.GetComponent<tk2dSprite>();
		ShieldUpgradeSprite = ShieldUpgrade.GetComponent<tk2dSprite>();
		MagicAnvilSprite = MagicAnvil.GetComponent<tk2dSprite>();
		SwordUpgradeSprite = SwordUpgrade.GetComponent<tk2dSprite>();
		SlingUpgradeSprite = SlingUpgrade.GetComponent<tk2dSprite>();
		HammerUpgradeSprite = HammerUpgrade.GetComponent<tk2dSprite>();

		PriceStringText = PriceString.GetComponent<TextMesh>();
		ItemNameText = ItemName.GetComponent<TextMesh>();
		ItemLine1Text = ItemLine1.GetComponent<TextMesh>();
		ItemLine2Text = ItemLine2.GetComponent<TextMesh>();
		ItemLine3Text = ItemLine3.GetComponent<TextMesh>();
		ItemLine4Text = ItemLine4.GetComponent<TextMesh>();
		UpgradeSCr = UpgradeObjt.GetComponent<StoreBoughtUpgradeScr>();
		// Applies sold-out sprites from saved flags before the first frame draws the shop.
		CheckForSoldOutsMethod();
		CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing below may run before the player is found, because every step dereferences
		// Inputter.
		if(Inputter == null){
			Inputter = Trackington.ExploreFiller(Inputter);
			return;
		}
		// Brings back the purse after OnTriggerExit cleared it.
		if(PlayPurse == null){
			PlayPurse = Inputter.gameObject.GetComponent<PlayerPurseScript>();
		}
		// Open and close handling runs first, so a state change is reflected by the switch below
		// in the same frame.
		StoreEnterAndQuitterMethod();
		PlayerMoneyDispM();
		switch(CurrState){
		    case Staters.Idle:
				Trackington.ActionIconEnabler(TalkIcon,PlayerHere);
				InactiveStoreItemsDisablerMethod();
		    break;
		    case Staters.Active:
				Trackington.ActionIconEnabler(TalkIcon,false);
				ActiveStoreItemsDisplayerMethod(CurrSelection);
		    break;
		    case Staters.StandBy:
		    break;
		}
	}
	/// <summary>
	/// In Idle the readout is cleared. In Active and StandBy it shows the money, or "Way too much"
	/// above 9999; for example, 12000 shows "Way too much" and 850 shows "850". Text is rewritten
	/// only when it differs from the current value.
	/// </summary>
	void PlayerMoneyDispM(){
		switch(CurrState){
		    case Staters.Idle:
		    	if(PlayerMoneyN.text != string.Empty){
		    		PlayerMoneyN.text = string.Empty;
		    	}
		    break;
		    case Staters.Active:
		    	if(PlayPurse.PlayerMoney>9999){
		    		if(PlayerMoneyN.text != ("Way too much ("+PlayPurse.PlayerMoney.ToString()+")")){
		    		PlayerMoneyN.text = "Way too much";
		    		}
		    	}else{
		    		if(PlayerMoneyN.text != PlayPurse.PlayerMoney.ToString()){
		    			PlayerMoneyN.text = PlayPurse.PlayerMoney.ToString();
		    		}
		    	}
		    break;
		    case Staters.StandBy:
		    	if(PlayPurse.PlayerMoney>9999){
		    		if(PlayerMoneyN.text != "Way too much"){
		    		PlayerMoneyN.text = "Way too much";
		    		}
		    	}else{
		    		if(PlayerMoneyN.text != PlayPurse.PlayerMoney.ToString()){
		    			PlayerMoneyN.text = PlayPurse.PlayerMoney.ToString();
		    		}
		    	}
		    break;
		}
	}

	/// <summary>
	/// Runs every Active frame. It enables the price and description objects, tints all nine items
	/// off and resets their scale, then enlarges and whitens only the selected item. The selected
	/// item's pricing method runs before the strings are filled, so a purchase made this frame
	/// shows its new price at once.
	/// </summary>
	void ActiveStoreItemsDisplayerMethod(ObjectSelections WhiteObject){
		Trackington.ObjectCheckEnabler(PriceCoin);
		Trackington.ObjectCheckEnabler(PlayerCoin);
		Trackington.ObjectCheckEnabler(PriceString);
		Trackington.ObjectCheckEnabler(ItemName);
		Trackington.ObjectCheckEnabler(ItemLine1);
		Trackington.ObjectCheckEnabler(ItemLine2);
		Trackington.ObjectCheckEnabler(ItemLine3);
		Trackington.ObjectCheckEnabler(ItemLine4);

		PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
		PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
		HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
		ShieldRepairSprite.color = OffColorMethod(ShieldRepairSprite.color);
		ShieldUpgradeSprite.color = OffColorMethod(ShieldUpgradeSprite.color);
		MagicAnvilSprite.color = OffColorMethod(MagicAnvilSprite.color);
		SwordUpgradeSprite.color = OffColorMethod(SwordUpgradeSprite.color);
		SlingUpgradeSprite.color = OffColorMethod(SlingUpgradeSprite.color);
		HammerUpgradeSprite.color = OffColorMethod(HammerUpgradeSprite.color);

		AllNormalReSizer();
		// SelectionSwitcherMethod takes the Up, Down, Left and Right neighbours. For example, from
		// PotionReplenish a push right selects PotionUpgrade and a push left selects
		// HealthUpgrade.
		switch(WhiteObject){
		    case ObjectSelections.PotionReplenish:
				SelectedObjectUpScaler(PotionReplenish);
				PotionReplenishSprite.color = Color.white;
				// Starts from 0. When CanUsePotion is 0, the price stays 0 and the item shows
				// "Unavailable".
				Price = PotionRefillMethod(PotionsReplenishSetting.BasePrice,0);
				StoreStringsFillerMethod(PotionsReplenishSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.SwordUpgrade,ObjectSelections.ShieldRepair,ObjectSelections.HealthUpgrade,ObjectSelections.PotionUpgrade);
		    break;
		    case ObjectSelections.PotionUpgrade:
		    	SelectedObjectUpScaler(PotionUpgrade);
				PotionUpgradeSprite.color = Color.white;
				Price = ItemUpgradeMethod(PotionsUpgradeSetting.BasePrice,0,PotionsPref);
				StoreStringsFillerMethod(PotionsUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.SlingUpgrade,ObjectSelections.ShieldUpgrade,ObjectSelections.PotionReplenish,ObjectSelections.HealthUpgrade);
		    break;
		    case ObjectSelections.HealthUpgrade:
		    	SelectedObjectUpScaler(HealthUpgrade);
				HealthUpgradeSprite.color = Color.white;
				Price = ItemUpgradeMethod(HealthUpgradeSetting.BasePrice,0,HealthPref);
				StoreStringsFillerMethod(HealthUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.HammerUpgrade,ObjectSelections.MagicAnvil,ObjectSelections.PotionUpgrade,ObjectSelections.PotionReplenish);
		    break;
		    case ObjectSelections.ShieldRepair:
		    	SelectedObjectUpScaler(ShieldRepair);
		    	ShieldRepairSprite.color = Color.white;
				// The previous Price goes in, but ShieldFixingM assigns a new price in each of its
				// branches.
				Price = ShieldFixingM(ShieldRepairSetting.BasePrice,Price);
				StoreStringsFillerMethod(ShieldRepairSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.PotionReplenish,ObjectSelections.SwordUpgrade,ObjectSelections.MagicAnvil,ObjectSelections.ShieldUpgrade);
		    break;
		    case ObjectSelections.ShieldUpgrade:
		    	SelectedObjectUpScaler(ShieldUpgrade);
		    	ShieldUpgradeSprite.color = Color.white;
				Price = ShieldUpgradeM(ShieldUpgradeSetting.BasePrice,Price);
				StoreStringsFillerMethod(ShieldUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.PotionUpgrade,ObjectSelections.SlingUpgrade,ObjectSelections.ShieldRepair,ObjectSelections.MagicAnvil);
		    break;
		    case ObjectSelections.MagicAnvil:
		    	SelectedObjectUpScaler(MagicAnvil);
		    	MagicAnvilSprite.color = Color.white;
				Price = AnvilBuyingM(MagicAnvilSetting.BasePrice,Price);
				StoreStringsFillerMethod(MagicAnvilSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.HealthUpgrade,ObjectSelections.HammerUpgrade,ObjectSelections.ShieldUpgrade,ObjectSelections.ShieldRepair);
		    break;
		    case ObjectSelections.SwordUpgrade:
		    	SelectedObjectUpScaler(SwordUpgrade);
		    	SwordUpgradeSprite.color = Color.white;
				// The price comes from the item's own setting inside CombatUpgradeBuyingM.
				Price = CombatUpgradeBuyingM(ObjectSelections.SwordUpgrade,SwordUpgradeSetting.BasePrice);
				StoreStringsFillerMethod(SwordUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.ShieldRepair,ObjectSelections.PotionReplenish,ObjectSelections.HammerUpgrade,ObjectSelections.SlingUpgrade);
		    break;
		    case ObjectSelections.SlingUpgrade:
		    	SelectedObjectUpScaler(SlingUpgrade);
		    	SlingUpgradeSprite.color = Color.white;
				Price = CombatUpgradeBuyingM(ObjectSelections.SlingUpgrade,SlingUpgradeSetting.BasePrice);
				StoreStringsFillerMethod(SlingUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.ShieldUpgrade,ObjectSelections.PotionUpgrade,ObjectSelections.SwordUpgrade,ObjectSelections.HammerUpgrade);
		    break;
		    case ObjectSelections.HammerUpgrade:
		    	SelectedObjectUpScaler(HammerUpgrade);
		    	HammerUpgradeSprite.color = Color.white;
				Price = CombatUpgradeBuyingM(ObjectSelections.HammerUpgrade,HammerUpgradeSetting.BasePrice);
				StoreStringsFillerMethod(HammerUpgradeSetting,Price);
				SelectionSwitcherMethod(ObjectSelections.MagicAnvil,ObjectSelections.HealthUpgrade,ObjectSelections.SlingUpgrade,ObjectSelections.SwordUpgrade);
		    break;
		}
	}
	/// <summary>
	/// The price is 0, and the item cannot be bought, while DefeatedMothQueen is 0 or when the
	/// item's Sold flag is 1; a price of 0 shows "Unavailable". Otherwise it is the item's
	/// BasePrice. A press with enough money sets the Sold flag, applies the upgrade, names it for
	/// StoreBoughtUpgradeScr, deducts the price and refreshes sold-out sprites. For example,
	/// BasePrice 300 with 500 money leaves 200.
	/// </summary>
	int CombatUpgradeBuyingM(ObjectSelections SelectionSelect,int BasePricer){
		bool TheBuyerIshere = true;
		int Returner = 0;
		bool CanBuy = false;
		bool DidBuy = false;

		if(PlayerPrefs.GetInt("DefeatedMothQueen")==0){
			Returner = 0;
			CanBuy = false;
		}else{
			switch(SelectionSelect){
			    case ObjectSelections.SwordUpgrade:
			    	if(PlayerPrefs.GetInt("SoldSwordUpgrade")==1){
			    		Returner = 0;
			    		CanBuy = false;
			    	}else{
			    		Returner = SwordUpgradeSetting.BasePrice;
			    		CanBuy = true;
			    	}
			    break;
			    case ObjectSelections.SlingUpgrade:
			    	if(PlayerPrefs.GetInt("SoldSlingUpgrade")==1){
			    		Returner = 0;
			    		CanBuy = false;
			    	}else{
			    		Returner = SlingUpgradeSetting.BasePrice;
			    		CanBuy = true;
			    	}
			    break;
			    case ObjectSelections.HammerUpgrade:
			    	if(PlayerPrefs.GetInt("SoldHammerUpgrade")==1){
			    		Returner = 0;
			    		CanBuy = false;
			    	}else{
			    		Returner = HammerUpgradeSetting.BasePrice;
			    		CanBuy = true;
			    	}
			    break;
			}
		}


		// Either button 0 or button 2 buys. LimitedAccept keeps a held button from repeating the
		// purchase.
		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(CanBuy==false){
					
				}else if(CanBuy == TheBuyerIshere){
					if(PlayPurse.PlayerMoney >= Returner){
						GameObject ThePlayer = Trackington.PlayerFindingMethod3();
						Explore_Movement play = ThePlayer.GetComponent<Explore_Movement>();

						switch(SelectionSelect){
						    case ObjectSelections.SwordUpgrade:
						    	PlayerPrefs.SetInt("SoldSwordUpgrade",1);
						    	Trackington.UpgradeTheSwordM();
						    	UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.SwordUpgrade;
						    break;
						    case ObjectSelections.SlingUpgrade:
						    	PlayerPrefs.SetInt("SoldSlingUpgrade",1);
						    	Trackington.UpgradeTheSlingM();
						    	UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.SlingUpgrade;
						    break;
						    case ObjectSelections.HammerUpgrade:
						    	PlayerPrefs.SetInt("SoldHammerUpgrade",1);
						    	Trackington.UpgradeTheHammerM();
						    	UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.HammerUpgrade;
						    break;
						}
						DidBuy = true;
						PlayPurse.PlayerMoney -= Returner;
				    	Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
				    	CheckForSoldOutsMethod();
					}else{
				    	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}
			}
		}
		// After a purchase the latch is released and the player and shop states are set back, so
		// the shop stays open for more buying.
		if(DidBuy){
			Inputter.Over_State = Explore_Movement.Player_States.Interacting;
			LimitedAccept = false;
			CurrState = Staters.Active;
		}
		
		return Returner;
	}

	/// <summary>
	/// The price is BasePrice unless the SoldColor flag for that number is 1, in which case it is
	/// 0. A press plays only a sound. The success sound needs money strictly greater than the
	/// price. Neither money nor flags change.
	/// </summary>
	int ColorBuyingMethod(int BasePrice,int Returner,int NumberOfColor){
		bool TheBuyerIshere = true;
		bool Full = false;
		if(PlayerPrefs.GetInt("SoldColor"+NumberOfColor)==1){
			Returner = 0;
			Full = true;
		}else if(Full == false){
			Returner = BasePrice;
		}

		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(PlayPurse.PlayerMoney>Returner){
						Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
					}else{
						Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		return Returner;
	}

	/// <summary>
	/// If item 44 is already in Pinventory, the price becomes the 15000 sentinel, which
	/// StoreStringsFillerMethod shows as "Full". Otherwise it is BasePrice. Buying needs money at
	/// least equal to the price; for example, 500 money buys a 500 item. The item is added to the
	/// inventory component on Inputter's object.
	/// </summary>
	int AnvilBuyingM(int BasePrice,int Returner){
		bool TheBuyerIshere = true;
		bool Full = false;
		PlayerInventory Invent = Inputter.gameObject.GetComponent<PlayerInventory>();
		if(Pinventory.CheckIfInventoryContains(44)){
			Returner = 15000;
			Full = true;
		}else if(Full == false){
			Returner = BasePrice;
		}

		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(PlayPurse.PlayerMoney>=Returner){
						Invent.InventoryAdderMethod(44);
						PlayPurse.PlayerMoney -= Returner;
						Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
					}else{
						Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// QueenDefeated starts at 1 and gains one for each CanUseShield1..4 flag set, so it ends as
	/// the next level number. For example, flags 1 and 2 set give 3. Above 4 every level is owned,
	/// so the price is 0 and the item is full. Before DefeatedMothQueen is set, the price is 0 and
	/// buying fails with the error sound.
	/// </summary>
	int ShieldUpgradeM(int BasePrice,int Returner){
		bool TheBuyerIshere = true;
		bool CanBuy = true;
		bool Full = false;
		int QueenDefeated = 1;

		if(PlayerPrefs.GetInt("DefeatedMothQueen")==0){
			Returner = 0;
				CanBuy = false;
		}else{
			for(int i =1; i<=4;i++){
				if(PlayerPrefs.GetInt("CanUseShield"+i)==1){
					QueenDefeated++;
				}
			}
			if(QueenDefeated>4){
				Returner = 0;
				Full = true;
			}else{
				Returner = BasePrice;
			}
		}
		bool DidBuy = false;
		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(CanBuy){
						if(PlayPurse.PlayerMoney>=Returner){
							// Unlocks the next level and sets max durability from
							// ShieldLevelsDarability[QueenDefeated-1]. Level 3 reads index 2.
							// Durability is then refilled to that max, and the shield is made
							// usable and saved.
							PlayerPrefs.SetInt("CanUseShield"+QueenDefeated,1);
							Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura = Mathf.RoundToInt(Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldLevelsDarability[QueenDefeated-1].ParamValue);
							Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability =Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
							Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState = PlayerShieldScr.OverStates.Useable;
							PlayerPrefs.SetInt("UnbrokenShield",1);
							PlayerPrefs.SetInt("TempShieldDurability",Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
							PlayPurse.PlayerMoney -= Returner;
							Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
							DidBuy = true;
							UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.ShieldUpgrade;
							Trackington.VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades.ShieldUpgrade);
							CheckForSoldOutsMethod();
						}else{
					   		Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
						}
					}else{
					   	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		if(DidBuy){
			Inputter.Over_State = Explore_Movement.Player_States.Interacting;
			LimitedAccept = false;
			CurrState = Staters.Active;
		}
		return Returner;
	}
	/// <summary>
	/// Counts the keys set to 1 in ItemToCheck. When all are set, the price is 0 and the item is
	/// full; the matching SoldAll flag is saved and other items' sold-out sprites are refreshed.
	/// Otherwise the price is BasePrice. For example, with three potion keys and the first two set,
	/// one more purchase sets the third key, and from the next frame the item shows sold out.
	/// </summary>
	int ItemUpgradeMethod(int BasePrice,int Returner,string[] ItemToCheck){
		bool TheBuyerIshere = true;
		int HowManyBought = 0;
		bool Full = false;
		for(int i=0; i<ItemToCheck.Length;i++){
			if(PlayerPrefs.GetInt(ItemToCheck[i])==1){
				HowManyBought++;
			}
		}
		if(HowManyBought>=ItemToCheck.Length){
			Returner = 0;
			Full = true;
			// These are reference comparisons. They tell which array the caller passed, because
			// callers pass the PotionsPref and HealthPref fields themselves.
			if(ItemToCheck == PotionsPref){
				if(PlayerPrefs.GetInt("SoldAllPotions")!=1){
					PlayerPrefs.SetInt("SoldAllPotions",1);
				}
				SoldOutSpriteSetter(PotionUpgradeSprite);
			}else if(ItemToCheck == HealthPref){
				if(PlayerPrefs.GetInt("SoldAllHealth")!=1){
					PlayerPrefs.SetInt("SoldAllHealth",1);
				}
				SoldOutSpriteSetter(HealthUpgradeSprite);
			}
			if(PlayerPrefs.GetInt("CanUseShield4")==1){
				SoldOutSpriteSetter(ShieldUpgradeSprite);
			}
			if(PlayerPrefs.GetInt("DefeatedMothQueen")==0){
				SoldOutSpriteSetter(SwordUpgradeSprite);
				SoldOutSpriteSetter(HammerUpgradeSprite);
				SoldOutSpriteSetter(SlingUpgradeSprite);
			}else{
				if(PlayerPrefs.GetInt("SoldSwordUpgrade")==1){
					SoldOutSpriteSetter(SwordUpgradeSprite);
				}
				if(PlayerPrefs.GetInt("SoldHammerUpgrade")==1){
					SoldOutSpriteSetter(HammerUpgradeSprite);
				}
				if(PlayerPrefs.GetInt("SoldSlingUpgrade")==1){
					SoldOutSpriteSetter(SlingUpgradeSprite);
				}
			}
		}else if(HowManyBought < ItemToCheck.Length){
			if(Full == false){
				Returner = BasePrice;
			}
		}
		bool DidBuy = false;
		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(PlayPurse.PlayerMoney>=Returner){
						// Marks only the first unset key and deducts the price once, because of
						// the break. A health level calls UpgradePlayerHpM. A potion level raises
						// MaxPotions and saves the new value to TempMaxPotions.
						for(int i=0; i<ItemToCheck.Length;i++){
							if(PlayerPrefs.GetInt(ItemToCheck[i])==0){
								PlayerPrefs.SetInt(ItemToCheck[i],1);
								int MaMaxSize;
								GameObject ThePlayer = Trackington.PlayerFindingMethod3();
								if(ItemToCheck == HealthPref){
									Trackington.UpgradePlayerHpM();
								}else if(ItemToCheck == PotionsPref){
									ThePlayer.GetComponent<PotionHandlerScript>().MaxPotions++;
									MaMaxSize = ThePlayer.GetComponent<PotionHandlerScript>().MaxPotions;
									PlayerPrefs.SetInt("TempMaxPotions",MaMaxSize);
									DidBuy = true;
									UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade;
									Trackington.VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade);
								}
								PlayPurse.PlayerMoney -= Returner;
							    break;
							}
						}
						// Plays whenever money covered the price, after the loop has applied the
						// level.
						Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
					}else{
					   	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		if(DidBuy){
			Inputter.Over_State = Explore_Movement.Player_States.Interacting;
			LimitedAccept = false;
			CurrState = Staters.Active;
		}
		return Returner;
	}
	/// <summary>
	/// Swaps the given sprite to the sold-out sprite. The guard compares it with the object's name,
	/// and an empty SoldOutSpriteName turns the swap off.
	/// </summary>
	void SoldOutSpriteSetter(tk2dSprite TargetSprite){
		if(SoldOutSpriteName != string.Empty){
			if(TargetSprite.name != SoldOutSpriteName){
			    TargetSprite.SetSprite(SoldOutSpriteName);
			}
		}
	}
	/// <summary>
	/// While DefeatedMothQueen is 0 the price is 0 and the item cannot be bought. At full
	/// durability the price is the 15000 sentinel, shown as "Full". Otherwise it is BasePrice times
	/// the number of shield levels owned; for example, BasePrice 50 with CanUseShield1 and 2 set
	/// gives 100.
	/// </summary>
	int ShieldFixingM(int BasePrice, int Returner){
		bool TheBuyerIshere = true;
		bool CanBuy = true;
		bool Full = false;
		int DuraLeft = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability;
		int DuraMax = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
		if(PlayerPrefs.GetInt("DefeatedMothQueen")==0){
			Returner = 0;
			CanBuy = false;
		}else if(DuraLeft >= DuraMax){
			Returner = 15000;
			Full = true;
		}else{
			Returner = 0;
			for(int i=1;i<=4;i++){
				if(PlayerPrefs.GetInt("CanUseShield"+i)==1){
					Returner+= BasePrice;
				}
			}
		}
		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(CanBuy){
						if(PlayPurse.PlayerMoney>=Returner){
							// A repair restores durability to the current max, makes the shield
							// usable, saves both, deducts the price and shows the repair text.
							Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability =Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
							Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState = PlayerShieldScr.OverStates.Useable;
							PlayerPrefs.SetInt("UnbrokenShield",1);
							PlayerPrefs.SetInt("TempShieldDurability",Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
							PlayPurse.PlayerMoney -= Returner;
							Trackington.SpawnPickUpLiners(ShieldRepairText);
							Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
						}else{
					   		Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
						}
					}else{
					   	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		return Returner;
	}

	/// <summary>
	/// The number missing is TempMaxRunners minus the escapes counted at entry, and zero or less
	/// means full with price 0. The price is for as many units as the player can afford. With
	/// BasePrice 20, 4 missing and 70 money, the loop accepts 1 to 3 and stops at 80, so 3 units
	/// cost 60.
	/// </summary>
	int EscapeRefillMethod(int BasePrice, int Returner){
		bool TheBuyerIshere = true;
		bool Full = false;
		ItemCanBuy = 0;
		int Potts = PlayerPrefs.GetInt("TempMaxRunners");
		int Cumulatives = (Potts-EscapesInInventory);
		if(Cumulatives <= 0){
			Returner = 0;
			Full = true;
			ItemCanBuy = 0;
		}else if(Cumulatives>0 && Full == false){
			if(PlayPurse.PlayerMoney>=(BasePrice*(Cumulatives))){
				Returner = BasePrice*(Cumulatives);
				ItemCanBuy = Cumulatives;
			}else if(PlayPurse.PlayerMoney>=(BasePrice) && PlayPurse.PlayerMoney <(BasePrice*(Cumulatives))){
				// Finds the largest count whose total the money still covers, stopping at the
				// first total it cannot.
				for(int i =1; i<=Cumulatives;i++){
					if(PlayPurse.PlayerMoney >= (BasePrice*(i))){
						ItemCanBuy = i;
						Returner = BasePrice*(i);
					}else{
						break;
					}
				}
			}else if(PlayPurse.PlayerMoney<(BasePrice)){
				// Not even one unit is affordable, so the price shows BasePrice while ItemCanBuy
				// stays 0, and a press fails because money is below the price.
				Returner = BasePrice;
			}
		}

		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(PlayPurse.PlayerMoney>=Returner){
						for(int k =0;k<ItemCanBuy;k++){
							Pinventory.InventoryAdderMethod(2);
						}
						PlayPurse.PlayerMoney -= Returner;
						Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
					}else{
					   	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// The number missing is MaxPotions minus the potions (id 0) currently held, read live each
	/// frame. Zero or less gives the 10000 sentinel, shown as "Full". Otherwise the same rule as
	/// the escape refill picks the most affordable units. A purchase adds that many potions, shows
	/// the refill text and deducts the total.
	/// </summary>
	int PotionRefillMethod(int BasePrice, int Returner){
		bool TheBuyerIshere = true;
		bool Full = false;
		ItemCanBuy = 0;
		int Potts = Inputter.gameObject.GetComponent<PotionHandlerScript>().MaxPotions;
		int Cumulatives = (Potts-Inputter.gameObject.GetComponent<PlayerInventory>().CheckHowManyOfId(0));
		if(Cumulatives <= 0){
			Returner = 10000;
			Full = true;
			ItemCanBuy = 0;
		}
		// Without CanUsePotion the item counts as full, and the price keeps whatever it had so
		// far.
		if(PlayerPrefs.GetInt("CanUsePotion")==0){
			Full = true;
		}else if(Cumulatives>0 && Full == false){
			if(PlayPurse.PlayerMoney>=(BasePrice*(Cumulatives))){
				Returner = BasePrice*(Cumulatives);
				ItemCanBuy = Cumulatives;
			}else if(PlayPurse.PlayerMoney >= (BasePrice) && PlayPurse.PlayerMoney <(BasePrice*(Cumulatives))){
				for(int i =1; i<=Cumulatives;i++){
					if(PlayPurse.PlayerMoney >= (BasePrice*(i))){
						ItemCanBuy = i;
						Returner = BasePrice*(i);
					}else{
						break;
					}
				}
			}else if(PlayPurse.PlayerMoney <(BasePrice)){
				Returner = BasePrice;
			}
		}

		if(Input.GetButtonDown("joystick button 2")||Input.GetButtonDown("joystick button 0")){
			if(LimitedAccept == false){
				LimitedAccept = true;
				if(Full==false){
					if(PlayPurse.PlayerMoney>=Returner){
						for(int k =0;k<ItemCanBuy;k++){
							Pinventory.InventoryAdderNoLetterMethod(0);
						}
						Trackington.SpawnPickUpLiners(PotionReplenishText);
						PlayPurse.PlayerMoney -= Returner;
						Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
					}else{
					   	Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
					}
				}else if(Full == TheBuyerIshere){

				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Decisions read the Price field, and PriceDisp is used only as the text; callers pass Price,
	/// so the two match. The 10000 and 15000 sentinels show "Full" and "Unavailable", and 0 shows
	/// "0" with "Unavailable". Any other price shows the item's description, in material index 1
	/// when it is more than the player's money.
	/// </summary>
	void StoreStringsFillerMethod(StoreItemsBuilderScript Item, int PriceDisp){
		if(Price == 10000){
			PriceStringText.text = "Full";
			PriceStringText.GetComponent<Renderer>().material = LettersMats[0];
			ItemNameText.text = "Unavailable";
			ItemLine1Text.text = string.Empty;
			ItemLine2Text.text = string.Empty;
			ItemLine3Text.text = string.Empty;
			ItemLine4Text.text = string.Empty;
		}else if(Price == 15000){
			PriceStringText.text = "Full";
			PriceStringText.GetComponent<Renderer>().material = LettersMats[0];

			ItemNameText.text = "Unavailable";
			ItemLine1Text.text = string.Empty;
			ItemLine2Text.text = string.Empty;
			ItemLine3Text.text = string.Empty;
			ItemLine4Text.text = string.Empty;
		}else{
			PriceStringText.text = PriceDisp.ToString();
			if(Price>PlayPurse.PlayerMoney){
				PriceStringText.GetComponent<Renderer>().material = LettersMats[1];
			}else{
				PriceStringText.GetComponent<Renderer>().material = LettersMats[0];
			}

			if(Price!=0){
				ItemNameText.text = Item.ItemName;
				ItemLine1Text.text = Item.ItemLine1;
				ItemLine2Text.text = Item.ItemLine2;
				ItemLine3Text.text = Item.ItemLine3;
				ItemLine4Text.text = Item.ItemLine4;
			}else{
				ItemNameText.text = "Unavailable";
				ItemLine1Text.text = string.Empty;
				ItemLine2Text.text = string.Empty;
				ItemLine3Text.text = string.Empty;
				ItemLine4Text.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Both input types run the same logic. Releasing a buy button frees LimitedAccept. Each
	/// direction is checked in turn, and the first one past 0.5 sets LimitedStick, so a diagonal
	/// push of X -0.8 and Y 0.7 selects only Left. Every move also clears LimitedAccept, so a newly
	/// selected item can be bought at once.
	/// </summary>
	void SelectionSwitcherMethod(ObjectSelections Up, ObjectSelections Down, ObjectSelections Left, ObjectSelections Right){
			switch(Inputter.CurrentInput){
		    case Explore_Movement.InputType.MouseAndKey:
			if(Input.GetButtonUp("joystick button 2")||Input.GetButtonUp("joystick button 0")){
				LimitedAccept = false;
			}
			if(Input.GetAxis("X axis")>= -0.5f && Input.GetAxis("X axis")<= 0.5f && Input.GetAxis("Y axis")>= -0.5f && Input.GetAxis("Y axis")<= 0.5f){
				LimitedStick = false;
			}
			if(Input.GetAxis("X axis")<-0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Left;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("X axis")>0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Right;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("Y axis")<-0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Down;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("Y axis")>0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Up;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			break;

		    case Explore_Movement.InputType.PcController:
			if(Input.GetButtonUp("joystick button 0")||Input.GetButtonUp("joystick button 2")){
				LimitedAccept = false;
			}
			if(Input.GetAxis("X axis")>= -0.5f && Input.GetAxis("X axis")<= 0.5f && Input.GetAxis("Y axis")>= -0.5f && Input.GetAxis("Y axis")<= 0.5f){
				LimitedStick = false;
			}
			if(Input.GetAxis("X axis")<-0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Left;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("X axis")>0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Right;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("Y axis")<-0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Down;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			if(Input.GetAxis("Y axis")>0.5f){
				if(LimitedStick == false){
					LimitedStick = true;
					CurrSelection = Up;
					Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
					LimitedAccept = false;
				}
			}
			break;
			}
	}
	/// <summary>
	/// Runs every Idle frame. It tints all items off and hides the price and description objects.
	/// </summary>
	void InactiveStoreItemsDisablerMethod(){
		PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
		PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
		HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
		ShieldRepairSprite.color = OffColorMethod(ShieldRepairSprite.color);
		ShieldUpgradeSprite.color = OffColorMethod(ShieldUpgradeSprite.color);
		MagicAnvilSprite.color = OffColorMethod(MagicAnvilSprite.color);
		SwordUpgradeSprite.color = OffColorMethod(SwordUpgradeSprite.color);
		SlingUpgradeSprite.color = OffColorMethod(SlingUpgradeSprite.color);
		HammerUpgradeSprite.color = OffColorMethod(HammerUpgradeSprite.color);
		
		Trackington.ObjectCheckDisabler(PriceCoin);
		Trackington.ObjectCheckDisabler(PlayerCoin);
		Trackington.ObjectCheckDisabler(PriceString);
		Trackington.ObjectCheckDisabler(ItemName);
		Trackington.ObjectCheckDisabler(ItemLine1);
		Trackington.ObjectCheckDisabler(ItemLine2);
		Trackington.ObjectCheckDisabler(ItemLine3);
		Trackington.ObjectCheckDisabler(ItemLine4);
	}
	/// <summary>
	/// Always returns OffSpriteColor.
	/// </summary>
	Color OffColorMethod(Color SpriteColor){
		if(SpriteColor != OffSpriteColor){
			SpriteColor = OffSpriteColor;
		}
		return SpriteColor;
	}
	/// <summary>
	/// Clears the 1.15 enlargement from every item, so only the current selection is enlarged
	/// afterwards.
	/// </summary>
	void AllNormalReSizer(){
		PotionReplenish.transform.localScale = Vector3.one;
		PotionUpgrade.transform.localScale = Vector3.one;
		HealthUpgrade.transform.localScale = Vector3.one;
		ShieldRepair.transform.localScale = Vector3.one;
		ShieldUpgrade.transform.localScale = Vector3.one;
		MagicAnvil.transform.localScale = Vector3.one;
		SwordUpgrade.transform.localScale = Vector3.one;
		SlingUpgrade.transform.localScale = Vector3.one;
		HammerUpgrade.transform.localScale = Vector3.one;
	}
	void SelectedObjectUpScaler(GameObject ToScale){
		ToScale.transform.localScale = new Vector3(1.15f,1.15f,1.15f);
	}

	/// <summary>
	/// In Idle, the shop opens when the player is in the trigger and CheckIfCanInteract allows it.
	/// In Active, button 1 or Escape closes it. Both input types behave the same.
	/// </summary>
	void StoreEnterAndQuitterMethod(){
		switch(CurrState){
		    case Staters.Idle:
		    	if(PlayerHere){
					switch(Inputter.CurrentInput){
		    		case Explore_Movement.InputType.MouseAndKey:
						if(Trackington.CheckIfCanInteract(Inputter)){
							StoreEnterM();
						}
		  			break;
		    		case Explore_Movement.InputType.PcController:
						if(Trackington.CheckIfCanInteract(Inputter)){
							StoreEnterM();
						}
		  			break;
		  			}
		  		}
		    break;
		    case Staters.Active:
		    	switch(Inputter.CurrentInput){
		    	case Explore_Movement.InputType.MouseAndKey:
		    	if(Input.GetButtonDown("joystick button 1")||Input.GetKeyDown(KeyCode.Escape)){
			    	StoreExitM();
		    	}
		    	break;
		    	case Explore_Movement.InputType.PcController:
		    	if(Input.GetButtonDown("joystick button 1")||Input.GetKeyDown(KeyCode.Escape)){
			    	StoreExitM();
		    	}

		    	break;
		    	}
		    break;
		    case Staters.StandBy:
		    break;
		}
	}

	/// <summary>
	/// Needs an object named "Main Camera" with a Character_Follow component. Closing points the
	/// camera back at the player, restores exploring and the HUD, stops the player's motion and
	/// sets the shop back to Idle.
	/// </summary>
	void StoreExitM(){	
		Character_Follow Follows = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		Follows.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		Follows.OtherToFollow = null;

		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
		HudAbler(true);
		Inputter.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Trackington.PlayOneShotOnSecondary(AuClips[1].Clip);
		AllNormalReSizer();
		CurrState = Staters.Idle;
	}
	void StoreEnterM(){
		// Set first because the Active branch of Update runs in this same frame. Without it, an
		// interact press on button 0 or 2 would also buy the selected item.
		LimitedAccept = true;

		// Counts refillables from the inventory cached on trigger entry.
		AmountOfRefillablesGetter(Pinventory);
		Character_Follow Follows = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		Follows.OtherToFollow = ObjectToCamera ;
		Follows.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		
		Inputter.InteractState = Explore_Movement.InteractingStates.Normal;
		Inputter.Over_State = Explore_Movement.Player_States.Interacting;
		// Faces the player right and stops them, so they stand still while the camera follows
		// ObjectToCamera.
		Inputter.right = true;
		Inputter.left = false;
		HudAbler(false);
		Inputter.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Trackington.PlayOneShotOnSecondary(AuClips[0].Clip);
		CurrState = Staters.Active;
	}

	/// <summary>
	/// Counts potions (id 0) and escapes (id 2) in separate passes over the same inventory list.
	/// </summary>
	void AmountOfRefillablesGetter(PlayerInventory Inventory){
		PotionsInInventory = 0;
		EscapesInInventory = 0;
		for(int i=0;i<Inventory.Inventory.Count;i++){
			if(Inventory.Inventory[i].ItemID == 0){
				PotionsInInventory++;
			}
		}
		for(int i=0;i<Inventory.Inventory.Count;i++){
			if(Inventory.Inventory[i].ItemID == 2){
				EscapesInInventory++;
			}
		}
	}
	/// <summary>
	/// Reads saved flags and swaps sold-out sprites. The flags SwordStaminaUpgrade1,
	/// HammerStunUpgrade and SlingshotReticuleUpgrade also mark their items sold. Before
	/// DefeatedMothQueen is set, the shield items and all three combat upgrades show as sold out.
	/// This runs at Start and after combat and shield purchases.
	/// </summary>
	void CheckForSoldOutsMethod(){
		if(PlayerPrefs.GetInt("SoldAllPotions")==1){
			SoldOutSpriteSetter(PotionUpgradeSprite);
		}
		if(PlayerPrefs.GetInt("SoldAllHealth")==1||PlayerPrefs.GetInt(HealthPref[HealthPref.Length-1])==1){
			SoldOutSpriteSetter(HealthUpgradeSprite);
		}
		if(PlayerPrefs.GetInt("DefeatedMothQueen")==0){
			SoldOutSpriteSetter(ShieldRepairSprite);
			SoldOutSpriteSetter(ShieldUpgradeSprite);
			SoldOutSpriteSetter(SwordUpgradeSprite);
			SoldOutSpriteSetter(HammerUpgradeSprite);
			SoldOutSpriteSetter(SlingUpgradeSprite);
		}else{
			if(PlayerPrefs.GetInt("CanUseShield4")==1){
				SoldOutSpriteSetter(ShieldUpgradeSprite);
			}
			if(PlayerPrefs.GetInt("SoldSwordUpgrade")==1||PlayerPrefs.GetInt("SwordStaminaUpgrade1")==1){
				SoldOutSpriteSetter(SwordUpgradeSprite);
			}
			if(PlayerPrefs.GetInt("SoldHammerUpgrade")==1||PlayerPrefs.GetInt("HammerStunUpgrade")==1){
				SoldOutSpriteSetter(HammerUpgradeSprite);
			}
			if(PlayerPrefs.GetInt("SoldSlingUpgrade")==1||PlayerPrefs.GetInt("SlingshotReticuleUpgrade")==1){
				SoldOutSpriteSetter(SlingUpgradeSprite);
			}
		}
	}
   /// <summary>
   /// The player object must carry all three GUI components, or this fails. They are hidden while
   /// the shop is open and shown again when it closes.
   /// </summary>
   void HudAbler(bool ToMake){
    GameObject ThePlayer = Inputter.gameObject;
    ThePlayer.GetComponent<GuiCharacterElements>().enabled = ToMake;
    ThePlayer.GetComponent<GuiCharacterElements2>().enabled = ToMake;
    ThePlayer.GetComponent<GuiCharacterElements3>().enabled = ToMake;
  }
}
