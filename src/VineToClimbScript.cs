/*
 * Lets the player climb this vine. The trigger callbacks track whether the player is inside the
 * collider. Each frame UberMethod finds the player and its Explore_Movement. In Idle it starts a
 * climb when the player is inside and one of Explorer's above/below checks is true; in Climbing it
 * holds the player on a left or right column and between a lowest and highest y. The x columns and
 * y limits are worked out into Values and copied into Explorer.Values[0..3], so the movement
 * script climbs within this vine's bounds. A climb ends when the climb button is pressed again, or
 * when Explorer's Over_State goes back to Exploring or Tossed.
 */
using UnityEngine;
using System.Collections.Generic;

public class VineToClimbScript : MonoBehaviour {

    //---SCRIPT DOES: Makes Player climb. That's about it 
	public enum VineStates {Idle,Climbing}
    public enum VineTypes { Static, HorizontalMover, VerticalMover }

	/// <summary>
	/// True while the player is inside the trigger. It is set only while Explorer's Over_State is
	/// Exploring, and it is cleared on exit or when the player lets go.
	/// </summary>
	private bool PlayerHere;
    private GameObject PlayerS;
	/// <summary>
	/// Public, but UberMethod fills it from the player's Explore_Movement if it is still empty once
	/// the player is found.
	/// </summary>
	public Explore_Movement Explorer;
    private BoxCollider BoxerBox;
    public AudioClip ClimbSound;

    public VineStates VineState;
    [SerializeField]
    private VineTypes VineType;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Slots by index: 0 is the horizontal offset from the vine's x, 1 is the vertical margin
    /// inside the collider, 2 and 3 are the left and right climbing x, 4 and 5 are the lowest and
    /// highest climbing y, 6 is a scratch y, 7 is the drift rate and 8 is the left offset for
    /// HorizontalMover. Start needs at least eight entries, and HorizontalMover needs nine.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void OnTriggerEnter (Collider Detektor){
        if (Detektor.gameObject == PlayerS && Explorer.Over_State == Explore_Movement.Player_States.Exploring){
			PlayerHere = true;   
		}
	}

	/// <summary>
	/// Sets PlayerHere for a player who entered while not Exploring and turned Exploring inside the
	/// trigger. It also sets it again after letting go cleared it, as long as the player stays
	/// inside.
	/// </summary>
	void OnTriggerStay (Collider Detektor){          
        if (Detektor.gameObject == PlayerS && Explorer.Over_State == Explore_Movement.Player_States.Exploring && PlayerHere == false){
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Detektor){
        if (Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}
	}

    /// <summary>
    /// Works out the climbing bounds once, from this object's x and the box collider's vertical
    /// bounds. Example: x = 10 with Values[0] = 0.5 gives columns 9.5 and 10.5, and bounds y 0..4
    /// with Values[1] = 0.2 give limits 0.2 and 3.8. Static vines keep these values for good.
    /// </summary>
    void Start() {
        VineState = VineStates.Idle;
        BoxerBox = GetComponent<BoxCollider>();

        Values[2].ParamValue = this.transform.position.x - Values[0].ParamValue;
        Values[3].ParamValue = this.transform.position.x + Values[0].ParamValue;
        Values[4].ParamValue = BoxerBox.bounds.min.y + Values[1].ParamValue;
        Values[5].ParamValue = BoxerBox.bounds.max.y - Values[1].ParamValue;

        Values[7].ParamValue = .00915f;
        
    }
    void Update() {

        UberMethod();
    }
    void UberMethod() {

        // Nothing else runs until the player object has been found.
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        } else if (PlayerS != null) { 
            if (Explorer == null) {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            // Runs before the state switch, so a climb that Explorer has already ended is dropped
            // before BeingClimbedM can move the player again.
            NoClimbingM();

            switch (VineType) {
                case VineTypes.Static:

                break;
                case VineTypes.HorizontalMover:

                // A moving vine's columns follow its collider every frame. Example: bounds x 4..6,
                // Values[8] = 0.3 and Values[0] = 0.5 give 4.3 and 6.5.
                Values[2].ParamValue = this.GetComponent<Collider>().bounds.min.x + Values[8].ParamValue;
                Values[3].ParamValue = this.GetComponent<Collider>().bounds.max.x + Values[0].ParamValue;

                break;
            }
            switch (VineState) {
                case VineStates.Idle:

                ClimbDetectionM();

                break;
                case VineStates.Climbing:

                BeingClimbedM();

                break;
            }

        }
    }
    /// <summary>
    /// Order matters: first snap x to the column and publish the bounds to Explorer, then handle
    /// letting go and drift, and finally clamp y. That way the player leaves this method inside the
    /// vine's limits.
    /// </summary>
    void BeingClimbedM() {

        PlayerPosCorr();
        MakeExploreVal(0, 2);
        MakeExploreVal(1, 3);
        MakeExploreVal(2, 4);
        MakeExploreVal(3, 5);
        
        

        // Letting go resets only this script's state. The rest of the method still runs this
        // frame, with the drift skipped because PlayerHere is now false.
        if (Input.GetButtonDown("joystick button 0")) {
            PlayerHere = false;
            VineState = VineStates.Idle;
        }
        // When neither vertical check is true, the player slides upward by Values[7] per second.
        // With Start's 0.00915 and a 0.0167 s frame, that is about 0.00015 units per frame.
        if (!Explorer.CheckSimpleForAboveY() && !Explorer.CheckSimpleForBelowY()) {
            Values[6].ParamValue = PlayerS.transform.position.y;
            if (PlayerHere == true) {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[6].ParamValue + (Values[7].ParamValue * Time.deltaTime), PlayerS.transform.position.z);
            }
        }
        // Clamps y into [Values[4], Values[5]], so moving past either end stops at the limit.
        if (PlayerS.transform.position.y < Values[4].ParamValue) {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[4].ParamValue, PlayerS.transform.position.z);
        } else if (PlayerS.transform.position.y > Values[5].ParamValue) {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[5].ParamValue, PlayerS.transform.position.z);
        }
        
    }
    /// <summary>
    /// Keeps the player on the column for its climbing side: the L states use Values[2] and the R
    /// states use Values[3]. Any other ClimbState leaves x untouched.
    /// </summary>
    void PlayerPosCorr() {
        if (Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningL || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingL || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingL) {
            if (PlayerS.transform.position.x != Values[2].ParamValue) {
                PlayerS.transform.position = new Vector3(Values[2].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
            }
        } else if (Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningR || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingR || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingR) {
            if (PlayerS.transform.position.x != Values[3].ParamValue) {
                PlayerS.transform.position = new Vector3(Values[3].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
            }
        }
    }
    /// <summary>
    /// Copies one of this vine's bound slots into Explorer's slot, writing only when the values
    /// differ.
    /// </summary>
    void MakeExploreVal(int ExpValPos, int OwnValPos) {
        if (Explorer.Values[ExpValPos].ParamValue != Values[OwnValPos].ParamValue) {
            Explorer.Values[ExpValPos].ParamValue = Values[OwnValPos].ParamValue;
        }
    }

    /// <summary>
    /// The side is chosen by comparing x: at or left of the vine's x means the left column.
    /// Example: vine at 10 and player at 9.8 gives UppingL or DowningL. Climbing never starts in
    /// water.
    /// </summary>
    void ClimbDetectionM() {
        if (PlayerHere == true) {
            switch (Explorer.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:

                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
                    if (PlayerS.transform.position.x <= this.transform.position.x) {
                        if (Explorer.EasyCheckCompareForAboveY() && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL, true);
                        } else if (Explorer.EasyCheckCompareForBelowY() && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL, true);
                        }
                    } else if (Explorer.EasyCheckCompareForAboveY() && Explorer.InWater == false) {
                        MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR, false);
                    } else if (Explorer.EasyCheckCompareForBelowY() && Explorer.InWater == false) {
                        MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR, false);
                    }
                }

                break;
                case Explore_Movement.InputType.PcController:

                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
                    if (PlayerS.transform.position.x <= this.transform.position.x) {
                        if (Explorer.EasyCheckCompareForAboveY() && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL, true);
                        }
                        // Unlike the mouse path, both checks are tested. A second call gets
                        // through MakePlayerClimb only if the player is airborne and falling,
                        // because the first call has already set TouchedVine to this vine.
                        if (Explorer.EasyCheckCompareForBelowY() && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL, true);
                        }
                    } else {
                        if (Explorer.EasyCheckCompareForAboveY()  && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR, false);
                        }
                        if (Explorer.EasyCheckCompareForBelowY() && Explorer.InWater == false) {
                            MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR, false);
                        }
                    }
                }
                break;
            }  
        }
    }
    /// <summary>
    /// A climb starts when the player has touched no vine or a different vine. Grabbing this same
    /// vine again also needs the player to be airborne and falling.
    /// </summary>
    void MakePlayerClimb(Explore_Movement.ClimbingStates MakeClimb, bool Left) {

        if (Explorer.TouchedVine == null) {
            ClimbDoerM(MakeClimb, Left);        
        } else if (Explorer.TouchedVine != this.gameObject) {
            ClimbDoerM(MakeClimb, Left);        
        } else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling == true) {
            ClimbDoerM(MakeClimb, Left);          
        }
    }
    /// <summary>
    /// Switches the player into climbing this vine: it sets CantSwitchVine by vine type
    /// (VerticalMover leaves it as it was), cuts the player's looping sounds, sets Explorer's
    /// states, places the player on the vine and marks the vine as touched.
    /// </summary>
    void ClimbDoerM(Explore_Movement.ClimbingStates MakeClimb, bool Left) {

        bool Leftto = true;

        switch (VineType) {
            case VineTypes.Static:
                
            Explorer.CantSwitchVine = false;
            break;
            case VineTypes.HorizontalMover:

            Explorer.CantSwitchVine = true;
            break;
        }

        
        // Stops every AudioSource on the player and clears looping before the climb sound plays.
        AudioSource[] SoundsArr = Explorer.gameObject.GetComponents<AudioSource>();
        foreach (AudioSource So in SoundsArr) {
            So.Stop();
            So.loop = false;
        }
        

        Explorer.ClimbState = MakeClimb;
        Explorer.Over_State = Explore_Movement.Player_States.Climbing;
        Trackingtong.PlayOneShotOnSecondary(ClimbSound);
                  
        // Puts y inside the climb limits before x is snapped, so a grab from below or above starts
        // at the nearest end.
        if (PlayerS.transform.position.y <= Values[4].ParamValue) {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[4].ParamValue, PlayerS.transform.position.z);
        } else if (PlayerS.transform.position.y >= Values[5].ParamValue) {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[5].ParamValue, PlayerS.transform.position.z);
        } else {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
        }

        // Left is true for the L climb states and false for the R ones. It sets ClimbSide and
        // moves the player onto the matching column.
        if (Left == false) {
            Explorer.ClimbSide = Explore_Movement.ClimbingSides.Right;
            PlayerS.transform.position = new Vector3(Values[3].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
        } else if (Left == Leftto) {
            Explorer.ClimbSide = Explore_Movement.ClimbingSides.Left;
            PlayerS.transform.position = new Vector3(Values[2].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);             
        }
        
        // Recording this vine lets MakePlayerClimb block an instant re-grab after letting go.
        Explorer.TouchedVine = this.gameObject;
        Trackingtong.PlayPlayerSoundM(52);   
        
        VineState = VineStates.Climbing;
        
    }

    /// <summary>
    /// Explorer owns the overall state. Once it reports Exploring or Tossed, this vine drops back
    /// to Idle and clears PlayerHere.
    /// </summary>
    void NoClimbingM() {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
            if (VineState != VineStates.Idle) {
                PlayerHere = false;
                VineState = VineStates.Idle;
            }
        }
    }
}
