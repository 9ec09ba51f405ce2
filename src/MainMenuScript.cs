using UnityEngine;

/// <summary>
/// The start screen ("Main Menu" scene). It first hands over to the GameJolt sign-in screen, which
/// gives control back with CurrStarter = AwaitingInput (at once outside a GameJolt build). Then New
/// Game, Load or Quit is chosen with the "Y axis" and "joystick button 0"/"2"; New Game and Load go
/// on to pick slot 1 to 3 ("joystick button 1" goes back). A slot with no saved scene shows as
/// empty and can't be loaded; a new game in a slot starts it over.
/// </summary>
public class MainMenuScript : MonoBehaviour {

	public enum StarterStaters {SigningIn, AwaitingInput, ChoosingSlot, Starting}
	public enum MenuOptions {NewGame, Load, Quit}

	public GameJoltLoggingScr GameJoltLogger;

	public StarterStaters CurrStarter;
	public MenuOptions CurrOption;
	public int CurrSlot = 1;

	public int GuiDepth;
	public GUIStyle LettersStyle;
	public Texture2D CursorArrow;
	public float CursorSizeX;
	public float CursorSizeY;
	public float CursorOffsetX;
	//New Game, Load, Quit
	public Rect[] OptionRects = new Rect[3];
	//Slots 1 to 3
	public Rect[] SlotRects = new Rect[3];

	bool LimitedStick;
	Matrix4x4 matrix;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () {
		Trackingtong.ScreenMatrixAdjuster(ref matrix);

		//The data manager is loaded the way ScenePlayerSpawner does it when none exists yet
		if (GamePlayerPrefList.Database == null) {
			Component DataMan = Resources.Load<Component>("Prefabs/Data Manager");
			ObjectPool.CreatePool(DataMan);
			ObjectPool.Spawn(DataMan);
		}

		CurrOption = MenuOptions.NewGame;
		CurrSlot = 1;

		//The sign-in screen decides in its OnEnable whether it runs; either way it sets AwaitingInput when done
		CurrStarter = StarterStaters.SigningIn;
		GameJoltLogger.gameObject.SetActive(true);
	}

	void Update () {
		Trackingtong.ScreenMatrixAdjuster(ref matrix);

		switch (CurrStarter)
		{
		case StarterStaters.SigningIn:
			break;
		case StarterStaters.AwaitingInput:
			AwaitingInputM();
			break;
		case StarterStaters.ChoosingSlot:
			ChoosingSlotM();
			break;
		case StarterStaters.Starting:
			break;
		}
	}

	void OnGUI () {
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;

		switch (CurrStarter)
		{
		case StarterStaters.AwaitingInput:
			GUI.Label(OptionRects[0], "New Game", LettersStyle);
			GUI.Label(OptionRects[1], "Load", LettersStyle);
			GUI.Label(OptionRects[2], "Quit", LettersStyle);
			CursorDrawerM(OptionRects[(int)CurrOption]);
			break;
		case StarterStaters.ChoosingSlot:
			for (int i = 1; i <= 3; i++)
			{
				GUI.Label(SlotRects[i - 1], SlotTextM(i), LettersStyle);
			}
			CursorDrawerM(SlotRects[CurrSlot - 1]);
			break;
		}
	}

	void CursorDrawerM (Rect Option) {
		GUI.DrawTexture(new Rect(Option.x - CursorOffsetX, Option.y, CursorSizeX, CursorSizeY), CursorArrow);
	}

	string SlotTextM (int Slot) {
		if (SlotSavedM(Slot))
		{
			return "File " + Slot + "  " + PlayerPrefs.GetString("FileName" + Slot);
		}
		return "File " + Slot + "  Empty";
	}

	//As GameOverPlayerScript tells a saved slot: its saved scene is not empty
	bool SlotSavedM (int Slot) {
		return PlayerPrefs.GetString("File" + Slot + "SaveScene") != string.Empty;
	}

	//Up and down wrap: New Game, Load, Quit
	void AwaitingInputM () {
		switch (CurrOption)
		{
		case MenuOptions.NewGame:
			OptionSwitcherM(MenuOptions.Quit, MenuOptions.Load);
			break;
		case MenuOptions.Load:
			OptionSwitcherM(MenuOptions.NewGame, MenuOptions.Quit);
			break;
		case MenuOptions.Quit:
			OptionSwitcherM(MenuOptions.Load, MenuOptions.NewGame);
			break;
		}

		if (Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
		{
			switch (CurrOption)
			{
			case MenuOptions.NewGame:
			case MenuOptions.Load:
				CurrSlot = 1;
				CurrStarter = StarterStaters.ChoosingSlot;
				break;
			case MenuOptions.Quit:
				Application.Quit();
				break;
			}
		}
	}

	void ChoosingSlotM () {
		int Moved = StickMoverM();
		CurrSlot = CurrSlot + Moved;
		if (CurrSlot < 1) {CurrSlot = 3;}
		if (CurrSlot > 3) {CurrSlot = 1;}

		if (Input.GetButtonDown("joystick button 1"))
		{
			CurrStarter = StarterStaters.AwaitingInput;
		}
		else if (Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
		{
			if (CurrOption == MenuOptions.NewGame)
			{
				CurrStarter = StarterStaters.Starting;
				GamePlayerPrefList.Database.CurrentFile = CurrSlot;
				GamePlayerPrefList.Database.NewGamePrefSetter();
			}
			else if (SlotSavedM(CurrSlot))
			{
				CurrStarter = StarterStaters.Starting;
				GamePlayerPrefList.Database.CurrentFile = CurrSlot;
				GamePlayerPrefList.Database.LoadGameFunction();
			}
		}
	}

	void OptionSwitcherM (MenuOptions UpOption, MenuOptions DownOption) {
		int Moved = StickMoverM();
		if (Moved < 0) {CurrOption = UpOption;}
		if (Moved > 0) {CurrOption = DownOption;}
	}

	//-1 up, 1 down, 0 none; the stick must come back inside the dead zone before it moves again
	int StickMoverM () {
		int Moved = 0;
		if (Input.GetAxis("Y axis") < .5f && Input.GetAxis("Y axis") > -.5f)
		{
			LimitedStick = false;
		}
		if (Input.GetAxis("Y axis") >= .5f && LimitedStick == false)
		{
			Moved = -1;
			LimitedStick = true;
		}
		if (Input.GetAxis("Y axis") <= -.5f && LimitedStick == false)
		{
			Moved = 1;
			LimitedStick = true;
		}
		return Moved;
	}
}
