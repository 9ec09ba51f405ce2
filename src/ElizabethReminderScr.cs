/*
 * Fades an input-reminder icon in, holds it and fades it out, cycling through keyboard or
 * controller textures to match the player's current input. ActivateM and DeactivateM set the state
 * from outside. UberM waits for the Explore_Movement reference, advances fades and icons, then
 * calls RafaGUI. RafaGUI submits the icon to DrawManagerScr each frame under a single hash and
 * clears it once after the reminder goes inactive or is disabled.
 */
using UnityEngine;

public class ElizabethReminderScr : MonoBehaviour {

	public enum Staters{
		Inactive, FadingIn, Holding, FadingOut
	}
	private Explore_Movement Explorer;
	public int Depther;
	public Rect IconRect;
	private int CurrIcon;
	public Texture2D[] ControllerTextures, KeyboardTextures;
	private Matrix4x4 Matrixt;
	public float FadeSpeed;
	private float MaxTimeHolder;
	public float PerIconTime;
	public AudioClip StartingSound;
	public Staters CurrState;
	private Color Colort = Color.white;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// A fixed hash identifies this draw entry, so the same entry can be redrawn and later cleared.
	/// </summary>
	private int IconDrawingHash = Animator.StringToHash ("ElizabethReminderIconDrawingHash");
	private bool ClearTheGUI;



	private void Start () {
		Colort.a = 0;
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		CurrState = Staters.Inactive;
	}



	
	private void Update () {
		UberM ();
	}
	private void RafaGUI(){
		if (DrawManagerScr.Drawer != null) {
			if (CurrState != Staters.Inactive) {
				switch (Explorer.CurrentInput) {
				case Explore_Movement.InputType.MouseAndKey:
					// The modulo keeps the index valid when CurrIcon was advanced on the other
					// input's list. For example, CurrIcon 2 with 2 keyboard textures draws index
					// 0.
					DrawManagerScr.Drawer.DrawTextureM (IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM (IconRect), KeyboardTextures [CurrIcon % KeyboardTextures.Length]);
					break;

				case Explore_Movement.InputType.PcController:
					DrawManagerScr.Drawer.DrawTextureM (IconDrawingHash, Depther, Colort, Trackingtong.CenteredRectTurnerM (IconRect), ControllerTextures [CurrIcon % ControllerTextures.Length]);
					break;
				}
				// Remembers that something was drawn, so that the clear call happens once rather
				// than every inactive frame.
				ClearTheGUI = true;
			} else {
				if (ClearTheGUI) {
					DrawManagerScr.Drawer.ClearSpecificFabM (IconDrawingHash);
					ClearTheGUI = false;
				}
			}
		}
	}
	private void OnDisable(){
		if (ClearTheGUI) {
			DrawManagerScr.Drawer.ClearSpecificFabM (IconDrawingHash);
			ClearTheGUI = false;
		}
	}
	public void ActivateM(){
		// A reminder that is inactive or fading out restarts its fade-in from the current alpha
		// and plays the start sound. Calls made while fading in or holding are ignored.
		if (CurrState != Staters.FadingIn && CurrState != Staters.Holding) {
			Trackingtong.PlayOneShotOnSecondary (StartingSound);
			CurrState = Staters.FadingIn;
		}
	}
	public void DeactivateM(){
		if (CurrState != Staters.FadingOut && CurrState != Staters.Inactive) {
			CurrState = Staters.FadingOut;
		}
	}
	private void UberM(){
		if (Explorer == null) {
			Explorer = Trackingtong.ExploreFiller (Explorer);
		} else {
			switch (CurrState) {
			case Staters.Inactive:
				break;

			case Staters.FadingIn:
				IconSwitcherM ();
				FadingInM ();
				break;
			
			case Staters.Holding:
				IconSwitcherM ();
				break;

			case Staters.FadingOut:
				IconSwitcherM ();
				FadingOutM ();
				break;
			}
			RafaGUI ();
		}
	}
	private void FadingOutM(){
		// With a FadeSpeed of 2, a full fade from 1 to 0 takes about half a second before the
		// state becomes Inactive.
		if (Colort.a > 0) {
			Colort.a -= FadeSpeed * Time.deltaTime;
		} else {
			CurrState = Staters.Inactive;
		}
	}
	private void FadingInM(){
		if (Colort.a < 1) {
			Colort.a += FadeSpeed * Time.deltaTime;
		} else {
			CurrState = Staters.Holding;
		}
	}
	private void IconSwitcherM(){
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		// Every PerIconTime seconds the index advances and wraps to 0 after the last texture of
		// the current input type.
		if (Time.time > MaxTimeHolder) {
			switch (Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				if (CurrIcon >= KeyboardTextures.Length - 1) {
					CurrIcon = 0;
				} else {
					CurrIcon++;
				}
				break;

			case Explore_Movement.InputType.PcController:
				if (CurrIcon >= ControllerTextures.Length - 1) {
					CurrIcon = 0;
				} else {
					CurrIcon++;
				}
				break;
			}
			MaxTimeHolder = Time.time + PerIconTime;
		}
	}
}
