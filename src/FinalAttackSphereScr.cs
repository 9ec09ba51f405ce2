using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs through Starting, GrowHolding, Growing, MaxedOut, then (after MakeRecedeM) Receding,
/// ExplosionHolding, Exploding and Done, with each phase timed off Time.time.
/// </summary>
public class FinalAttackSphereScr : MonoBehaviour
{

    //The start and end desitnations of the growing
    public Vector3 StartPos, EndPos;

    //The start and end sizes of the object when it grows
    public Vector3 StartSize, EndSize;

    //The recessed size
    public Vector3 RecededSize;
    //The explosion size.
    public Vector3 ExplodingSize;

    //The size that the expansion began at
    private Vector3 StartSizeHolder;
    //The size that the expansion is currently at
    private Vector3 CurrSizeHolder;
    //The size that the expansion targets towards
    private Vector3 TargetSizeHolder;

    //Time-related variables
    //How long it'll take before the object starts growing from scale zero
    public float StartGrowTime;
    /// <summary>
    /// GrowHoldTime is the pause after the first growth; EndGrowTime is how long the growth from
    /// StartSize to EndSize takes.
    /// </summary>
    public float GrowHoldTime;
    public float EndGrowTime;

    //How long it takes to recede into the fist object after  making the collider invisible
    public float FinalRecedeTime;

    //How long to pause for after being recessed
    public float RecededTimeHold;
    //How long it takes for the sphere to expand fully for the final explosion
    public float ExplodingTime;

    //How fast it rotates randomly when expanding, gets a random value between these values
    public float MinRottSpeed, MaxRottSpeed;
    //The current random value inbetween the max and min ones
    private float CurrRottSpeed;

    //How long each rotation takes before picking a new random speed and rotation direction
    public float MinRottTime, MaxRottTime;
    //The chosen rotation time amount
    private float MaxRottTimeHolder;

    //The rotation direction vector chosen randomly
    private Vector3 RottVect;

    //The time starting point and end points of the growth operation
    private float MaxTimeHolder, StartTimeHolder;

    //The time starting point and end points of the the "woom woom" operation
    private float MaxCurveTime, StartCurveTime;

    //Animation curve for the "woom woom" operation
    public AnimationCurve WoomWoomCurve;

    //The max amount to offset the target size and start size by on the animation curved "woom woom" operation
    //This allows three time things to happen simultatiously. The first two are growing and receding.
    //The third one is the woomwoom
    public float WoomWoomOffset;
    //How long to let the woomwoom run
    public float WoomWoomTime;


    //Flash Screen Filter
    public Texture2D WhiteFilter;
    //How long to flash the screen
    public float FilterTime;
    //Holds the max time point for the flashing
    private float MaxFilterTime;


    //Particler
    public GameObject ParticlerObjt;

    //The states used to control the growth/ recession/exploding cycle
    public enum Staters { Starting, Growing, MaxedOut,Receding,ExplosionHolding,Exploding,GrowHolding,Done};
    //Typical current state instance
    public Staters CurrState;

    //Holds current time in a frame so the growth curve can be evaluated properly
    private float Tir;

    //Lets the script know when to flash the screen or when not to
    public bool DrawFilter;
    //Booleans to prevent the screen from flashing over and over during the build-up phase
    private bool Draw1;
    /// <summary>
    /// Each of these lets its flash fire once per explosion hold.
    /// </summary>
    private bool Draw2;
    private bool Draw3;
    private bool Exploded;




    //Makes access easier
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    //Takes Classes from the game tracker to use their methods
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Startup function that sets values and transform postions before starting the major operations
    private void Start()
    {
        //Plays aduio
        Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
        // Sounds needs at least four entries; indexes 0 to 3 are used across this script.
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);

        //Sets the scale to zero and the position to the start position
        transform.localScale = Vector3.zero;
        transform.localPosition = StartPos;

        //Sets the current and target size holders to their appropriate values
        StartSizeHolder = Vector3.zero;
        CurrSizeHolder = StartSizeHolder;
        TargetSizeHolder = StartSize;

        //Gets the current time setting it to StartTimeHolder for beginning the max times the holder
        Tir = Time.time;
        // Starting ends StartGrowTime seconds after Start; with a zero time, InverseLerp returns 0
        // and the first growth stays at size zero until the phase ends.
        StartTimeHolder = Tir;
        //Sets the current state to starting
        //This signifies the first growth cycle that makes the size of the object appear from zero
        MaxTimeHolder = StartTimeHolder + StartGrowTime;
        CurrState = Staters.Starting;

    }

    private void Update()
    {
        UberM();
    }

    //Only way to reliable make the screen draw works in a dependent way to
    //the script that calls it. It is tearing it apart the updates in the two scripts
    //for the OnGUI function to reliably work by mkaing the filter show up.
    private void OnGUI()
    {
        UberGuiM();
    }

    //Handles figuring out which situation is appropriate for the
    //Filter flashed at the appropriate time
    private void UberGuiM()
    {
        // OnGUI can run more than once per frame, so it only draws the filter flag set in Update
        // and never changes state itself.
        if (CurrState == Staters.ExplosionHolding || CurrState == Staters.Exploding || CurrState == Staters.Done)
        {
            if (DrawFilter)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
            }
        }
        
    }

    //Handles the guis' filter flashing during specific times
    //It has several texture catchers when the state is exploding based on times
    //There is also a texture catcher built into the exploded state to make sure the texture does flash
    //Because the necessary script is already dying by the time we get into
    //that state
    private void GuiFilterDetectM()
    {
        switch (CurrState)
        {
            case Staters.ExplosionHolding:

                // Flashes at 40, 70 and 90 percent of the hold; with a 10 s hold they fire at 4, 7
                // and 9 s. Each resets MaxFilterTime, so a later flash extends the current one.
                if ((Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.40f)) && (!Draw1))
                {
                    DrawFilter = true;
                    MaxFilterTime = Tir + FilterTime;

                    Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                    Draw1 = true;
                }

                if ((Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.70f)) && (!Draw2))
                {
                    DrawFilter = true;
                    MaxFilterTime = Tir + FilterTime;
                    Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

                    Draw2 = true;
                }

                if ((Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.90f)) && (!Draw3))
                {
                    DrawFilter = true;
                    MaxFilterTime = Tir + FilterTime;
                    Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

                    Draw3 = true;
                }

                //Resets the draw signaling boolean once the operation completes
                if ((Tir > MaxFilterTime) && (DrawFilter))
                {
                    DrawFilter = false;
                }

                break;
            case Staters.Done:

                // The final flash stays up for FilterTime after Done starts, and then the
                // particles and sound start once. After that the else branch hides the renderer on
                // every later frame.
                if((Tir > MaxFilterTime) && (!Exploded))
                {
                    if (DrawFilter)
                    {
                        DrawFilter = false;
                    }

                    ParticlerObjt.transform.position = transform.position;

                    // The sound plays only when the particles were not already active.
                    if (ParticlerObjt.activeInHierarchy==false)
                    {
                        Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);

                    }
                    
                    ParticlerObjt.SetActive(true);

                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

                    Exploded = true;
                }
                else
                {
                    if (GetComponent<Renderer>().enabled)
                    {
                        GetComponent<Renderer>().enabled = false;
                    }
                }
                
                break;
        }
    }

    //A central function from which the smaller/more specific functions are called from
    private void UberM()
    {
        //This rotation script will run everyframe from the get go
        //at random values.
        Tir = Time.time;
        RottingM();

        //Performs the maj functions based on the current state of the script 
        switch(CurrState)
        {
            //Does the growth state from 0-StartSize
            case Staters.Starting:
                StartGrowM();

                SizerM(true);
                break;
            //Holds the starting growth for a certain amount of time in the case that
            //the user wants that length of pause time
            case Staters.GrowHolding:

                GrowHoldingM();

                break;
            //The growth state from StartSize to EndSize
            case Staters.Growing:
                GrowingM();

                SizerM(true);
                break;
            //Holds the state of the scale and positon
            //Otherwise the woomwoom increases the scale of the collider
            //from varios points along the curve through sizerM. 
            case Staters.MaxedOut:

                // MaxedOut has no way out on its own; only an outside call to MakeRecedeM moves it
                // on.
                SizerM(false);
                break;
            //The recession state from EndSize to Receded size
            case Staters.Receding:
                RecedingM();

                break;
            //Holds the recession state of the object till the user defined
            //pause time has gone over
            case Staters.ExplosionHolding:
                ExplosionHoldingM();

                SizerM(false);
                GuiFilterDetectM();
                break;
            //The final growth from receded size to exploding size
            case Staters.Exploding:
                ExplodingM();
                break;
            //When everything is completed
            case Staters.Done:

                GuiFilterDetectM();

                break;
        

        }

    }

    private void ExplodingM()
    {
        if (Tir > MaxTimeHolder)
        {
            DrawFilter = true;
            MaxFilterTime = Tir + FilterTime;
            CurrState = Staters.Done;
        }
        else
        {
            SizerM(true);
        }
    }


    //Holds the recession in pace for a while based on the user defined amount
    //before starting the final explosion cycle
    private void ExplosionHoldingM()
    {
        if(Tir > MaxTimeHolder)
        {
            // Exploding grows from RecededSize to ExplodingSize over ExplodingTime seconds.
            StartSizeHolder = RecededSize;
            TargetSizeHolder = ExplodingSize;

            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + ExplodingTime;
            CurrState = Staters.Exploding;
        }
    }

    //The recesssion cycle, this handles moving the collider
    //towards the zero destination
    private void RecedingM()
    {
        if(Tir > MaxTimeHolder)
        {
            // The hold sits at RecededSize; StartTimeHolder is set to the start of the hold, so
            // the 40/70/90 percent flash points are measured from that start to the end of the
            // hold.
            TargetSizeHolder = RecededSize;
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + RecededTimeHold;
            CurrState = Staters.ExplosionHolding;
        }
        else
        {
            SizerM(true);

            float Tempvalue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            // While receding, it moves back from EndPos to StartPos along with the shrinking size.
            transform.localPosition = Vector3.Lerp(EndPos, StartPos, Tempvalue);
        }

    }

    //Signals that the last recession cycle should start
    public void MakeRecedeM()
    {
        // Starts from EndSize whatever the current scale is, so calling this before growth ends
        // makes the size jump.
        StartSizeHolder = EndSize;
        TargetSizeHolder = RecededSize;

        StartTimeHolder = Tir;
        MaxTimeHolder = StartTimeHolder + FinalRecedeTime;
        CurrState = Staters.Receding;
    }

    //Growth cycle that grows from the start size to the end size
    //it also moves the object towards it's end position
    //allows for size and position to end up being different numbers
    private void GrowingM()
    {
        if(Tir > MaxTimeHolder)
        {
            // Position is not set to EndPos when the phase ends; it keeps the last interpolated
            // value, which may fall short of EndPos.
            CurrState = Staters.MaxedOut;
        }
        else
        {
          
            float Tempvalue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            transform.localPosition = Vector3.Lerp(StartPos, EndPos, Tempvalue);
            
        }
    }

    //Holds the object for a specified amount of time 
    //after the first growth cycle
    private void GrowHoldingM()
    {
        if(Tir > MaxTimeHolder)
        {
            StartSizeHolder = StartSize;
            TargetSizeHolder = EndSize;

            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + EndGrowTime;
            CurrState = Staters.Growing;
        }
        else
        {
            SizerM(false);
        }
    }

    //First growth cycle that grows from zero to start size
    private void StartGrowM()
    {
        if(Tir > MaxTimeHolder)
        {
            MaxTimeHolder = Tir + GrowHoldTime;
            CurrState = Staters.GrowHolding;
        }
    }

    //Main Scaling/Sizing function, used for all growth and recession
    //automatically also adds scale offset to curve over time to scale interactions
    //If the Modding bool is true, then it will mod the scale based on an inverselerp
    //Otherwise it will not do that and it will just apply the woomwoom modifier
    private void SizerM(bool Modding)
    {
        if (Modding)
        {
            float Tempvalue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            // Example: from StartSize 1 to EndSize 3, halfway through the time gives scale 2
            // before the woom offset.
            CurrSizeHolder = Vector3.Lerp(StartSizeHolder, TargetSizeHolder, Tempvalue);

            CurrSizeHolder += CurverOffsetterM();
        }
        else
        {
            CurrSizeHolder = TargetSizeHolder;
            CurrSizeHolder += CurverOffsetterM();
        }

        transform.localScale = CurrSizeHolder;

    }

    //Woomwoom cycle modifier scales the object further beyond of its defined maxxed out scale
    private Vector3 CurverOffsetterM()
    {
        // Adds the same offset on all three axes: WoomWoomOffset times the curve value at the
        // current point in the repeating WoomWoomTime cycle.
        Vector3 VectRetrrner = new Vector3(1, 1, 1);

        // Restarts the cycle whenever it runs out, so the curve repeats during all phases;
        // MaxCurveTime starts at 0, so the first call starts a cycle.
        if(Tir > MaxCurveTime)
        {
            StartCurveTime = Tir;
            MaxCurveTime = StartCurveTime + WoomWoomTime;
        }

        float Tempvalue = Mathf.InverseLerp(StartCurveTime, MaxCurveTime, Tir);

        VectRetrrner *= WoomWoomOffset * WoomWoomCurve.Evaluate(Tempvalue);

        return VectRetrrner;
    }

    //Rotates immediatley based on the direction (ccw or cw) and speed of rotation
    //chosen by a random number generator
    private void RottingM()
    {
        if (Tir > MaxRottTimeHolder)
        {
            CurrRottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
            // Only the z axis is used, and its random size from -1 to 1 also scales the speed and
            // sets the direction.
            RottVect = new Vector3(0, 0, Random.Range(-1.0f, 1.0f));

            MaxRottTimeHolder = Tir + Random.Range(MinRottTime, MaxRottTime);
        }

        transform.Rotate(CurrRottSpeed * Time.deltaTime * RottVect, Space.Self);
    }

}
