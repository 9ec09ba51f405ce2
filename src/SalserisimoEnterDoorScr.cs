/*
 * Moves the player between points in the same scene behind a black fade, swapping lights,
 * backgrounds and camera behaviour while the screen is dark. A trip starts from a button press
 * while the grounded, horizontally still player stands in the trigger, or from the public
 * MakeTeleportation methods. Each of these sets TargetPosition and ToLights and puts CurrState
 * into FadingIn. Update runs a state machine each frame. Once the screen is fully black, the
 * WaitToUnFade coroutine does the swap and moves the state on: to FadingOut for an inside trip, or
 * to OutFadingOut and then SpewingPlayer for the outside trip, which ends by tossing the player
 * and removing one health point. The shared Manager supplies the damage level and receives the
 * inside state, background state, camera mode and countdown start.
 */
using UnityEngine;
using System.Collections;

public class SalserisimoEnterDoorScr : MonoBehaviour
{
    /// <summary>
    /// Shared fight state: its FightDamageLevel picks the target list, and this class writes its
    /// inside state, background state and camera mode.
    /// </summary>
    public SalserissimoManagerScr Manager;

    public GameObject OutsidesParent;
    public GameObject InsidesParent;
    /// <summary>
    /// Switched on when the button entry happens at damage level 1, and switched off when
    /// MakeTeleportation2 raises the level to 1.
    /// </summary>
    public GameObject PuzzleMan;
    /// <summary>
    /// Seconds the player is held hidden at the outside target before being tossed in
    /// SpewingPlayer.
    /// </summary>
    public float PreSpewTime;
    /// <summary>
    /// Absolute Time.time at which SpewingPlayer ends, set when OutFadingOut finishes; 12.0 plus a
    /// PreSpewTime of 1.5 gives 13.5.
    /// </summary>
    float SpewTimeHolder;
    public float PushForce;
    public float UpPushForce;

    /// <summary>
    /// Destination of the current trip; only x and y are used, and the player's own z is kept on
    /// every move.
    /// </summary>
    Vector2 TargetPosition;
    /// <summary>
    /// Candidate destinations per damage level; Level1[0], Level2[0], Level2[1], Level3[0] and
    /// Level3[1] are also matched in BackGroundsAblerM, so those entries must exist.
    /// </summary>
    public Vector2[] TargetPositionsLevel1;
    public Vector2[] TargetPositionsLevel2;
    public Vector2[] TargetPositionsLevel3;


    /// <summary>
    /// Player object and its movement script, looked up in Update until found; the door logic is
    /// skipped while either is null.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement Inputter;

    /// <summary>
    /// True while the player overlaps this trigger; it drives the action icon and allows the button
    /// entry.
    /// </summary>
    bool PlayerHere;

    public GameObject ActionIcon;

    public int GuiDepther;
    Color GuiColor = Color.white;
    public Texture2D BlackFilter;
    /// <summary>
    /// Number of frames a full fade takes, because alpha moves by 1 / FadeFraction once per Update;
    /// 20 gives a 20-frame fade, so it must be positive.
    /// </summary>
    public float FadeFraction;

    /// <summary>
    /// Camera follow speed saved before WaitToUnFade raises it to 40, then restored once the swap
    /// is done.
    /// </summary>
    float TempCameraManSpeed;
    /// <summary>
    /// Seconds the screen stays black during the swap before it clears again.
    /// </summary>
    public float WaitTimeFade;
    /// <summary>
    /// Backgrounds chosen by BackGroundsAblerM, which sets indices 0 to 4 directly, so five entries
    /// are required.
    /// </summary>
    public GameObject[] Backgrounds;


    public enum SameSceneTransitioners { ButtonDoor }
    public SameSceneTransitioners Type;

    /// <summary>
    /// Idling waits for entry, FadingIn darkens, Waiting sits while WaitToUnFade runs, FadingOut
    /// clears after an inside trip, OutFadingOut clears while pinning the player outside, and
    /// SpewingPlayer holds the player and then tosses them.
    /// </summary>
    public enum TeleporterStates { Idling, FadingIn, Waiting, FadingOut, SpewingPlayer, OutFadingOut }
    public TeleporterStates CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Objects switched on each time the screen reaches full black.
    /// </summary>
    public GameObject[] EnableOnUse;

    public enum TransitionerLights { NormalLights, InsideDryLights, InsideWetLights };

    public GameObject[] NormalLights;
    public GameObject[] InsideDryLights;
    public GameObject[] InsideWetLights;

    /// <summary>
    /// Light set applied by WaitToUnFade; it also picks the route: NormalLights goes outside, and
    /// both inside sets stay inside.
    /// </summary>
    public TransitionerLights ToLights;

    /// <summary>
    /// ButtonDoor is the only type, so entering the trigger just marks the player as present.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            switch (Type)
            {
                case SameSceneTransitioners.ButtonDoor: PlayerHere = true; break;
            }
        }
    }

    /// <summary>
    /// Marks presence again on every physics step, so PlayerHere still becomes true if PlayerS was
    /// found only after the player had already entered.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        switch (Type)
        {
            case SameSceneTransitioners.ButtonDoor:
                if (Detektor.gameObject == PlayerS && !PlayerHere)
                {
                    PlayerHere = true;
                }
                break;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        GuiColor.a = 0;
    }

    /// <summary>
    /// The lookups repeat each frame until both succeed; the action icon is refreshed every frame
    /// whatever the state.
    /// </summary>
    void Update()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }

        if (Inputter == null)
        {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }

        if ((Inputter != null) && (PlayerS != null))
        {
            TeleporterDoorManagerMethod();
        }

        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
    }

    /// <summary>
    /// Whenever a transition is running, draws the black texture over the whole screen at the
    /// current alpha; GUI.depth decides which other GUI it covers.
    /// </summary>
    void OnGUI()
    {
        if (CurrState != TeleporterStates.Idling)
        {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
        }
    }

    /// <summary>
    /// Starts a trip to any point and pauses the player, keeping whatever ToLights was last set;
    /// unlike the button path, it changes neither the Manager's states nor the backgrounds.
    /// </summary>
    public void MakeTeleportation(Vector3 Pooser)
    {
        Inputter.Over_State = Explore_Movement.Player_States.Paused;

        TargetPosition = new Vector2(Pooser.x, Pooser.y);

        CurrState = TeleporterStates.FadingIn;

    }

    /// <summary>
    /// Same as the overload above, but it also sets the light set and with it the inside or outside
    /// route.
    /// </summary>
    public void MakeTeleportation(Vector3 Pooser, TransitionerLights ToMakeLights)
    {
        ToLights = ToMakeLights;

        Inputter.Over_State = Explore_Movement.Player_States.Paused;

        TargetPosition = new Vector2(Pooser.x, Pooser.y);

        CurrState = TeleporterStates.FadingIn;
    }

    /// <summary>
    /// Sends the player inside at the next damage level; for example, level 1 becomes 2, which uses
    /// a point from TargetPositionsLevel2, dry lights and SecondIn. The increment comes first, so
    /// case 0 is reached only from -1, and a level above 3 leaves TargetPosition and ToLights
    /// unchanged.
    /// </summary>
    public void MakeTeleportation2()
    {

        Manager.FightDamageLevel += 1; 

        Inputter.Over_State = Explore_Movement.Player_States.Paused;


        switch (Manager.FightDamageLevel)
        {
            case 0: TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length - 1)]; ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; break;
            case 1: TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length - 1)];  if (PuzzleMan != null) { PuzzleMan.SetActive(false); } ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; break;
            case 2: TargetPosition = TargetPositionsLevel2[Random.Range(0, TargetPositionsLevel2.Length - 1)]; ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn; break;
            case 3: TargetPosition = TargetPositionsLevel3[Random.Range(0, TargetPositionsLevel3.Length - 1)]; ToLights = TransitionerLights.InsideWetLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn; break;
        }

        // The background is picked after TargetPosition is set, because BackGroundsAblerM compares
        // against it.
        BackGroundsAblerM(true); Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;

        CurrState = TeleporterStates.FadingIn;
    }

    /// <summary>
    /// Each fade case moves alpha by one step per frame and changes state once the limit is
    /// reached.
    /// </summary>
    void TeleporterDoorManagerMethod()
    {
        switch (CurrState)
        {
            case TeleporterStates.Idling:
                // Entry needs the player present, exploring and grounded, with zero horizontal
                // velocity and the button pressed this frame.
                if (PlayerHere && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    if (PlayerS.GetComponent<Rigidbody>().velocity.x == 0 && Input.GetButtonDown("joystick button 2"))
                    {
                        // Temper indexes TargetPositionsLevel2 and TargetPositionsLevel3 below, so
                        // those arrays need an entry for every value RandomizerMethod can return.
                        int Temper = Trackingtong.RandomizerMethod(2, 0, 8000, 0);

                        Inputter.Over_State = Explore_Movement.Player_States.Paused;

                        // The damage level picks destination, lights and inside state; level 0
                        // uses FirstIn, while level 1 uses FirstIn2 and shows PuzzleMan.
                        switch (Manager.FightDamageLevel)
                        {
                            case 0: TargetPosition = TargetPositionsLevel1[0]; ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn; break;
                            case 1: TargetPosition = TargetPositionsLevel1[0]; if (PuzzleMan != null) { PuzzleMan.SetActive(true); } ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2; break;
                            case 2: TargetPosition = TargetPositionsLevel2[Temper]; ToLights = TransitionerLights.InsideDryLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn; break;
                            case 3: TargetPosition = TargetPositionsLevel3[Temper]; ToLights = TransitionerLights.InsideWetLights; Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn; Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn; break;
                        }

                        BackGroundsAblerM(true); Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;

                        CurrState = TeleporterStates.FadingIn;
                    }
                }
                break;

            case TeleporterStates.FadingIn:
                // Alpha can pass 1 by part of a step; the second check still catches that.
                if (GuiColor.a < 1)
                {
                    GuiColor.a += 1 / FadeFraction;
                }

                if (GuiColor.a >= 1)
                {
                    // At full black, the EnableOnUse objects are enabled and the swap coroutine
                    // starts; moving to Waiting keeps it from being started again next frame.
                    CheckIfEnablesOnUse();

                    StartCoroutine(WaitToUnFade());

                    CurrState = TeleporterStates.Waiting;
                }
                break;

            // Nothing happens here; WaitToUnFade moves the state on by itself.
            case TeleporterStates.Waiting:

                break;

            case TeleporterStates.FadingOut:
                if (GuiColor.a > 0)
                {
                    GuiColor.a -= 1 / FadeFraction;
                }

                // Once the screen is clear, the camera goes back to the player if it was following
                // another object, and control returns to the player.
                if (GuiColor.a <= 0)
                {
                    GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");
                    if (CameraMan.GetComponent<Character_Follow>().CurrentStates == Character_Follow.CameraStates.FollowingOther)
                    {
                        CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                    }
                    Inputter.Over_State = Explore_Movement.Player_States.Exploring;
                    CurrState = TeleporterStates.Idling;
                }
                break;

            // The player is held still at TargetPosition on every frame of this fade, with
            // velocity and movement zeroed.
            case TeleporterStates.OutFadingOut:
                if (GuiColor.a > 0)
                {
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
                    GuiColor.a -= 1 / FadeFraction;
                }

                if (GuiColor.a <= 0)
                {
                    SpewTimeHolder = Time.time + PreSpewTime;
                    CurrState = TeleporterStates.SpewingPlayer;
                }
                break;

            case TeleporterStates.SpewingPlayer:
                if (Time.time > SpewTimeHolder)
                {
                    // Once the wait is over, the clip plays, the player hidden by ToOutsideMoverM
                    // is shown again, and camera follow is restored; the player is then tossed
                    // upward with PushForce and UpPushForce and loses one health point.
                    Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[19].Clip);
                    PlayerS.GetComponent<Renderer>().enabled = true;
                    GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");
                    if (CameraMan.GetComponent<Character_Follow>().CurrentStates == Character_Follow.CameraStates.FollowingOther)
                    {
                        CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                    }

                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    Inputter.Over_State = Explore_Movement.Player_States.Tossed;
                    Trackingtong.PlayerDamageAndTossUp(PlayerS, 0, Vector3.up, PushForce, UpPushForce);
                    PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth--;

                    CurrState = TeleporterStates.Idling;
                }
                else
                {
                    // Until then, the player stays pinned at the target.
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
                }
                break;
        }
    }

    /// <summary>
    /// Runs once per trip while the screen is black. It saves the camera speed and raises it so the
    /// camera catches up out of sight, then applies the chosen route, waits WaitTimeFade seconds
    /// and moves CurrState on; it is the only way out of Waiting.
    /// </summary>
    IEnumerator WaitToUnFade()
    {
        GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");

        TempCameraManSpeed = CameraMan.GetComponent<Character_Follow>().spped;
        CameraMan.GetComponent<Character_Follow>().spped = 40;
        GameObject HandyHandy = GameObject.Find("Mr Handy");

        switch (ToLights)
        {
            // Outside route: the outside is shown, the inside hidden, normal lights and the combat
            // camera set; after the wait, ToOutsideMoverM moves and hides the player and sets
            // OutFadingOut.
            case TransitionerLights.NormalLights:
                if (InsidesParent != null)
                {
                     OutsidesParent.SetActive(true);
                     InsidesParent.SetActive(false);
                }

                GameObjectsMaker(true, NormalLights);
                GameObjectsMaker(false, InsideDryLights);
                GameObjectsMaker(false, InsideWetLights);

                Manager.CameraMode = SalserissimoManagerScr.CameraStates.InBigCombat;
                yield return new WaitForSeconds(WaitTimeFade);

                ToOutsideMoverM(CameraMan);
                break;

            // Inside route: leaf switches and smoke are cleared, the camera follows the player,
            // and the player and the object named Mr Handy are placed at the target before the
            // wait, so they are in place when the screen clears.
            case TransitionerLights.InsideDryLights:
                if (InsidesParent != null)
                {
                    OutsidesParent.SetActive(false);
                    InsidesParent.SetActive(true);
                }

                GameObjectsMaker(false, NormalLights);
                GameObjectsMaker(true, InsideDryLights);
                GameObjectsMaker(false, InsideWetLights);

                DestroyAllSwitchesM();
                KillTheSmokeM();
                Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
                CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;
                CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;

                Manager.StopSmokingM();
                PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
                if (HandyHandy != null) { HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z); }
                yield return new WaitForSeconds(WaitTimeFade);
                // Camera speed is restored only after the wait, so the fast follow covers the
                // jump.
                CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;

                if (ToLights != TransitionerLights.NormalLights)
                {
                    // The countdown starts on each inside arrival.
                    Manager.StartCountdownM();
                }

                // Leaves the movement script with left set and right cleared.
                Inputter.left = true;
                Inputter.right = false;

                CurrState = TeleporterStates.FadingOut;
                break;

            // Same steps as the dry route, but with the wet light set.
            case TransitionerLights.InsideWetLights:
                if (InsidesParent != null)
                {
                    OutsidesParent.SetActive(false);
                    InsidesParent.SetActive(true);
                }

                GameObjectsMaker(false, NormalLights);
                GameObjectsMaker(false, InsideDryLights);
                GameObjectsMaker(true, InsideWetLights);

                DestroyAllSwitchesM();
                KillTheSmokeM();
                Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
                CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;
                CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;

                Manager.StopSmokingM();
                PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
                if (HandyHandy != null) { HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z); }
                yield return new WaitForSeconds(WaitTimeFade);
                CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;

                if (ToLights != TransitionerLights.NormalLights)
                {
                    Manager.StartCountdownM();
                }

                Inputter.left = true;
                Inputter.right = false;

                CurrState = TeleporterStates.FadingOut;
                break;
        }

    }

    /// <summary>
    /// Outside arrival: the player is moved, hidden and set to Interacting, and the camera gets its
    /// saved speed back and follows the Manager's BackSalserissimo object. OutFadingOut then keeps
    /// the player pinned while the screen clears.
    /// </summary>
    void ToOutsideMoverM(GameObject CameraMan )
    {
        Manager.StopSmokingM();
        PlayerS.GetComponent<Renderer>().enabled = false;
        PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
        PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
        GameObject HandyHandy = GameObject.Find("Mr Handy");
        if (HandyHandy != null) { HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z); }

        Character_Follow FollowScr = CameraMan.GetComponent<Character_Follow>();

        FollowScr.spped = TempCameraManSpeed;
        FollowScr.OtherToFollow = Manager.BackSalserissimo;
        FollowScr.CurrentStates = Character_Follow.CameraStates.FollowingOther;

        Inputter.left = true;
        Inputter.right = false;

        CurrState = TeleporterStates.OutFadingOut;
    }


    /// <summary>
    /// Moves the player and the Mr Handy object to the target, restores camera speed, starts the
    /// countdown unless the lights are normal, and sets FadingOut; these are the same steps the
    /// inside routes in WaitToUnFade run inline.
    /// </summary>
    void NonOutsideMoverM(GameObject CameraMan)
    {
        Manager.StopSmokingM();
        PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
        GameObject HandyHandy = GameObject.Find("Mr Handy");
        if (HandyHandy != null) { HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z); }
        CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;

        if (ToLights != TransitionerLights.NormalLights)
        {
            Manager.StartCountdownM();
        }

        Inputter.left = true;
        Inputter.right = false;

        CurrState = TeleporterStates.FadingOut;
    }

    /// <summary>
    /// Turns every object in the array on or off; a null entry throws.
    /// </summary>
    void GameObjectsMaker(bool Activate, GameObject[] Objects)
    {
        for (int i = 0; i < Objects.Length; i += 1)
        {
            Objects[i].SetActive(Activate);
        }
    }

    /// <summary>
    /// Recycles through ObjectPool the parent of each object tagged ForestLeaves; tagged objects
    /// without a parent are left alone.
    /// </summary>
    void DestroyAllSwitchesM()
    {
        GameObject[] LeaveSw = GameObject.FindGameObjectsWithTag("ForestLeaves");

        for (int i = 0; i < LeaveSw.Length; i += 1)
        {
            if (LeaveSw[i] != null)
            {
                if (LeaveSw[i].transform.parent != null)
                {
                    ObjectPool.Recycle(LeaveSw[i].transform.parent.transform);
                }
            }
        }
    }

    /// <summary>
    /// An empty array does nothing.
    /// </summary>
    void CheckIfEnablesOnUse()
    {
        if (EnableOnUse.Length > 0)
        {
            for (int i = 0; i < EnableOnUse.Length; i += 1)
            {
                EnableOnUse[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// With false, all backgrounds are hidden. With true, one is shown by matching TargetPosition
    /// against fixed entries: Level1[0] gives 0, Level2[0] gives 1, Level2[1] gives 2, Level3[0]
    /// gives 3 and Level3[1] gives 4. The first match wins, and no match leaves them all unchanged.
    /// </summary>
    void BackGroundsAblerM(bool Activer)
    {
        if (!Activer)
        {
            for (int i = 0; i < Backgrounds.Length; i += 1)
            {
                Backgrounds[i].SetActive(false);
            }
        }
        else
        {
            if (TargetPosition == TargetPositionsLevel1[0])
            {
                Backgrounds[0].SetActive(true);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);
            } else if (TargetPosition == TargetPositionsLevel2[0])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(true);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);
            }
            else if (TargetPosition == TargetPositionsLevel2[1])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(true);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);
            }
            else if (TargetPosition == TargetPositionsLevel3[0])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(true);
                Backgrounds[4].SetActive(false);
            }
            else if (TargetPosition == TargetPositionsLevel3[1])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only when the Manager's BackSmokeManager is not active in the hierarchy, sets it inactive
    /// and recycles every object tagged Silver Key.
    /// </summary>
    void KillTheSmokeM()
    {
        if (!Manager.BackSmokeManager.activeInHierarchy)
        {
            Manager.BackSmokeManager.SetActive(false);

            GameObject[] Smokings = GameObject.FindGameObjectsWithTag("Silver Key");
            for (int i = 0; i < Smokings.Length; i+=1)
            {
                if (Smokings[i] != null)
                {
                    ObjectPool.Recycle(Smokings[i].transform);
                }
            }
        }
    }
}
