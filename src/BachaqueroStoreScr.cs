/*
 * Runs a shop overlay of up to three items drawn with immediate-mode GUI, stepping through a
 * fade-in, selection and fade-out sequence held in CurrState. Update advances the state through
 * UberM and OnGUI draws what that state shows, so both share the two alpha colours, CurrSelection
 * and the rotating coin frame. Enabling the component resets it and starts the background fade,
 * and once the background fades back to zero the component disables itself. A purchase checks the
 * PlayerPurseScript money, adds items through PlayerInventory and deducts the price. Layout,
 * timings and offsets come from inspector lists read by fixed index, so those lists must be filled
 * up to every index used.
 */
using UnityEngine;
using System.Collections.Generic;

public class BachaqueroStoreScr : MonoBehaviour {

	public BachaqueroManagerScr ManagerScr;
	/// <summary>
	/// Set true when a purchase completes and cleared on each enable, so other scripts can tell
	/// whether anything was bought during this visit.
	/// </summary>
	public bool Purchased;

	private PlayerInventory Invent;
	private PlayerPurseScript Cartera;
	private PotionHandlerScript Poisontier;

	public int GuiDepth;
	/// <summary>
	/// GUI matrix refreshed by ScreenMatrixAdjuster on enable and on every Update, and applied to
	/// everything except the full-screen background.
	/// </summary>
	private Matrix4x4 Matrixt;

	//Colors//

	public Texture2D BgFilter; //background black box
	public Color BgGuiColor;
	public Color ObjtsGuiColor;

	//Coins//

	private int CurrCoin;

	//Lists//

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	/// <summary>
	/// Slots 0-2 give the square rects (slot 0 also gives the plain square texture), 3 the
	/// highlighted square texture, 4-5 the divider lines, and 6-8 the item icons and their rects.
	/// </summary>
	public List<IconAndRectBuild> DrawObjts = new List<IconAndRectBuild>();

	public IconAndRectBuild MaskIcon;

	/// <summary>
	/// Slots 0-2 are the header texts for each selection, all drawn in slot 0's rect and style;
	/// slots 3-8 are the two bottom lines for each selection, drawn in the rects of slots 3 and 4.
	/// </summary>
	public List<TextAndRectBuilder> Texters = new List<TextAndRectBuilder>();

	public TextAndRectBuilder PlayerMoneyStyle;

	/// <summary>
	/// Only slot 0's rect is used, while CoinSwitchingM cycles which slot's texture is drawn there.
	/// </summary>
	public List<IconAndRectBuild> CoinIcons = new List<IconAndRectBuild>();

	/// <summary>
	/// Slot 0 holds the price rect and the affordable style; slot 1 only supplies the style used
	/// when the player cannot afford the price.
	/// </summary>
	public List<TextAndRectBuilder> CoinStyles = new List<TextAndRectBuilder>();

	/// <summary>
	/// Indexes used: 0 on each selection move, 2 on cancel, 3 on a completed purchase.
	/// </summary>
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	//Generals//

	public List<IconAndRectBuild> KeyboardSprites = new List<IconAndRectBuild> ();
	public List<IconAndRectBuild> ControllerSprites= new List<IconAndRectBuild>();

	//ENUMS//

	public Staters CurrState;
	public AvailableOptions OptionsAmount;
	public Selections CurrSelection;

	void OnEnable()
	{
		// Component lookups run only while Poisontier is still unset, so the three references are
		// fetched once and reused on later enables.
		if (Poisontier == null) 
		{
			Invent = ManagerScr.PlayerS.GetComponent<PlayerInventory>();
			Cartera = ManagerScr.PlayerS.GetComponent<PlayerPurseScript>();
			Poisontier = ManagerScr.PlayerS.GetComponent<PotionHandlerScript>(); 
		}
		// Every enable restarts the visit: no purchase yet, both GUI layers fully transparent, the
		// coin on its first frame and its next switch scheduled Values[5] seconds ahead.
		Purchased = false;
		ManagerScr.Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		BgGuiColor.a = 0.0f;
		ObjtsGuiColor.a = 0.0f;
		CurrCoin = 0;
		Values[4].ParamValue = Time.time + Values[5].ParamValue;
		// Every option count starts on the first selection.
		switch (OptionsAmount) {
		case AvailableOptions.One:
			CurrSelection = Selections.FirstSelection;
			break;
		case AvailableOptions.Two:
			CurrSelection = Selections.FirstSelection;
			break;
		case AvailableOptions.Three:
			CurrSelection = Selections.FirstSelection;
			break;
		}
		// Starting in BgFadingIn makes Update raise the background alpha before any icon is drawn.
		CurrState = Staters.BgFadingIn;
	}

	//Sub-Structures//

	public int FirstSelectionPrice;
	public int FirstSelectionId;
	public SelectionActions FirstSelectionAction;

	public int SecondSelectionPrice;
	public int SecondSelectionId;
	public SelectionActions SecondSelectionAction;

	public int ThirdSelectionPrice;
	public int ThirdSelectionId;
	public SelectionActions ThirdSelectionAction;

	//INTERNALS//

	private bool LimitedStick;

	void OnGUI()
	{
		UberGuiM ();
	}

	void Update()
	{
		UberM ();
	}

	void UberGuiM()
	{
		// The dimming box is drawn under the identity matrix so it covers the real screen, and
		// then the scaled matrix and icon colour apply to everything after it; later draws land on
		// top, so the call order inside each case is the layering.
		GUI.depth = GuiDepth;
		GUI.matrix = Matrix4x4.identity;
		GUI.color = BgGuiColor;
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), BgFilter);
		GUI.matrix = Matrixt;
		GUI.color = ObjtsGuiColor;
		switch (CurrState) 
		{
		case Staters.BgFadingIn:
			break;
		// During the icon fades Selections.None is passed, so no square is highlighted and every
		// icon uses the unselected offsets; texts, prices and money appear only in Selecting and
		// Buying.
		case Staters.IconsFadingIn:
			SquaresDrawingM (Selections.None);
			LinesDrawingM ();
			SelectionsDrawingM (Selections.None);
			CoinDrawingM ();
			MaskIconDrawerM ();
			OtherSpritesDrawingM ();
			break;
		case Staters.Selecting:
			SquaresDrawingM (CurrSelection);
			LinesDrawingM ();
			SelectionsDrawingM (CurrSelection);
			OverheadTextDrawingM ();
			BottomTextDrawingSelectM ();
			CoinDrawingM ();
			PriceDrawingDrawingM ();
			MaskIconDrawerM ();
			PlayerMoneyDrawerM ();
			OtherSpritesDrawingM ();
			break;
		case Staters.Buying:
			SquaresDrawingM (CurrSelection);
			LinesDrawingM ();
			SelectionsDrawingM (CurrSelection);
			OverheadTextDrawingM ();
			BottomTextDrawingSelectM ();
			CoinDrawingM ();
			PriceDrawingDrawingM ();
			MaskIconDrawerM ();
			PlayerMoneyDrawerM ();
			OtherSpritesDrawingM ();
			break;
		case Staters.IconsFadingOut:
			SquaresDrawingM (Selections.None);
			LinesDrawingM ();
			SelectionsDrawingM (Selections.None);
			CoinDrawingM ();
			MaskIconDrawerM ();
			OtherSpritesDrawingM ();
			break;
		case Staters.BgFadingOut:
			break;
		}
	}

	//MAJOR DRAWERS//

	void OtherSpritesDrawingM()
	{
		// Button prompt sprites follow the current input type, and any type other than MouseAndKey
		// gets the controller set.
		if (ManagerScr.Explorer.CurrentInput == Explore_Movement.InputType.MouseAndKey) 
		{
			ListDrawerM (KeyboardSprites);
		} 
		else 
		{
			ListDrawerM(ControllerSprites);
		}
	}

	void ListDrawerM(List<IconAndRectBuild> DrawList)
	{
		if (DrawList.Count > 0) 
		{
			for (var i = 0; i < DrawList.Count; i++) 
			{
				// Slots without a texture are skipped, so a list can hold empty entries.
				if (DrawList [i].Texturer != null) 
				{
					GUI.DrawTexture (DrawList [i].Recter, DrawList [i].Texturer);
				}
			}
		}
	}

	void PlayerMoneyDrawerM()
	{
		// Amounts above 9999 are drawn as PlayerMoneyStyle.ParamText followed by the amount in
		// parentheses; for example 12000 shows ParamText + " (12000)" while 500 shows just "500".
		if (Cartera.PlayerMoney > 9999) 
		{
			GUI.Label (ManagerScr.Trackingtong.CenteredRectTurnerM (PlayerMoneyStyle.DrawRect), PlayerMoneyStyle.ParamText + " (" + Cartera.PlayerMoney.ToString() + ")", PlayerMoneyStyle.TextStyle);
		} 
		else 
		{
			GUI.Label (ManagerScr.Trackingtong.CenteredRectTurnerM (PlayerMoneyStyle.DrawRect), Cartera.PlayerMoney.ToString (), PlayerMoneyStyle.TextStyle);
		}
	}

	void MaskIconDrawerM()
	{
		GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (MaskIcon.Recter), MaskIcon.Texturer);
	}

	void PriceDrawingDrawingM()
	{
		// TempPrice stays 0 when nothing is selected; once EmptyPots is set, it replaces the price
		// with a notice.
		var TempPrice = 0;
		var EmptyPots = string.Empty;
		switch (CurrSelection) 
		{
		case Selections.FirstSelection:
			// A potion refill in the first slot shows "Full Potions" instead of a price when the
			// inventory already holds at least MaxPotions of id 0; without an inventory the price
			// is shown.
			if (FirstSelectionAction == SelectionActions.PotionRefill)
			{
				if (Invent != null) 
				{
					var potes = Invent.CheckHowManyOfId (0);
					var poteslimit = Invent.gameObject.GetComponent<PotionHandlerScript> ().MaxPotions;
					if ( potes >= poteslimit)
					{
						EmptyPots = "Full Potions";
					}
					else
					{
						TempPrice = FirstSelectionPrice;
					}
				}
				else
				{
					TempPrice = FirstSelectionPrice;
				}
			}
			else
			{
				TempPrice = FirstSelectionPrice;
			}
			break;
		case Selections.SecondSelection:
			TempPrice = SecondSelectionPrice;
			break;
		case Selections.ThirdSelection:
			TempPrice = ThirdSelectionPrice;
			break;
		}
		// Affordable prices use CoinStyles[0]'s style and unaffordable ones CoinStyles[1]'s,
		// always in CoinStyles[0]'s rect.
		if (EmptyPots != string.Empty) 
		{
			GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), EmptyPots, CoinStyles[0].TextStyle);
		}
		else if (Cartera.PlayerMoney >= TempPrice) 
		{
			GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), TempPrice.ToString(), CoinStyles[0].TextStyle);
		}
		else 
		{
			GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), TempPrice.ToString(), CoinStyles[1].TextStyle);
		}
	}

	void CoinDrawingM()
	{
		// The rect always comes from CoinIcons[0] while the texture follows CurrCoin, so every
		// coin frame is drawn in the same place.
		GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (CoinIcons[0].Recter), CoinIcons[CurrCoin].Texturer);
	}

	void BottomTextDrawingSelectM()
	{
		// Each selection maps to its own pair of Texters entries: 3/4, 5/6 or 7/8.
		switch (CurrSelection) 
		{
		case Selections.FirstSelection:
			BottomTextDrawM (Texters [3].ParamText, Texters [4].ParamText);
			break;
		case Selections.SecondSelection:
			BottomTextDrawM (Texters [5].ParamText, Texters [6].ParamText);
			break;
		case Selections.ThirdSelection:
			BottomTextDrawM (Texters [7].ParamText, Texters [8].ParamText);
			break;
		}
	}

	void BottomTextDrawM(string Liner1, string Liner2)
	{
		// Two non-empty lines go in the Texters[3] and Texters[4] rects, a single non-empty line
		// is placed at RectsHalferM of both rects, and two empty lines draw nothing; all of them
		// use Texters[3]'s style.
		if (Liner1.Length > 0 && Liner2.Length > 0) 
		{
			GUI.Label (Texters [3].DrawRect, Liner1, Texters [3].TextStyle);
			GUI.Label (Texters [4].DrawRect, Liner2, Texters [3].TextStyle);
		} 
		else if (Liner1.Length <= 0 && Liner2.Length > 0) 
		{
			GUI.Label (ManagerScr.Trackingtong.RectsHalferM (Texters [3].DrawRect, Texters [4].DrawRect), Liner2, Texters [3].TextStyle);
		} 
		else if (Liner1.Length > 0 && Liner2.Length <= 0) 
		{
			GUI.Label (ManagerScr.Trackingtong.RectsHalferM (Texters [3].DrawRect, Texters [4].DrawRect), Liner1, Texters [3].TextStyle);
		}
	}

	void OverheadTextDrawingM()
	{
		// The header text changes with the selection but always uses Texters[0]'s rect and style.
		switch (CurrSelection) 
		{
		case Selections.FirstSelection:
			GUI.Label (ManagerScr.Trackingtong.CenteredRectTurnerM (Texters[0].DrawRect), Texters [0].ParamText, Texters [0].TextStyle);
			break;
		case Selections.SecondSelection:
			GUI.Label (ManagerScr.Trackingtong.CenteredRectTurnerM (Texters[0].DrawRect), Texters [1].ParamText, Texters [0].TextStyle);
			break;
		case Selections.ThirdSelection:
			GUI.Label (ManagerScr.Trackingtong.CenteredRectTurnerM (Texters[0].DrawRect), Texters [2].ParamText, Texters [0].TextStyle);
			break;
		}
	}

	void SelectionsDrawingM(Selections ChooseSelection)
	{
		// One option uses slot 7's rect with slot 6's texture, two options place each icon at
		// RectsHalferM of neighbouring slot rects, and three use slots 6-8 directly; this mirrors
		// the layout in SquaresDrawingM.
		switch (OptionsAmount) 
		{
		case AvailableOptions.One:
			DrawSelectionIcon (DrawObjts [6].Texturer, DrawObjts [7].Recter, ChooseSelection, Selections.FirstSelection);
			break;
		case AvailableOptions.Two:
			DrawSelectionIcon (DrawObjts [6].Texturer, ManagerScr.Trackingtong.RectsHalferM (DrawObjts [6].Recter, DrawObjts [7].Recter), ChooseSelection, Selections.FirstSelection);
			DrawSelectionIcon (DrawObjts [7].Texturer, ManagerScr.Trackingtong.RectsHalferM (DrawObjts [7].Recter, DrawObjts [8].Recter), ChooseSelection, Selections.SecondSelection);
			break;
		case AvailableOptions.Three:
			DrawSelectionIcon (DrawObjts [6].Texturer, DrawObjts [6].Recter, ChooseSelection, Selections.FirstSelection);
			DrawSelectionIcon (DrawObjts [7].Texturer, DrawObjts [7].Recter, ChooseSelection, Selections.SecondSelection);
			DrawSelectionIcon (DrawObjts [8].Texturer, DrawObjts [8].Recter, ChooseSelection, Selections.ThirdSelection);
			break;
		}
	}

	void DrawSelectionIcon(Texture2D DrawIcon, Rect DrawRect, Selections CompareSelection, Selections ThisSelection)
	{
		// The selected icon is shifted by Values[0] and Values[1] and the others by Values[2] and
		// Values[3]; for example, with Values[1] = -5 the chosen icon's y is 5 less than its
		// rect's.
		if (CompareSelection == ThisSelection) 
		{
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM 
				(new Rect(DrawRect.x + Values[0].ParamValue, DrawRect.y + Values[1].ParamValue, DrawRect.width, DrawRect.height)), 
				DrawIcon);
		}
		else 
		{
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM 
				(new Rect (DrawRect.x + Values [2].ParamValue, DrawRect.y + Values [3].ParamValue, DrawRect.width, DrawRect.height)), 
				DrawIcon);
		}
	}

	void LinesDrawingM()
	{
		// The divider lines never go above Values[9] alpha: below it they follow the icon fade,
		// and above it GUI.color is capped for the two lines and then restored so later draws use
		// ObjtsGuiColor again.
		if (ObjtsGuiColor.a <= Values [9].ParamValue) 
		{
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (DrawObjts [4].Recter), DrawObjts [4].Texturer);
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (DrawObjts [5].Recter), DrawObjts [5].Texturer);
		}
		else 
		{
			GUI.color = new Color (ObjtsGuiColor.r, ObjtsGuiColor.g, ObjtsGuiColor.b, Values [9].ParamValue);
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (DrawObjts [4].Recter), DrawObjts [4].Texturer);
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM (DrawObjts [5].Recter), DrawObjts [5].Texturer);
			GUI.color = ObjtsGuiColor;
		}
	}

	void SquaresDrawingM(Selections ChooseSelection)
	{
		switch (OptionsAmount) 
		{
		case AvailableOptions.One:
			DrawItemSquareM (DrawObjts [1].Recter, ChooseSelection, Selections.FirstSelection);
			break;
		case AvailableOptions.Two:
			DrawItemSquareM (ManagerScr.Trackingtong.RectsHalferM (DrawObjts [0].Recter, DrawObjts [1].Recter), ChooseSelection, Selections.FirstSelection);
			DrawItemSquareM (ManagerScr.Trackingtong.RectsHalferM (DrawObjts [1].Recter, DrawObjts [2].Recter), ChooseSelection, Selections.SecondSelection);
			break;
		case AvailableOptions.Three:
			DrawItemSquareM (DrawObjts [0].Recter, ChooseSelection, Selections.FirstSelection);
			DrawItemSquareM (DrawObjts [1].Recter, ChooseSelection, Selections.SecondSelection);
			DrawItemSquareM (DrawObjts [2].Recter, ChooseSelection, Selections.ThirdSelection);
			break;
		}
	}

	void DrawItemSquareM(Rect DrawRect, Selections CompareSelection, Selections ThisSelection)
	{
		// The selected square uses DrawObjts[3]'s texture and the others use DrawObjts[0]'s.
		if (CompareSelection == ThisSelection) 
		{
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM(DrawRect), DrawObjts [3].Texturer);
		}
		else 
		{
			GUI.DrawTexture (ManagerScr.Trackingtong.CenteredRectTurnerM(DrawRect), DrawObjts [0].Texturer);
		}
	}

	//UPDATE//

	void UberM()
	{
		// Matrixt is refreshed every frame before OnGUI uses it, and the coin animation runs in
		// every state.
		ManagerScr.Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		CoinSwitchingM ();
		switch (CurrState) 
		{
		case Staters.BgFadingIn:
			FadingInM ();
			break;
		case Staters.IconsFadingIn:
			IconsFadingInM ();
			break;
		case Staters.Selecting:
			SelectingM ();
			break;
		case Staters.Buying:
			
			break;
		case Staters.IconsFadingOut:
			IconsFadingOutM ();
			break;
		case Staters.BgFadingOut:
			FadingOutM ();
			break;
		}
	}

	void CoinSwitchingM()
	{
		if (Time.time > Values[4].ParamValue) 
		{
			// Wraps to the first frame after the last one; with three icons CurrCoin goes 0, 1, 2,
			// 0, and each step schedules the next one Values[5] seconds later.
			if (CurrCoin >= (CoinIcons.Count-1))
			{
				CurrCoin = 0;
			}
			else
			{
				CurrCoin++;
			}
			Values [4].ParamValue = Time.time + Values [5].ParamValue;
		}
	}

	void SelectingM()
	{
		var tempAxisX = Input.GetAxis ("X axis");
		var tempAxisY = Input.GetAxis ("Y axis");
		// LimitedStick stops repeated moves while the stick is held: it is cleared only when both
		// axes are back inside (-0.5, 0.5), so one push moves the selection once.
		if (tempAxisX > -0.5f && tempAxisX < 0.5f && tempAxisY > -0.5f && tempAxisY < 0.5f && LimitedStick) 
		{
			LimitedStick = false;
		}
		if (!LimitedStick) 
		{
			if (tempAxisX >= 0.5f) 
			{
				MoveRightM (CurrSelection);
			}
			if (tempAxisX <= -0.5f) 
			{
				MoveLeftM (CurrSelection);
			}
		}
		switch(ManagerScr.Explorer.CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
			// With keyboard and mouse, buying reacts to joystick button 2, or to joystick button 0
			// unless S is held; with PcController only joystick button 0 buys.
			if (Input.GetButtonDown("joystick button 2") || (Input.GetButtonDown("joystick button 0") && !Input.GetKey(KeyCode.S)))
			{
				ProcessBuyM();
			}
			break;
		case Explore_Movement.InputType.PcController:
			if (Input.GetButtonDown("joystick button 0"))
			{
				ProcessBuyM();
			}
			break;
		}
		// Cancelling in any input mode plays Sounds[2] and starts the icon fade-out, which ends
		// with the component disabled.
		if (Input.GetButtonDown("joystick button 1") || Input.GetKeyDown(KeyCode.Escape))
		{
			ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
			CurrState = Staters.IconsFadingOut; 
		}
	}

	void ProcessBuyM()
	{
		var Buyprice = 0;
		var BuyThisId = 0;
		var BuyThis = SelectionActions.Null;
		// With no selection the defaults (price 0, action Null) match no purchase branch, so
		// nothing is bought.
		switch (CurrSelection) 
		{
		case Selections.FirstSelection:
			Buyprice = FirstSelectionPrice;
			BuyThisId = FirstSelectionId;
			BuyThis = FirstSelectionAction;
			break;
		case Selections.SecondSelection:
			Buyprice = SecondSelectionPrice;
			BuyThisId = SecondSelectionId;
			BuyThis = SecondSelectionAction;
			break;
		case Selections.ThirdSelection:
			Buyprice = ThirdSelectionPrice;
			BuyThisId = ThirdSelectionId;
			BuyThis = ThirdSelectionAction;
			break;
		}
		// Money is checked against the full price first, and the price is deducted only when a
		// branch sets BuyCompleted.
		if (Cartera.PlayerMoney >= Buyprice) 
		{
			bool BuyCompleted = false;
			switch (BuyThis) 
			{
			case SelectionActions.PotionRefill:
				// A refill tops id 0 up to MaxPotions one item at a time and charges the full
				// price however many were missing; for example, MaxPotions 5 with 2 held adds 3. A
				// full inventory means no purchase and no charge.
				var TempVal = Invent.CheckHowManyOfId(0);
				if (TempVal  < Invent.gameObject.GetComponent<PotionHandlerScript>().MaxPotions)
				{
					TempVal =  Invent.gameObject.GetComponent<PotionHandlerScript>().MaxPotions - TempVal;
					for (int i = 0; i < TempVal ; i++) 
					{
						Invent.InventoryAdderNoLetterMethod (0);
					}
					BuyCompleted = true;
				}
				break;
			case SelectionActions.ItemPurchase:
				Invent.InventoryAdderNoLetterMethod (BuyThisId);
				BuyCompleted = true;
				break;
			// UpgradePurchase leaves BuyCompleted false, so it neither charges nor plays a sound.
			case SelectionActions.UpgradePurchase:
				break;
			}
			if (BuyCompleted) 
			{
				Purchased = true;
				Cartera.PlayerMoney = Cartera.PlayerMoney - Buyprice;
				ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
			}
		}
	}

	void MoveLeftM(Selections Seleckt)
	{
		// Two options toggle between the pair and three cycle backwards, First to Third to Second
		// to First; with one option the selection stays put, but the sound and the stick lock
		// below still apply.
		switch (OptionsAmount) 
		{
		case AvailableOptions.One:
			break;
		case AvailableOptions.Two:
			switch (Seleckt) 
			{
			case Selections.FirstSelection:
				CurrSelection = Selections.SecondSelection;
				break;
			case Selections.SecondSelection:
				CurrSelection = Selections.FirstSelection;
				break;
			}
			break;
		case AvailableOptions.Three:
			switch (Seleckt) 
			{
			case Selections.FirstSelection:
				CurrSelection = Selections.ThirdSelection;
				break;
			case Selections.SecondSelection:
				CurrSelection = Selections.FirstSelection;
				break;
			case Selections.ThirdSelection:
				CurrSelection = Selections.SecondSelection;
				break;
			}
			break;
		}
		ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
		LimitedStick = true;
	}

	void MoveRightM(Selections Seleckt)
	{
		// Three options cycle forwards, First to Second to Third to First, and two options toggle
		// between the pair.
		switch (OptionsAmount) 
		{
		case AvailableOptions.One:
			break;
		case AvailableOptions.Two:
			switch (Seleckt) 
			{
			case Selections.FirstSelection:
				CurrSelection = Selections.SecondSelection;
				break;
			case Selections.SecondSelection:
				CurrSelection = Selections.FirstSelection;
				break;
			}
			break;
		case AvailableOptions.Three:
			switch (Seleckt) 
			{
			case Selections.FirstSelection:
				CurrSelection = Selections.SecondSelection;
				break;
			case Selections.SecondSelection:
				CurrSelection = Selections.ThirdSelection;
				break;
			case Selections.ThirdSelection:
				CurrSelection = Selections.FirstSelection;
				break;
			}
			break;
		}
		ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
		LimitedStick = true;
	}

	void IconsFadingOutM()
	{
		// Fading out runs the icons first and then the background, both at Values[7] alpha per
		// second; alpha can pass zero by up to one step before the state changes.
		if (ObjtsGuiColor.a > 0.0f) 
		{
			ObjtsGuiColor.a = ObjtsGuiColor.a - (Values [7].ParamValue * Time.deltaTime);
		} 
		else 
		{
			CurrState = Staters.BgFadingOut;
		}
	}

	void FadingOutM()
	{
		if (BgGuiColor.a > 0.0f) 
		{
			BgGuiColor.a = BgGuiColor.a - (Values [7].ParamValue * Time.deltaTime);
		} 
		else 
		{
			// Disabling stops Update and OnGUI, and the next enable goes through OnEnable and
			// starts the fade-in again.
			this.enabled = false;
		}
	}

	void IconsFadingInM()
	{
		// For example, Values[7] = 2 at 60 fps adds about 0.033 per frame, so the icons reach full
		// alpha in about half a second.
		if (ObjtsGuiColor.a < 1.0f) 
		{
			ObjtsGuiColor.a = ObjtsGuiColor.a + (Values [7].ParamValue * Time.deltaTime);
		} 
		else 
		{
			CurrState = Staters.Selecting;
		}
	}

	void FadingInM()
	{
		// The background stops at Values[6] rather than 1, so the dimming box can stay partly
		// see-through.
		if (BgGuiColor.a < Values [6].ParamValue) 
		{
			BgGuiColor.a = BgGuiColor.a + (Values [7].ParamValue * Time.deltaTime);
		} 
		else 
		{
			CurrState = Staters.IconsFadingIn;
		}
	}

	/// <summary>
	/// AvailableOptions sets how many slots are laid out and can be selected; Selections.None is
	/// used for drawing without a highlight.
	/// </summary>
	public enum AvailableOptions { One, Two, Three };
	public enum SelectionActions { PotionRefill, ItemPurchase, UpgradePurchase, Null };
	public enum Selections { FirstSelection, SecondSelection, ThirdSelection, None };
	public enum Staters { BgFadingIn, IconsFadingIn, Selecting, Buying, IconsFadingOut, BgFadingOut };

}
