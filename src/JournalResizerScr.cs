/*
 * Scales a journal or map object uniformly from the main camera's orthographic size, then lets the
 * player zoom it between a base and a maximum scale and pan it within limits that widen with zoom.
 * OnEnable derives the base, maximum and starting scale. Each frame, Update runs ZoomingM before
 * MovingM while the camera is orthographic, and both read and write CurrSizer, OffsetX and
 * OffsetY. Two state machines drive the work, ZoomState and MoveState, and MakeAutoZoomOutM
 * switches both at once. The resulting pan offsets are written into the PlayerJournalManagerScr on
 * the same object.
 */
using UnityEngine;

public class JournalResizerScr : MonoBehaviour {

    Camera MainCamer;

    public float BaseCamerSizer;
    public float MaxSizer;
    public float MinSizer;
    public float BaseSceneSizer;
   
    float SceneSizeHolder;
    
    public float MaxSceneSizer;
    public float MinSceneSizer;
    public float ZoomInSizerMult;
    public float ZoomInSizerMult3D;
    /// <summary>
    /// Current uniform scale applied to the transform; zooming keeps it between BaseSceneSizer and
    /// MaxSceneSizer.
    /// </summary>
    float CurrSizer;
    public float ZoomInSpeed;
    public float AutoZoomOutSpeed;

    public float BaseY;
    public float OffsetY;
    public float MaxOffsetY;
    public float OffsetDetectY;
    public float OffsetModdingSpeed;
    public float AllowedOffsetY;

    public float BaseX;
    public float OffsetX;
    public float MaxOffsetX;
    public float OffsetDetectX;
    public float AllowedOffsetX;

    public float TempZoom;
    public float TempHeigh;
    public float TempSide;

    float XInputter;
    float YInputter;
    float YInputter2;

    public enum ZoomStaters { Normal, Zoomed, AutoZoomOut }
    public ZoomStaters ZoomState;
    public enum MoveStaters { Awaiting, Centered, Moved, AutoCentering }
    public MoveStaters MoveState;

    public enum ObjectTypes { Journal, Map }
    public ObjectTypes ObjtType;

    PlayerJournalManagerScr Managert;
    float StepSpeed2 = 0.2f;
    /// <summary>
    /// This is used as the t of Mathf.SmoothStep, so each frame covers 3t²−2t³ ≈ 0.061 of the
    /// requested size change, not 15%.
    /// </summary>
    float StepSpeed = 0.15f;
    bool StartedZoomOut;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Awake () {

        //Sets the black cover
        Transform[] Childrenners = GetComponentsInChildren<Transform>();
        if (Childrenners.Length > 0)
        {
            int i; for (i = 0; i < Childrenners.Length; i++)
            {
                // Matching children get a local scale of 3. GetComponentsInChildren also returns
                // this object's own transform, so a root with a matching name is scaled too.
                if (Childrenners[i].name == "Black Solid Bg" || Childrenners[i].name == "Black Bg")
                {
                    Childrenners[i].localScale = new Vector3(3, 3, 3);
                }
        
            }
        }
	}

    void OnEnable()
    {

        bool To = true;


        // Camera and manager are looked up only on the first enable; later enables reuse the
        // cached references.
        if (!MainCamer) {
            SceneSizeHolder = BaseCamerSizer;
            Managert = GetComponent<PlayerJournalManagerScr>();
            MainCamer = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        
        }
        

        // Maps camera size to a base scale. Up to BaseCamerSizer the scale is linear from 0 to 1,
        // so BaseCamerSizer 5 with size 2.5 gives 0.5. Above it, sizes from BaseCamerSizer to
        // BaseCamerSizer*MaxSizer map to 1..MaxSizer, so MaxSizer 4 with size 10 gives
        // InverseLerp(5,20,10)=1/3 and a scale of 2. InverseLerp clamps, so larger sizes stay at
        // MaxSizer.
        if (MainCamer.orthographicSize <= BaseCamerSizer)
        {
            BaseSceneSizer = Mathf.Lerp(0, 1, Mathf.InverseLerp(0, BaseCamerSizer, MainCamer.orthographicSize));
        }
        else {
            BaseSceneSizer = Mathf.Lerp(1, MaxSizer, Mathf.InverseLerp(BaseCamerSizer, BaseCamerSizer * MaxSizer, MainCamer.orthographicSize));
        }

        OffsetY = 0;
        OffsetX = 0;

        // In the scene named Finale the base shrinks before the zoom limits are derived from it,
        // so both limits shrink with it.
        if (Application.loadedLevelName == "Finale") { BaseSceneSizer *= 0.44f;}
        MaxSceneSizer = BaseSceneSizer * ZoomInSizerMult;
        MinSceneSizer = BaseSceneSizer * ZoomInSizerMult3D;

        // Perspective cameras start at MinSceneSizer and orthographic ones at the base scale.
        if (MainCamer.orthographic == false)
        {
            CurrSizer = MinSceneSizer;

        }
        else if (MainCamer.orthographic == To) {
            CurrSizer = BaseSceneSizer;
        }

        transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
      


        // Every enable resets both state machines, so panning again waits for the manager to
        // report Holding.
        MoveState = MoveStaters.Awaiting;

        ZoomState = ZoomStaters.Normal;
    
    
    }
 
	// Update is called once per frame
	void Update () {
        //Turns off if is scrapbook move on

        if (GetComponent<SaveAlbumManagerSCr>()) {
            // While a SaveAlbumManagerSCr is attached, only the current scale is reapplied and
            // zoom and pan input are ignored.
            transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
            return;
        }

        if (MainCamer.orthographic  == true)
        {
            ZoomingM();

            MovingM();
         
        }
	}

    void MovingM() {
        bool To = true;
        //Allows movemnt if zoomed in and/or above normal values

        AllowedOffsetActM();

        // AllowedOffsetActM has just refreshed the pan limits for this frame's scale, so the
        // handlers below clamp against current values.
        switch (MoveState)
        {
            case MoveStaters.Awaiting:

                MoveAwaitingM();

                break;

            case MoveStaters.Centered:

                MoveCenteredM();

                break;

            case MoveStaters.Moved:
                
                MovedMovingM();

                break;
            case MoveStaters.AutoCentering:

                AutoCenteringM();

                break;
        }

        // Journal objects always get zero horizontal offset. The manager's existing z offset is
        // kept, and only x and y are replaced.
        if (MainCamer.orthographic == false)
        {
            Managert.CameraOffset3D = new Vector3(ObjtType != ObjectTypes.Journal ? OffsetX : 0, OffsetY, Managert.CameraOffset3D.z);

        }
        else if (MainCamer.orthographic == To)
        {
            Managert.CameraOffset = new Vector3(ObjtType != ObjectTypes.Journal ? OffsetX : 0, OffsetY, Managert.CameraOffset.z);
        }



    }

    void AutoCenteringM() {

        // Offsets shrink as the scale falls from TempZoom to BaseSceneSizer. At TempZoom they
        // equal the saved offsets, and at the base they reach 0. Only a map moves horizontally.
        OffsetY = Mathf.Lerp(TempHeigh, 0, Mathf.InverseLerp(TempZoom, BaseSceneSizer, CurrSizer));
        if (ObjtType == ObjectTypes.Map)
        {
            OffsetX = Mathf.Lerp(TempSide, 0, Mathf.InverseLerp(TempZoom, BaseSceneSizer, CurrSizer));
        }

    }
    
    void MovedMovingM() {

        // In Moved, input keeps panning but nothing here leaves the state; MakeAutoZoomOutM is
        // what switches it to AutoCentering.
        MoveDetectM();
    }

    void MoveDetectM() {


        // Both inputs reset every frame, so an input type that matches no case pans nothing.
        XInputter = 0f;
         YInputter = 0f;


        switch (Trackingtong.CheckIfControllerConnectedM())
        {

            //Keyboard
            case Explore_Movement.InputType.MouseAndKey:

                XInputter = Input.GetAxis("X axis");
                YInputter = Input.GetAxis("Y axis");

                break;

            //Controller
            case Explore_Movement.InputType.PcController:

                XInputter = Input.GetAxis("X axis");

                //Checks for keyboard conflict to see if the mouse y axis is in conflict with the controller y axis when neither are being used.
                if (Input.GetAxis("Combat Y") == 0f)
                {
                    // Vertical pan is read only while the Combat Y zoom axis is at rest, which
                    // keeps zooming from also panning.
                    YInputter = Input.GetAxis("Y axis");
                }

                break;

        }


        switch (ObjtType)
        {
            case ObjectTypes.Journal:
                
                // Input applies only while the offset is inside the allowed range. If zooming out
                // shrinks the range below the current offset, panning stops until the offset is
                // back within it. A positive axis moves the offset negative.
                if (OffsetY <= AllowedOffsetY && OffsetY >= -AllowedOffsetY)
                {
                    OffsetY -= YInputter * OffsetModdingSpeed * Time.deltaTime;
                    OffsetY = Mathf.Clamp(OffsetY, -AllowedOffsetY, AllowedOffsetY);
                }

                break;
            case ObjectTypes.Map:

                //Vertical plane
                if (OffsetY <= AllowedOffsetY && OffsetY >= -AllowedOffsetY)
                {
                    OffsetY -= YInputter * OffsetModdingSpeed * Time.deltaTime;
                    OffsetY = Mathf.Clamp(OffsetY, -AllowedOffsetY, AllowedOffsetY);
                }
                //Horizontal plane
                if (OffsetX <= AllowedOffsetX && OffsetX >= -AllowedOffsetX)
                {
                    OffsetX -= XInputter * OffsetModdingSpeed * Time.deltaTime;
                    OffsetX = Mathf.Clamp(OffsetX, -AllowedOffsetX, AllowedOffsetX);
                }

                break;

        }

    }

    void MoveCenteredM() {

        MoveDetectM();
    
        switch (ObjtType)
        {
            case ObjectTypes.Journal:


                //Vertical plane
                if (OffsetY > OffsetDetectY || OffsetY < -OffsetDetectY)
                {

                    // Leaving Centered requires the offset to pass OffsetDetectY, or OffsetDetectX
                    // on a map, in either direction.
                    MoveState = MoveStaters.Moved;
                }

                break;
            case ObjectTypes.Map:


                //Vertical plane
                if (OffsetY > OffsetDetectY || OffsetY < -OffsetDetectY || OffsetX > OffsetDetectX || OffsetX < -OffsetDetectX)
                {

                    MoveState = MoveStaters.Moved;
                }

                break;

        }
   
    }

    void AllowedOffsetActM() {
        if (MoveState != MoveStaters.Awaiting)
        {

            // Pan limits grow linearly with zoom: base 1, maximum 2, scale 1.5 and MaxOffsetY 0.6
            // give AllowedOffsetY 0.3. At the base scale both limits are 0, and they are not
            // updated while Awaiting.
            AllowedOffsetY = Mathf.Lerp(0, MaxOffsetY, Mathf.InverseLerp(BaseSceneSizer, MaxSceneSizer, CurrSizer));
            AllowedOffsetX = Mathf.Lerp(0, MaxOffsetX, Mathf.InverseLerp(BaseSceneSizer, MaxSceneSizer, CurrSizer));
        }
    }

    void MoveAwaitingM() {
        // Panning starts only once the manager is Holding, and the world position at that moment
        // is recorded as BaseX and BaseY.
        if (Managert.CurrState == PlayerJournalManagerScr.Staters.Holding)
        {
            BaseY = transform.position.y;
            BaseX = transform.position.x;
            MoveState = MoveStaters.Centered;
        }
    }

    void ZoomingM() {

        switch (ZoomState)
        {
            case ZoomStaters.Normal:

                NormalStateM();

                break;
            case ZoomStaters.Zoomed:
                

                ZoomedStateM();

                break;
            case ZoomStaters.AutoZoomOut:

                AutoZoomOutM();

                break;
        }

        transform.localScale = new Vector3(CurrSizer, CurrSizer, CurrSizer);
    }

    void AutoZoomOutM() {

        // Shrinks at AutoZoomOutSpeed with the same SmoothStep factor as manual zoom. There is no
        // lower clamp here, so the check below snaps the scale back to the base.
        CurrSizer = Mathf.SmoothStep(CurrSizer, CurrSizer + (-1 * AutoZoomOutSpeed) * Time.deltaTime, StepSpeed );

        // Reaching the base ends both auto states together, returning to Normal zoom and Centered
        // movement.
        if (CurrSizer <= BaseSceneSizer)
        {
            CurrSizer = BaseSceneSizer;
            MoveState = MoveStaters.Centered;
            ZoomState = ZoomStaters.Normal;
        }

    }

    /// <summary>
    /// Does an auto zoom out for the camera , should be called when button or key is pressed.
    /// </summary>
    public void MakeAutoZoomOutM() {
        // Only a zoomed object can auto zoom out. The saved scale and offsets are the starting
        // points that AutoCenteringM interpolates from.
        if (ZoomState == ZoomStaters.Zoomed)
        {
            //Saves values of state before auto zoom out
            TempZoom = CurrSizer;
            TempHeigh = OffsetY;
            TempSide = OffsetX;

            MoveState = MoveStaters.AutoCentering;
            ZoomState = ZoomStaters.AutoZoomOut;

        }

    }

    void ZoomedStateM()
    {
        // Zoom input is read only at or below the maximum; above it the scale is pulled back to
        // MaxSceneSizer.
        if (CurrSizer <= MaxSceneSizer)
        {
            ZoomingMethod();
        }
        else {

            CurrSizer = MaxSceneSizer;
        }



        // Falling to the base scale returns the zoom to Normal, while MoveState is left unchanged.
        if (CurrSizer <= BaseSceneSizer)
        {
            CurrSizer = BaseSceneSizer;
         

            ZoomState = ZoomStaters.Normal;
        }
    }

    void NormalStateM() {
        ZoomingMethod();

        // Normal becomes Zoomed as soon as the scale rises above the base; otherwise the scale is
        // held exactly at the base.
        if (CurrSizer > BaseSceneSizer)
        {
            ZoomState = ZoomStaters.Zoomed;
       
        }
        else
        {
            CurrSizer = BaseSceneSizer;
        }
    }

    void ZoomingMethod() {
        YInputter2 = 0f;


        switch (Trackingtong.CheckIfControllerConnectedM())
        {

            //Keyboard
            case Explore_Movement.InputType.MouseAndKey:

      
                YInputter2 = 0; //Resets when both E and Q are not pressed.
                // On mouse and keyboard the two buttons add +1 and −1, so pressing both gives 0
                // and no zoom.
                if(Input.GetButton("joystick button 3")){
                    YInputter2 += 1;
                }
                if(Input.GetButton("joystick button 0")){
                    YInputter2 -= 1;
                }
               break;

            //Controller
            case Explore_Movement.InputType.PcController:

                // The XInputter written here is reset by MoveDetectM before it pans, because
                // ZoomingM runs first each frame.
                XInputter = Input.GetAxis("Combat X");
                YInputter2 = Input.GetAxis("Combat Y");

               break;
        }
        // With ZoomInSpeed 2, input 1 and a 0.02 s frame, the target is 0.04 larger and the scale
        // rises by about 0.0024. The clamp keeps the scale between the base and the maximum.
        CurrSizer = Mathf.SmoothStep(CurrSizer, CurrSizer + YInputter2 * ZoomInSpeed * Time.deltaTime, StepSpeed);
        CurrSizer = Mathf.Clamp(CurrSizer, BaseSceneSizer, MaxSceneSizer);

        // The first frame with zoom input saves the current scale and offsets, which stay fixed
        // until input returns to 0. While zooming out, offsets are rescaled from them: base 1,
        // TempZoom 2, TempHeigh 0.4 and scale 1.5 give OffsetY 0.2, so the pan recentres as the
        // base is reached.
        if (YInputter2 == 0f)
        {
            StartedZoomOut = false;

        }
        else if (StartedZoomOut == false)
        {
            TempHeigh = OffsetY;
            TempSide = OffsetX;
            TempZoom = CurrSizer;
            StartedZoomOut = true;
        }

        //Plays Sound and/or stops sound
        if (YInputter2 != 0f)
        {
            //Plays Zoom in sound
            if (YInputter2 > 0f)
            {
                // Sounds[3] loops while zooming in and Sounds[4] while zooming out, and the looped
                // sound stops once zoom input is 0.
                Trackingtong.PlayLoopedInSecondary(Managert.Sounds[3].Clip);

            }//Plays Zoom out sound
            else
            {
                //Readjusts vertical plane
                OffsetY = Mathf.Lerp(0, TempHeigh, Mathf.InverseLerp(BaseSceneSizer, TempZoom, CurrSizer));
                if (ObjtType == ObjectTypes.Map)
                {
                    OffsetX = Mathf.Lerp(0, TempSide, Mathf.InverseLerp(BaseSceneSizer, TempZoom, CurrSizer));
                }
                Trackingtong.PlayLoopedInSecondary(Managert.Sounds[4].Clip);

            }
        }
        else
        {
            Trackingtong.StopLoopedInSecondary();
        }

    }




}
