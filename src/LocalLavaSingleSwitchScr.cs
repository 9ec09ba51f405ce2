/*
 * Drives a one-way lava switch: when the player lands on it, it asks the manager to jump to
 * LevelToMake, shows itself as pressed and re-arms the switches listed in Activates. Whether it
 * can be pressed is read from the current sprite name, together with a big/small collider pair. A
 * BrokenOne switch re-arms itself whenever the lava rests below the top level.
 */
using UnityEngine;

public class LocalLavaSingleSwitchScr : MonoBehaviour
{
    [SerializeField]
    LocalLavaManager Manager;

    public int LevelToMake;

    private tk2dSprite Spritter;
    BoxCollider BigColl;
    BoxCollider SmallColl;

    public LocalLavaSingleSwitchScr[] Activates;
    /// <summary>
    /// Upper presses only while the current level is below LevelToMake, Downer only while it is
    /// above, and None whenever the switch is armed.
    /// </summary>
    public Modes SwitchMode;
    // 0 None, 1 Downer, 2 Upper
    public enum Modes
    {
        None,
        Downer,
        Upper
    }

    public bool BrokenOne;

    private void OnCollisionEnter(Collision Detektor)
    {
        // A press counts only when the player's centre is above this collider's top, the first
        // contact point is at or above that top, and the player is exploring and either falling or
        // grounded; && binds before ||, so the Falling test applies only to Airborne.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Local lava switch 1")
        {
            Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            // Check if player is above platforms and in contact
            if (Detektor.gameObject.transform.position.y > (this.GetComponent<Collider>().bounds.max.y))
            {
                if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling || PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        PressM();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repeats the Enter test on every physics contact frame, so a player already standing on the
    /// switch presses it once it is armed again.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Local lava switch 1")
        {
            Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            // Check if player is above platforms and in contact
            if (Detektor.gameObject.transform.position.y > (this.GetComponent<Collider>().bounds.max.y))
            {
                if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling || PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        PressM();
                    }
                }
            }
        }
    }

    private void Start()
    {
        // The first BoxCollider is the big one and the second the small one; only the one matching
        // the starting sprite is enabled, and the other is left as set in the scene.
        BoxCollider[] Cols = this.GetComponents<BoxCollider>();
        BigColl = Cols[0];
        SmallColl = Cols[1];
        Spritter = this.GetComponent<tk2dSprite>();
        if (Spritter.CurrentSprite.name == "Local lava switch 1") { BigColl.enabled = true; }
        else if(Spritter.CurrentSprite.name == "Local lava switch 2") { SmallColl.enabled = true; }
    }

    /// <summary>
    /// Re-arms this switch; other switches call it through Activates. Spritter is fetched here in
    /// case Start has not run yet.
    /// </summary>
    public void ActivatorM()
    {
        if (SmallColl != null) { SmallColl.enabled = false; BigColl.enabled = true; }
        if (Spritter == null)
        {
            Spritter = this.GetComponent<tk2dSprite>();
        }
        Spritter.SetSprite("Local lava switch 1");
    }

    void SwitchesActivatorM()
    {
        if (Activates.Length > 0)
        {
            foreach (LocalLavaSingleSwitchScr SwitchScr in Activates)
            {
                SwitchScr.ActivatorM();
            }
        }
    }

    public void PressM()
    {
        switch (SwitchMode)
        {
            case Modes.None:
                PressProcessM();
                break;
            case Modes.Upper:
                if(Manager.CurrSalsaLevel < LevelToMake)
                {
                    PressProcessM();
                }
                break;
            case Modes.Downer:
                if (Manager.CurrSalsaLevel > LevelToMake)
                {
                    PressProcessM();
                }
                break;
        }
    }

    void PressProcessM()
    {
        // A height of 0 and no transport mean the player is not moved; the manager works out the
        // direction from LevelToMake, so one down-press call serves both modes.
        Manager.DownSwitchPressM2(0, false, LevelToMake, true);
        BigColl.enabled = false;
        SmallColl.enabled = true;
        Spritter.SetSprite("Local lava switch 2");

        // Linked switches are re-armed after this one is disabled, which lets a pair alternate.
        SwitchesActivatorM();
    }

    private void Update()
    {
        // Re-arms on each frame that the lava is idle below the top level while the pressed sprite
        // is showing.
        if(BrokenOne && Manager != null && Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle
            && Manager.CurrSalsaLevel < Manager.SalsaLevels.Count - 1 && Spritter.CurrentSprite.name == "Local lava switch 2")
        {
            Spritter.SetSprite("Local lava switch 1");
            BoxCollider[] Cols = this.GetComponents<BoxCollider>();
            Cols[0].enabled = true;
            Cols[1].enabled = false;
        }
    }
}
