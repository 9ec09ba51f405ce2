/*
 * Points the main camera at an anchor while the dialog component is enabled, and back at the
 * player when it is disabled. The two states make each switch happen once per dialog instead of
 * every frame. Requires an object tagged MainCamera that carries Character_Follow.
 */
using UnityEngine;

public class FinalAlexaDialogHelper : MonoBehaviour
{

    public DialogScript Dialogger;
    public GameObject Alexa;
    private GameObject PlayerS;
    public GameObject AnchorObjt;
    private Character_Follow CameraMan;

    public enum Staters { Off, On};
    public Staters CurrState;

    private void Start()
    {
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
    }

    // Update is called once per frame
    void Update ()
    {
		switch(CurrState)
        {
            case Staters.Off:
                if (Dialogger.enabled)
                {
                    if(PlayerS == null)
                    {
                        PlayerS = GameObject.FindWithTag("Player");
                    }

                   
                    if ((Alexa != null) && (AnchorObjt != null))
                    {
                        // A lerp at 0.5 gives the midpoint. For example, a player at x=0 and Alexa
                        // at x=4 put the anchor at x=2. It is placed once when the dialog starts
                        // and does not track either object afterward.
                        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Alexa.transform.position, 0.5f);
                    }

                    // This assignment runs even if the anchor was not repositioned, so a null
                    // AnchorObjt still becomes the camera's follow target.
                    CameraMan.OtherToFollow = AnchorObjt;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                    CurrState = Staters.On;
                }

                break;
            case Staters.On:

                if(Dialogger.enabled == false)
                {
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

                    CurrState = Staters.Off;
                }

                break;
        }
	}
}
