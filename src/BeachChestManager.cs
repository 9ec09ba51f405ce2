/*
 * Reveals a hidden chest once the player has kept walking inside this object's collider for a set
 * time, and records the reveal in PlayerPrefs. Start hides the chest unless the pref already holds
 * its target value. Update first finds the player and caches its components, then steps through
 * Idle, PlayerOn, DetectingWalk and ChestFadingIn until Done. Leaving the collider's bounds
 * returns to Idle, and stopping the walk animation returns to PlayerOn, which restarts the timer.
 * Values holds the timer deadline at index 0, the required walk time at 1 and the fade rate at 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeachChestManager : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public PrefsBuilderScript HiddenPref;
    public GameObject HiddenChest;
    tk2dSprite ChestSpritter;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator Minator;

    //checking conditions
    public int[] PlayerWalkAnimsNumbers;

    public AudioClip AppearingSound;

    public enum Staters
    {
        Idle,
        PlayerOn,
        DetectingWalk,
        ChestFadingIn,
        Done,
    };
    public Staters CurrState;
	// Use this for initialization
	void Start ()
    {
        ChestSpritter = HiddenChest.GetComponent<tk2dSprite>();
        // Any stored value other than PrefValue, including a missing key, keeps the chest
        // invisible, inactive and without collision until it is revealed.
        if (PlayerPrefs.GetInt(HiddenPref.PrefName) != HiddenPref.PrefValue)
        {
            Color Clarifaya = ChestSpritter.color;
            ChestSpritter.color = new Color(Clarifaya.r, Clarifaya.g, Clarifaya.b, 0); ;
            HiddenChest.GetComponent<Collider>().enabled = false;
            HiddenChest.SetActive(false);
            CurrState = Staters.Idle;
        }
        else
        {
            // Already revealed, so the chest is left as placed and no state runs.
            CurrState = Staters.Done;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    void UberM ()
    {
        if (Explorer == null)
        {
            // Finding the player and caching its components happen on separate frames, and no
            // state runs until Explorer is set.
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.PlayerOn:
                    PlayerOnM();
                    break;
                case Staters.DetectingWalk:
                    DetectingWalkM();
                    break;
                case Staters.ChestFadingIn:
                    ChestFadingInM();
                    break;
            }
        }
    }
    void ChestFadingInM()
    {
        Color Clarifaya = ChestSpritter.color;
        if (Clarifaya.a < 1)
        {
            // Values[2] is alpha per second, so a value of 0.5 fades the chest in over about two
            // seconds.
            Clarifaya.a += (Time.deltaTime * Values[2].ParamValue);
        }
        ChestSpritter.color = Clarifaya;
        if (Clarifaya.a >= 1)
        {
            // The pref is saved only once the fade completes, so if Start runs again before then,
            // the chest starts hidden.
            Trackingtong.UnlockTrophyM(29);
            PlayerPrefs.SetInt(HiddenPref.PrefName, HiddenPref.PrefValue);
            HiddenChest.GetComponent<Collider>().enabled = true;
            Trackingtong.PlayEureka();
            CurrState = Staters.Done;
        }
    }
    void DetectingWalkM()
    {
        // Only the collider's x and y extents are passed to the bounds test.
        if (Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) == false)
        {
            CurrState = Staters.Idle;
        }
        else if (CheckPlayerWalk() == true)
        {
            // Example: walking starts at Time.time 10 with Values[1] of 3, so the chest appears on
            // a walking frame after 13. A stop at 12 goes back to PlayerOn, and the next walk sets
            // a new deadline.
            if (Time.time > Values[0].ParamValue)
            {
                Trackingtong.PlayOneShotOnSecondary(AppearingSound);
                HiddenChest.SetActive(true);
                CurrState = Staters.ChestFadingIn;
            }
        }
        else
        {
            CurrState = Staters.PlayerOn;
        }
    }
    void PlayerOnM ()
    {
        if (Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) == false)
        {
            CurrState = Staters.Idle;
        }
        else if (CheckPlayerWalk() == true)
        {
            Values[0].ParamValue = Time.time + Values[1].ParamValue;
            CurrState = Staters.DetectingWalk;
        }
        else
        {
            CurrState = Staters.PlayerOn;
        }
    }

    bool CheckPlayerWalk ()
    {
        bool Returners = false;
        if (PlayerWalkAnimsNumbers.Length > 0)
        {
            for (int i = 0; i < PlayerWalkAnimsNumbers.Length; i++)
            {
                if (Minator.CurrentClip.name == Explorer.Anims[PlayerWalkAnimsNumbers[i]].Text)
                {
                    Returners = true;
                    break;
                }
            }
        }
        return Returners;
    }

    void IdleM()
    {
        if (Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) == true)
        {
            CurrState = Staters.PlayerOn;
        }
    }
}
