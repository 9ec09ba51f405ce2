/*
 * Keeps the player's list of carried items and runs the inventory menu: it builds a grid of
 * display slots from that list, draws it with Unity's immediate-mode GUI, moves a cursor through
 * the grid, switches between three tabs and applies the selected item. Update runs the slide-in
 * animation and reads input, and OnGUI draws the menu through MenuDisplayMethod. CurrentSlot,
 * CurrentInventoryTab and ItemIndex are shared between the two: OnGUI works out ItemIndex while
 * drawing, and Update's item-use handler reads it on the next frame. Opening the menu is expected
 * to go through BounceStarterM, which resets the cursor and starts the animation that Update
 * drives. Slots is rebuilt from Inventory once per opening and again after each use press, guarded
 * by CanDrawInv and ReSlotted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerInventory : MonoBehaviour {

    //JOURNAL TOGGLER
    public bool JournalLocked;

	//ASPECTS
	public List<ItemAspects> Inventory = new List<ItemAspects>();
	/// <summary>
	/// Display list read by the grid: one entry per distinct item ID, padded with empty ItemAspects
	/// up to MaxItemsPosible. NewReSlotterM rebuilds it, and tabs read it at offsets 0, 20 and 40.
	/// Inventory above holds one entry per copy carried, so two potions are two entries there but
	/// one slot here.
	/// </summary>
	public List<ItemAspects> Slots = new List<ItemAspects>();

	/// <summary>
	/// Columns and rows of the drawn grid. The cursor map in Update and the 20-per-tab offsets
	/// assume 5 columns by 4 rows.
	/// </summary>
	public int SlotsX;
	public int SlotsY;
	private int TabSlots;
    private int TotalSlots;
    public int SlotsTabs;
	public int AmountOfItems;
    public int MaxItemsPosible;

    public ItemDatabase ItemsDatabase;

	public Texture2D WhiteFilter;
	public Color FilterColor;

	public GUISkin BoxesSkin;

	public float WindowX;
	public float WindowY;
	public float WindowSizeX;
	public float WindowSizeY;

	public float BoxesAnchorX;
	public float BoxesAnchorY;
	public float BoxSizesX;
	public float BoxSizesY;
	public float BoxOffsetX;
	public float BoxOffsetY;
	public float HighlightedIconDiff;

	public Rect ItemNameRect;
	public Rect ItemTypeRect;
	public Rect ItemDescRect;

	public Rect ButtonsGuideRect;

    public Rect TabKeysGuideRect;
    public float KeysOffsetX;
    public float KeysOffsetY;

    public Rect TabButtGuideRect;
    public float ButtOffsetX;
    public float ButtOffsetY;

    public Rect CoinRect;
    public Rect MoneyRect;

    public float ItemDescriptionOffsetX;
	public float ItemDescriptionOffsetY;

	private string TabDrawCaller;

	/// <summary>
	/// Length limit for one description row. Descriptions up to three times this length are split
	/// into rows in ItemDataDraw.
	/// </summary>
	public int CharactersPerLine;

	public string ItemNameLine;
	public string ItemTypeLine;
	public string ItemDescLine1;
	public string ItemDescLine2;
	public string ItemDescLine3;

	int PotionsCounter;
	bool CheckedPotion;

	int RunnersCounter;
	bool CheckedRunner;

	public bool DisplayInventory;

    /// <summary>
    /// Mirrors the state of the sibling PauseMenuScript: Update sets it false while that script is
    /// enabled and true otherwise. After the bounce, navigation and tab switching only run while it
    /// is true.
    /// </summary>
    private bool CanMove;

	/// <summary>
	/// Decides which 20-entry block of Slots the grid shows: tab 1 starts at 0, tab 2 at 20, tab 3
	/// at 40.
	/// </summary>
	public InventorySlotTabs CurrentInventoryTab;
	/// <summary>
	/// Cursor position in the 5-by-4 grid. Positions are mapped to indexes 0 to 19 by the switches
	/// in ItemSelectFunction, HighlightedIconDrawMethod and SelectedSlotChangerMethod, not by
	/// casting the enum.
	/// </summary>
	public InventorySlots CurrentSlot;
    public int GuiDepther;

	public enum InventorySlotTabs{InventoryTab1,InventoryTab2,InventoryTab3}
	/// <summary>
	/// Values run from 0 for One to 18 for Nineteen, and Twenty is set to 20, so the numeric value
	/// of Twenty is not its grid position 19. Code that turns these into indexes has to go through
	/// the switches.
	/// </summary>
	public enum InventorySlots {One,Two,Three,Four,Five,
		Six,Seven,Eight,Nine,Ten,
		Eleven,Twelve,Thirteen,Fourteen,Fifteen,
		Sixteen,Seventeen,Eighteen,Nineteen,Twenty=20};


	public GUIStyle LettersStyle;

    int ScrWid;
    int ScreHei;
	/// <summary>
	/// Scale matrix built each Update and applied in OnGUI, so all menu rects are given in 1024 by
	/// 768 reference units.
	/// </summary>
	Matrix4x4 matrix;

    //STATS
    Explore_Movement ControlTyper;

    //BLACK SCREEN
    public MenuBlackScreenScript WhiteScreen;

    PlayerCardScript Carder;

	//SOUND BLOCK
	public AudioSource AuSource;
	/// <summary>
	/// Only element 0 is played, for every tab change and cursor move.
	/// </summary>
	public AudioClip[] InventorySounds;

	public bool CanDrawInv;

	//BOUNCE
	public bool Bounced;
	public AnimationCurve BounceCurve;
	/// <summary>
	/// Bounce parameters, filled in the inspector, with at least 14 entries. Index 0 and 1 hold the
	/// resting WindowX and BoxesAnchorX, 2 the start time, 3 the end time, 4 the duration, 5 the
	/// horizontal offset scaled by the curve, and 6 to 13 the resting x of each text and guide
	/// rect.
	/// </summary>
	public List <FloatsBuilder> BounceVals=new List<FloatsBuilder>();

    /// <summary>
    /// Slot index last worked out while drawing the grid. Update passes it to
    /// UseItemFromInventoryMethod, so a press acts on the cell chosen in the previous OnGUI pass.
    /// </summary>
    int ItemIndex;



	/// <summary>
	/// Stores the resting x positions from the inspector before any animation moves them, so Update
	/// and BounceStarterM can offset from fixed values. Indexes up to 13 are read, so BounceVals
	/// with fewer entries throws here.
	/// </summary>
	void Awake(){	

		BounceVals [0].ParamValue = WindowX;
		BounceVals [1].ParamValue = BoxesAnchorX;
		BounceVals [6].ParamValue = ItemNameRect.x;
		BounceVals [7].ParamValue = ItemTypeRect.x;
		BounceVals [8].ParamValue = ItemDescRect.x;
		BounceVals [9].ParamValue = ButtonsGuideRect.x;
        BounceVals[10].ParamValue = CoinRect.x;
        BounceVals[11].ParamValue = MoneyRect.x;
        BounceVals[12].ParamValue = TabKeysGuideRect.x;
        BounceVals[13].ParamValue = TabButtGuideRect.x;

        ItemsUser=new UsingItemFunctions ();

    }

    public List<Texture2D> ShieldTextures=new List<Texture2D>();

    /// <summary>
    /// Gives the first inventory entry with ID 43 the icon from ShieldTextures that matches the
    /// highest unlocked shield level stored in PlayerPrefs.
    /// </summary>
    public void ShieldActM()
    {
        int IndexToTake = 0;
        int CounTo = CheckHowManyOfId(43);

        if (CounTo > 0)
        {
            for (int i = 0; i < Inventory.Count; i++)
            {
                if(Inventory[i].ItemID==43)
                {


                    // Checks the keys CanUseShield1 to CanUseShield4 in order, so the last one set
                    // to 1 wins. For example, with levels 1 and 3 set, IndexToTake ends at 2. With
                    // none set it stays 0, and ShieldTextures needs at least four entries for
                    // level 4.
                    for (int j = 1; j < 5; j++)
                    {
                        if (PlayerPrefs.GetInt("CanUseShield" + j) == 1)
                        {
                            IndexToTake = j - 1;
                        }
                    }

                    Inventory[i].ItemIcon=ShieldTextures[IndexToTake];
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Helper that carries out item effects. It is replaced with a new instance when the bounce
    /// ends, and CheckItemUserM recreates it if it is null.
    /// </summary>
    public UsingItemFunctions ItemsUser=new UsingItemFunctions();
	// Use this for initialization
	void Start () {
		
        TabSlots = SlotsX * SlotsY;

        // Fills Slots with empty entries so the grid can index into it before the first rebuild
        // from Inventory.
        for (int i = 0; i < MaxItemsPosible; i++) {

            Slots.Add(new ItemAspects());
        }

		// Needs a GameObject tagged "Item Database" carrying an ItemDatabase. The lines below
		// expect Explore_Movement, PlayerPurseScript and PlayerCardScript on this same GameObject.
		ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();

		ControlTyper = this.GetComponent<Explore_Movement> ();

        Purse = this.GetComponent<PlayerPurseScript>();

        // Starts the coin animation that MoneyDrawMethod reads through DisplayCoin.
        StartCoroutine(CoinSpinRoutine());

        Carder = this.GetComponent<PlayerCardScript>();


	}
	
	// Update is called once per frame
	void Update () {

        ScrWid = Screen.width;
        ScreHei = Screen.height;

        float RefHei = 768;
        float RefWid = 1024f;

		// Scale factors are the real screen size over 1024 by 768. On 1920 by 1080 that is 1.875
		// horizontally and 1.40625 vertically.
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / RefWid, (float)Screen.height / RefHei, 1)); 

        // Flips CanMove only when it disagrees with the pause menu, which in effect sets it to the
        // opposite of the pause menu's enabled flag.
        if (this.GetComponent<PauseMenuScript>().enabled == true)
        {
            if (CanMove == true)
            {
                CanMove = !CanMove;
            }
        }
        else
        {
            if (CanMove == false)
            {
                CanMove = !CanMove;
            }
        }

		AmountOfItems = Inventory.Count;

		// While the bounce is running, the menu slides and only item use is read. Cursor and tab
		// input wait until Bounced is true.
		if (!Bounced)
		{
			if(Time.time<=BounceVals[3].ParamValue)
			{
				// percent goes from 0 at the start time to 1 at the end time. Each element is
				// placed at its resting x plus the offset times the curve. For example, with a
				// start of 10, a duration of 0.5 and Time.time at 10.25, percent is 0.5, and with
				// a resting x of 100, an offset of 50 and a curve value of 0.2, the x is 110.
				var percent = Mathf.InverseLerp(BounceVals[2].ParamValue, BounceVals[3].ParamValue, Time.time);

				WindowX=BounceVals[0].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
				BoxesAnchorX=BounceVals[1].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
				ItemNameRect.x=BounceVals[6].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
				ItemTypeRect.x=BounceVals[7].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
				ItemDescRect.x=BounceVals[8].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
				ButtonsGuideRect.x=BounceVals[9].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
                CoinRect.x=BounceVals[10].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
                MoneyRect.x=BounceVals[11].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
                TabKeysGuideRect.x=BounceVals[12].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));
                TabButtGuideRect.x=BounceVals[13].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(percent));

			}else {
				// Once the end time has passed, every element snaps back to its resting x and
				// Bounced latches true. This branch runs once per BounceStarterM call.
				WindowX=BounceVals[0].ParamValue;
				BoxesAnchorX=BounceVals[1].ParamValue;
				ItemNameRect.x=BounceVals[6].ParamValue;
				ItemTypeRect.x=BounceVals[7].ParamValue;
				ItemDescRect.x=BounceVals[8].ParamValue;
				ButtonsGuideRect.x=BounceVals[9].ParamValue;
                CoinRect.x=BounceVals[10].ParamValue;
                MoneyRect.x=BounceVals[11].ParamValue;
                TabKeysGuideRect.x=BounceVals[12].ParamValue;
                TabButtGuideRect.x=BounceVals[13].ParamValue;
				Bounced=true;
                ItemsUser=new UsingItemFunctions();
			}

            // During the slide the use button is still read, but no bounce-time guard on CanMove
            // applies here.
            if (DisplayInventory == true)
            {
                UseItemFromInventoryMethod(ItemIndex);
            }

        }
        else
        {
            // Neighbour table for the 5-by-4 grid; the arguments are Left, Right, Down, Up. Left
            // and right wrap within a row, and down and up step by five with wrap-around. For
            // example, One goes left to Five, down to Six and up to Sixteen, and Twenty goes right
            // to Sixteen and down to Five.
            if (DisplayInventory == true && CanMove==true)
            {
                UseItemFromInventoryMethod(ItemIndex);
                TabsSwitcherMethod();

                switch (CurrentSlot)
                {
                    case InventorySlots.One:
                        SlotSelectorMethod(InventorySlots.Five, InventorySlots.Two, InventorySlots.Six, InventorySlots.Sixteen);
                        break;
                    case InventorySlots.Two:
                        SlotSelectorMethod(InventorySlots.One, InventorySlots.Three, InventorySlots.Seven, InventorySlots.Seventeen);
                        break;
                    case InventorySlots.Three:
                        SlotSelectorMethod(InventorySlots.Two, InventorySlots.Four, InventorySlots.Eight, InventorySlots.Eighteen);
                        break;
                    case InventorySlots.Four:
                        SlotSelectorMethod(InventorySlots.Three, InventorySlots.Five, InventorySlots.Nine, InventorySlots.Nineteen);
                        break;
                    case InventorySlots.Five:
                        SlotSelectorMethod(InventorySlots.Four, InventorySlots.One, InventorySlots.Ten, InventorySlots.Twenty);
                        break;


                    case InventorySlots.Six:
                        SlotSelectorMethod(InventorySlots.Ten, InventorySlots.Seven, InventorySlots.Eleven, InventorySlots.One);
                        break;
                    case InventorySlots.Seven:
                        SlotSelectorMethod(InventorySlots.Six, InventorySlots.Eight, InventorySlots.Twelve, InventorySlots.Two);
                        break;
                    case InventorySlots.Eight:
                        SlotSelectorMethod(InventorySlots.Seven, InventorySlots.Nine, InventorySlots.Thirteen, InventorySlots.Three);
                        break;
                    case InventorySlots.Nine:
                        SlotSelectorMethod(InventorySlots.Eight, InventorySlots.Ten, InventorySlots.Fourteen, InventorySlots.Four);
                        break;
                    case InventorySlots.Ten:
                        SlotSelectorMethod(InventorySlots.Nine, InventorySlots.Six, InventorySlots.Fifteen, InventorySlots.Five);
                        break;


                    case InventorySlots.Eleven:
                        SlotSelectorMethod(InventorySlots.Fifteen, InventorySlots.Twelve, InventorySlots.Sixteen, InventorySlots.Six);
                        break;
                    case InventorySlots.Twelve:
                        SlotSelectorMethod(InventorySlots.Eleven, InventorySlots.Thirteen, InventorySlots.Seventeen, InventorySlots.Seven);
                        break;
                    case InventorySlots.Thirteen:
                        SlotSelectorMethod(InventorySlots.Twelve, InventorySlots.Fourteen, InventorySlots.Eighteen, InventorySlots.Eight);
                        break;
                    case InventorySlots.Fourteen:
                        SlotSelectorMethod(InventorySlots.Thirteen, InventorySlots.Fifteen, InventorySlots.Nineteen, InventorySlots.Nine);
                        break;
                    case InventorySlots.Fifteen:
                        SlotSelectorMethod(InventorySlots.Fourteen, InventorySlots.Eleven, InventorySlots.Twenty, InventorySlots.Ten);
                        break;


                    case InventorySlots.Sixteen:
                        SlotSelectorMethod(InventorySlots.Twenty, InventorySlots.Seventeen, InventorySlots.One, InventorySlots.Eleven);
                        break;
                    case InventorySlots.Seventeen:
                        SlotSelectorMethod(InventorySlots.Sixteen, InventorySlots.Eighteen, InventorySlots.Two, InventorySlots.Twelve);
                        break;
                    case InventorySlots.Eighteen:
                        SlotSelectorMethod(InventorySlots.Seventeen, InventorySlots.Nineteen, InventorySlots.Three, InventorySlots.Thirteen);
                        break;
                    case InventorySlots.Nineteen:
                        SlotSelectorMethod(InventorySlots.Eighteen, InventorySlots.Twenty, InventorySlots.Four, InventorySlots.Fourteen);
                        break;
                    case InventorySlots.Twenty:
                        SlotSelectorMethod(InventorySlots.Nineteen, InventorySlots.Sixteen, InventorySlots.Five, InventorySlots.Fifteen);
                        break;

                }
            }
        }


	}

    PlayerPurseScript Purse;

	void OnGUI(){
        bool TrueerThanTrue = true;


        // TrueerThanTrue is always true, so the two branches amount to menu hidden and menu shown.
        if (DisplayInventory!=TrueerThanTrue) {


            // While hidden, the backdrop screen is turned off unless the card script is drawing a
            // card that still needs it.
            if (WhiteScreen.enabled == true && Carder.CanDrawCard==false)
            {
                WhiteScreen.enabled = !WhiteScreen.enabled;
            }

		}
        else if(DisplayInventory==TrueerThanTrue)
        {
            GUI.depth=GuiDepther;
            GUI.skin = BoxesSkin;

            // Draws a full-screen tint with the identity matrix so it covers the real screen at
            // any resolution, then restores the colour and switches to the scaled matrix for
            // everything else.
            Color _color = GUI.color;
            GUI.color = FilterColor;
            GUI.matrix = Matrix4x4.identity;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
            GUI.color = _color;
            GUI.matrix = matrix;

            if (WhiteScreen.enabled == false)
            {
                WhiteScreen.enabled = !WhiteScreen.enabled;
            }
				MenuDisplayMethod();
		
		}

	}

	/// <summary>
	/// Opens the menu animation: puts the cursor on the first cell, clears Bounced so Update runs
	/// the slide, and refreshes the shield icon.
	/// </summary>
	public void BounceStarterM (){

		CurrentSlot = InventorySlots.One;
		Bounced = false;
		// End time is the start plus the duration in index 4. For example, starting at 12.0 with a
		// duration of 0.4 ends at 12.4.
		BounceVals[2].ParamValue=Time.time;
		BounceVals[3].ParamValue=BounceVals[2].ParamValue+BounceVals[4].ParamValue;

		
		// Places elements at the curve's value for 0 so the first frame matches where Update's
		// interpolation begins. TabKeysGuideRect and TabButtGuideRect are not set here; Update
		// sets them on its next frame.
		WindowX = BounceVals[0].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
		BoxesAnchorX = BounceVals[1].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
		ItemNameRect.x = BounceVals[6].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
		ItemTypeRect.x = BounceVals[7].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
		ItemDescRect.x = BounceVals[8].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
		ButtonsGuideRect.x = BounceVals[9].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
        CoinRect.x = BounceVals[10].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));
        MoneyRect.x = BounceVals[11].ParamValue+(BounceVals[5].ParamValue*BounceCurve.Evaluate(0));

        ShieldActM();
	}

    void ShieldIconActM()
    {
        if(CheckIfInventoryContains(43)==true)
        {
        }
    }

	/// <summary>
	/// Calls SpawnPickIfCan on the database with the ID, then appends the compendium entry. Adding
	/// the same ID again appends another entry, which is how counts above one arise.
	/// </summary>
	public void InventoryAdderMethod(int IdToAdd)
	{
        ItemsDatabase.SpawnPickIfCan(IdToAdd);
        Inventory.Add (ItemsDatabase.ItemsCompendium [IdToAdd]);      
	}

    /// <summary>
    /// Same append as InventoryAdderMethod but without the SpawnPickIfCan call.
    /// </summary>
    public void InventoryAdderNoLetterMethod(int IdToAdd)
    {
        Inventory.Add(ItemsDatabase.ItemsCompendium[IdToAdd]);
    }




    /// <summary>
    /// Only calls SpawnPickIfCan with ID 2; nothing is added to Inventory here.
    /// </summary>
    public void CallFullPotions()
    {

        ItemsDatabase.SpawnPickIfCan(2);
    }

    /// <summary>
    /// The Counter argument is overwritten with 0, so the value passed in has no effect. The result
    /// is the number of entries of that type, copies included.
    /// </summary>
    public int CheckHowManyOfType(ItemAspects.ItemType Type, int Counter)
    {
        Counter = 0;
        for (int i = 0; i < Inventory.Count; i++)
        {
            if (Inventory[i].TypeOfItem == Type)
            {
                Counter++;
            }
        }

        return Counter;
    }

    /// <summary>
    /// Counts copies of one ID; 0 when the ID is absent. The draw code uses this for the number
    /// shown on each icon.
    /// </summary>
    public int CheckHowManyOfId(int Id)
    {
        int NumberToGive=0;

	    for (int i = 0; i < Inventory.Count; i++)
	    {
	    	if (Inventory[i].ItemID == Id)
	    	{
                NumberToGive++;
            }
        }
        return NumberToGive;
    }

    public bool CheckIfInventoryContains(int Id)
    {
        bool ItsTrue = false;

        for (int i = 0; i < Inventory.Count; i++)
        {
            if (Inventory[i].ItemID == Id)
            {
                ItsTrue = true;
                break;
            }
        }

        return ItsTrue;
    }

    /// <summary>
    /// Removes one copy, the first matching entry, and does nothing if the ID is absent.
    /// </summary>
    public void RemoveItem(int Id)
    {

        for (int i = 0; i < Inventory.Count; i++)
        {
            if (Inventory[i].ItemID == Id)
            {
                Inventory.Remove(Inventory[i]);
                break;
            }
        }

    }

    public bool CheckIfInvContainsType(ItemAspects.ItemType TypeToCheck)
    {
        bool TypeInInVFound=false;
        for (int i = 0; i < Inventory.Count; i++)
        {
            if(Inventory[i].TypeOfItem==TypeToCheck)
            {
                TypeInInVFound = true;
                break;
            }
        }

        return TypeInInVFound;
    }

    /// <summary>
    /// Returns 0 both when nothing matches and when the first match has ID 0, so callers must check
    /// CheckIfInvContainsType first to tell these apart.
    /// </summary>
    public int GetIdOfFirstType(ItemAspects.ItemType TypeToCheck)
    {
        int IdToGive = 0;
        for (int i = 0; i < Inventory.Count; i++)
        {
            if(Inventory[i].TypeOfItem==TypeToCheck)
            {
                IdToGive= Inventory[i].ItemID;
                break;
            }
        }
        return IdToGive;
    }

    /// <summary>
    /// Applies the small potion effect when health is below maximum and reports whether it did.
    /// Unlike the ID 0 case in UseItemFromInventoryMethod, it does not remove an item from
    /// Inventory.
    /// </summary>
    public bool OverPotionUseM()
    {
        bool ItsTrue = false;

        if(this.GetComponent<PlayerHeatlhScript>().CurrentHealth<this.GetComponent<PlayerHeatlhScript>().MaxHealth)
        {
            
            CheckItemUserM();
            ItemsUser.SmallPotionUseFuntion();
            ItsTrue = true;
        }
        return ItsTrue;
    }



    void CheckItemUserM() {
        if (ItemsUser == null)
        {

            ItemsUser = new UsingItemFunctions();
        }


    }


    /// <summary>
    /// Runs on a use press: reads the slot at CurrenSlotsItem and applies its effect by type and
    /// ID. Most consumables have a condition that must hold, and each applied one removes one copy
    /// from Inventory. The press also triggers a rebuild of Slots on the next draw.
    /// </summary>
    void UseItemFromInventoryMethod(int CurrenSlotsItem) {

		
        bool ButtonIsPressed = false;

        // The mouse-and-keyboard mode listens to the Input Manager button "joystick button 2" and
        // the controller mode to "joystick button 0". Any other input type never sets the flag.
        switch (ControlTyper.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetButtonDown("joystick button 2"))
                {
                    ButtonIsPressed = true;
                }
                break;
            case Explore_Movement.InputType.PcController:

                if (Input.GetButtonDown("joystick button 0"))
                {
                    ButtonIsPressed = true;
                }
                break;
        }



        if (ButtonIsPressed)
        {

            CheckItemUserM();

			// Setting this together with clearing ReSlotted at the end makes NewSlotsSetterM
			// rebuild Slots on the next OnGUI, so removed items disappear from the grid.
			CanDrawInv=true;

			// Indexes at or above TempInvSize, the Inventory count at the last rebuild, are
			// ignored.
			if (CurrenSlotsItem < TempInvSize) {
				// CHECK IF EMPTY

				ItemAspects ItemToUse = Slots [CurrenSlotsItem];

				// Empty padding slots are skipped by their empty name.
				if (ItemToUse.ItemName != string.Empty) {
					switch (ItemToUse.TypeOfItem) {

					case ItemAspects.ItemType.Consumable:
						switch (ItemToUse.ItemID) {
						case 0:
                            // ID 0 is only used up when health is below maximum; at full health
                            // the press does nothing.
                            if (this.GetComponent<PlayerHeatlhScript>().CurrentHealth < this.GetComponent<PlayerHeatlhScript>().MaxHealth)
                            { 
                                ItemsUser.SmallPotionUseFuntion ();
                                RemoveItem(0);
							}
							break;
						case 2:
							// ID 2 is refused while in water. When used, it also closes the menu
							// and turns off the backdrop screen at once.
							if (ControlTyper.InWater == false) {

                                RemoveItem(2);
								ItemsUser.EscapeItemInventoryUse ();
								DisplayInventory = false;
                                    WhiteScreen.enabled = false;
							}
							break;
                            case 44:
                                PlayerShieldScr TempShienl = this.GetComponent<Explore_Movement>().Shielder;
                                // ID 44 needs shield durability below its maximum; ID 60 needs the
                                // Poisoned status and ID 63 needs Burnt, and both then apply the
                                // same panacea effect.
                                if (TempShienl.ShieldDuability < TempShienl.ShieldMaxDura)
                                {
                                    ItemsUser.MagicAnvilUseM();
                                    RemoveItem(44);
                                }
                                 break;
                            case 60:
                                if(this.GetComponent<PlayerHeatlhScript>().CurrStatus==PlayerHeatlhScript.Statuses.Poisoned)
                                {
                                    ItemsUser.PanaceaUseFuntion();
                                    RemoveItem(60);
                                }
                                break;

                        case 63:
                                if (this.GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Burnt)
                                {
                                    ItemsUser.PanaceaUseFuntion();
                                    RemoveItem(63);
                                }
                                break;
						}
						break;

						// IDs 4 and 62 are applied without being removed, so they can be used
						// again. Other important-item IDs do nothing.
						case ItemAspects.ItemType.ImportantItem:
						switch (ItemToUse.ItemID) {
						case 4:
                            ItemsUser.UseEmployeeCardM(this.gameObject);
                            break;

                            case 62:
                                    ItemsUser.UseJournalCardM(this.gameObject);
                                   break;
						}
						break;

                        // Cocktails and salsas are always used up, return the player to the
                        // Exploring state and close the menu. Chillies are used up but leave the
                        // menu open.
                        case ItemAspects.ItemType.Cocktail:

                            ItemsUser.DrinkThatDrinkM(ItemToUse.ItemID);
                            RemoveItem(ItemToUse.ItemID);
                            this.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                            DisplayInventory = false;

                            break;
                        case ItemAspects.ItemType.Chilli:

                            ItemsUser.EatThatChilliM(ItemToUse.ItemID);
                            RemoveItem(ItemToUse.ItemID);
                            break;

                        case ItemAspects.ItemType.Salsa:

                            ItemsUser.ThrowThatSalsaM(ItemToUse.ItemID);
                            RemoveItem(ItemToUse.ItemID);
                            this.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                            DisplayInventory = false;

                            break;
                    }
                    
                }

			}
            ReSlotted = false;
        }
    }
    /// <summary>
    /// True once Slots has been rebuilt for the current opening. Clearing it requests one more
    /// rebuild.
    /// </summary>
    public bool ReSlotted;

    void SlotsSetterMethod() {
        NewSlotsSetterM();
    }

    /// <summary>
    /// Rebuilds Slots at most once while CanDrawInv stays true. When CanDrawInv is false, the flag
    /// is reset so the next time it turns true a rebuild happens again.
    /// </summary>
    void NewSlotsSetterM() {

        if (CanDrawInv == false) {
            ReSlotted = false;
        }else if(ReSlotted==false)
        {
            NewReSlotterM();
            ReSlotted = true;
        }else {
            return;
        }


    }

    void AfterSortSetterM()
    {

    }

    List<int> IDs = new List<int>();

    List<int> IdsArray = new List<int>();
    List<int> IdsAmounters = new List<int>();

    /// <summary>
    /// Rebuilds Slots from Inventory: one copy of each distinct held ID, in a fixed order, then
    /// padding. IdsArray holds the chosen IDs and IdsAmounters holds the matching copy counts at
    /// the same positions.
    /// </summary>
    void NewReSlotterM()
    {

        Slots.Clear();
                
        IdsArray.Clear();
        IdsAmounters.Clear();


        // These IDs are queued first so they take the first cells of tab 1 in this order. The loop
        // below adds every other held ID in ascending order and skips the ones already listed.
        CheckAndAddIdToSubs(0);
        CheckAndAddIdToSubs(62);
        CheckAndAddIdToSubs(4);
        CheckAndAddIdToSubs(42);
        CheckAndAddIdToSubs(5);
        CheckAndAddIdToSubs(43);

        // Starts at 1 because ID 0 is already handled above. IDs at or beyond the compendium count
        // are never shown.
        for (int i = 1; i < ItemsDatabase.ItemsCompendium.Count; i++)
        {
            CheckAndAddIdToSubs(i);
        }

        if (IdsArray.Count > 0)
        {
            for (int i = 0; i < IdsArray.Count; i++)
            {
                Slots.Add(new ItemAspects(ItemsDatabase.ItemsCompendium[IdsArray[i]]));
                // Each slot is a new ItemAspects built from the compendium entry. The shield entry
                // gets the same PlayerPrefs-based icon choice as ShieldActM.
                if(IdsArray[i]==43)
                {
                            int IndexToTake = 0;


                            for (int j = 1; j < 5; j++)
                            {
                                if (PlayerPrefs.GetInt("CanUseShield" + j) == 1)
                                {
                                    IndexToTake = j - 1;
                                }
                            }

                    Slots[Slots.Count - 1].ItemIcon = ShieldTextures[IndexToTake];
                }
            }


        }

        // Pads only when the count is below MaxItemsPosible minus 1, and then up to exactly
        // MaxItemsPosible. For example, with a maximum of 60 and 7 distinct items, 53 blanks are
        // added. With 59 already present, none are added.
        if (Slots.Count < MaxItemsPosible-1)
        {
            int Diff = MaxItemsPosible - Slots.Count;
            for (int i = 0; i < Diff; i++)
            {
                Slots.Add(new ItemAspects());
            }
        }
        // Stored for the bound check in UseItemFromInventoryMethod. This is the number of
        // Inventory entries, copies included, not the number of filled slots.
        TempInvSize = Inventory.Count;
    }
    /// <summary>
    /// Appends CheckId to IdsArray, along with its copy count, only if Inventory holds it and it is
    /// not already listed, so calling it twice for one ID adds it once.
    /// </summary>
    void CheckAndAddIdToSubs(int CheckId)
    {
        bool ItAlreadyExists = false;
        bool CanSpawn = false;

        if(CheckIfInventoryContains(CheckId)==true)
        {
            CanSpawn = true;
        }

        if (CanSpawn == true)
        {
            if (IdsArray.Count > 0)
            {

                for (int i = 0; i < IdsArray.Count; i++)
                {
                    if (IdsArray[i] == CheckId)
                    {
                        ItAlreadyExists = true;

                        break;
                    }
                }

            }

            if (ItAlreadyExists == false)
            {
                IdsArray.Add(CheckId);
                IdsAmounters.Add(CheckHowManyOfId(CheckId));
            }
        }
    }

    void OldSlotsSetterM()
    {

        if (CanDrawInv == true)
        {

        }
        
    }

    int DrawCounterDiff;
    int TempInvSize;
    bool AddedItem;
    int differ;

	/// <summary>
	/// Per GUI pass: rebuild Slots if requested, then draw the window, input guide and money, then
	/// for each cell the slot box followed by the icon.
	/// </summary>
	void MenuDisplayMethod() {
        SlotsSetterMethod();
		TabDrawMethod ();
		ButtonsGuideDrawMethod();
        MoneyDrawMethod();

		int ReferToIndex=0;

		for (int i = 0; i < SlotsY; i++) {
			for (int j = 0; j < SlotsX; j++) {

				// ItemSelectFunction only updates its result when the loop reaches the cursor
				// cell, so cells before it get the value left from the previous pass. ItemDataDraw
				// then draws the item text for that index at fixed rects once per cell.
				ItemIndex=ItemSelectFunction(CurrentInventoryTab,ReferToIndex);

				ItemDataDraw(ItemIndex);

				// Cell position is the anchor plus column times BoxOffsetX and row times
				// BoxOffsetY. For example, with an anchor x of 100 and an offset of 60, column 3
				// sits at x 280.
				Rect DrawPosition = new Rect (BoxesAnchorX + (j * BoxOffsetX), BoxesAnchorY + (i * BoxOffsetY), BoxSizesX, BoxSizesY);
			
				switch (CurrentInventoryTab) {
				case InventorySlotTabs.InventoryTab1:

                    SelectedSlotChangerMethod(DrawPosition, ReferToIndex);

                    HighlightedIconDrawMethod (ReferToIndex, InventorySlotTabs.InventoryTab1,DrawPosition);
					ReferToIndex++;

					break;

				case InventorySlotTabs.InventoryTab2:
                        SelectedSlotChangerMethod(DrawPosition, ReferToIndex);

                        HighlightedIconDrawMethod (ReferToIndex, InventorySlotTabs.InventoryTab2,DrawPosition);
					ReferToIndex++;
					break;
					
				case InventorySlotTabs.InventoryTab3:
                        SelectedSlotChangerMethod(DrawPosition, ReferToIndex);

                        HighlightedIconDrawMethod (ReferToIndex, InventorySlotTabs.InventoryTab3,DrawPosition);
					ReferToIndex++;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the window background by tab from custom styles 2, 3 and 4 of BoxesSkin, so the skin
	/// needs at least five custom styles.
	/// </summary>
	void TabDrawMethod() {

		switch (CurrentInventoryTab) {
		case InventorySlotTabs.InventoryTab1:
			TabDrawCaller = BoxesSkin.customStyles [2].name;
			break;
		case InventorySlotTabs.InventoryTab2:
			TabDrawCaller = BoxesSkin.customStyles [3].name;
			break;
		case InventorySlotTabs.InventoryTab3:
			TabDrawCaller = BoxesSkin.customStyles [4].name;
			break;
		}

		GUI.Box (new Rect (WindowX, WindowY, WindowSizeX, WindowSizeY), string.Empty, BoxesSkin.GetStyle (TabDrawCaller));


	}

    int TabAdder;
    int HighlightedIcon;
	/// <summary>
	/// Draws the icon for grid cell CurrentSelection of CurrentTab, highlighted if it is the cursor
	/// cell. HighlightedIcon is set to TabAdder plus the cursor position when the loop reaches that
	/// cell and keeps its last value otherwise.
	/// </summary>
	void HighlightedIconDrawMethod(int CurrentSelection, InventorySlotTabs CurrentTab, Rect PosRect) {

		switch(CurrentTab){
		case InventorySlotTabs.InventoryTab1:
			TabAdder = 0;
			break;
		case InventorySlotTabs.InventoryTab2:
			TabAdder = 20;
			break;
		case InventorySlotTabs.InventoryTab3:
			TabAdder = 40;
			break;

		}

		switch (CurrentSlot) {
		case InventorySlots.One:
			if (CurrentSelection == 0) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Two:
			if (CurrentSelection == 1) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Three:
			if (CurrentSelection == 2) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Four:
			if (CurrentSelection == 3) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Five:
			if (CurrentSelection == 4) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Six:
			if (CurrentSelection == 5) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Seven:
			if (CurrentSelection == 6) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Eight:
			if (CurrentSelection == 7) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Nine:
			if (CurrentSelection == 8) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Ten:
			if (CurrentSelection == 9) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Eleven:
			if (CurrentSelection == 10) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Twelve:
			if (CurrentSelection == 11) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Thirteen:
			if (CurrentSelection == 12) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Fourteen:
			if (CurrentSelection == 13) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Fifteen:
			if (CurrentSelection == 14) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Sixteen:
			if (CurrentSelection == 15) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Seventeen:
			if (CurrentSelection == 16) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Eighteen:
			if (CurrentSelection == 17) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Nineteen:
			if (CurrentSelection == 18) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		case InventorySlots.Twenty:
			if (CurrentSelection == 19) {
				HighlightedIcon = TabAdder + CurrentSelection;
			}
			break;
		}

		// A cell is drawn highlighted when its tab index equals HighlightedIcon, and normally
		// otherwise. Cells whose slot has a null icon draw nothing over the box. For example, on
		// tab 2 with the cursor on Three, cell 2 draws Slots[22] highlighted and cell 5 draws
		// Slots[25] normally.
		switch (CurrentTab) {
		case InventorySlotTabs.InventoryTab1:

			// Reading Slots at CurrentSelection plus TabAdder needs at least TabAdder plus 20
			// entries, so tab 3 needs 60 slots or the index throws.
			if (Slots [HighlightedIcon].ItemID != 99999) {

                if (CurrentSelection == HighlightedIcon)
                {

                    if (Slots[CurrentSelection].ItemIcon != null)
                    {

                        ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon, Slots[HighlightedIcon].ItemID);
                    }
                }
                else if (Slots [HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                    ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
				} 

			} else if (Slots [HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
			}

			break;

		case InventorySlotTabs.InventoryTab2:

			if (Slots [HighlightedIcon].ItemID != 99999) {

				if (CurrentSelection + 20 == HighlightedIcon) {

                    if (Slots[CurrentSelection + 20].ItemIcon != null)
                    {

                        ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon, Slots[HighlightedIcon].ItemID);
                    }
				} else if (Slots [HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                    ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
				} 

			} else if (Slots [HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
			}

			break;

		case InventorySlotTabs.InventoryTab3:

			if (Slots [HighlightedIcon].ItemID != 99999) {

				if (CurrentSelection + 40 == HighlightedIcon) {

                        if (Slots[CurrentSelection + 40].ItemIcon != null)
                        {


                            ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon, Slots[HighlightedIcon].ItemID);
                        }
					} else if (Slots [HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                        ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
				} 

			} else if (Slots [HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection+TabAdder].ItemIcon != null) {
                ItemDrawSelectMethod (false, PosRect, Slots[CurrentSelection+TabAdder].ItemIcon, Slots[CurrentSelection+TabAdder].ItemID);
			}

			break;
		}


	}

	/// <summary>
	/// Draws the control hints for the current input mode. ControlTyper is fetched again if it is
	/// missing, because OnGUI can run before Start has set it.
	/// </summary>
	void ButtonsGuideDrawMethod() {

		if (ControlTyper == null) {
			ControlTyper = this.GetComponent<Explore_Movement> ();
		}

		switch (ControlTyper.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:
			GUI.Box (ButtonsGuideRect, string.Empty, BoxesSkin.GetStyle ("Inv Buttons 2"));
			switch (CurrentInventoryTab) {
			
			// The three number-key hints are stacked KeysOffsetY apart, and the hint for the
			// active tab is shifted right by KeysOffsetX to mark it.
			case InventorySlotTabs.InventoryTab1:
                    GUI.Box(new Rect(TabKeysGuideRect.x+KeysOffsetX, TabKeysGuideRect.y, TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 1"));
                    GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y+KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 2"));
                    GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y+(KeysOffsetY*2), TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 3"));
                    break;

			case InventorySlotTabs.InventoryTab2:
                    GUI.Box(TabKeysGuideRect, string.Empty, BoxesSkin.GetStyle("Number 1"));
                    GUI.Box(new Rect(TabKeysGuideRect.x+KeysOffsetX, TabKeysGuideRect.y+KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 2"));
                    GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y+(KeysOffsetY*2), TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 3"));
                    break;
					
			case InventorySlotTabs.InventoryTab3:
                    GUI.Box(TabKeysGuideRect, string.Empty, BoxesSkin.GetStyle("Number 1"));
                    GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y+KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 2"));
                    GUI.Box(new Rect(TabKeysGuideRect.x+KeysOffsetX, TabKeysGuideRect.y+(KeysOffsetY*2), TabKeysGuideRect.width, TabKeysGuideRect.height), string.Empty, BoxesSkin.GetStyle("Number 3"));
                    break;
			}
			break;

		// Controller mode shows the bumper hints; the second is offset by ButtOffsetX and
		// ButtOffsetY from TabButtGuideRect.
		case Explore_Movement.InputType.PcController:
			GUI.Box (ButtonsGuideRect, string.Empty, BoxesSkin.GetStyle ("Inv Buttons"));
                GUI.Box(TabButtGuideRect, string.Empty, BoxesSkin.GetStyle("Left Bump"));
                GUI.Box(new Rect(TabButtGuideRect.x+ButtOffsetX, TabButtGuideRect.y+ButtOffsetY, TabButtGuideRect.width, TabButtGuideRect.height), string.Empty, BoxesSkin.GetStyle("Right Bump"));
			break;
		}
	}

    int TempIconCounter;
	public float AmountDiffX;
	public float AmountDiffY;


	public float HighDiffX;
	public float HighDiffY;
	public float HighSizeDiffX;
	public float HighSizeDiffY;
	public float NorDiffX;
	public float NorDiffY;
    public float NorSizeDiffX;
    public float NorSizeDiffY;
    Color Coldert;
    /// <summary>
    /// Pixel distance of the black outline copies drawn around the item count.
    /// </summary>
    int CounterBorderOffset = 2;

    /// <summary>
    /// Draws an icon with the normal or highlighted position and size deltas added to the cell
    /// rect. If more than one copy of Idder is held, it draws the count on top.
    /// </summary>
    void ItemDrawSelectMethod(bool Highlighted, Rect DrawPos, Texture2D Icon, int Idder) {
        TempIconCounter = 0;
        if (Highlighted == false) {
            GUI.DrawTexture(new Rect(DrawPos.x+NorDiffX, DrawPos.y+NorDiffY, DrawPos.width+NorSizeDiffX, DrawPos.height+NorSizeDiffY), Icon);
        } else if (Highlighted == true) {
            GUI.DrawTexture(new Rect(DrawPos.x+HighDiffX, DrawPos.y+HighDiffY, DrawPos.width+HighSizeDiffX, DrawPos.height+HighSizeDiffY), Icon);
        }

        if (CheckHowManyOfId(Idder)>1)
        {
            TempIconCounter = CheckHowManyOfId(Idder);

            // The count is drawn four times in black, shifted 2 units left, right, up and down,
            // then once in the original colour in the centre, giving it an outline.
            Coldert = GUI.color;
            GUI.color = Color.black;
            GUI.Label(new Rect(DrawPos.x + AmountDiffX+ CounterBorderOffset, DrawPos.y + AmountDiffY, 1f, 1f), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
            GUI.Label(new Rect(DrawPos.x + AmountDiffX- CounterBorderOffset, DrawPos.y + AmountDiffY, 1f, 1f),TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
            GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY+ CounterBorderOffset, 1f, 1f), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
            GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY- CounterBorderOffset, 1f, 1f), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
            GUI.color = Coldert;

            GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY, 1f, 1f), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
        }
    }

	/// <summary>
	/// Older overload without an ID. It picks the count by texture name, reading PotionsCounter for
	/// "Potion" and RunnersCounter for "Run Away", and draws it with no outline.
	/// </summary>
	void ItemDrawSelectMethod(bool Highlighted, Rect DrawPos, Texture2D Icon) {

		if (Highlighted == false) {
            GUI.DrawTexture(new Rect(DrawPos.x + NorDiffX, DrawPos.y + NorDiffY, DrawPos.width + NorSizeDiffX, DrawPos.height + NorSizeDiffY), Icon);
		} else if (Highlighted==true) {
            GUI.DrawTexture(new Rect(DrawPos.x + HighDiffX, DrawPos.y + HighDiffY, DrawPos.width + HighSizeDiffX, DrawPos.height + HighSizeDiffY), Icon);
        }

		if (Icon.name == "Potion" || Icon.name == "Run Away") {

			switch (Icon.name) {
			case "Potion":

				TempIconCounter = PotionsCounter;

				break;

			case "Run Away":

				TempIconCounter = RunnersCounter;

				break;
			}

            GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY, 1f, 1f), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
		}
	}

	int ModToTab;
    int TabSlotter;
    /// <summary>
    /// Returns the index into Slots for the cursor cell: the tab offset 0, 20 or 40 plus the cursor
    /// position. The CurrentTab argument is not read; the field CurrentInventoryTab decides the
    /// offset.
    /// </summary>
    int ItemSelectFunction(InventorySlotTabs CurrentTab, int CurrentSelection) {

		switch (CurrentInventoryTab) {
		case InventorySlotTabs.InventoryTab1:
			ModToTab=0;
			break;
		case InventorySlotTabs.InventoryTab2:
			ModToTab=20;
			break;
		case InventorySlotTabs.InventoryTab3:
			ModToTab=40;
			break;
		}

		switch (CurrentSlot) {
		case InventorySlots.One:
			if (CurrentSelection == 0) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Two:
			if (CurrentSelection == 1) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Three:
			if (CurrentSelection == 2) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Four:
			if (CurrentSelection == 3) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Five:
			if (CurrentSelection == 4) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Six:
			if (CurrentSelection == 5) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Seven:
			if (CurrentSelection == 6) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Eight:
			if (CurrentSelection == 7) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Nine:
			if (CurrentSelection == 8) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Ten:
			if (CurrentSelection == 9) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Eleven:
			if (CurrentSelection == 10) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Twelve:
			if (CurrentSelection == 11) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Thirteen:
			if (CurrentSelection == 12) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Fourteen:
			if (CurrentSelection == 13) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Fifteen:
			if (CurrentSelection == 14) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Sixteen:
			if (CurrentSelection == 15) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Seventeen:
			if (CurrentSelection == 16) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Eighteen:
			if (CurrentSelection == 17) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Nineteen:
			if (CurrentSelection == 18) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		case InventorySlots.Twenty:
			if (CurrentSelection == 19) {
				TabSlotter = ModToTab + CurrentSelection;
			}
			break;
		}

		return TabSlotter;
	}

	/// <summary>
	/// Fills and draws the name, type and three description rows for Slots[CurrentItem]. For a slot
	/// whose ID is 99999 it only clears the stored strings and draws nothing.
	/// </summary>
	void ItemDataDraw(int CurrentItem) {
		
		if (Slots [CurrentItem].ItemID != 99999) {

			ItemAspects Slotie = Slots [CurrentItem];

            // IDs 5 and 60 show fixed names instead of their ItemName.
            if(Slotie.ItemID==5)
            {
                ItemNameLine = "Bella & Handy";
            }else if(Slotie.ItemID==60)
            {
                ItemNameLine = "Antidote";
            }else
            {
                ItemNameLine = Slotie.ItemName;
            }

            if (Slotie.ItemID == 43)
            {
                    ItemTypeLine = "Important Item";
                    ItemDescLine1 = string.Empty;
                    ItemDescLine2 = string.Empty;
                    ItemDescLine3 = string.Empty;

                     // The shield entry builds its text from the live PlayerShieldScr. Each tier
                     // check overrides the one before, so a maximum durability of 95 gives "Super
                     // Shield", and below 30 the first row stays empty.
                     PlayerShieldScr ShiSCripter = ControlTyper.PlayerShield.GetComponent<PlayerShieldScr>();

                    if (ShiSCripter.ShieldMaxDura >= 30)
                    {

                        ItemDescLine1 = "Basic Shield";
                    }
                    if (ShiSCripter.ShieldMaxDura >= 60)
                    {
                        ItemDescLine1 = "Sturdy Shield";
                    }
                    if (ShiSCripter.ShieldMaxDura >= 90)
                    {
                        ItemDescLine1 = "Super Shield";
                    }
                    if (ShiSCripter.ShieldMaxDura >= 120)
                    {
                        ItemDescLine1 = "Legendary Shield";
                    }

                    // Negative durability is shown as 0.
                    if (ShiSCripter.ShieldDuability >= 0)
                    {
                        ItemDescLine2 = "Shield Endurance " + ShiSCripter.ShieldDuability + " / " + ShiSCripter.ShieldMaxDura;
                    }else
                    {
                        ItemDescLine2 = "Shield Endurance " + 0 + " / " + ShiSCripter.ShieldMaxDura;
                    }

                    // The condition is chosen by thirds of the maximum: above two thirds, from one
                    // third to below two thirds, above 0 to below one third, and 0 or less. A
                    // durability exactly at two thirds matches no branch and keeps the default set
                    // on this line.
                    PlayerShieldScr.ShieldStates GotState = PlayerShieldScr.ShieldStates.OverHalf;

                    if (ShiSCripter.ShieldDuability > ((ShiSCripter.ShieldMaxDura / 3) * 2))
                    {
                        GotState = PlayerShieldScr.ShieldStates.OverHalf;
                    }
                    else if (ShiSCripter.ShieldDuability >= ((ShiSCripter.ShieldMaxDura / 3)) && ShiSCripter.ShieldDuability < ((ShiSCripter.ShieldMaxDura / 3) * 2))
                    {
                        GotState = PlayerShieldScr.ShieldStates.LessHalf;
                    }
                    else if (ShiSCripter.ShieldDuability > (0) && ShiSCripter.ShieldDuability < ((ShiSCripter.ShieldMaxDura / 3)))
                    {
                        GotState = PlayerShieldScr.ShieldStates.Critical;

                    }
                    else if (ShiSCripter.ShieldDuability <= (0))
                    {
                        GotState = PlayerShieldScr.ShieldStates.Breaked;
                    }

                    switch (GotState)
                    {

                    case PlayerShieldScr.ShieldStates.OverHalf:

                        ItemDescLine3 = "Excellent Condition";

                        break;
                    case PlayerShieldScr.ShieldStates.LessHalf:

                        ItemDescLine3 = "Not Looking Good";

                        break;
                    case PlayerShieldScr.ShieldStates.Critical:

                        ItemDescLine3 = "Barely Holding On";
                        break;
                    case PlayerShieldScr.ShieldStates.Breaked:

                        ItemDescLine3 = "Broken";

                        break;
                    }

        } else if (Slotie.ItemDescription.Length <= CharactersPerLine) {

				ItemDescLine1 = Slotie.ItemDescription;
				ItemDescLine2 = string.Empty;
				ItemDescLine3 = string.Empty;

			}else if (Slotie.ItemDescription.Length > CharactersPerLine && Slotie.ItemDescription.Length <= CharactersPerLine*2) {

				// Over one and up to two row-lengths, the text is split at CharactersPerLine.
				// Longer than three row-lengths, none of these branches run and the rows keep
				// their previous text.
				TwoLinerDescription(Slotie.ItemDescription, Slotie.ItemDescription.Length);

				ItemDescLine3 = string.Empty;

			}else if (Slotie.ItemDescription.Length > CharactersPerLine*2 && Slotie.ItemDescription.Length <= CharactersPerLine*3) {
				
				ThreeLinerDescription(Slotie.ItemDescription, Slotie.ItemDescription.Length);

			}

			// Runs for the shield entry too, so its type line is replaced when its type is one of
			// these cases.
			switch (Slotie.TypeOfItem) {

			case ItemAspects.ItemType.Consumable:
				ItemTypeLine = "Consumable";
				break;
			case ItemAspects.ItemType.ImportantItem:
				ItemTypeLine = "Important Item";
				break;
			case ItemAspects.ItemType.QuestItem:
				ItemTypeLine = "Quest Item";
				break;
                case ItemAspects.ItemType.Chilli:
                    ItemTypeLine ="Consumable Pepper";
                    break;
                case ItemAspects.ItemType.Cocktail:
                    ItemTypeLine = "Adult Juice";
                    break;
				case ItemAspects.ItemType.Salsa:
                    ItemTypeLine = "Spicy Salsa";
                    break;
			}

            // Description rows are placed ItemDescriptionOffsetY apart below ItemDescRect.
            GUI.Label(ItemNameRect, ItemNameLine, LettersStyle);
            GUI.Label(ItemTypeRect, ItemTypeLine, LettersStyle);
            GUI.Label(ItemDescRect, ItemDescLine1, LettersStyle);
            GUI.Label(new Rect(ItemDescRect.x, (ItemDescRect.y + ItemDescriptionOffsetY), ItemDescRect.width, ItemDescRect.height), ItemDescLine2, LettersStyle);
            GUI.Label(new Rect(ItemDescRect.x, (ItemDescRect.y + (ItemDescriptionOffsetY*2)), ItemDescRect.width, ItemDescRect.height), ItemDescLine3, LettersStyle);
		} else {
			ItemNameLine = string.Empty;
			ItemTypeLine = string.Empty;
			ItemDescLine1 = string.Empty;
			ItemDescLine2 = string.Empty;
			ItemDescLine3 = string.Empty;
		}

	}

	/// <summary>
	/// Row 1 takes the first CharactersPerLine characters and row 2 the rest. For example, with 30
	/// per row and a 50-character text, row 2 holds characters 30 to 49.
	/// </summary>
	void TwoLinerDescription(string ItemDescription, int LineLenght) {

		ItemDescLine1 = ItemDescription.Remove (CharactersPerLine);
		ItemDescLine2 = ItemDescription.Substring (CharactersPerLine);
	}

	/// <summary>
	/// Splits into three fixed-width rows. With 30 per row and 75 characters, row 1 is 0 to 29, row
	/// 2 is 30 to 59 and row 3 is 60 to 74. It needs a length above two row-lengths, or the second
	/// Remove throws.
	/// </summary>
	void ThreeLinerDescription(string ItemDescription, int LineLenght) {
		ItemDescLine1 = ItemDescription.Remove (CharactersPerLine);
		ItemDescLine2 = ItemDescription.Substring (CharactersPerLine);
		ItemDescLine2 = ItemDescLine2.Remove (CharactersPerLine);
		ItemDescLine3 = ItemDescription.Substring (CharactersPerLine*2);
	}

	/// <summary>
	/// Keyboard mode jumps straight to a tab with 1, 2 or 3 on either the keypad or the top row.
	/// Controller mode steps through the tabs with wrap-around: button 5 goes forward and button 4
	/// goes back.
	/// </summary>
	void TabsSwitcherMethod() {
		switch (ControlTyper.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:

			if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1)) {
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
			}

			if (Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2)) {
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
			}

			if (Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3)) {
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
			}
			break;

		case Explore_Movement.InputType.PcController:

                // switcheroo latches on the first bumper press and is cleared when either bumper
                // is released. This allows one tab step per press, and only one of the two bumpers
                // is acted on in the same frame.
                if (Input.GetButtonUp("joystick button 5")|| Input.GetButtonUp("joystick button 4"))
                {
                    switcheroo = false;
                }

			switch(CurrentInventoryTab){
			case InventorySlotTabs.InventoryTab1:

				if (Input.GetButtonDown("joystick button 5") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
				}

				if (Input.GetButtonDown("joystick button 4") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
				}

				break;

				case InventorySlotTabs.InventoryTab2:

				if (Input.GetButtonDown("joystick button 5") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
				}

				if (Input.GetButtonDown("joystick button 4") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
				}

				break;

				case InventorySlotTabs.InventoryTab3:

				if (Input.GetButtonDown("joystick button 5") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
				}

				if (Input.GetButtonDown("joystick button 4") && switcheroo==false) {
                        switcheroo = true;

					ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
				}

				break;
			}
			break;
		}


    }

    bool switcheroo;
    
    bool AcceptLimiter;
    bool LimitedStick;

    /// <summary>
    /// Moves the cursor to the Left, Right, Down or Up neighbour given by Update's table when the
    /// stick passes 0.5 in that direction. It moves once per push and needs the stick back inside
    /// the dead zone before the next move.
    /// </summary>
    void SlotSelectorMethod(InventorySlots Left, InventorySlots Right, InventorySlots Down, InventorySlots Up) {

		switch (ControlTyper.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:

			// Both axes inside plus or minus 0.5 clears the latch.
			if (Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f &&
				Input.GetAxis("X axis") < 0.5f && Input.GetAxis("X axis") > -0.5f) {
				LimitedStick = false;
			}

			// AcceptLimiter follows the use button held state: set on press, cleared on release.
			if (Input.GetButtonDown("joystick button 2")) {
				AcceptLimiter = true;
			}

			if (Input.GetButtonUp("joystick button 2")) {
				AcceptLimiter = false;
			}

			// Checks run down, up, left, right, and the first match sets the latch, so a diagonal
			// push moves vertically.
			if (Input.GetAxis("Y axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Down;
			}

			if (Input.GetAxis("Y axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Up;
			}

			if (Input.GetAxis("X axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Left;
			}

			if (Input.GetAxis("X axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Right;
			}

			break;

		case Explore_Movement.InputType.PcController:
			if (Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f &&
				Input.GetAxis("X axis") < 0.5f && Input.GetAxis("X axis") > -0.5f) {
				LimitedStick = false;
			}

			if (Input.GetButtonDown("joystick button 0")) {
				AcceptLimiter = true;
			}

			if (Input.GetButtonUp("joystick button 0")) {
				AcceptLimiter = false;
			}

			if (Input.GetAxis("Y axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Down;
			}

			if (Input.GetAxis("Y axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Up;
			}

			if (Input.GetAxis("X axis") <= -0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Left;
			}

			if (Input.GetAxis("X axis") >= 0.5f && LimitedStick == false) {
				LimitedStick = true;
				ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
				CurrentSlot = Right;
			}

			break;
		}


	}

	/// <summary>
	/// Draws the "SelectedSlot" style for the cell at the cursor and "Slot" for every other cell.
	/// The icon is drawn over it afterwards by HighlightedIconDrawMethod.
	/// </summary>
	void SelectedSlotChangerMethod(Rect DrawPosition,int CurrentSelection) {

		switch (CurrentSlot) {
		case InventorySlots.One:
			if (CurrentSelection == 0) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Two:
			if (CurrentSelection == 1) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Three:
			if (CurrentSelection == 2) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Four:
			if (CurrentSelection == 3) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Five:
			if (CurrentSelection == 4) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Six:
			if (CurrentSelection == 5) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Seven:
			if (CurrentSelection == 6) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Eight:
			if (CurrentSelection == 7) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Nine:
			if (CurrentSelection == 8) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Ten:
			if (CurrentSelection == 9) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Eleven:
			if (CurrentSelection == 10) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Twelve:
			if (CurrentSelection == 11) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Thirteen:
			if (CurrentSelection == 12) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Fourteen:
			if (CurrentSelection == 13) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Fifteen:
			if (CurrentSelection == 14) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Sixteen:
			if (CurrentSelection == 15) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Seventeen:
			if (CurrentSelection == 16) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Eighteen:
			if (CurrentSelection == 17) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Nineteen:
			if (CurrentSelection == 18) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		case InventorySlots.Twenty:
			if (CurrentSelection == 19) {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("SelectedSlot"));
			} else {
				GUI.Box (DrawPosition, string.Empty, BoxesSkin.GetStyle ("Slot"));
			}
			break;
		}


	}


    public Texture2D Coin1;
    public Texture2D Coin2;
    public Texture2D Coin3;
    public Texture2D Coin4;

    /// <summary>
    /// Delay between coin frames. WaitForSeconds resumes no earlier than the next frame, so at this
    /// value the coin changes about once per frame.
    /// </summary>
    float CoinSpinTime=0.001f;

    Texture2D DisplayCoin;


    /// <summary>
    /// Shows the coin frame and the purse amount. Amounts above 9999 are shown inside a longer
    /// message instead of alone.
    /// </summary>
    void MoneyDrawMethod()
    {
        GUI.DrawTexture(CoinRect, DisplayCoin);

        if (Purse.PlayerMoney <= 9999)
        {
            GUI.Label(MoneyRect, Purse.PlayerMoney.ToString(), BoxesSkin.GetStyle("Money Style"));
        }else if(Purse.PlayerMoney >9999)
        {
            GUI.Label(MoneyRect, "Way too much money (" + Purse.PlayerMoney.ToString() + ")", BoxesSkin.GetStyle("Money Style"));
        }

    }

    /// <summary>
    /// Cycles DisplayCoin through the four coin textures, then starts a fresh copy of itself to
    /// repeat.
    /// </summary>
    IEnumerator CoinSpinRoutine()
    {
        DisplayCoin = Coin1;
        yield return new WaitForSeconds(CoinSpinTime);
        DisplayCoin = Coin2;
        yield return new WaitForSeconds(CoinSpinTime);
        DisplayCoin = Coin3;
        yield return new WaitForSeconds(CoinSpinTime);
        DisplayCoin = Coin4;
        yield return new WaitForSeconds(CoinSpinTime);
        StartCoroutine(CoinSpinRoutine());
    }


}
