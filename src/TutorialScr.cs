/*
 * Runs a scripted combat tutorial, but only while the PlayerPrefs key "CombatTutorial" is 1;
 * otherwise the object disables itself in Start. Update first waits for the player to be found,
 * then spends one frame caching the player's components, and only after that runs the state
 * machine. WaitingCombat moves to Talking, directly if the player is grounded or through
 * WaitingToFall if not. In Talking, each frame compares DialogScript.CurrentDialog with the
 * DialogActions entries and drives the player's HUD, attacks and shield and the enemy's combat
 * state to match that line. One-shot actions are latched in ActionBoolers. When the dialog
 * component disables itself, the camera and player state are restored, the pref is cleared and the
 * object deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialScr : MonoBehaviour
{
    public enum States
    {
        WaitingCombat,
        WaitingToFall,
        Talking,
        Done
    }
    /// <summary>
    /// Helper used only to locate the player object.
    /// </summary>
    PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
    /// <summary>
    /// Stays null until PlayerFindingMethod returns the player. Until then, no other step in UberM
    /// runs.
    /// </summary>
    GameObject PlayerS;
    tk2dSpriteAnimator PAmminator;
    Explore_Movement Explorer;
    GameObject BattleHUD;
    GameObject AttackHUD;
    GameObject PlayerShield;
    /// <summary>
    /// The last reference cached. While it is null, UberM keeps taking the caching branch, so the
    /// state machine first runs on the frame after caching.
    /// </summary>
    PlayerShieldScr PlayerShielder;
    GameObject TutEnemy;
    EnemyHealthPointsScript EnemLifer;
    Character_Follow Cameraman;
    /// <summary>
    /// Defaults to WaitingCombat, the first enum value, unless the inspector sets it.
    /// </summary>
    public States CurrState;
    /// <summary>
    /// Marker moved to the midpoint between player and enemy, for the camera to follow during the
    /// tutorial.
    /// </summary>
    public GameObject OtherTut;
    /// <summary>
    /// Each ParamValue is rounded and matched against the current dialog index, and entry i
    /// triggers block i in TalkingTutM. At least 17 entries are needed, because indices 0 to 16 are
    /// read every Talking frame.
    /// </summary>
    public List<FloatsBuilder> DialogActions = new List<FloatsBuilder>();
    DialogScript Dialogger;
    /// <summary>
    /// One-shot latches, indices 0 to 8. Each stops an action from repeating on every frame its
    /// dialog line stays open. They are set to true here and never cleared.
    /// </summary>
    public List<BoolsBuilder> ActionBoolers = new List<BoolsBuilder>();
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save without the key also
    /// disables the tutorial.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("CombatTutorial") == 1)
        {
            Dialogger = GetComponent<DialogScript>();
            Cameraman = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        }else
        {
            gameObject.SetActive(false);
        }
    }
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// The phases are find the player, then cache components, then run the state machine. Each
    /// phase uses its own frame.
    /// </summary>
    void UberM()
    {
        if(PlayerS == null)
        {
            PlayerS = Trackingong.PlayerFindingMethod(PlayerS);
        }else if(PlayerShielder == null)
        {
            // Battle_HUD, Battle_Attack_HUD and PlayerShield are read from the player's
            // Explore_Movement, so PlayerShield must already be assigned there, or GetComponent on
            // it fails.
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            PAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            BattleHUD = Explorer.Battle_HUD;
            AttackHUD = Explorer.Battle_Attack_HUD;
            PlayerShield = Explorer.PlayerShield;
            PlayerShielder = PlayerShield.GetComponent<PlayerShieldScr>();
        }else
        {
            switch (CurrState)
            {
                case States.WaitingCombat:
                    {
                        AwaitingCombatM();
                        break;
                    }
                case States.WaitingToFall:
                    {
                        AwaitingFallM();
                        break;
                    }
                case States.Talking:
                    {
                        TalkingTutM();
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Every block is an independent if, so every entry whose rounded ParamValue equals the current
    /// dialog runs in the same frame. For example, CurrentDialog 5 with DialogActions[5].ParamValue
    /// 5.2 rounds to 5 and runs the sword-swing block. Blocks with no one-shot latch reapply their
    /// settings on every frame.
    /// </summary>
    void TalkingTutM()
    {
        if(CheckIfCurrDiagEquals(DialogActions[0].ParamValue))
        {
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);
        }
        if (CheckIfCurrDiagEquals(DialogActions[1].ParamValue))
        {
            // KeepEnemyIn is called every frame, so it also stops the enemy's coroutines every
            // frame and keeps the enemy from acting on its own during this line.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if(Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Potion)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Potion;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[2].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if(Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Run)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Run;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[3].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if (Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Attack)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[4].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            // Checking activeInHierarchy means the attack HUD is switched on and the state set to
            // Attacking only once.
            if(Explorer.Battle_Attack_HUD.activeInHierarchy == false)
            {
                Explorer.Fight_States = Explore_Movement.Fighting_States.Attacking;
                Explorer.Battle_Attack_HUD.SetActive(true);
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[5].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if(ActionBoolers[0].Booler == false)
            {
                // Left and right are tested separately. Both true issues two commands, and neither
                // true issues none, yet the latch below is set either way.
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[5].Text, Explore_Movement.LefterRighterter.Left, Explorer.CharacterSounds[5].Clip, Explorer.CharacterSounds[6].Clip);
                }
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[6].Text, Explore_Movement.LefterRighterter.Right, Explorer.CharacterSounds[5].Clip, Explorer.CharacterSounds[6].Clip);
                }
                ActionBoolers[0].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[6].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
        }
        if(CheckIfCurrDiagEquals(DialogActions[7].ParamValue))
        {
            if (ActionBoolers[1].Booler == false)
            {
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[7].Text, Explore_Movement.LefterRighterter.Left, Explorer.CharacterSounds[7].Clip, Explorer.CharacterSounds[8].Clip);
                }
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[8].Text, Explore_Movement.LefterRighterter.Right, Explorer.CharacterSounds[7].Clip, Explorer.CharacterSounds[8].Clip);
                }
                ActionBoolers[1].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[8].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;
        }
        if (CheckIfCurrDiagEquals(DialogActions[9].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if (ActionBoolers[2].Booler == false)
            {
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[9].Text, Explore_Movement.LefterRighterter.Left, Explorer.CharacterSounds[9].Clip, Explorer.CharacterSounds[6].Clip);
                }
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[10].Text, Explore_Movement.LefterRighterter.Right, Explorer.CharacterSounds[9].Clip, Explorer.CharacterSounds[6].Clip);
                }
                ActionBoolers[2].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[10].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            if (ActionBoolers[3].Booler == false)
            {
                Explorer.ShieldInvokingM();
                PlayerShield.SetActive(true);
                ActionBoolers[3].Booler = true;
            }
            Explorer.ShieldHoldingM();
        }
        // The first frame of this line arms the enemy, by zeroing AttackLimiter and setting player
        // Defending and IsAttacking. Later frames wait until shield durability drops below its
        // maximum, then clear IsAttacking and hold the enemy Friendly.
        if (CheckIfCurrDiagEquals(DialogActions[11].ParamValue))
        {
            if(ActionBoolers[4].Booler == false)
            {
                EnemLifer.AttackLimiter = 0;
                Explorer.Defending = true;
                Explorer.IsAttacking = true;
                ActionBoolers[4].Booler = true;
            }
            else
            {
                if(PlayerShielder.ShieldDuability < PlayerShielder.ShieldMaxDura)
                {
                    Explorer.IsAttacking = false;
                    KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
                }
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[12].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            if (ActionBoolers[5].Booler == false)
            {
                Explorer.ShieldReleaseM();
                Explorer.Defending = false;
                ActionBoolers[5].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[13].ParamValue))
        {
            // The Hinting check keeps the enemy's animation from restarting every frame. The clip
            // is chosen by which side the player is on, Anims[3] for left and Anims[2] for right.
            if (EnemLifer.CurrCombatState != EnemyHealthPointsScript.CombatStates.Hinting && ActionBoolers[6].Booler == false)
            {
                EnemLifer.AttackLimiter = 0;
                if (EnemLifer.PlayerLeft)
                {
                    EnemLifer.gameObject.GetComponent<tk2dSpriteAnimator>().Play(EnemLifer.Anims[3].Text);
                }
                if (EnemLifer.PlayerRight)
                {
                    EnemLifer.gameObject.GetComponent<tk2dSpriteAnimator>().Play(EnemLifer.Anims[2].Text);
                }
                EnemLifer.CurrCombatState = EnemyHealthPointsScript.CombatStates.Hinting;
            }
            // Compares the enemy's shown sprite with the sprite of the last frame of its current
            // clip, which detects that the hint animation has reached its end. Only then is the
            // counter shield raised.
            if ((ActionBoolers[6].Booler == false) && (TutEnemy.GetComponent<tk2dSprite>().spriteId == 
                TutEnemy.GetComponent<tk2dSpriteAnimator>().CurrentClip.frames[TutEnemy.GetComponent<tk2dSpriteAnimator>().CurrentClip.frames.Length-1].spriteId) )
            {
                Explorer.ShieldInvokingM();
                Explorer.Defending = true;
                Explorer.Countering = true;
                PlayerShield.SetActive(true);
                ActionBoolers[6].Booler = true;
            }
            // Before the counter fires, the shield is held each frame. After it fires, the enemy's
            // coroutines are stopped each frame so it cannot follow up.
            if (ActionBoolers[6].Booler == true)
            {
                EnemLifer.StopAllCoroutines();
            }else
            {
                Explorer.ShieldHoldingM();
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[14].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            if (ActionBoolers[7].Booler == false)
            {
                Explorer.ShieldReleaseM();
                ActionBoolers[7].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[15].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            if (ActionBoolers[8].Booler == false)
            {
                Explorer.BeatBox.Beated = true;
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[5].Text, Explore_Movement.LefterRighterter.Left, Explorer.CharacterSounds[5].Clip, Explorer.CharacterSounds[6].Clip);
                }
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.Anims[6].Text, Explore_Movement.LefterRighterter.Right, Explorer.CharacterSounds[5].Clip, Explorer.CharacterSounds[6].Clip);
                }
                ActionBoolers[8].Booler = true;
            }
        }
        if (CheckIfCurrDiagEquals(DialogActions[16].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);
        }
        // DialogScript disabling itself is the only exit from Talking. Until that happens, the
        // player is held in the Other state every frame.
        if (!Dialogger.enabled)
        {
            Explorer.Defending = false;
            Explorer.Countering = false;
            Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            Explorer.Over_State = Explore_Movement.Player_States.Fighting;
            // Writing 0 means Start disables the tutorial on later loads.
            PlayerPrefs.SetInt("CombatTutorial", 0);
            // The enemy is left in Prepping as the hand-off back to normal combat.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            gameObject.SetActive(false);
        }else
        {
            KeepPlayerInOther();
        }
    }
    /// <summary>
    /// Reached when combat began in mid-air. Once grounded, it repeats AwaitingCombatM's grounded
    /// setup and also plays the player's facing animation, Anims[0] toward a left enemy and
    /// Anims[1] toward a right one.
    /// </summary>
    void AwaitingFallM()
    {
        if(Explorer.GroundBelow == true)
        {
            // The tutorial object moves to the player's position.
            transform.position = PlayerS.transform.position;
            KeepPlayerInOther();
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);
            if (Explorer.EnemyLeft)
            {
                PAmminator.Play(Explorer.Anims[0].Text);
            }else if (Explorer.EnemyRight)
            {
                PAmminator.Play(Explorer.Anims[1].Text);
            }
            TutEnemy = Explorer.TouchedEnemy;
            EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
            CameraManTutter();
            Dialogger.enabled = true;
            CurrState = States.Talking;
        }
    }
    /// <summary>
    /// Waits for the player to enter Fighting. On each such frame, horizontal velocity is cleared
    /// but vertical velocity kept, so a mid-air start still falls.
    /// </summary>
    void AwaitingCombatM()
    {
        if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            PlayerS.GetComponent<Rigidbody>().velocity = new Vector3(0, PlayerS.GetComponent<Rigidbody>().velocity.y, 0);
            Explorer.MovementVector = new Vector3(0, PlayerS.GetComponent<Rigidbody>().velocity.y, 0);
            if (Explorer.GroundBelow == true)
            {
                transform.position = PlayerS.transform.position;
                KeepPlayerInOther();
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
                Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
                Explorer.Battle_HUD.SetActive(true);
                Explorer.Battle_Attack_HUD.SetActive(false);
                TutEnemy = Explorer.TouchedEnemy;
                EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
                CameraManTutter();
                Dialogger.enabled = true;
                CurrState = States.Talking;
            }
            else
            {
                // Interacting stands in for player control while the player falls, and
                // WaitingToFall finishes the setup on landing.
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrState = States.WaitingToFall;
            }
        }
    }
    void KeepPlayerInOther()
    {
        if(Explorer.Over_State != Explore_Movement.Player_States.Other)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
        }
    }
    /// <summary>
    /// Mathf.RoundToInt sends halves to the even integer, so a ParamValue of 2.5 matches dialog 2
    /// and 3.5 matches dialog 4.
    /// </summary>
    bool CheckIfCurrDiagEquals(float ToCheck)
    {
        if(Dialogger.CurrentDialog == Mathf.RoundToInt(ToCheck))
        {
            return true;
        }else
        {
            return false;
        }
    }
    /// <summary>
    /// Both branches compute the x midpoint (player.x + enemy.x) / 2. For example, enemy at 10 and
    /// player at 4 gives 10 + (4 − 10) / 2 = 7. The marker takes the enemy's y and a z of 0.
    /// </summary>
    void CameraManTutter()
    {
        if(TutEnemy.transform.position.x> PlayerS.transform.position.x)
        {
            OtherTut.transform.position = new Vector3(TutEnemy.transform.position.x + ((PlayerS.transform.position.x- TutEnemy.transform.position.x)/2), TutEnemy.transform.position.y, 0);
        }
        else
        {
            OtherTut.transform.position = new Vector3(TutEnemy.transform.position.x - ((TutEnemy.transform.position.x - PlayerS.transform.position.x) / 2), TutEnemy.transform.position.y, 0);
        }
        Cameraman.OtherToFollow = OtherTut;
        Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        // The camera's child music box must exist; it is switched to Fighting here.
        Cameraman.gameObject.GetComponentInChildren<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fighting;
    }
    /// <summary>
    /// The state is written only when it differs, but StopAllCoroutines runs on every call, so
    /// repeated calls keep cancelling whatever the enemy script has started.
    /// </summary>
    void KeepEnemyIn(EnemyHealthPointsScript.CombatStates Keeper)
    {
        if (EnemLifer.CurrCombatState != Keeper)
        {
            EnemLifer.CurrCombatState = Keeper;
        }
        EnemLifer.StopAllCoroutines();
    }
}
