/*
 * Lets the player open a map by interacting inside this trigger. The trigger callbacks keep
 * PlayerHere current and cache the player. In Idle, the interact icon shows while the player is
 * inside; an interaction sets the player to Interacting and spawns MapFab. Active waits until the
 * map is gone, then returns to Idle. Nothing runs until PlayerAndExploreFillerM reports the player
 * and Explore_Movement.
 */
using UnityEngine;

public class MapInWorldCheckScr : MonoBehaviour
{
    public enum Staters
    {
        Idle,
        Active
    }
    //--------------
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //--------------
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    //--------------
    private bool PlayerHere;

    public GameObject InteractIcon;

    public Component MapFab;

    public Staters CurrState;
    //--------------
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
    //--------------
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
    //--------------
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    //--------------
    void Start()
    {
        ObjectPool.CreatePool(MapFab);
        CurrState = Staters.Idle;
    }
    //--------------
    void Update()
    {
        UberM();
    }
    //--------------
    void UberM()
    {
        // The player and mover are passed by ref, so they are filled in when found.
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;

                case Staters.Active:
                    ActiveM();
                    break;

            }
        }
    }
    //--------------
    void ActiveM()
    {
        // Looks for the spawned instance by its default clone name; GameObject.Find sees only
        // active objects, so a map returned to the pool counts as closed.
        if (!GameObject.Find(MapFab.name + "(Clone)"))
        {
            CurrState = Staters.Idle;
        }
    }
    //--------------
    void IdleM()
    {
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            // Hides the icon as the map opens, since IdleM will not run again until the map is
            // gone.
            Trackingtong.ActionIconEnabler(InteractIcon, false);

            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            ObjectPool.Spawn(MapFab);

            CurrState = Staters.Active;
        }
    }
}
