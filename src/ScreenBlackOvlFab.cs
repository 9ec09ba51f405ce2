/*
 * Keeps one black full-screen sprite alive across scenes, with its alpha taken from the
 * "ScreenFilterGamma" preference, and holds it CameraOffset along the main camera's forward axis
 * each frame.
 */
using UnityEngine;

public class ScreenBlackOvlFab : MonoBehaviour {
    public static ScreenBlackOvlFab Mainer;
    private GameObject CamerObjt;

    public tk2dSprite Spritter;
	public float CameraOffset;
	public float MinOpp;
	public float MaxOpp;
	public float ModSpeed;
    public float SecondModSpeed;

	// Use this for initialization
	void Start () {
        Spritter = GetComponent<tk2dSprite>();
        Spritter.color = new Color(Color.black.r, Color.black.g, Color.black.b,
                                   PlayerPrefs.GetFloat("ScreenFilterGamma"));

        // Later copies destroy themselves, so only the first instance persists.
        if (Mainer == null) { Mainer = this; DontDestroyOnLoad(gameObject); } else {Destroy(gameObject);}
    }
	
    public void RefreshFilterM() {
         Spritter.color = new Color(Color.black.r, Color.black.g, Color.black.b,
                                   PlayerPrefs.GetFloat("ScreenFilterGamma"));
    }
	
	// Update is called once per frame
	void Update () {
        // The camera is looked up again whenever the cached one is gone, such as after a scene
        // change; on that frame the overlay does not move.
        if (CamerObjt == null) {CamerObjt = Camera.main.gameObject;}
        else {
        transform.position = CamerObjt.transform.position + (CamerObjt.transform.forward) * CameraOffset;
        transform.rotation = CamerObjt.transform.rotation;
        }
	}
}
