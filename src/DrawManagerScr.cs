using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The shared HUD painter. Scripts hand it draw requests keyed by a hash (Animator.StringToHash of a
/// name of their own). A request stays and is drawn on every OnGUI until the same hash sends a new one,
/// which replaces it, or until it is cleared; the callers re-send theirs each frame while shown and clear
/// them once when they stop showing. A texture and a text may share one hash (PauseMenuScript's options
/// screen does), so each is kept apart and a clear removes both.
/// Rects are in the 1024x768 space of the GUI.matrix the other scripts use. Higher depth is drawn first,
/// so lower depth sits on top, as with GUI.depth.
/// </summary>
public class DrawManagerScr : MonoBehaviour {

	public static DrawManagerScr Drawer;

	class DrawFab {
		public int Hash;
		public bool IsText;
		public int Depth;
		public Color Colort;
		public Rect Recter;
		public Texture2D Texturer;
		public string Text;
		public GUIStyle Style;
	}

	List<DrawFab> Fabs = new List<DrawFab>();
	Matrix4x4 Matrixt;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Awake () {
		Drawer = this;
	}

	public void DrawTextureM (int Hash, int Depth, Color Colort, Rect Recter, Texture2D Texturer) {
		DrawFab Fab = FabFinderM(Hash, false);
		Fab.Depth = Depth;
		Fab.Colort = Colort;
		Fab.Recter = Recter;
		Fab.Texturer = Texturer;
	}

	public void DrawTextM (int Hash, int Depth, Color Colort, Rect Recter, string Text, GUIStyle Style) {
		DrawFab Fab = FabFinderM(Hash, true);
		Fab.Depth = Depth;
		Fab.Colort = Colort;
		Fab.Recter = Recter;
		Fab.Text = Text;
		Fab.Style = Style;
	}

	public void ClearSpecificFabM (int Hash) {
		Fabs.RemoveAll(Fab => Fab.Hash == Hash);
	}

	public void ClearThePrefabsM () {
		Fabs.Clear();
	}

	/// <summary>
	/// The request already kept under this hash and kind, or a new one added at the end, so requests of
	/// the same depth keep the order they were first sent in.
	/// </summary>
	DrawFab FabFinderM (int Hash, bool IsText) {
		for (int i = 0; i < Fabs.Count; i++) {
			if (Fabs[i].Hash == Hash && Fabs[i].IsText == IsText) {
				return Fabs[i];
			}
		}
		DrawFab Fab = new DrawFab();
		Fab.Hash = Hash;
		Fab.IsText = IsText;
		Fabs.Add(Fab);
		return Fab;
	}

	void OnGUI () {
		// Rebuilt every OnGUI so a change of resolution takes effect at once.
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		GUI.matrix = Matrixt;

		foreach (DrawFab Fab in Fabs.OrderByDescending(Fab => Fab.Depth).ToList()) {
			GUI.depth = Fab.Depth;
			GUI.color = Fab.Colort;
			if (Fab.IsText) {
				GUI.Label(Fab.Recter, Fab.Text, Fab.Style);
			} else {
				GUI.DrawTexture(Fab.Recter, Fab.Texturer);
			}
		}
	}
}
