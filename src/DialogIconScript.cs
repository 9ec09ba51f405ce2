/*
 * Draws one texture through the immediate-mode GUI at a position and size given in a 1024-by-768
 * reference layout. A scaling matrix, built in Awake and rebuilt every frame, stretches that
 * layout to the real screen so the icon keeps its relative place after a resize.
 */
using UnityEngine;

public class DialogIconScript : MonoBehaviour {

	public int GuiDepth;

	public Texture2D Icon;
	public float IconSizeX;
	public float IconSizeY;
	public float IconPosX;
	public float IconPosY;

	private int ScrWid;
	private int ScreHei;

	public Matrix4x4 matrix;
	
	void Awake () {
		float intendedWidth = 768f;
		float intendedHeight = 1024f; // for example
		// X is divided by the variable named intendedHeight (1024) and y by intendedWidth (768);
		// on a 2048x1536 screen both scales come out as 2, so a 100-unit icon draws at 200 pixels.
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/intendedHeight, Screen.height/intendedWidth, 1));

	}
	
	// Update is called once per frame
	void Update () {
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float intendedWidth = 768f;
		float intendedHeight = 1024f; // for example
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/intendedHeight, Screen.height/intendedWidth, 1));

	}



	void OnGUI () {
		// Lower GUI depth values draw on top of higher ones, so this orders the icon against other
		// OnGUI drawers.
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		GUI.DrawTexture(new Rect(IconPosX, IconPosY, IconSizeX, IconSizeY), Icon);
	}
}
