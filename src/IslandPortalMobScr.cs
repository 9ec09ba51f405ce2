/*
 * Drives a tk2d sprite's animation from how close a tracked player object is and whether it is
 * above it. Start picks one index, Selektor, that is reused to pick a clip from whichever of the
 * four clip arrays fits the current state. Each frame, Update first looks for the player; once
 * found, it updates the carry state from distance and height, then the sprite's horizontal flip,
 * then which clip plays. LookingAt and AnimState are public and are only given starting values
 * here.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandPortalMobScr : MonoBehaviour {

    public enum Directions
    {
        LookingAtRight,
        LookingAtLeft
    }

    public enum SwitchStates
    {
        NonCarrying,
        Carrying
    }

    public enum MoveStates
    {
        Idle,
        Walking,
        Leaving
    }

    private GameObject Players;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;

    /// <summary>
    /// One index into all four clip arrays, so each array needs more than Selektor entries.
    /// </summary>
    public int Selektor;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public string[] NormalIdleAnims;
    public string[] NormalWalkAnims;
    public string[] CarryIdleAnims;
    public string[] CarryWalkAnims;

    public Directions LookingAt;
    public SwitchStates SwitchState;
    public MoveStates AnimState;

    /// <summary>
    /// Tuning values read by CarryDetectionM: entry 0 is the reach distance and entry 1 the height
    /// the player must be above this object.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void Start ()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        Selektor = Trackingtong.RandomizerMethod(NormalIdleAnims.Length, 0, NormalIdleAnims.Length * 2000, 0);

        LookingAt = Directions.LookingAtRight;
        SwitchState = SwitchStates.NonCarrying;
        AnimState = MoveStates.Idle;
    }
	
	void Update ()
    {
        UberM();
	}

    /// <summary>
    /// While no player object is held, the lookup is retried every frame and none of the state,
    /// flip or animation steps run.
    /// </summary>
    void UberM()
    {
        if (Players == null)
        {
            Players = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            // Carry state is set before the clip is chosen, so the clip matches this frame's
            // state.
            CarryDetectionM();
            SpriteFlippingM();
            AnimSelekPLay();
        }
    }

    void AnimSelekPLay()
    {
        switch (SwitchState)
        {
            case SwitchStates.NonCarrying:

                switch(AnimState)
                {
                    case MoveStates.Idle:
                        MakeAnimPlayM(NormalIdleAnims);
                        break;

                    case MoveStates.Walking:
                        MakeAnimPlayM(NormalWalkAnims);
                        break;

                    // Leaving reuses the walk clips; it differs from Walking only in that
                    // SpriteFlippingM leaves the flip alone.
                    case MoveStates.Leaving:
                        MakeAnimPlayM(NormalWalkAnims);
                        break;
                }
    
                break;

            case SwitchStates.Carrying:

                switch (AnimState)
                {
                    case MoveStates.Idle:
                        MakeAnimPlayM(CarryIdleAnims);
                        break;

                    case MoveStates.Walking:
                        MakeAnimPlayM(CarryWalkAnims);
                        break;

                    case MoveStates.Leaving:
                        MakeAnimPlayM(CarryWalkAnims);
                        break;
                }

                break;
        }
    }

    void MakeAnimPlayM(string[] AnimsArr)
    {
        Trackingtong.MakeAnimPlay(Minator, AnimsArr[Selektor]);
    }

    void SpriteFlippingM()
    {
        // While leaving, the flip stays as it last was.
        if (AnimState != MoveStates.Leaving)
        {
            switch (LookingAt)
            {
                case Directions.LookingAtLeft:
                    MakeSpritter(false);
                    break;

                case Directions.LookingAtRight:
                    MakeSpritter(true);
                    break;

            }
        }
    }

    void MakeSpritter(bool Flipper)
    {
        // FlipX is written only when it differs from the wanted value.
        if (Spritter.FlipX != Flipper)
        {
            Spritter.FlipX = Flipper;  
        }
    }

    void CarryDetectionM()
    {
        // The player's position is moved to this object's z, so the distance below ignores depth.
        Vector3 PlayerPos = new Vector3(Players.transform.position.x, Players.transform.position.y, transform.position.z);

        // Example: with reach 2 and height 0.5 and this object at (0,0), a player at (1,1) is
        // about 1.41 away and 1 above, so Carrying; a player at (1,0.3) is NonCarrying.
        if (Vector3.Distance(transform.position, PlayerPos) <= Values[0].ParamValue)
        {
            if (PlayerPos.y >= transform.position.y + Values[1].ParamValue)
            {
                MakeSwitchState(SwitchStates.Carrying);
            }
            else
                MakeSwitchState(SwitchStates.NonCarrying);
        }
        else
            MakeSwitchState(SwitchStates.NonCarrying);
    }   

    void MakeSwitchState(SwitchStates MakeState)
    {
        if (SwitchState != MakeState)
        {
            SwitchState = MakeState;
        }
    }

}
