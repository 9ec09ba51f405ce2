/*
 * Shows a GameJolt sign-in overlay over the main menu and hands control back to MenuScr when it
 * finishes. OnEnable boots the overlay only when the network is reachable and the running build is
 * the GameJolt build; otherwise EndMeM closes it at once. Update moves OverState through fade-in,
 * use and fade-out by smoothing the alphas of GuiColor1, GuiColor2 and GuiColor3. OnGUI draws with
 * those colors and sets SelectionState from clicks. During AtUsing, typed text goes into
 * LoggingUser or LoggingKey, Return signs in through the GameJolt API, and Escape fades the
 * overlay out.
 */
using UnityEngine;

using GameJolt.API;
using GameJolt.API.Objects;

public class GameJoltLoggingScr : MonoBehaviour {

	/// <summary>
	/// The states are used in declared order from BgFadingIn to BgFadingOut. Inactive does nothing.
	/// </summary>
	public enum OverStaters{
		Inactive,
		BgFadingIn,
		ObjtsFadingIn,
		AtUsing,
		ObjtsFadingOut,
		BgFadingOut
	}

	public enum SelectionStates{
		Null,
		WrittingUser,
		WrittingKey
	}

	/// <summary>
	/// OnGUI draws a message only for WrongUser.
	/// </summary>
	public enum MessagesStates{
		None,
		WrongUser,
		WrongKey
	}

	public enum InputStates{
		None,
		InputUser,
		QuitInput
	};


	// Referencias
	public MainMenuScript MenuScr;

	// Datos
	//Registro
	public string LoggingUser;
	public string LoggingKey;
	/// <summary>
	/// These are display copies, truncated and given a blinking cursor, and rebuilt each AtUsing
	/// frame. The real text stays in LoggingUser and LoggingKey.
	/// </summary>
	public string VisualLoggingUser;
	public string VisualLoggingKey;
	public int MaxVisualChars;
	// Fade
	public float FadeSpeed;
	[Range(0, 1)]
	public float BgOppacity;
	/// <summary>
	/// All fades share this SmoothDamp velocity. Only one fade runs at a time, and MakeColorAlphaM
	/// resets it when each one finishes.
	/// </summary>
	private float VelHolder;
	// Input
	private bool Blinked;
	private float BlinkTimeHolder;
	public float InputBlinkTime;
	// Visuales
	private Matrix4x4 Matrixt;
	public Texture2D Filtert;
	public Texture2D PcLogScreen;
	public Texture2D ControlLogScreen;
		// Bg
	public Rect InputBgRect;
	//button
	public Color GuiColor1 = Color.white;
	public Color GuiColor2 = Color.white;
	public Color GuiColor3 = Color.white;
	public GUIStyle OverScreenStyle;
	public GUIStyle PerSlateScreenStyle;
	public Rect UserButtonRect;
	public Rect KeyButtonRect;
	//Mesasge
	public string WrongMessageText;
	public Rect WrongMessageRect;
	public GUIStyle MessageStyle;

	// Sonidos
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// States
	public OverStaters OverState;
	public SelectionStates SelectionState;
	public MessagesStates MessageState;
	public InputStates InputState;


	// Metodos

	private void Awake(){
		// Alphas start at zero so the first fade-in begins fully transparent.
		GuiColor1.a = 0;
		GuiColor2.a = 0;
		GuiColor3.a = 0;
	}

	private void OnEnable(){
		// The overlay is skipped with no network, or when FindRunningBuildM reports a build other
		// than the GameJolt build.
		if( Application.internetReachability ==  NetworkReachability.NotReachable ){
			// No se puede conectar interneta
			EndMeM();
		}else{
			var Flagg = false;
			if( Trackingtong.FindRunningBuildM( ref Flagg ) != ApiSelektorScr.Platforms.GamejoltBuild  ){
				// NO es una build de gamejolt
				EndMeM();
			}else{
				BootMeM();
			}
		}
	}
	// Dos inits por si no pudo emparejar, para que no comienze nunca
	private void BootMeM(){
		Cursor.visible = true;
		VelHolder = 0;
		Trackingtong.ScreenMatrixAdjuster( ref Matrixt );
		SelectionState = SelectionStates.Null;
		MessageState = MessagesStates.None;
		OverState = OverStaters.BgFadingIn;
	}
	private void EndMeM(){
		// This returns the main menu to waiting for input and deactivates the object, which ends
		// both Update and OnGUI.
		Cursor.visible = false;
		MenuScr.CurrStarter = MainMenuScript.StarterStaters.AwaitingInput;
		this.gameObject.SetActive( false );
	}

	private void Update(){
		UberM();
	}

	// On Gui
	private void OnGUI(){		
		// The dimming backdrop is drawn under the identity matrix so it covers the whole screen.
		// The panel and buttons use the scaled Matrixt.
		var TrucoPerformance = true;
		// Set the matrix
		GUI.matrix = Matrix4x4.identity;
		// Put a Bg
		GUI.color = GuiColor1;
		GUI.DrawTexture(new Rect( 0 , 0 , Screen.width , Screen.height ), Filtert );
		// Put back the matrix
		GUI.matrix = Matrixt;
		// El input
		GUI.color = GuiColor2;
		var BoolPlataforma = Trackingtong.CheckBoolIfControllerConnectedM();
		if( BoolPlataforma == false ){
			GUI.DrawTexture( Trackingtong.CenteredRectTurnerM( InputBgRect ), PcLogScreen );
		}else if( BoolPlataforma == TrucoPerformance ){
			GUI.DrawTexture( Trackingtong.CenteredRectTurnerM( InputBgRect ), ControlLogScreen );
		}
		// Poner todo el resto transparente
		GUI.color = GuiColor3;
		// Deteccion del mouse yendo haya
		var MouseClickIgnore = false;
		var BtnClickHolder = false;
		// A press in the same OnGUI call where neither button reports a click clears the
		// selection.
		if( Input.GetMouseButtonDown( 0 ) ){
			 MouseClickIgnore = true;
		}
		// Los botones 
		if( GUI.Button( Trackingtong.CenteredRectTurnerM( UserButtonRect ), VisualLoggingUser, PerSlateScreenStyle ) ){
			BtnClickHolder = true;
			SelectionState = SelectionStates.WrittingUser;
		}
		if( GUI.Button( Trackingtong.CenteredRectTurnerM( KeyButtonRect ), VisualLoggingKey, PerSlateScreenStyle ) ){
			BtnClickHolder = true;
			SelectionState = SelectionStates.WrittingKey;
		}
		// El click afuera
		if( MouseClickIgnore && !BtnClickHolder ){
			SelectionState = SelectionStates.Null;
		}
		// Los mesaajes
		switch( MessageState ){
		case MessagesStates.None:
			break;
		case MessagesStates.WrongUser:
			GUI.Label( Trackingtong.CenteredRectTurnerM( WrongMessageRect ), WrongMessageText, MessageStyle );
			break;
		}

	}

	// Metodos Secundarios
	// UberM
	private void UberM(){
		// Mover la matriz cosa bella
		Trackingtong.ScreenMatrixAdjuster( ref Matrixt );
		// States maquina
		switch( OverState ){
		// Each fade state advances only once MakeColorAlphaM reports that its alpha reached the
		// target.
		case OverStaters.Inactive:
			break;
		case OverStaters.BgFadingIn:
			if( MakeColorAlphaM( ref GuiColor1, BgOppacity ) ){
				OverState = OverStaters.ObjtsFadingIn;
			}
			break;
		case OverStaters.ObjtsFadingIn:
			// GuiColor3 copies the panel alpha so the field text fades with the panel. It is
			// copied again after the snap so both end at exactly the same value.
			GuiColor3.a = GuiColor2.a;
			if( MakeColorAlphaM( ref GuiColor2, 1 ) ){
				GuiColor3.a = GuiColor2.a;
				OverState = OverStaters.AtUsing;
				// The user field is selected as soon as the overlay becomes usable.
				SelectionState = SelectionStates.WrittingUser;
			}
			break;
		case OverStaters.AtUsing:
			AtUsingM();
			break;
		case OverStaters.ObjtsFadingOut:
			GuiColor3.a = GuiColor2.a;
			if( MakeColorAlphaM( ref GuiColor2, 0 ) ){
				GuiColor3.a = GuiColor2.a;
				OverState = OverStaters.BgFadingOut;
			}
			break;
		case OverStaters.BgFadingOut:
			if( MakeColorAlphaM( ref GuiColor1, 0 ) ){
				EndMeM();
			}
			break;
		}
	}
	// At using
	private void AtUsingM(){
		// InputState is decided before typed text is taken, and acted on after the visual strings
		// are rebuilt.
		TextBlinkingM();
		OverInputDetectM();
		TextShowingSelectM();
		InputtingM();
		// El state machine
		switch( InputState ){
		case InputStates.QuitInput:
			MakeFadeOutM();
			break;
		case InputStates.InputUser:
			UserInputtingM();
			break;
		case InputStates.None:
			break;
		}
	}
	//Input user! y key
	private void UserInputtingM(){
		// InputState is InputUser only on the frame Return goes down, so each press asks for one
		// sign-in.
		if( Input.GetKey( KeyCode.Return ) ){
			DoLoggingM();
		}
	}
	//Loggear jugador
	private void DoLoggingM(){
		// Success closes the overlay. Failure sets WrongUser and leaves the fields open for
		// another try. The second callback is empty.
		GameJolt.API.Objects.User User = new GameJolt.API.Objects.User( LoggingUser, LoggingKey );
		User.SignIn ( delegate( bool signInSuccess ) {
			if(signInSuccess) {
				EndMeM();
			} else {
				MessageState = MessagesStates.WrongUser;
			}
		}, delegate( bool userFetchedSuccess ) {
		}, false);
	}
	//Cambiar de input tecla
	private void InputtingM(){
		// Tab swaps between the two fields. It does nothing while no field is selected.
		if( Input.GetKeyDown( KeyCode.Tab ) ){
			switch( SelectionState ){
			case SelectionStates.WrittingUser:
				SelectionState = SelectionStates.WrittingKey;
				break;
			case SelectionStates.WrittingKey:
				SelectionState = SelectionStates.WrittingUser;
				break;
			}
		}
		switch( SelectionState ){
		case SelectionStates.WrittingUser:
			InputItM( ref LoggingUser );
			DeleteDetectM( ref LoggingUser );
			break;
		case SelectionStates.WrittingKey:
			InputItM( ref LoggingKey );
			DeleteDetectM( ref LoggingKey );
			break;
		}
	}
	
	/// <summary>
	/// While any listed key is held, the whole frame's inputString is dropped, including letters
	/// typed in that same frame.
	/// </summary>
	private void InputItM( ref string Modder ){
		if( 
		   !Input.GetKey( KeyCode.Backspace ) &&
		   !Input.GetKey( KeyCode.Tab ) &&
		   !Input.GetKey( KeyCode.RightAlt ) &&
		   !Input.GetKey( KeyCode.Return )
		   ){ // Esto es por culpa de unity que te pone textica
			// Anadir /////
			Modder += Input.inputString;
		}
	}
	//Cambiar de input tecla
	private void DeleteDetectM( ref string Modder ){
		// Each press removes one character. An empty string is left as it is.
		if( Input.GetKeyDown( KeyCode.Backspace ) ){
			if( Modder.Length > 0 ){
				// Borrar texto
				Modder = Modder.Substring( 0 , Modder.Length - 1 );
			}
		}
	}
	//Pone las cosas output
	private void TextShowingSelectM(){
		// Only the selected field gets the blinking cursor.
		switch( SelectionState ){
		case SelectionStates.Null:
			VisualLoggingUser = VisualTextCropperM( LoggingUser, false );
			VisualLoggingKey = VisualTextCropperM( LoggingKey, false );
			break;
		case SelectionStates.WrittingUser:
			VisualLoggingUser = VisualTextCropperM( LoggingUser, true );
			VisualLoggingKey = VisualTextCropperM( LoggingKey, false );
			break;
		case SelectionStates.WrittingKey:
			VisualLoggingUser = VisualTextCropperM( LoggingUser, false );
			VisualLoggingKey = VisualTextCropperM( LoggingKey, true );
			break;
		}
	}
	//Cropea el texto a un visual y elimina que se pasen
	private string VisualTextCropperM( string RealString, bool Inputting ){ // El texto normal y si esta en input o no
		// Example: with MaxVisualChars 5, "abcdefg" shows as "abcde..." with no cursor, and "abc"
		// while typing shows "abc_" on blinked frames.
		string TempString = string.Empty;
		if( RealString.Length > MaxVisualChars ){
			TempString = RealString.Substring( 0 , MaxVisualChars ) + "...";
		}else{
			TempString = RealString;
			if( Inputting && Blinked ){
				TempString += "_";
			}
		}
		return TempString;
	}
	//Makes it blink
	private void TextBlinkingM(){
		// Blinked flips every InputBlinkTime seconds, and BlinkTimeHolder holds the time of the
		// next flip.
		if( Time.time > BlinkTimeHolder ){
			Blinked = !Blinked;
			BlinkTimeHolder = Time.time + InputBlinkTime;
		}	
	}
	//detecta teclas para quitarme o ok
	private void OverInputDetectM(){
		var TrucoPlataforma = true;
		// InputState is reset every frame so a keypress acts for one frame only. Return is checked
		// after Escape, so if both are pressed in the same frame, Return wins.
		InputState = InputStates.None;
		var BoolPlataforma = Trackingtong.CheckBoolIfControllerConnectedM();
		if( BoolPlataforma == false ){
			if( Input.GetKeyDown( KeyCode.Escape ) ){
				InputState = InputStates.QuitInput;
			}
			if( Input.GetKeyDown( KeyCode.Return ) ){
				InputState = InputStates.InputUser;
			}
		}else if( BoolPlataforma == TrucoPlataforma ){
			if( Input.GetKeyDown( KeyCode.Escape ) ){
				InputState = InputStates.QuitInput;
			}
			if( Input.GetKeyDown( KeyCode.Return ) ){
				InputState = InputStates.InputUser;
			}
		}
	}
	//Hace que el stater alla el sitio al que quieren ir
	private void MakeFadeOutM(){
		// TextShowingSelectM runs only in AtUsing, so these strings stay blank for the whole
		// fade-out.
		VisualLoggingKey = string.Empty;
		VisualLoggingUser = string.Empty;
		OverState = OverStaters.ObjtsFadingOut;
	}
	//hace el fade de los objetos
	private bool MakeColorAlphaM( ref Color Colort , float Target ){
		var TempFlag = false;
		// Example: alpha 0.995 with target 1 is within 0.01, so it snaps to 1, VelHolder resets to
		// 0 and the method returns true.
		Colort.a = Mathf.SmoothDamp( Colort.a , Target, ref VelHolder, FadeSpeed );
		if( Colort.a >= Target - 0.01f  && Colort.a <= Target +0.01f  ){
			VelHolder = 0;
			Colort.a = Target;
			TempFlag = true;
		}
		return TempFlag;		
	}
}
