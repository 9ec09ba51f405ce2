using UnityEngine;
using System.Collections;

/// <summary>
/// Castle side door: pressing the action button in its trigger fades the screen to black, moves
/// the player (and Mr Handy) to TargetPosition in the same scene and fades back, as
/// SameSceneDoorScript's button door does. Inactive (set by SideDoorLockScr while the lock holds)
/// ignores the player; SideDoorLockScr sets Idling once unlocked.
/// </summary>
public class CastleSideDoorScr : MonoBehaviour
{
    public enum TeleporterStates { Idling, Inactive, FadingIn, Waiting, FadingOut }
    public TeleporterStates CurrState;

    public Vector2 TargetPosition;
    public GameObject ActionIcon;
    public int GuiDepther;
    public Texture2D BlackFilter;
    // Frames the fade takes each way.
    public float FadeFraction;
    public float WaitTimeFade;

    GameObject PlayerS;
    Explore_Movement Explorer;
    bool PlayerHere;
    Color GuiColor = Color.white;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        GuiColor.a = 0;
    }

    void Update()
    {
        switch (CurrState)
        {
            case TeleporterStates.Idling:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Paused;
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    CurrState = TeleporterStates.FadingIn;
                }
                break;
            case TeleporterStates.Inactive:
                break;
            case TeleporterStates.FadingIn:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                GuiColor.a += 1 / FadeFraction;
                if (GuiColor.a >= 1)
                {
                    GuiColor.a = 1;
                    StartCoroutine(WaitToUnFade());
                    CurrState = TeleporterStates.Waiting;
                }
                break;
            case TeleporterStates.FadingOut:
                GuiColor.a -= 1 / FadeFraction;
                if (GuiColor.a <= 0)
                {
                    GuiColor.a = 0;
                    Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    CurrState = TeleporterStates.Idling;
                }
                break;
        }
    }

    void OnGUI()
    {
        if (CurrState == TeleporterStates.FadingIn || CurrState == TeleporterStates.Waiting || CurrState == TeleporterStates.FadingOut)
        {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), BlackFilter);
        }
    }

    /// <summary>
    /// Runs while the screen is black: moves the player, keeping z, and Mr Handy 0.2 above the
    /// target, then waits WaitTimeFade seconds before fading back.
    /// </summary>
    IEnumerator WaitToUnFade()
    {
        PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
        PlayerHere = false;
        GameObject HandyHandy = GameObject.Find("Mr Handy");
        if (HandyHandy != null)
        {
            HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z);
        }
        yield return new WaitForSeconds(WaitTimeFade);
        CurrState = TeleporterStates.FadingOut;
    }
}
