using UnityEngine;

/// <summary>
/// Draws a picture with OnGUI, cycling through NewBoxes every 0.3 seconds, or a single BlackBox
/// when NewBoxes is empty.
/// </summary>
public class SaveBoothBlackBox : MonoBehaviour {
    public int GuiDepth;
    public Texture2D BlackBox;

    public Texture2D[] NewBoxes;
    int CurrBox = 0;
    float PeroBoxTime = 0.3f;
    float TimeHolder = 0.0f;

    //Variables set according to where the black box is placed in the small kitchen scene.
    public int BoxX;
    public int BoxY;
    public int BoxSizeX;
    public int BoxSizeY;


    /////////////// Resolution scaling  //////////////////////
    int ScrWid;
    int ScreHei;
    public Matrix4x4 matrix;
    /////////////// Resolution scaling  //////////////////////

    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () {

        ScrWid = UnityEngine.Screen.width;
        ScreHei = UnityEngine.Screen.height;

        /////////////// Resolution scaling  //////////////////////
        float preferredHeight = 768;
        float prefferedWidth = 1024;

        // Box coordinates are in a 1024x768 layout. On a 2048x1536 screen both scales are 2, so
        // BoxX 100 draws at 200.
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
            new Vector3(((float)UnityEngine.Screen.width/ prefferedWidth),
            ((float)UnityEngine.Screen.height/ preferredHeight), 1));
        /////////////// Resolution scaling  //////////////////////
        if ((NewBoxes.Length > 0) && (Time.time > TimeHolder))
        {
            // Wraps after the last frame: with three frames the order is 0, 1, 2, 0. A single
            // frame stays at 0.
            if (CurrBox >= (NewBoxes.Length -1))
            {
                CurrBox = 0;
            }
            else
            {
                CurrBox += 1;
            }
            TimeHolder = Time.time + PeroBoxTime;
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        //Draw box that represents the polaroid picture of the kitchen.
        /////////////// Resolution scaling  //////////////////////
        GUI.matrix = matrix;
        /////////////// Resolution scaling  //////////////////////

        if (NewBoxes.Length > 0)
        {
            GUI.DrawTexture(new Rect(BoxX, BoxY, BoxSizeX, BoxSizeY), NewBoxes[CurrBox]);
        }
        else
        {
            if (BlackBox != null)
            {
                GUI.DrawTexture(new Rect(BoxX, BoxY, BoxSizeX, BoxSizeY), BlackBox);
            }
        }
    }
}
