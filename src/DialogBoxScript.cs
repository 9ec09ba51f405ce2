using UnityEngine;

/// <summary>
/// Draws a dialog bubble's box through IMGUI on the 1024x768 layout scaled to the screen; the
/// dialog that owns it moves it by BoxPosX/BoxPosY and switches it on and off.
/// </summary>
public class DialogBoxScript : MonoBehaviour {

	public int GuiDepth;

	public Texture2D Box;
	public float BoxSizeX;
	public float BoxSizeY;
	public float BoxPosX;
	public float BoxPosY;

	public Matrix4x4 matrix;

	void Awake () {
		MatrixM();
	}

	void Update () {
		// Rebuilt every frame so the box follows resolution changes.
		MatrixM();
	}

	void MatrixM () {
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));
	}

	void OnGUI () {
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		GUI.DrawTexture(new Rect(BoxPosX, BoxPosY, BoxSizeX, BoxSizeY), Box);
	}
}
