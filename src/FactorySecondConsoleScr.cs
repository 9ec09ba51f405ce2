using UnityEngine;
using System.Collections.Generic;
//This is the console back room master, the console with several passwords
public class FactorySecondConsoleScr : MonoBehaviour
{
    //This is a GameObject that can be activated when the player manages to open the Door
    public GameObject OpenManager;

    public GameObject ActionIcon;

    private bool PlayerHere;

    public string DoorPref;

    public GameObject Door;

    private LabDoorsScr DoorScr;

    private GameObject PlayerS;

    private Explore_Movement Explorer;

    /// <summary>
    /// One flag per password in order; it needs at least as many entries as Passwords minus one,
    /// because the last password never sets its flag.
    /// </summary>
    public bool[] CorrectPasswords;

    public string[] Passwords;

    

    /// <summary>
    /// Each password's characters are kept by index, parallel to Passwords, CorrectPasswords and
    /// Rects.
    /// </summary>
    private List<char[]> PassCharArrayers = new List<char[]>();

    /// <summary>
    /// Holds the typed characters; a space marks an empty slot, so passwords cannot usefully
    /// contain spaces.
    /// </summary>
    public char[] DispCharArrayer;

    private int PassCounter;

    public AudioClip BootingSound;

    public AudioClip[] KeysSound;

    public AudioClip CorrectEnterSound;

    public AudioClip IncorrectEnterSound;

    public enum Staters
    {
        Idle,
        Using,
        Inactive
    }
    public Staters CurrState;

    public int GuiLayer;

    public GUIStyle Letters;

    public float OffsetY;

    public List<RectListBuilder> Rects = new List<RectListBuilder>();

    private float BlinkTime = 0.6f;

    public GUISkin ConsoleSkin;

    public GUIStyle Letters2;

    public Rect HeaderRect;

    public GUIStyle Letters3;

    public Rect LowerRect;

    public GUIStyle Letters4;

    public Rect SubRect;

    private float TargetTime;

    private Matrix4x4 Matrixter;

    private bool Checked;

    private bool Titiler;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    //This method detects when the Player enters. It also gets the player scripts if it has not gotten them before
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            

            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;

                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    //This method detects when the player stays in the collider to avoid possible OnCollider Enter conficts with the tag check
    //if the scripts have not been checked yet. Like when the player teleports here.
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {


            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;

                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    //This method sets the player as not here
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    //This method enables the collider and sets the state to idle if the door password had not yet been passed. Otherwise it disables the collider,
    //the Action Icon and the console.
    void Start()
    {
        
        //This copies the letter styles from the door console on the same GameObject.
        FactoryDoorConsoleScr DoorRef = this.GetComponent<FactoryDoorConsoleScr>();

        // Requires a FactoryDoorConsoleScr on the same GameObject; its styles overwrite whatever
        // was set in the inspector. Letters4 is not copied.
        Letters = DoorRef.Letters;

        Letters2 = DoorRef.Letters2;

        Letters3 = DoorRef.Letters3;


        // Pref value 1 means the door was already opened, so the console stays inactive and the
        // password arrays are never built.
        if (PlayerPrefs.GetInt(DoorPref) == 1)
        {
            this.GetComponent<Collider>().enabled = false;

            ActionIcon.SetActive(false);

            CurrState = Staters.Inactive;
        }
        else
        {
            DoorScr = Door.GetComponent<LabDoorsScr>();

            this.GetComponent<Collider>().enabled = true;

            CurrState = Staters.Idle;

            for (int o = 0; o < Passwords.Length; o++)
            {
                // The array added here is replaced on the next line; the list only needs one entry
                // per index.
                PassCharArrayers.Add(new char[Passwords[o].ToCharArray().Length]);

                PassCharArrayers[o] = Passwords[o].ToCharArray();
            }
        }
    }
    //This method calls the console main state machine
    void Update()
    {
        UberM();
    }
    //This method draws the GUI of the password entering method (only drawn when using the Console)
    void OnGUI()
    {
        if (CurrState == Staters.Using)
        {
            // The dark filter is drawn with the identity matrix so it covers the real screen, then
            // the adjusted matrix is used for the text.
            Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);

            GUI.depth = GuiLayer;

            GUI.matrix = Matrix4x4.identity;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ConsoleSkin.GetStyle("Filter").normal.background);

            GUI.matrix = Matrixter;

            GUI.Label(HeaderRect, "Password Locked", Letters2);

            GUI.Label(SubRect, "Input Password Number " + (PassCounter + 1), Letters4);

            GUI.Label(LowerRect, "Use your Keyboard", Letters3);

            DrawLettersM();
        }
    }
    //This is the main Console State Machine
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);

                IdleM();
                break;
            case Staters.Using:
                Trackingtong.ActionIconEnabler(ActionIcon, false);

                LineBlinkerM();

                INputterM();
                break;
        }
    }
    //This method controls the input of letters
    void INputterM()
    {
        bool NotWhite = false;

        //This for loop writes the typed character into the first empty slot of the displayed password
        for (int i = 0; i < DispCharArrayer.Length; i++)
        {
            // Only the first empty slot accepts a character in a frame; NotWhite stops the loop
            // from filling any later slot.
            if (DispCharArrayer[i] == " ".ToCharArray()[0] && NotWhite == false)
            {
                NotWhite = true;

                char NewChar = char.MinValue;

                NewChar = " ".ToCharArray()[0];

                // Return and Backspace are skipped so that their control characters do not end up
                // in a slot.
                if (Input.GetKey(KeyCode.Return) == false && Input.GetKey(KeyCode.Backspace) == false)
                {
                    for (int o = 0;o < Input.inputString.ToCharArray().Length; o++)
                    {
                        // These characters are ignored only when they are the entire input string
                        // for the frame.
                        if (Input.inputString == "ñ" || Input.inputString == "Ñ" || Input.inputString == "°" || Input.inputString == "¬")
                        {

                        }
                        else
                        {
                            // If several characters arrive in one frame, a key sound plays for
                            // each, but only one character is written to the slot.
                            foreach (char c in Input.inputString)
                            {
                                if (KeysSound.Length > 0)
                                {
                                    Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod(KeysSound.Length, 0, (1000 * KeysSound.Length), 0)]);
                                }

                                NewChar = Input.inputString.ToCharArray()[o];
                            }
                        }
                    }
                }

                if (NewChar != " ".ToCharArray()[0])
                {
                    DispCharArrayer[i] = NewChar;

                    
                }
                break;
            }
        }

        //This method erases a character from the end of the array opposite direction from the initial character, which is " ".
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            // Backspace clears the last filled slot. When nothing has been typed it leaves the
            // console instead.
            if (DispCharArrayer[0] != " ".ToCharArray()[0])
            {
                for (int i = 1; i <= DispCharArrayer.Length; i++)
                {
                    if (DispCharArrayer[DispCharArrayer.Length - i] != " ".ToCharArray()[0])
                    {
                        if (KeysSound.Length > 0)
                        {
                            Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod(KeysSound.Length, 0, (1000 * KeysSound.Length), 0)]);
                        }
                        DispCharArrayer[DispCharArrayer.Length - i] = " ".ToCharArray()[0];

                        break;
                    }
                }
            }
            else
            {
                ExitPressM();
            }
        }
        //This method exits the console if Esc or the controller exit buttons are pressed.
        if (Input.GetKeyDown(KeyCode.Escape) ||

            (Input.GetButtonDown("joystick button 2") && Explorer.CurrentInput == Explore_Movement.InputType.PcController && Input.GetKey(KeyCode.Return) == false && Input.GetKey(KeyCode.Joystick1Button0) == false) ||
            (Input.GetButtonDown("joystick button 1") && Explorer.CurrentInput == Explore_Movement.InputType.PcController && Input.GetKey(KeyCode.Joystick1Button2) == false && Input.GetKey(KeyCode.Backspace) == false)
            )
        {
            ExitPressM();
        }

        //This method checks the entered password and begins to advance depending if its corrent or wrong.
        if (Input.GetKeyDown(KeyCode.Return) && Checked == false)
        {
            Checked = true;

            

            if (PasswordCheckerM(DispCharArrayer, PassCharArrayers[PassCounter]) == true)
            {
                CorrectPassEnter();
            }
            else
            {
                WrongPassEnterM();
            }
        }

        //This method sets the necessary variable so that the player can only enter once per Return button Press.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            Checked = false;
        }
    }
    //This method check the entered password versus the correct passwords.
    bool PasswordCheckerM(char[] CompareChars, char[] PasswordChars)
    {
        bool Successful = true;

        // A length mismatch fails. An empty password passes with no input, since neither branch
        // below runs.
        if (CompareChars.Length != PasswordChars.Length)
        {

            Successful = false;
        }
        else if (CompareChars.Length > 0)
        {
            // The last slot must be filled; because typing fills slots left to right, this means
            // every slot is filled.
            if (CompareChars[CompareChars.Length - 1] != " ".ToCharArray()[0])
            {
                string StringCompare = string.Empty;
                string StringPassword = string.Empty; 

                for (int i = 0; i < CompareChars.Length; i++)
                {
                    StringCompare += CompareChars[i];
                    StringPassword += PasswordChars[i];

                   
                }

                // Comparison ignores case, so "Abc" matches "aBC".
                StringCompare = StringCompare.ToLower();

                StringPassword = StringPassword.ToLower();

                if (StringCompare != StringPassword)
                {
                    Successful = false;
                }
            }
            else
            {
                Successful = false;
            }
        }

        return Successful;
    }
    //This method enables advancing methods if the correct password was entered.
    void CorrectPassEnter()
    {
        Trackingtong.PlayOneShotOnSecondary(CorrectEnterSound);

        

        // Advances to the next password while one remains; only the final correct password opens
        // the door.
        if (PassCounter < PassCharArrayers.Count - 1)
        {
            CorrectPasswords[PassCounter] = true;

            PassCounter++;

            // Display array is resized to the next password's length, because each password may
            // differ in length.
            DispCharArrayer = new char[PassCharArrayers[PassCounter].Length];

            ClearDispChars();
        }
        else
        {
            // The door pref is written before the door animation, so the door stays open on later
            // loads.
            PlayerPrefs.SetInt(DoorPref, 1);

            DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;

            // Plays the door's first animation named in Anims[0].
            Trackingtong.MakeAnimPlay(Door.GetComponent<tk2dSpriteAnimator>(), DoorScr.Anims[0].Text);

            Door.GetComponent<Collider>().enabled = true;

            this.GetComponent<Collider>().enabled = false;

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            OpenManager.SetActive(true);

            Trackingtong.PlayEureka();

            CurrState = Staters.Inactive;
        }
    }
    //This method sends the player back to the Controll position. Method can be expanded upon.
    void WrongPassEnterM()
    {
        Trackingtong.PlayOneShotOnSecondary(IncorrectEnterSound);

        // A wrong password leaves the console, and the next entry starts at the same password
        // because its flag is still false.
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;

        CurrState = Staters.Idle;
    }
    //This method sets the player back to the Control position.
    void ExitPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(BootingSound);

        Explorer.Over_State = Explore_Movement.Player_States.Exploring;

        CurrState = Staters.Idle;
    }
    //This method changes the Bool that controls the line _ on and off to simulate its blinking
    void LineBlinkerM()
    {
        if (Time.time > TargetTime)
        {
            Titiler = !Titiler;

            TargetTime = Time.time + BlinkTime;
        }
    }
    //This method does the drawing of the letters that the player is entering, draws the blinking line indicating where the next character must be
    //inputed, and draws a line under every remaining empty position after it.
    void DrawLettersM()
    {
        bool NotWhite = false;

        for (int i = 0; i < PassCharArrayers[PassCounter].Length; i++)
        {
            // Loops over the current password's length and indexes Rects by PassCounter, so each
            // password needs its own rect list with at least that many entries.
            GUI.Label(Rects[PassCounter].RectsList[i].IndiRects, DispCharArrayer[i].ToString(), Letters);

            if (PassCharArrayers[PassCounter][i] != " ".ToCharArray()[0])
            {
                //This is to tell the line to be drawn in the correct position
                if (NotWhite == false)
                {
                    //This begins looking for the space character that indicates the next position to enter.
                    if (DispCharArrayer[i] == " ".ToCharArray()[0])
                    {
                        //This blinks the blinking line.
                        if (Titiler)
                        {
                            // The cursor blinks only at the first empty slot; every empty slot
                            // after it shows a steady underscore.
                            GUI.Label(new Rect(Rects[PassCounter].RectsList[i].IndiRects.x, Rects[PassCounter].RectsList[i].IndiRects.y - OffsetY, 0, 0), "_", Letters);
                        }

                        NotWhite = true;
                    }
                }
                else
                {
                    GUI.Label(new Rect(Rects[PassCounter].RectsList[i].IndiRects.x, Rects[PassCounter].RectsList[i].IndiRects.y - OffsetY, 0, 0), "_", Letters);
                }
            }
        }
    }
    //This method determines when the player can enter input the password.
    void IdleM()
    {
        if (PlayerHere == true && Trackingtong.CheckIfCanInteract(Explorer) == true)
        {
            EnterPressM();
        }
    }
    //This method sets the player to a state in which they can't move, and disables the camera recording script, necessary for the player to input the password.
    void EnterPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        // The camera recording script on the main camera is disabled when the console is used and
        // is not re-enabled in this script.
        GameObject CameraS = GameObject.FindGameObjectWithTag("MainCamera");

        if (CameraS != null)
        {
            if (CameraS.GetComponent<FactoryCameraRecScr>())
            {
                CameraS.GetComponent<FactoryCameraRecScr>().enabled = false;
            }
        }

        //This code here finds which password will show accordcoring to the Boolean list to see which passwords have been introduced. These passwords will be shown.
        bool LastPassGotten = false;

        int Counter = 0;

        for (int i = 0; i < CorrectPasswords.Length; i++)
        {
            if (CorrectPasswords[i] == true)
            {
                Counter++;

                LastPassGotten = true;
            }
        }

        if (LastPassGotten)
        {
            // Resumes at the first password not yet solved. Flags are set in order, so the count
            // of true flags is that index; for example two solved passwords resume at index 2.
            PassCounter = Counter;

            DispCharArrayer = new char[PassCharArrayers[Counter].Length];
        }
        else
        {
            PassCounter = 0;

            DispCharArrayer = new char[PassCharArrayers[0].Length];
        }

        ClearDispChars();

        Trackingtong.PlayOneShotOnSecondary(BootingSound);

        // Clears Checked so the Return press that may have opened the console is not already
        // consumed.
        Checked = false;

        CurrState = Staters.Using;
    }
    //This method clears the view of the entered password before the use of the Console.
    void ClearDispChars()
    {
        for (int i = 0; i < DispCharArrayer.Length; i++)
        {
            DispCharArrayer[i] = " ".ToCharArray()[0];
        }
    }
 
}
