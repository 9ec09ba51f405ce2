/*
 * Draws one texture over the whole screen through the immediate-mode GUI at the chosen depth.
 * Update also rebuilds a scale matrix from the current screen size against a 1024 by 768 base.
 */
using UnityEngine;

public class MenuBlackScreenScript : MonoBehaviour {

    int ScrWid; int ScreHei;

    Matrix4x4 matrix;
    public int GuiDepth;

    public Texture2D BlackScreen;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update()
    {        ScrWid = Screen.width;        ScreHei = Screen.height;
        float BaseHei = 768f;        float BaseWid = 1024f;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / BaseWid, Screen.height / BaseHei, 1f));
    }



    void OnGUI()
    {
        GUI.depth = GuiDepth;

        if (gameObject.GetComponent<Explore_Movement>())
        {
            // With an Explore_Movement on the same object, alpha is forced to 1 so the texture
            // draws fully opaque whatever alpha earlier GUI code left.
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);}
        
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackScreen);
      }    }
