/*
 * Drives a crushing piston through a timed cycle: it waits, presses, rests on the ground, then
 * rises back, and it decides what happens to a player it touches while pressing. Update dispatches
 * the current state once per frame. The first press and the first rise move by rigidbody velocity
 * and record their end points and durations (EndPos/FallingTime, StartPos/RisingTime), and later
 * cycles replay them with SmoothDamp toward those recorded points. A press ends only when the
 * collider touches an object tagged Floor, Platform, BackPlane or BackPlatform; that stops the
 * body, spawns pooled dust and starts the ground timer. While pressing, a player contact on the
 * crushing side either calls the PitfallScript on this object or drags an airborne or swimming
 * player along. A Water trigger holds the piston in Waiting, and with WaterException set a
 * per-frame check moves a player found inside the collider out to one side.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MachacabolaScr : MonoBehaviour
{
    /// <summary>
    /// Picks which axis and sign the contact, arrival and constraint checks use: Downer and Upper
    /// work on y, Righter and Lefter on x. The press itself always drives the body along
    /// -transform.up and the first rise along transform.up, whatever the value.
    /// </summary>
    public enum Directions
    {
        Downer, Upper, Lefter, Righter
    }
    /// <summary>
    /// The cycle runs Waiting, Pressing, Grounded, Rising, then back to Waiting. Waiting and
    /// Grounded end on the MaxTime deadline, Pressing ends on a floor collision, and Rising ends
    /// when the moving axis gets back to MaxHeigh.
    /// </summary>
    public enum Staters
    {
        Waiting, Pressing, Rising, Grounded
    }

    /// <summary>
    /// Setting it also has these effects: the Downer and Upper crush tests use the player's
    /// GroundBelow flag instead of its Grounded state, Water triggers no longer hold Waiting, rises
    /// after the first cycle use Translate instead of SmoothDamp, and InsidedFailsafeM runs every
    /// frame.
    /// </summary>
    public bool WaterException; //si el water exception es true, los pisones alzantes del agua que se bugean al salir de ella son ignorados

    /// <summary>
    /// Pooled dust prefabs spawned on each ground hit, at the piston position plus the matching
    /// offset (x and y only). Half of RightDustPos.y, or of RightDustPos.x for side pistons, is
    /// also added to the piston position in the collision handlers to tell the crushing side from
    /// the rest of the body.
    /// </summary>
    public Component RightDust;
    public Vector3 RightDustPos;
    public Component LeftDust;
    public Vector3 LeftDustPos;

    /// <summary>
    /// Seconds after Start before the first press. FallingSpeed and RisingSpeed are the velocities
    /// in units per second used by the first press and the first rise.
    /// </summary>
    public float StartTime;
    public float FallingSpeed;
    /// <summary>
    /// Overwritten at the first ground hit with the measured length of the first press, then used
    /// as the SmoothDamp smooth time of every later press.
    /// </summary>
    public float FallingTime;
    /// <summary>
    /// Used for both waits: the rest on the ground after a hit and the pause at the top after a
    /// rise, since both deadlines are set from it.
    /// </summary>
    public float GroundTime;
    /// <summary>
    /// Absolute Time.time deadline that ends Waiting or Grounded. The test is a strict
    /// greater-than, so GroundTime 1.5 set at time 10 ends the state on the first frame after 11.5.
    /// </summary>
    private float MaxTime;
    public float RisingSpeed;
    /// <summary>
    /// Overwritten on the first arrival at the top with the measured length of the first rise, then
    /// used as the SmoothDamp smooth time of later rises. Lefter never overwrites it, because its
    /// StartPos is already set in Start.
    /// </summary>
    public float RisingTime;

    /// <summary>
    /// It is stamped only in the branches that start the first press or the first rise, so the
    /// measured FallingTime and RisingTime always describe the first cycle.
    /// </summary>
    private float StartTimeHolder; //despues de que envuelve a la funcion update, si el crush esta en pressing, este valor es igual a Time.time
    private float EndTimeHolder;

    /// <summary>
    /// A zero vector means not yet recorded. EndPos is the position at the first ground hit, and
    /// StartPos the point where the first rise stops (Lefter sets StartPos in Start). Once set,
    /// each switches its phase from velocity-driven motion to SmoothDamp, and they are never
    /// cleared here.
    /// </summary>
    public Vector3 StartPos = Vector3.zero;
    public Vector3 EndPos = Vector3.zero;
    /// <summary>
    /// Cleared whenever Waiting or Grounded ends, so the next SmoothDamp starts from rest instead
    /// of carrying over the velocity of the previous phase.
    /// </summary>
    public Vector3 RelativeSmoothHolder = Vector3.zero; // math holder for smoothdamp

    /// <summary>
    /// Only the Downer and Upper tests in OnCollisionEnter use it, widening the horizontal span on
    /// both sides. For example, bounds from 2 to 4 with an offset of 0.1 accept contacts from 1.9
    /// to 4.1.
    /// </summary>
    public float InsideSafingOffset; //este valor es para que en el caso del metodo dos de movement cuando estas apachurrado contra el suelo y b es recto pero no encaja exactamente, ajustandolo para que se acerque, hace que te suba a ti en lugar de que tu hagas upper de equis hasta que choques con el piso

    /// <summary>
    /// Rest coordinate taken in Start: y for Downer and Upper, x for Righter and Lefter. Rising
    /// ends when the body gets back to it.
    /// </summary>
    private float MaxHeigh;
    public AudioClip GroundHittingSound;

    public Directions Direction;
    public Staters CurrState;
    /// <summary>
    /// Taken from this same object in Start; every crush branch calls UsePitfallScr on it.
    /// </summary>
    private PitfallScript Pitfaller;
    /// <summary>
    /// Scratch values for InsidedFailsafeM, recomputed each frame.
    /// </summary>
    private bool InBounds;
    /// <summary>
    /// Helper used to find the player and to run the bounds test in InsidedFailsafeM.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private float Pointerx;
    /// <summary>
    /// Only the Righter and Lefter crush tests use it: something hit within this distance beside
    /// the player, on the press side, counts as the player being pinned.
    /// </summary>
    private float WaterHitOffst = 0.2f; //largo del linecast lateral que comprueba si hay algo detras del jugador

    /// <summary>
    /// Player cached by InsidedFailsafeM; while it is null the lookup is retried every frame.
    /// </summary>
    private GameObject PlayerS;



    /// <summary>
    /// Handles the first frame of a collision. Ground tags end a press through HitTheGroundM, and
    /// the floor is ignored in every other state. For the player it acts only while Pressing,
    /// splitting the contact into a crush (pitfall) when the player is pinned, or a push that makes
    /// an airborne or swimming player move along with the piston.
    /// </summary>
    private void OnCollisionEnter(Collision JumperDetector)
    {
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
        {
            switch (CurrState)
            {
                case Staters.Pressing:
                    HitTheGroundM();
                    break;
                case Staters.Grounded:
                    break;
                case Staters.Rising:
                    break;
            }
        }
        else if (JumperDetector.gameObject.tag == "Player")
        {
            if(CurrState == Staters.Pressing)
            {
                // x and y hold the collider's min and max x, and Ux and Uy its min and max y. They
                // are read again on each contact because the body moves between contacts.
                float x; float y; float Uy; float Ux; Vector3 HitPoint; Vector3 PistonPos; //esto se resetea cada vez que Jumper detector choca. las variables de fuera son solo eso, variables.

                x = GetComponent<Collider>().bounds.min.x;
                y = GetComponent<Collider>().bounds.max.x;
                Ux = GetComponent<Collider>().bounds.min.y;
                Uy = GetComponent<Collider>().bounds.max.y;

                // Only the first contact point is used for the side tests.
                HitPoint = JumperDetector.contacts[0].point;
                PistonPos = this.transform.position;

                Explore_Movement ReferencePlayer = JumperDetector.gameObject.GetComponent<Explore_Movement>();


                switch (Direction)
                {
                    case Directions.Downer:
                        // The contact must lie within the widened horizontal span and at or below
                        // the piston's y plus half of RightDustPos.y, which marks the crushing
                        // side. Example: piston y 5 and RightDustPos.y -1 give a cutoff of 4.5, so
                        // a contact at 4.2 counts and one at 4.8 does not.
                        if (HitPoint.x <= y + InsideSafingOffset && HitPoint.x >= x - InsideSafingOffset && HitPoint.y <= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if(WaterException)
                            {
                                if(ReferencePlayer.GroundBelow)
                                {
                                    Pitfaller.UsePitfallScr();
                                }
                            }else if(ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        // The same region test runs again on its own, so a single contact can
                        // crush a grounded player or push an airborne or swimming one.
                        if (HitPoint.x <= y + InsideSafingOffset && HitPoint.x >= x - InsideSafingOffset && HitPoint.y <= PistonPos.y + this.RightDustPos.y /2)
                        {
                            if(ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.y = -this.FallingSpeed; //hago que la variable Jumped sea igual a 1 para que la velocidad que usa (MovementVector9, no sea cero, y hago que la velocidad de caida sea igual para que no se pierda contacto al resbalar
                            }
                        }

                        break;
                    case Directions.Upper:
                        // Mirror of Downer: the contact must be at or above the cutoff. The push
                        // test below uses the bare bounds without InsideSafingOffset, so a contact
                        // in the widened margin can crush but not push.
                        if (HitPoint.x <= y + InsideSafingOffset && HitPoint.x >= x - InsideSafingOffset && HitPoint.y >= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if(WaterException)
                            {
                                if (ReferencePlayer.GroundBelow)
                                {
                                    Pitfaller.UsePitfallScr();
                                }
                            }
                            else if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        if( HitPoint.x <= y && HitPoint.x >= x && HitPoint.y >= PistonPos.y + this.RightDustPos.y /2)
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.y = this.FallingSpeed; //hago que la variable Jumped sea igual a 1 para que la velocidad que usa (MovementVector9, no sea cero, y hago que la velocidad de caida sea igual para que no se pierda contacto al resbalar
                            }
                        }

                        break;
                    case Directions.Righter:
                        // A side press needs three things: the contact inside the collider's
                        // vertical span, at or right of the piston x plus half of RightDustPos.x,
                        // and a Linecast from the player's position, reaching WaterHitOffst to the
                        // right, that hits something. The player's state and GroundBelow play no
                        // part here.
                        if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x >= PistonPos.x + this.RightDustPos.x / 2 && Physics.Linecast(ReferencePlayer.gameObject.transform.position, ReferencePlayer.gameObject.transform.position + Vector3.right * WaterHitOffst))
                        {
                            Pitfaller.UsePitfallScr();
                        }
                        else if(HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x >= PistonPos.x + this.RightDustPos.x /2) //unica diferencia con el upper,
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.x = this.FallingSpeed; //hago que la variable Jumped sea igual a 1 para que la velocidad que usa (MovementVector9, no sea cero, y hago que la velocidad de caida sea igual para que no se pierda contacto al resbalar
                            }
                        }

                        break;
                    case Directions.Lefter:
                      
                        // Mirror of Righter, with the contact at or left of the cutoff and the
                        // Linecast aimed left.
                        if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x <= PistonPos.x + this.RightDustPos.x / 2 && Physics.Linecast(ReferencePlayer.gameObject.transform.position , ReferencePlayer.gameObject.transform.position + Vector3.left * WaterHitOffst))
                        {
                            Pitfaller.UsePitfallScr();
                        }
                        else if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x <= PistonPos.x + this.RightDustPos.x / 2) //unica diferencia con el upper,
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.x = -this.FallingSpeed; //hago que la variable Jumped sea igual a 1 para que la velocidad que usa (MovementVector9, no sea cero, y hago que la velocidad de caida sea igual para que no se pierda contacto al resbalar
                            }
                        }

                        break;
                }
            }
           

        }
    }
    /// <summary>
    /// Repeats the Enter logic on every physics step the contact lasts. A player who becomes
    /// grounded or pinned partway through a contact is therefore still crushed, and a floor contact
    /// that lasts into Pressing also ends the press. Unlike Enter, the Downer and Upper tests here
    /// use the bare collider span without InsideSafingOffset.
    /// </summary>
    private void OnCollisionStay(Collision JumperDetector)
    {
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
        {
            switch (CurrState)
            {
                // HitTheGroundM switches the state to Grounded, so later Stay calls for the same
                // floor fall into the empty cases.
                case Staters.Pressing:
                    HitTheGroundM();
                    break;
                case Staters.Grounded:
                    break;
                case Staters.Rising:
                    break;
            }
        }else if (JumperDetector.gameObject.tag == "Player")
        {
            if(CurrState == Staters.Pressing)
            {
                float x; float y; float Uy; float Ux; Vector3 HitPoint; Vector3 PistonPos; //esto se resetea cada vez que Jumper detector choca. las variables de fuera son solo eso, variables.

                x = GetComponent<Collider>().bounds.min.x;
                y = GetComponent<Collider>().bounds.max.x;
                Ux = GetComponent<Collider>().bounds.min.y;
                Uy = GetComponent<Collider>().bounds.max.y;
                HitPoint = JumperDetector.contacts[0].point;
                PistonPos = this.transform.position;

                Explore_Movement ReferencePlayer = JumperDetector.gameObject.GetComponent<Explore_Movement>();

                switch (Direction)
                {
                    case Directions.Downer:
                        if (HitPoint.x <= y && HitPoint.x >= x && HitPoint.y <= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if(WaterException)
                            {
                                if(ReferencePlayer.GroundBelow)
                                {
                                    Pitfaller.UsePitfallScr();
                                }
                            }else if(ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                   Pitfaller.UsePitfallScr();
                            }                         
                        }
                        if (HitPoint.x <= y && HitPoint.x >= x && HitPoint.y <= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.y = -this.FallingSpeed;
                            }
                        }

                        break;
                    case Directions.Upper:
                        if (HitPoint.x <= y && HitPoint.x >= x && HitPoint.y >= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if(WaterException)
                            {
                                if(ReferencePlayer.GroundBelow)
                                {
                                    Pitfaller.UsePitfallScr();
                                }
                            }
                            else if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                Pitfaller.UsePitfallScr();

                            }
                        }
                        if (HitPoint.x <= y && HitPoint.x >= x && HitPoint.y >= PistonPos.y + this.RightDustPos.y / 2)
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.y = this.FallingSpeed;
                            }
                        }

                        break;
                    case Directions.Righter:
                        if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x >= PistonPos.x + this.RightDustPos.x / 2 && Physics.Linecast(ReferencePlayer.gameObject.transform.position, ReferencePlayer.gameObject.transform.position + Vector3.right * WaterHitOffst))
                        {
                            Pitfaller.UsePitfallScr();
                        }
                        else if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x >= PistonPos.x + this.RightDustPos.x / 2) //unica diferencia con el upper,
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.x = this.FallingSpeed;
                            }
                        }

                        break;
                    case Directions.Lefter:
                        if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x <= PistonPos.x + this.RightDustPos.x / 2 && Physics.Linecast(ReferencePlayer.gameObject.transform.position, ReferencePlayer.gameObject.transform.position + Vector3.left * WaterHitOffst))
                        {
                            Pitfaller.UsePitfallScr();
                        }
                        else if (HitPoint.y <= Uy && HitPoint.y >= Ux && HitPoint.x <= PistonPos.x + this.RightDustPos.x / 2) //unica diferencia con el upper,
                        {
                            if (ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Airborne || ReferencePlayer.Exp_State == Explore_Movement.Exploring_States.Swinming)
                            {
                                ReferencePlayer.Jumped = true;
                                ReferencePlayer.MovementVector.x = -this.FallingSpeed;
                            }
                        }

                        break;
                }
            }
        }
    }
    /// <summary>
    /// While a Water trigger overlaps and the piston is Waiting, each call pushes the deadline
    /// GroundTime seconds ahead, so the piston never presses while the overlap lasts. For example,
    /// GroundTime 2 keeps MaxTime about two seconds in the future. With WaterException set, water
    /// has no effect.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Water")
        {
            if(CurrState == Staters.Waiting && WaterException == false) //si dentro del agua, pues que el cuchillo... no para... no se... a su papeliza normal que es como estar en los demas
            {
                MaxTime = (GroundTime + Time.time);
            }
        }
    }

    /// <summary>
    /// Freezes the body so it stays put until the first press, gets the PitfallScript, and creates
    /// both dust pools before any SpawnDustM. It then records the rest coordinate on the axis the
    /// direction uses.
    /// </summary>
    void Start()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Pitfaller = GetComponent<PitfallScript>();

        ObjectPool.CreatePool(RightDust);
        ObjectPool.CreatePool(LeftDust);


        switch (Direction)
        {
            case Directions.Downer:
                MaxHeigh = this.transform.position.y;
                break;
            case Directions.Upper:
                MaxHeigh = this.transform.position.y;
                break;
            case Directions.Righter:
                MaxHeigh = this.transform.position.x;
                break;
            case Directions.Lefter:
                MaxHeigh = this.transform.position.x;
                // Only Lefter records StartPos here. Its first rise therefore eases toward this
                // point by SmoothDamp with the RisingTime set in the inspector (or Translate with
                // WaterException), and GroundedM never gives it a rising velocity.
                StartPos = transform.position;
                break;
        }
        // First deadline: the piston waits StartTime seconds before its first press.
        MaxTime = Time.time + StartTime;

        CurrState = Staters.Waiting;
    }
    /// <summary>
    /// While Pressing, sets the velocity along -transform.up on every physics step, so the pressing
    /// speed is restored even after contacts change it. It also runs in later cycles, alongside the
    /// SmoothDamp in PressingM.
    /// </summary>
    void FixedUpdate()
    {
        if (CurrState == Staters.Pressing)
        {
            GetComponent<Rigidbody>().velocity = -transform.up * FallingSpeed;
        }
    }

    void Update()
    {
        UberM();
    }


    /// <summary>
    /// Runs the handler of the current state once per frame. A handler may switch the state, and
    /// the new state's handler runs on the next frame. The failsafe runs afterwards, every frame,
    /// only when WaterException is set.
    /// </summary>
    void UberM()
    {
        switch(CurrState)
        {
            case Staters.Waiting:
                WaitingM();
                break;
            case Staters.Pressing:
                PressingM();
                break;
            case Staters.Grounded:
                GroundedM();
                break;
            case Staters.Rising:
                RisingM();
                break;
        }

        if (WaterException)
        {
            InsidedFailsafeM();
        }
    }
    /// <summary>
    /// Moves the player out when it is found inside the piston's collider. The first test compares
    /// only the player's coordinate across the press axis (x for Downer and Upper, y for side
    /// pistons) with the collider span. Only then does IfObjectInBounds get the full x and y
    /// extents.
    /// </summary>
    void InsidedFailsafeM()
    {
        InBounds = false;
        float MaxeX = 0f;
        float Minx = 0f;

        // The frame that finds the player does no test; checks start on the next frame.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {

            switch (Direction)
            {
                case Directions.Downer:
                    Minx = GetComponent<Collider>().bounds.min.x;
                    MaxeX = GetComponent<Collider>().bounds.max.x;
                    Pointerx = PlayerS.transform.position.x;

                    if (Pointerx <= MaxeX && Pointerx >= Minx)
                    {
                        InBounds = true;
                    }
                    break;
                case Directions.Upper:
                    Minx = GetComponent<Collider>().bounds.min.x;
                    MaxeX = GetComponent<Collider>().bounds.max.x;
                    Pointerx = PlayerS.transform.position.x;

                    if (Pointerx <= MaxeX && Pointerx >= Minx)
                    {
                        InBounds = true;
                    }
                    break;
                case Directions.Righter:
                    Minx = GetComponent<Collider>().bounds.min.y;
                    MaxeX = GetComponent<Collider>().bounds.max.y;
                    Pointerx = PlayerS.transform.position.y;

                    if (Pointerx <= MaxeX && Pointerx >= Minx)
                    {
                        InBounds = true;
                    }
                    break;
                case Directions.Lefter:
                    Minx = GetComponent<Collider>().bounds.min.y;
                    MaxeX = GetComponent<Collider>().bounds.max.y;
                    Pointerx = PlayerS.transform.position.y;

                    if (Pointerx <= MaxeX && Pointerx >= Minx)
                    {
                        InBounds = true;
                    }
                    break;
            }

            if (InBounds)
            {
                if(Trackingtong.IfObjectInBounds(PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y))
                {
                    switch (Direction)
                    {
                        case Directions.Downer:
                            // The player is placed 0.3 units right of the piston's x position,
                            // keeping its own y and z.
                            PlayerS.transform.position = new Vector3(this.transform.position.x + 0.3f, PlayerS.transform.position.y, PlayerS.transform.position.z);
                            break;
                        case Directions.Upper:
                            PlayerS.transform.position = new Vector3(this.transform.position.x + 0.3f, PlayerS.transform.position.y, PlayerS.transform.position.z);
                            break;
                        case Directions.Righter:
                            // Side pistons instead place the player 0.3 units below the piston's
                            // y, keeping its own x and z.
                            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, this.transform.position.y - 0.3f, PlayerS.transform.position.z);
                            break;
                        case Directions.Lefter:
                            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, this.transform.position.y - 0.3f, PlayerS.transform.position.z);
                            break;
                    }
                }
            }
        
        }
    }




    /// <summary>
    /// Does nothing on the first press, which moves by rigidbody velocity alone. Once EndPos is
    /// known, it eases the body toward it with FallingTime as the smooth time, and both
    /// WaterException branches do the same. The state still leaves Pressing only when a floor
    /// collision calls HitTheGroundM.
    /// </summary>
    void PressingM()
    {
        if (EndPos != Vector3.zero)
        {
            if(WaterException)
            {
                transform.position = Vector3.SmoothDamp(transform.position, EndPos, ref RelativeSmoothHolder, FallingTime);
            }else
            {
                transform.position = Vector3.SmoothDamp(transform.position, EndPos, ref RelativeSmoothHolder, FallingTime);

            }
        }
    }

    /// <summary>
    /// Returns the piston to its rest coordinate. Arrival is tested per direction: Downer when y
    /// climbs back to MaxHeigh, Upper when y falls to it, Righter when x falls to it, and Lefter
    /// when x climbs to it. On arrival it records the first rise, stops and freezes the body, and
    /// starts the GroundTime pause at the top.
    /// </summary>
    void RisingM()
    {
        switch (Direction)
        {
            case Directions.Downer:
                if (this.transform.position.y >= MaxHeigh)
                {
                    if(StartPos == Vector3.zero)
                    {
                        RisingTime = Time.time - StartTimeHolder;
                        StartPos = transform.position;
                    }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    // Later rises ease toward StartPos over RisingTime or, with WaterException,
                    // step by RisingSpeed times deltaTime each frame.
                    if (StartPos != Vector3.zero)
                    {
                        if(WaterException)
                        {
                            transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                        }else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime);

                        }
                    }
                    else
                    {
                        // First rise: a Translate step is added on top of the rigidbody velocity
                        // set in GroundedM.
                        transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                    }
                }
                break;
            case Directions.Upper:
                if (this.transform.position.y <= MaxHeigh)
                {
                    if (StartPos == Vector3.zero)
                    {
                        RisingTime = Time.time - StartTimeHolder;
                        StartPos = transform.position;
                    }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime);

                        }
                    }
                    else
                    {
                        transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                    }
                }
                break;
            case Directions.Righter:
                if(this.transform.position.x <= MaxHeigh)
                {
                    if (StartPos == Vector3.zero)
                    {
                        RisingTime = Time.time - StartTimeHolder;
                        StartPos = transform.position;
                    }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    // There is no branch for a missing StartPos here, so a first Righter rise
                    // moves only by the velocity GroundedM set.
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            // With WaterException, side pistons step along Vector3.down (Lefter:
                            // Vector3.up) instead of transform.up.
                            transform.Translate(Vector3.down * RisingSpeed * Time.deltaTime);
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime);

                        }
                    }
                }
                break;
            case Directions.Lefter:
                if (this.transform.position.x >= MaxHeigh)
                {
                    if (StartPos == Vector3.zero)
                    {
                        RisingTime = Time.time - StartTimeHolder;
                        StartPos = transform.position;
                    }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(Vector3.up * RisingSpeed * Time.deltaTime);
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime);

                        }
                    }
                }
                break;
        }

    }
    /// <summary>
    /// After the ground wait, clears the SmoothDamp velocity and switches to Rising, freeing only
    /// the press axis: y for Downer and Upper, x for side pistons. On the first rise (no StartPos
    /// yet) it also stamps StartTimeHolder and gives the body velocity along transform.up, so
    /// RisingM can measure the rise.
    /// </summary>
    void GroundedM()
    {
        if (Time.time > MaxTime)
        {
            RelativeSmoothHolder = Vector3.zero;
            CurrState = Staters.Rising;
            if (StartPos != Vector3.zero)
            {
                switch (Direction)
                {
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                }
            }
            else
            {
                StartTimeHolder = Time.time;
                GetComponent<Rigidbody>().velocity = transform.up * RisingSpeed; //esta parte es la de sin lerp
                switch (Direction)
                {
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Ends a press. The first call records how long the press took and where it stopped; a press
    /// stamped at 8.0 that lands at 8.6 sets FallingTime to 0.6, and later calls keep those values.
    /// It then zeroes and freezes the body, passes GroundHittingSound to the helper, spawns dust
    /// and starts the GroundTime wait.
    /// </summary>
    void HitTheGroundM()
    {
        if(EndPos == Vector3.zero)
        {
            FallingTime = Time.time - StartTimeHolder;
            EndPos = transform.position;
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        PlayerTrackingFunctions Sound = new PlayerTrackingFunctions();
        Sound.TrySinglePlayOnObjtOrSecond(this.gameObject, GroundHittingSound);
        SpawnDustM();

        MaxTime = (GroundTime + Time.time);
        CurrState = Staters.Grounded; 
    }

    /// <summary>
    /// After the wait, clears the SmoothDamp velocity and enters Pressing with only the press axis
    /// free. On the first press it stamps StartTimeHolder and sets the falling velocity, so
    /// HitTheGroundM can measure the press. Later presses leave the motion to PressingM and
    /// FixedUpdate.
    /// </summary>
    void WaitingM()
    {
        if(Time.time > MaxTime)
        {
            RelativeSmoothHolder = Vector3.zero;
            CurrState = Staters.Pressing;
            if (EndPos != Vector3.zero)
            {
                switch (Direction)
                {
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                }
            }
            else
            {
                StartTimeHolder = Time.time;
                GetComponent<Rigidbody>().velocity = -transform.up * FallingSpeed; //esta parte es la de sin lerp
                switch (Direction)
                {
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Spawns one of each dust prefab from the pools created in Start, offset in x and y from the
    /// piston and placed at its z.
    /// </summary>
    void SpawnDustM()
    {
        ObjectPool.Spawn(RightDust, new Vector3(transform.position.x + RightDustPos.x, transform.position.y + RightDustPos.y, transform.position.z));
        ObjectPool.Spawn(LeftDust, new Vector3(transform.position.x + LeftDustPos.x, transform.position.y + LeftDustPos.y, transform.position.z));
    }


}
