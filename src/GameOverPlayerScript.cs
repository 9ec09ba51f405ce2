/*
 * Runs the game-over screen on the player: enabling it freezes and hides the player's movement and
 * collision, spawns Elizabetha, and picks a default option. Update turns vertical stick and
 * buttons into moves through a small state machine (AtOver, AtQuit, Loading), and OnGUI draws the
 * matching labels, cursor arrow and help panel for the same state. Accepting Continue or Load
 * enters Loading and starts a coroutine that waits 0.8 seconds, restores progress through
 * GamePlayerPrefList.Database and disables this component. Quit opens a Yes/No confirmation whose
 * Yes loads "Main Menu".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverPlayerScript : MonoBehaviour {

    public Component Elizabetha;

    /// <summary>
    /// Set false in Start and true in OnDisable.
    /// </summary>
    public bool UsedDone;
    public int GuiDepth;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Texture2D GameOverIcon;
    public Texture2D CursorArrow;
    public float CursorSizeX;
    public float CursorSizeY;
    /// <summary>
    /// Each CursorY value is the arrow height for one cursor position: 1-3 in the three-option
    /// menu, 4-5 in the two-option menu, 6-7 on the quit confirmation.
    /// </summary>
    public float CursorY1;
    public float CursorY2;
    public float CursorY3;
    public float CursorY4;
    public float CursorY5;
    public float CursorY6;
    public float CursorY7;
    public float CursorContinueX;
    public float CursorQuitX;
    public float CursorLoadX;
    public float CursorQuitX2;
    public float CursorLoadX2;
    public float CursorYesX;
    public float CursorNoX;

    public float ContinueX;
    public float ContinueY;
    public float LoadX;
    public float LoadY;
    public float QuitX;
    public float QuitY;

    public float LoadX2;
    public float LoadY2;
    public float QuitX2;
    public float QuitY2;

    public float NoY;
    public float YesY;
    public float NoX;
    public float YesX;

    public AudioSource AuSource;
    AudioClip SelectSound;
    AudioClip AcceptSound;
    AudioClip BackSound;

    GUIStyle LettersStyle;

    public float LinesDiff;
    public GUIStyle HelpStyler;

    bool CheckMade;

    /// <summary>
    /// Help panels indexed by DrawHelpersM: 0 or 3 for Continue, 1 for Quit, 2 for Load, so the
    /// list needs at least four entries.
    /// </summary>
    public List<PauseGUiBuilderScr> Helpers = new List<PauseGUiBuilderScr>();

    public string[] JustReloadScenes;

    public GameOverSelectState CurrGameOverState;
    public AtOverStates CurrOverGameSelect;
    public AtQuitStates CurrQuitGameSelect = AtQuitStates.No;

    private int ScrWid ;
    private int ScreHei ;
    Matrix4x4 matrix;

    /// <summary>
    /// Latch so a held stick moves the cursor only one step; cleared once the stick returns inside
    /// (-0.5, 0.5).
    /// </summary>
    bool LimitedStick;
    /// <summary>
    /// Set when Quit is accepted and cleared when button 2 or 0 is released; the Yes option accepts
    /// only while it is false.
    /// </summary>
    bool LimitedButton;

    public enum GameOverSelectState {AtOver , AtQuit , Loading}
    public enum AtOverStates {Continue , Load , Quit}
    public enum AtQuitStates {Yes , No}

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first enable this overwrites whatever OnEnable
    /// chose and the screen opens at AtOver.
    /// </summary>
    void Start () {

        UsedDone = false;

        CurrGameOverState = GameOverSelectState.AtOver;
        
    }

    void OnDisable () {

        UsedDone = true;

    }

    void OnEnable () {

        Trackingtong.ScreenMatrixAdjuster(ref matrix);

        // Parents the player under the handy manager's transform.
        transform.parent = Trackingtong.FindHandyManager().transform;

        GetComponent<Explore_Movement>().enabled = false;
        GetComponent<Explore_Movement>().TiredBalloonMakerM(false);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        GetComponent<CapsuleCollider>().enabled = false;
        
        // The pool is created in every scene, but Elizabetha is spawned at the player's position
        // only outside "Factory T-Bur Scene Small".
        ObjectPool.CreatePool(Elizabetha);

        if (Application.loadedLevelName != "Factory T-Bur Scene Small") {

        ObjectPool.Spawn(Elizabetha, transform.position , transform.rotation);

        }

        GetComponent<MenuBlackScreenScript>().enabled = true;

        // Text style and the three sounds come from PauseMenuScript on the same object, so that
        // component must be present.
        LettersStyle = GetComponent<PauseMenuScript>().LettersStyle;

        // A re-enable while Loading keeps the Loading state so no menu reappears during the
        // pending load.
        if (CurrGameOverState != GameOverSelectState.Loading) {

            CurrGameOverState = GameOverSelectState.AtOver;

        }

        CheckMade = false;
        
        // Continue is offered only when the current file's GeneralList entry at index 69 is above
        // zero; a null Database or a CurrentFile other than 1, 2 or 3 leaves it hidden.
        if (GamePlayerPrefList.Database != null) {
            
            switch(GamePlayerPrefList.Database.CurrentFile) {
                
                case 1:
                
                if(GamePlayerPrefList.Database.File1Lists.GeneralList[69].PrefValue > 0) {
                    
                    CheckMade = true;
                    
                }
                
                break;
                
                case 2:
                
                if(GamePlayerPrefList.Database.File2Lists.GeneralList[69].PrefValue > 0) {
                    
                    CheckMade = true;
                    
                }
                
                break;
                
                case 3:
                
                if(GamePlayerPrefList.Database.File3Lists.GeneralList[69].PrefValue > 0) {
                    
                    CheckMade = true;
                    
                }
                
                break;
                
            }

        }
        
        // Default cursor: Continue when it is offered, otherwise Load, since Continue is not drawn
        // in the two-option layout.
        if (CheckMade) {

            CurrOverGameSelect = AtOverStates.Continue;

        } else {

            CurrOverGameSelect = AtOverStates.Load;

        }

        CurrQuitGameSelect = AtQuitStates.No;

        SelectSound = GetComponent<PauseMenuScript>().Selectioner;
        AcceptSound = GetComponent<PauseMenuScript>().Accept;
        BackSound = GetComponent<PauseMenuScript>().Back;

        Explore_Movement.InputType Sick = Explore_Movement.InputType.MouseAndKey;

        Trackingtong.CheckIfControllerConnectedM(ref Sick);
        if(Sick == Explore_Movement.InputType.PcController) {

        }

    }

    void Update () {
        
       

        // Recomputed every frame so OnGUI follows screen size changes.
        Trackingtong.ScreenMatrixAdjuster(ref matrix);


        switch(CurrGameOverState) {

            case GameOverSelectState.AtOver :

            AtGameOverSelectFunction();

            break;

            case GameOverSelectState.AtQuit :

            AtQuitSelectOption();

            break;

            // While a load coroutine is pending, input is ignored.
            case GameOverSelectState.Loading :

            break;

        }

    }

    void OnGUI () {

        GUI.depth = GuiDepth;

        // Positions below are in the scaled space set by this matrix.
        GUI.matrix = matrix;

        switch(CurrGameOverState) {

            case GameOverSelectState.Loading :

            break;

            case GameOverSelectState.AtOver :

            if (CheckMade) {

            GUI.Label(new Rect(ContinueX , ContinueY , 1,1) , "Continue", LettersStyle);
            GUI.Label(new Rect(LoadX , LoadY , 1,1) , "Load" ,LettersStyle);
            GUI.Label(new Rect(QuitX, QuitY , 1,1) , "Quit?" , LettersStyle);

            switch(CurrOverGameSelect) {

                case AtOverStates.Continue :

                GUI.DrawTexture(new Rect(CursorContinueX, CursorY1 , CursorSizeX , CursorSizeY) , CursorArrow );
                // The Continue help panel is 3 when an object named "Player Pos Handler" exists in
                // the scene, otherwise 0.
                if(GameObject.Find("Player Pos Handler")) {
                    DrawHelpersM(3);
                }
                else {
                    DrawHelpersM(0);
                }
                break;

                case AtOverStates.Quit :

                GUI.DrawTexture(new Rect(CursorQuitX, CursorY2 , CursorSizeX , CursorSizeY) , CursorArrow );
                DrawHelpersM(1);
                break;

                case AtOverStates.Load :

                GUI.DrawTexture(new Rect(CursorLoadX, CursorY3 , CursorSizeX , CursorSizeY) , CursorArrow );
                DrawHelpersM(2);
                break;

            }

            } else {

            GUI.Label(new Rect(LoadX2 , LoadY2 , 1,1) , "Load" ,LettersStyle);
            GUI.Label(new Rect(QuitX2, QuitY2 , 1,1) , "Quit?" , LettersStyle);

                switch(CurrOverGameSelect) {

                    case AtOverStates.Quit :

                    GUI.DrawTexture(new Rect(CursorQuitX2, CursorY4 , CursorSizeX , CursorSizeY) , CursorArrow );
                    DrawHelpersM(1);
                    break;

                    case AtOverStates.Load :

                    GUI.DrawTexture(new Rect(CursorLoadX2, CursorY5 , CursorSizeX , CursorSizeY) , CursorArrow );
                    DrawHelpersM(2);
                    break;

                }
            }

            break;

            case GameOverSelectState.AtQuit :

            GUI.Label(new Rect(NoX , NoY , 1,1) , "No", LettersStyle);
            GUI.Label(new Rect(YesX , YesY , 1,1) , "Yes" ,LettersStyle);

            switch(CurrQuitGameSelect) {

                case AtQuitStates.No :

                GUI.DrawTexture(new Rect(CursorNoX, CursorY6 , CursorSizeX , CursorSizeY) , CursorArrow );

                break;

                case AtQuitStates.Yes :

                GUI.DrawTexture(new Rect(CursorYesX, CursorY7 , CursorSizeX , CursorSizeY) , CursorArrow );

                break;

            }

            break;

        }
   
    }

    /// <summary>
    /// Draws one help panel's icon, then up to three lines centered vertically on LinesBaseRect.y:
    /// with LinesDiff 20 and y 100, two lines sit at 90 and 110 and three at 80, 100 and 120. A
    /// panel with more than three lines shows only its icon.
    /// </summary>
    void DrawHelpersM (int WhichWitch) {

        GUI.DrawTexture(Helpers[WhichWitch].IconRect,Helpers[WhichWitch].DrawIcon);

        switch (Helpers[WhichWitch].Lines.Length) {

            case 0:

            break;

            case 1 :

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y
                                                                    ,0,0),
                                                                    Helpers[WhichWitch].Lines[0]
                                                                    ,HelpStyler);

            break;

            case 2 :

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y -
                                                                    (LinesDiff / 2)
                                                                    ,0,0),
                                                                    Helpers[WhichWitch].Lines[0]
                                                                    ,HelpStyler);

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y +
                                                                    (LinesDiff / 2)
                                                                    ,0,0),
                                                                    Helpers[WhichWitch].Lines[1]
                                                                    ,HelpStyler);

            break;

            case 3 :

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y -
                                                                    (LinesDiff * 1)
                                                                    ,0,0),
                                                                    Helpers[WhichWitch].Lines[0]
                                                                    ,HelpStyler);

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y
                                                                    ,0,0),
                                                                    Helpers[WhichWitch].Lines[1]
                                                                    ,HelpStyler);

            GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,
                                                                    Helpers[WhichWitch].LinesBaseRect.y +
                                                                    (LinesDiff * 1)
                                                                    ,0,0)
                                                                    ,Helpers[WhichWitch].Lines[2]
                                                                    ,HelpStyler);

            break;

        }

    }

  /// <summary>
  /// Waits 0.8 seconds, then loads the current file's game if a save scene name is stored under
  /// "File" + CurrentFilePref + "SaveScene" (e.g. "File2SaveScene" for file 2), otherwise starts a
  /// new game; either way the menu turns itself off.
  /// </summary>
  IEnumerator WaitToLoad () {

        yield return new WaitForSeconds(.8f);

        // PlayerPrefs.GetString returns an empty string for a missing key, so a file that has
        // never saved a scene takes the new-game branch.
        if (PlayerPrefs.GetString("File" +  PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene") != string.Empty) {

            GamePlayerPrefList.Database.LoadGameFunction();

            this.enabled = false;

        } else {
            
            GamePlayerPrefList.Database.NewGamePrefSetter();

            this.enabled = false;

        }

    }

    /// <summary>
    /// Waits 0.8 seconds, then reloads the current scene if its name is listed in JustReloadScenes,
    /// otherwise loads the checkpoint; an empty list always loads the checkpoint.
    /// </summary>
    IEnumerator WaitToCheck () {

        yield return new WaitForSeconds(.8f);

        if (JustReloadScenes.Length > 0) {

            bool Check = false;

            for (int i = 0 ; i < JustReloadScenes.Length ; i++) {

                if (JustReloadScenes[i] == Application.loadedLevelName) {
                    Check = true;
                    break;
                }

            }

            if (Check) {

                Application.LoadLevel(Application.loadedLevelName);

            } else {

                GamePlayerPrefList.Database.CheckpointLoadFunction();
            }

        } else {

            GamePlayerPrefList.Database.CheckpointLoadFunction();

        }

        this.enabled = false;

    }

    /// <summary>
    /// With three options, a push to +0.5 or above moves Continue to Quit to Load to Continue, and
    /// a push to -0.5 or below goes the other way; with two options either push swaps Load and
    /// Quit. Buttons 2 and 0 both accept.
    /// </summary>
    void AtGameOverSelectFunction () {

        if (CheckMade) {

            switch( CurrOverGameSelect) {

                case AtOverStates.Continue : 

                // Clearing the latch before the move checks lets a stick that was just centred
                // move again on this frame.
                if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                    }

                    if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Quit;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Load;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0")) {

                    // Loading is entered before the coroutine starts so further presses during the
                    // 0.8 second wait are ignored.
                    CurrGameOverState = GameOverSelectState.Loading;
                    AuSource.PlayOneShot(AcceptSound);
                    // The AudioListener on this object is turned off as the load starts.
                    GetComponent<AudioListener>().enabled = false;
                    // Continue restores from the checkpoint or by reloading the scene, unlike
                    // Load, which uses WaitToLoad.
                    StartCoroutine(WaitToCheck());
                    

                }

                if ( Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                break;

                case AtOverStates.Load :

                if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                    }

                    if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Continue;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Quit;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                    }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0")) {

                    CurrGameOverState = GameOverSelectState.Loading;
                    AuSource.PlayOneShot(AcceptSound);
                    GetComponent<AudioListener>().enabled = false;
                    StartCoroutine(WaitToLoad());
                    
                }

                if ( Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                break;

                case AtOverStates.Quit :

                if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                    }

                    if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Load;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Continue;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                    }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0")) {

                    AuSource.PlayOneShot(AcceptSound);

                    // Only switches screens; nothing loads until Yes is accepted on the quit
                    // confirmation.
                    CurrGameOverState = GameOverSelectState.AtQuit;

                    LimitedButton = true;

                }

                if (Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                break;

            }

        } else {

                // Two-option layout: Continue is never selected here, so only Load and Quit are
                // handled.
                switch( CurrOverGameSelect) {

                case AtOverStates.Load :

                if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                    }

                    if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Quit;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Quit;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0")) {

                    CurrGameOverState = GameOverSelectState.Loading;

                    AuSource.PlayOneShot(AcceptSound);
                    GetComponent<AudioListener>().enabled = false;
                    StartCoroutine(WaitToLoad());

                }

                if ( Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                break;

                case AtOverStates.Quit :

                if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                    }

                    if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Load;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrOverGameSelect = AtOverStates.Load;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                    }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0")) {

                    AuSource.PlayOneShot(AcceptSound);

                    CurrGameOverState = GameOverSelectState.AtQuit;

                    LimitedButton = true;

                }

                if (Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                break;

            }

        }

    }

    /// <summary>
    /// Quit confirmation: either stick direction toggles No and Yes, button 1 backs out to the main
    /// options, and accepting No also backs out. Backing out resets the confirmation to No but
    /// leaves the main cursor on Quit.
    /// </summary>
    void AtQuitSelectOption () {

        switch(CurrQuitGameSelect) {

            case AtQuitStates.No :

            if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                }

                if (Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                if (Input.GetButtonDown("joystick button 1")  ) {

                    AuSource.PlayOneShot(BackSound);

                    CurrQuitGameSelect = AtQuitStates.No;
                    CurrGameOverState = GameOverSelectState.AtOver;
                    
                }

                if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrQuitGameSelect = AtQuitStates.Yes;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrQuitGameSelect = AtQuitStates.Yes;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                }

                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0") && LimitedButton == false) {

                    AuSource.PlayOneShot(AcceptSound);

                    CurrQuitGameSelect = AtQuitStates.No;
                    CurrGameOverState = GameOverSelectState.AtOver;

                }

                
            break;

            case AtQuitStates.Yes:
            
            if ( Input.GetAxis("Y axis") < .5f &&  Input.GetAxis("Y axis") > -.5f ) {

                    LimitedStick = false;

                }

                if (Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0")) {

                    LimitedButton = false;

                }

                
                if (Input.GetButtonDown("joystick button 1")  ) {

                    AuSource.PlayOneShot(BackSound);

                    CurrQuitGameSelect = AtQuitStates.No;
                    CurrGameOverState = GameOverSelectState.AtOver;
                    
                }

                if ( Input.GetAxis("Y axis") >= .5f && LimitedStick == false) {

                        CurrQuitGameSelect = AtQuitStates.No;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;

                }

                if ( Input.GetAxis("Y axis") <= -.5f && LimitedStick == false) {

                        CurrQuitGameSelect = AtQuitStates.No;
                        AuSource.PlayOneShot(SelectSound);
                        LimitedStick = true;
                }

                // The same press that accepted Quit set LimitedButton, so Yes needs a release of
                // button 2 or 0 and a fresh press.
                if ( Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0") ) {

                    if (LimitedButton == false) {

                        AuSource.PlayOneShot(AcceptSound);
                        // Leaves the game by loading the "Main Menu" scene; no save call is made
                        // here.
                        Application.LoadLevel("Main Menu");

                    }

                    
                }

            break;

        }
        
    }

}
