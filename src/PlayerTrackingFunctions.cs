using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEditor;
using Galaxy.Api;
using Steamworks;
using GameJolt;
using GameJolt.API;
using GameJolt.API.Core;


/// <summary>
/// Stateless helper: every call looks scene objects up again by tag or name, so results follow
/// whatever is loaded at that moment.
/// </summary>
public class PlayerTrackingFunctions
{

    private GameObject Player = null;
    private string CharacterObjectName = "Main Character(Clone)";
    private bool COmmitedFinalLerpObjts = false;
    private GameObject[] SfxObjects;

    public void UploadSaveDataToSteamworksM()
    {


    }



    //check if a certain value is within an oset range of my value to check
    public bool CheckIfValueIfBetweenOffsetM(float ValToCheck, float BaseValue, float OffsetValue)
    {

        bool UnderOrAbove = false;
        //see if this Bitch is inside the offest range
        if (ValToCheck >= (BaseValue - OffsetValue) && ValToCheck <= (BaseValue + OffsetValue))
        {
            UnderOrAbove = true;
        }

        return UnderOrAbove;

    }

    //check if a certain value is within an oset range of my value to check
    public bool CheckIfValueIfBetweenValsM(float ValToCheck, float MinValue, float MaxValue)
    {

        bool UnderOrAbove = false;
        //see if this Bitch is inside the offest range
        if (ValToCheck >= (MinValue) && ValToCheck <= (MaxValue))
        {
            UnderOrAbove = true;
        }

        return UnderOrAbove;

    }

    //keeps the player still, playing the given idle anims
    public void KeepPlayerIdleAndStaticM(string LeftAnim, string RightAnim)
    {

        //in the player is around
        if (PlayerFindingMethod3() != null)
        {

            GameObject PlayerObjt = PlayerFindingMethod3();
            Explore_Movement Exper = PlayerObjt.GetComponent<Explore_Movement>();
            tk2dSpriteAnimator Minator = PlayerObjt.GetComponent<tk2dSpriteAnimator>();

            //only the falling speed is kept
            Vector3 StillVector = new Vector3(0, PlayerObjt.GetComponent<Rigidbody>().velocity.y, 0);
            Exper.MovementVector = StillVector;
            PlayerObjt.GetComponent<Rigidbody>().velocity = StillVector;

            if (Exper.right)
            {
                MakeAnimPlay(Minator, RightAnim);
            }
            else
            {
                MakeAnimPlay(Minator, LeftAnim);
            }

        }

    }

    //keeps the player still, playing the standard idle anims
    public void KeepPlayerIdleAndStaticM()
    {

        //in the player is around
        if (PlayerFindingMethod3() != null)
        {

            GameObject PlayerObjt = PlayerFindingMethod3();
            Explore_Movement Exper = PlayerObjt.GetComponent<Explore_Movement>();
            tk2dSpriteAnimator Minator = PlayerObjt.GetComponent<tk2dSpriteAnimator>();

            //only the falling speed is kept
            Vector3 StillVector = new Vector3(0, PlayerObjt.GetComponent<Rigidbody>().velocity.y, 0);
            Exper.MovementVector = StillVector;
            PlayerObjt.GetComponent<Rigidbody>().velocity = StillVector;

            if (Exper.right)
            {
                MakeAnimPlay(Minator, Exper.Anims[1].Text);
            }
            else
            {
                MakeAnimPlay(Minator, Exper.Anims[0].Text);
            }

        }

    }

    //makes the player activate all again
    public void PlayerActivateAllFailsafeM()
    {

        //in the player is around
        if (PlayerFindingMethod3() != null)
        {
            PlayerFindingMethod3().GetComponent<Explore_Movement>().ActivateAll = true;
        }

    }

    //the player xp failsafe
    public void PlayerExperienceFailsafeM()
    {

        //in the player is around
        if (PlayerFindingMethod3() != null)
        {

            //get the refference to the experiene script
            PlayerExperienceTracker Expy = PlayerFindingMethod3().GetComponent<PlayerExperienceTracker>();

            // Only a negative LevelEXP is refilled. A value of zero stays.
            if (Expy.LevelEXP < 0)
            {

                int Depositer = 0;
                bool FoundDepositer = false;

                //fixes the initial bug
                if (GamePlayerPrefList.Database != null && GamePlayerPrefList.Database.RunningLists.GeneralList.Count > 0 && GamePlayerPrefList.Database.RunningLists.GeneralList.Count > 0)
                {
                    if (GamePlayerPrefList.Database.RunningLists.GeneralList[13].PrefValue > 0)
                    {
                        Depositer = GamePlayerPrefList.Database.RunningLists.GeneralList[13].PrefValue;
                        FoundDepositer = true;
                    }
                }

                if (!FoundDepositer)
                {
                    // Fallback: a quarter of the requirement. RequiredEXP 400 gives 100. Integer
                    // division drops remainders.
                    Depositer = Expy.RequiredEXP / 4;
                }

             
                Expy.LevelEXP = Depositer;

            }

        }

    }

    //used to reset shiamos retainer val
    public void ResetShiamoM()
    {

        //reset her extra dialog values
        PlayerPrefs.SetInt("PreQueenNpc43Dialog1", 1);
        PlayerPrefs.SetInt("PreQueenNpc43Dialog2", 0);
        PlayerPrefs.SetInt("PreQueenNpc43Dialog3", 0);
        PlayerPrefs.SetInt("PreQueenNpc43Dialog4", 0);
        PlayerPrefs.SetInt("PreQueenNpc43Dialog5", 0);

    }

    //used to turner off any ongoing dialogs or Liza states
    public bool KillPlayerDialogAndLizaIfNearbyM(Vector3 Frommer, float Distancer)
    {

        bool BeenRetained = false;
        //in the player is around
        if (PlayerFindingMethod3() != null)
        {
            //check for distance
            if (Vector3.Distance(Frommer, PlayerFindingMethod3().transform.position) < Distancer)
            {

          
                //retain liza and kill dialogs only if she is not retained
                GameObject Player = PlayerFindingMethod3();
                // This also runs when Liza is already retained but a dialog is still open, so that
                // dialog gets closed.
                if (!Player.GetComponent<Explore_Movement>().LizaRetained || Player.GetComponent<DialogScript>().enabled)
                {

                    //retain liza
                    Player.GetComponent<Explore_Movement>().LizaRetained = true;


                    //turn off dialogs
                    Player.GetComponent<DialogScript>().enabled = false;
                    Player.GetComponent<DialogBoxScript>().enabled = false;
                    Player.GetComponent<DialogIconScript>().enabled = false;
                    Player.GetComponent<DialogScript>().enabled = false;

                    // The player is forced back to Exploring, so the closed dialog's state does
                    // not linger.
                    Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                    BeenRetained = true; //retained confirmation

                }

            }
        }

        return BeenRetained;
    }

    //used to restore any ongoing dialogs or Liza states
    public void RestorePlayerDialogAndLizaM()
    {

        //in the player is around
        if (PlayerFindingMethod3() != null)
        {

            //retain liza and kill dialogs
            GameObject Player = PlayerFindingMethod3();
            Player.GetComponent<Explore_Movement>().LizaRetained = false;

        }

    }

    //finds the main cam manager script
    public Character_Follow FindCameraManM()
    {

        Character_Follow CamManger = null;

        if (GameObject.FindWithTag("MainCamera") && GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>())
        {

            CamManger = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        }

        return CamManger;
    }

    //checks if the player is in the scene
    public bool CheckForPlayerInScene()
    {

        bool Founder = false;

        if (PlayerFindingMethod3() != null)
        {
            Founder = true;
        }

        return Founder;
    }

    //makes the player not be destroyed on load
    public void ActivatePlayerDontDestroy()
    {

        PlayerFindingMethod3().GetComponent<Explore_Movement>().ActivateNonDestroyer();

    }

    //turns the shield on and makes it check again
    public void SpawnShieldReCheckingM()
    {

        ObjectCheckEnabler(PlayerFindingMethod3().GetComponent<Explore_Movement>().Shielder.gameObject);
        PlayerFindingMethod3().GetComponent<Explore_Movement>().Shielder.StartCheckingM();

    }

    //actives the liza reminder
    public void ActivateLizaReminder()
    {

        if (GameObject.Find("Elizabeth Reminder"))
        {
            GameObject.Find("Elizabeth Reminder").GetComponent<ElizabethReminderScr>().ActivateM();
        }

    }

    //deactives the liza reminder
    public void DeactivateLizaReminder()
    {

        if (GameObject.Find("Elizabeth Reminder"))
        {
            GameObject.Find("Elizabeth Reminder").GetComponent<ElizabethReminderScr>().DeactivateM();
        }

    }

    //actives the handy reminder
    public void ActivateHandyReminder()
    {

        if (GameObject.Find("Handy Reminder"))
        {
            GameObject.Find("Handy Reminder").GetComponent<ElizabethReminderScr>().ActivateM();
        }

    }

    //deactives the handy reminder
    public void DeactivateHandyReminder()
    {

        if (GameObject.Find("Handy Reminder"))
        {
            GameObject.Find("Handy Reminder").GetComponent<ElizabethReminderScr>().DeactivateM();
        }

    }

    //spawn the item ui saver
    public void SpawnRunningCommiterFab()
    {

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnRunningCommiter();
        }
    }

    //spawn the item ui saver
    public void SpawnFileSaveFab()
    {

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnFileSaver();
        }
    }

    //spawn the item ui saver
    public void SpawnSaveFab()
    {

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnSaverFab();
        }
    }

    //spawn the item ui visual save
    public void SpawnVisualSaveFab()
    {

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnVisualSaveFab();
        }
    }

    //spawn the journal
    public void SpawnJournalFab()
    {

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnJournal();
        }
    }

    //syncs the metronome with the music box
    public void ResyncMetronomeM()
    {

        if (MusicBoxFinder() != null)
        {
            // Matches BeatSoul's sample position to the main music source so the beat track lines
            // up with the music.
            MusicBoxFinder().BeatSoul.GetComponent<AudioSource>().timeSamples = MusicBoxFinder().GetComponent<AudioSource>().timeSamples;
        }
    }

    //checks if it can load, if it can't, it creates a loading fab
    public bool CheckIfCanLoadM(string NextScene)
    {

        bool Loads = false;


        //go get the exporer
        Explore_Movement Exper = PlayerFindingMethod3().GetComponent<Explore_Movement>();

        //kill the aussources on the player as well
        AuSourceStopper(Exper.AuSource1);
        AuSourceStopper(Exper.AuSource2);

        Exper.AuSource1.volume = 0;
        Exper.AuSource2.volume = 0;

        //see if it can load
        if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
        {
            Loads = true;
            // Time scale is reset before loading, so a slowed scene does not pass its speed on.
            // The overload with a filter mode does not reset it.
            Time.timeScale = 1;
            Application.LoadLevel(NextScene);

        }
        else
        {
            // When loads are not allowed, the scene name is saved in PlayerPrefs and the lagged
            // loader loads it later.
            SpawnLaggedLoaderFab(NextScene);
        }

        //return the result
        return Loads;

    }

    //spawns the lagged loader for the next scene
    public void SpawnLaggedLoaderFab(string NextScene)
    {

        //store the scene to load
        PlayerPrefs.SetString("LaggedToLoadScene", NextScene);

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnLaggedLoader();
        }
    }

    //checks if it can load, if it can't, it creates a loading fab
    public bool CheckIfCanLoadM(string NextScene, LaggedSceneLoaderScr.FiltertModes FiltMode)
    {

        bool Loads = false;

        //go get the exporer
        TutArrowStopperAtM();

        if (PlayerFindingMethod3() != null && PlayerFindingMethod3().GetComponent<Explore_Movement>())
        {

            Explore_Movement Exper = PlayerFindingMethod3().GetComponent<Explore_Movement>();
            if (Exper.AuSource1 != null && Exper.AuSource2 != null)
            {
                //kill the aussources on the player as well
                AuSourceStopper(Exper.AuSource1);
                AuSourceStopper(Exper.AuSource2);

                Exper.AuSource1.volume = 0;
                Exper.AuSource2.volume = 0;
            }

        }

        //see if it can load
        if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
        {
            Loads = true;
            Application.LoadLevel(NextScene);

        }
        else
        {
            SpawnLaggedLoaderFab(NextScene, FiltMode);
        }

        //return the result
        return Loads;

    }

    //spawns the lagged loader for the next scene with a filter mode
    public void SpawnLaggedLoaderFab(string NextScene, LaggedSceneLoaderScr.FiltertModes FiltMode)
    {

        //store the scene to load
        PlayerPrefs.SetString("LaggedToLoadScene", NextScene);

        //look for the itemdatabase
        if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>())
        {
            // The filter mode is stored before spawning, so the loader reads the new mode when it
            // starts.
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().FiltertModd = FiltMode;
            GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().SpawnLaggedLoader();
        }
    }

    //returns the filter mode
    public LaggedSceneLoaderScr.FiltertModes FilterModeGetterM()
    {

        //get the item database
        return GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>().FiltertModd;

    }

    //retuns the reference for my data manager
    public GamePlayerPrefList DataFinder()
    {

        //find it
        if (GameObject.FindWithTag("Data Manager") == true)
        {

            return GameObject.FindWithTag("Data Manager").GetComponent<GamePlayerPrefList>();
        }
        else
        {
            return null;
        }

    }

    //turns a rect into a centered one
    public Rect CenteredRectTurnerM(Rect BaseRect)
    {
        // Halves the position and subtracts half the size. Rect(1024,768,200,100) becomes
        // (412,334,200,100), so pass the screen size as x and y to center on screen.
        return new Rect(BaseRect.x / 2f - BaseRect.width / 2f, BaseRect.y / 2f - BaseRect.height / 2f, BaseRect.width, BaseRect.height);
    }

    //Gets the halfpoint between two rects
    public Rect RectsHalferM(Rect Rect1, Rect Rect2)
    {
        // Midpoint of every field. (0,0,10,10) and (10,20,30,50) give (5,10,20,30).
        return new Rect(Mathf.Lerp(Rect1.x, Rect2.x, .5f), Mathf.Lerp(Rect1.y, Rect2.y, .5f), Mathf.Lerp(Rect1.width, Rect2.width, .5f), Mathf.Lerp(Rect1.height, Rect2.height, .5f));
    }

    //Addes two rects, if only I had the op on textures of unity
    public Rect RectsAdderM(Rect Rect1, Rect Rect2)
    {
        return new Rect(Rect1.x + Rect2.x, Rect1.y + Rect2.y, Rect1.width + Rect2.width, Rect1.height + Rect2.height);
    }

    //admits rect offsets
    public Rect RectOffsetsAdderM(Rect BaseRect, float OffsetX, float OffsetY)
    {
        return new Rect(BaseRect.x + OffsetX, BaseRect.y + OffsetY, BaseRect.width, BaseRect.height);
    }


    //get us that sweet color based on how much coins we have
    public string GetCoinColorM(int Value)
    {

        //will be returned
        string ColorString = string.Empty;

        //find our manager
        NumberersSpawnerScr DatMan = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        //get it standard
        ColorString = DatMan.CoinAnims[0].Text;



        //if its 1 or less, the standard one stays
        if (Value <= 1)
        {

        }
        else if (Value > 1 && Value <= 4)
        {
            //gotta make special grey
            ColorString = DatMan.CoinAnims[1].Text;

        }
        else if (Value > 4 && Value <= 9)
        {

            //gotta make special yellowish
            ColorString = DatMan.CoinAnims[2].Text;

        }
        else if (Value > 9 && Value <= 19)
        {
            //gotta make special greenish
            ColorString = DatMan.CoinAnims[3].Text;

        }
        else if (Value > 19)
        {
            //gotta make white
            ColorString = DatMan.CoinAnims[4].Text;

        }


        return ColorString;
    }

    public void MakeBallsTripM()
    {

    }

    //Action button icon enabler: TRUE ENABLES IT, FALSE DESABLES IT
    public void ActionIconEnabler(GameObject Icon, bool Activest)
    {

        bool ActiveTest = true;

        //if active is false, disabled it
        if (Activest == false)
        {

            if (Icon.activeInHierarchy == true)
            {
                Icon.SetActive(false);
            }
        }
        else if (Activest == ActiveTest)
        {

            if (Icon.activeInHierarchy == false)
            {
                Icon.SetActive(true);
            }
        }
    }

    //make animation play if not playing
    public bool MakeAnimPlay2(tk2dSpriteAnimator Minator, string Anim)
    {
        bool Booler = true;

        if (Minator.IsPlaying(Anim) == false)
        {
            Minator.Play(Anim);

            Booler = false;

        }

        return Booler;

    }

    //make animation play if not playing
    public void MakeAnimPlay(tk2dSpriteAnimator Minator, string Anim)
    {

        if (Minator.IsPlaying(Anim) == false)
        {
            Minator.Play(Anim);

        }
    }


    //make animation play if not playing
    public void MakeAnimPlayFromFrame(tk2dSpriteAnimator Minator, string Anim, int Framer)
    {

        if (Minator.IsPlaying(Anim) == false)
        {
            Minator.PlayFromFrame(Anim, Framer);

        }
    }


    //controls the player action button icon
    public void ActionIconChangerMethod(Explore_Movement PlayerInputter, tk2dSprite TargetIcon)
    {

        switch (PlayerInputter.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (TargetIcon.CurrentSprite.name != "Action button Enter")
                {
                    TargetIcon.SetSprite("Action button Enter");
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (TargetIcon.CurrentSprite.name != "Action Button")
                {
                    TargetIcon.SetSprite("Action Button");
                }
                break;
        }
    }

    //Fills the explore itsl
    public Explore_Movement ExploreFiller(Explore_Movement Explorer)
    {

        if (PlayerFindingMethod3() != null)
        {

            Explorer = PlayerFindingMethod3().GetComponent<Explore_Movement>();
        }

        return Explorer;
    }

    //finds the player from all three methods
    public GameObject PlayerFindingMethod(GameObject ToFill)
    {

        ToFill = GameObject.FindGameObjectWithTag("Player");

        return ToFill;
    }


    public void PlayerFindingMethod2(ref GameObject ToFill)
    {

        ToFill = GameObject.FindGameObjectWithTag("Player");

    }

    public GameObject PlayerFindingMethod3()
    {

        return GameObject.FindGameObjectWithTag("Player");
    }



    //do some fill ya know?
    public bool PlayerAndExploreFillerM(ref GameObject PlayerObjt, ref Explore_Movement Exper)
    {

        bool Filled = false; //will be changed if all the checks passed

        //if there is no explore movement
        if (Exper == null)
        {

            //if there is no main character get for the full
            if (PlayerObjt == null)
            {

                PlayerObjt = PlayerFindingMethod3();


            }
            else
            {
                //if there is a main character, get the manager
                Exper = PlayerObjt.GetComponent<Explore_Movement>();

            }

        }
        else
        {
            //nothing has to be filled
            Filled = true; //bypass Filter

        }

        return Filled;

    }

    public void SoundPlayerDamageM()
    {

        //in the player is around
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {

            //get the reference
            Explore_Movement Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();


            //get the random number to play da different sounds
            switch (RandomizerMethod(2, 0, 2000, 0))
            {

                //pick main oww n play it
                case 0:

                    PlayOneShotOnSecondary(Player.CharacterSounds[10].Clip);

                    break;

                //if its 1, play the other round hurt sound
                case 1:

                    PlayOneShotOnSecondary(Player.CharacterSounds[29].Clip);

                    break;
            }
        }
    }

    //plays a player sounds just by its id
    public void PlayPlayerSoundM(int SoundToPlayId)
    {

        //in the player is around
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {

            //get the reference
            Explore_Movement Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();

            //play the sound requested
            PlayOneShotOnSecondary(Player.CharacterSounds[SoundToPlayId].Clip);
        }
    }

    public PlayerHeatlhScript PlayerHealthFiller(PlayerHeatlhScript Lifer)
    {

        Lifer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>();
        return Lifer;
    }

    //better enabler for objects
    public void ObjectCheckEnabler(GameObject Objecto)
    {
        if (Objecto != null)
        {
            if (Objecto.activeInHierarchy == false)
            {
                Objecto.SetActive(true);
            }
        }
    }

    //better disabler for objects
    public void ObjectCheckDisabler(GameObject Objecto)
    {
        if (Objecto != null)
        {
            if (Objecto.activeInHierarchy == true)
            {
                Objecto.SetActive(false);
            }
        }
    }

    //better enabler for objects
    public void ObjectCheckEnabler(GameObject[] Objectos)
    {

        if (Objectos.Length > 0)
        {
            for (int i = 0; i < Objectos.Length; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].activeInHierarchy == false)
                    {
                        Objectos[i].SetActive(true);
                    }
                }
            }
        }
    }

    //better disabler for objects
    public void ObjectCheckDisabler(GameObject[] Objectos)
    {
        if (Objectos.Length > 0)
        {
            for (int i = 0; i < Objectos.Length; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].activeInHierarchy == true)
                    {
                        Objectos[i].SetActive(false);
                    }
                }
            }
        }
    }


    //better enabler for objects
    public void ObjectCheckEnabler(Transform[] Objectos)
    {
        if (Objectos.Length > 0)
        {
            for (int i = 0; i < Objectos.Length; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].gameObject.activeInHierarchy == false)
                    {
                        Objectos[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    //better disabler for objects
    public void ObjectCheckDisabler(Transform[] Objectos)
    {
        if (Objectos.Length > 0)
        {
            for (int i = 0; i < Objectos.Length; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].gameObject.activeInHierarchy == true)
                    {
                        Objectos[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //better enabler for objects
    public void ObjectCheckEnabler(List<Transform> Objectos)
    {
        if (Objectos.Count > 0)
        {
            for (int i = 0; i < Objectos.Count; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].gameObject.activeInHierarchy == false)
                    {
                        Objectos[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    //better disabler for objects
    public void ObjectCheckDisabler(List<Transform> Objectos)
    {
        if (Objectos.Count > 0)
        {
            for (int i = 0; i < Objectos.Count; i++)
            {
                if (Objectos[i] != null)
                {
                    if (Objectos[i].gameObject.activeInHierarchy == true)
                    {
                        Objectos[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //independent matrix maker method
    //independent matrix maker Turn it to be usable on all screens
    public Matrix4x4 ScreenMatrixAdjuster(Matrix4x4 Matrixt)
    {

        //ogres screens are 1024x768, this shall serve as a base to the new versions
        float NominalW = 768; //we feed these cause we gota macth the proportions sometimes
        float NominalH = 1024;

        // Scale against a 1024x768 base. NominalH holds the width. A 1920x1080 screen gives
        // (1.875, 1.40625).
        Matrixt = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / NominalH, Screen.height / NominalW, 1f));

        return Matrixt; //send it
    }

    //this one uses out variables rather than returns
    public void ScreenMatrixAdjuster(ref Matrix4x4 Matrixt)
    {

        //ogres screens are 1024x768, this shall serve as a base to the new versions
        float NominalW = 768; //we feed these cause we gota macth the proportions sometimes
        float NominalH = 1024;

        Matrixt = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / NominalH, Screen.height / NominalW, 1f));

    }

    //texture setter
    public Texture2D GuiTextureSetterOnInput(Texture2D Returner, Texture2D KeyboardText, Texture2D ControllerText, Explore_Movement Inputter)
    {

        //if the input is not null
        if (Inputter != null)
        {

            switch (Inputter.CurrentInput)
            {

                //if its mouse and keyboard
                case Explore_Movement.InputType.MouseAndKey:

                    Returner = KeyboardText;

                    break;

                //if its controller
                case Explore_Movement.InputType.PcController:

                    Returner = ControllerText;

                    break;
            }
        }
        else
        {
            //get us the explore movement, we be good, we wont need to put it as null anymore

            if (GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>().CurrentInput == Explore_Movement.InputType.PcController)
            {

                Returner = ControllerText;

            }
            else
            {

                Returner = KeyboardText;

            }

        }

        return Returner;
    }

    //Flip da done sprites
    public bool SpriteHorizontalFlip(float OwnX, float CompareToX, bool H_Flip)
    {


        //if its inneeds to be flipped to look right
        if (OwnX >= CompareToX)
        {

            H_Flip = true;

        }

        //if it located from the left, flip it to look at the right
        if (OwnX < CompareToX)
        {

            H_Flip = false;
        }



        return H_Flip;
    }

    //activate or dezactivate based on a pref
    public void GameObjectDisablerOnPref(GameObject TargetObject, string PrefToCheck, bool EnablesOnZero)
    {

        // Trooer is always true, so the else-if is simply the EnablesOnZero case.
        bool Trooer = true;

        //if it is not the ones that enables on 0, its the ones that disable
        if (EnablesOnZero == false)
        {

            // Only stored values 0 and 1 act. Any other value, or a missing key (read as 0),
            // follows the 0 rule or leaves the object as it is.
            if (PlayerPrefs.GetInt(PrefToCheck) == 0)
            {

                if (TargetObject.activeInHierarchy)
                {
                    TargetObject.SetActive(false);
                }

            }
            else if (PlayerPrefs.GetInt(PrefToCheck) == 1)
            {

                if (TargetObject.activeInHierarchy != true)
                {
                    TargetObject.SetActive(true);

                }

            }

        }
        else if (EnablesOnZero == Trooer)
        {
            //gotta active this objt by default if the pref is 0


            if (PlayerPrefs.GetInt(PrefToCheck) == 0)
            {

                if (TargetObject.activeInHierarchy != true)
                {
                    TargetObject.SetActive(true);

                }

            }
            else if (PlayerPrefs.GetInt(PrefToCheck) == 1)
            {

                if (TargetObject.activeInHierarchy)
                {
                    TargetObject.SetActive(false);
                }

            }

        }
    }

    //makes the player charcter play based on wether or not it its looking right
    public void MakeCharacterPlayForLeftOrRight(string AnimForRight, string AnimForLeft)
    {

        //look for the player
        Explore_Movement Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
        tk2dSpriteAnimator Sprytator = GameObject.FindGameObjectWithTag("Player").GetComponent<tk2dSpriteAnimator>();

        if (Player.right == true)
        {
            Sprytator.Play(AnimForRight);
        }
        else
        {
            Sprytator.Play(AnimForLeft);
        }


    }

    //returns wether or not a  player is inside certain bounds
    public bool IfObjectInBounds(bool Returner, GameObject Player, float MinX, float MaxX, float MinY, float MaxY)
    {


        //look if the player is within da bound
        if (Player.transform.position.x >= MinX)
            if (Player.transform.position.x <= MaxX)
                if (Player.transform.position.y >= MinY)
                    if (Player.transform.position.y <= MaxY)
                    {



                        Returner = true;
                        return Returner;

                    }
        //if not within bounds
        Returner = false;
        return Returner;
    }

    //returns wether or not a  player is inside certain bounds
    public bool IfObjectInBounds(GameObject Player, float MinX, float MaxX, float MinY, float MaxY)
    {

        bool Returner = false;

        //look if the player is within da bound
        if (Player.transform.position.x >= MinX)
            if (Player.transform.position.x <= MaxX)
                if (Player.transform.position.y >= MinY)
                    if (Player.transform.position.y <= MaxY)
                    {


                        Returner = true;
                        return Returner;
                    }
        //if not within bounds
        Returner = false;
        return Returner;
    }

    //returns wether or not a  player is inside certain bounds
    public bool IfObjectInBounds(bool Returner, Transform Player, float MinX, float MaxX, float MinY, float MaxY)
    {


        //look if the player is within da bound
        if (Player.position.x >= MinX)
            if (Player.position.x <= MaxX)
                if (Player.position.y >= MinY)
                    if (Player.position.y <= MaxY)
                    {



                        Returner = true;
                        return Returner;

                    }
        //if not within bounds
        Returner = false;
        return Returner;
    }

    public bool IfObjectInBounds(bool Returner, Vector3 Player, float MinX, float MaxX, float MinY, float MaxY)
    {


        //look if the player is within da bound
        if (Player.x >= MinX && Player.x <= MaxX && Player.y >= MinY && Player.y <= MaxY)
        {

            Returner = true;

        }
        else
        {
            //if not within bounds
            Returner = false;
        }

        return Returner;
    }

    public bool IfObjectInBounds(bool Returner, Vector3 Player, float MinX, float MaxX, float MinY, float MaxY, float MinZ, float MaxZ)
    {


        //look if the player is within da bound
        if (Player.x >= MinX && Player.x <= MaxX && Player.y >= MinY && Player.y <= MaxY && Player.z >= MinZ && Player.z <= MaxZ)
        {

            Returner = true;

        }
        else
        {
            //if not within bounds
            Returner = false;
        }

        return Returner;
    }

    //Play one shot on Secondary Source
    public void PlayOneShotOnSecondary(AudioClip Clip)
    {

        //go get the secondary sfx source
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        // Clips go to the first idle AudioSource on "Secondary Au Source". If that object is
        // missing, nothing plays.
        if (SecondarySfx != null)
        {

            //bool to break
            bool Played = false;
            bool Fallbacker = false;

            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();

            //get the first source
            AudioSource SourceReference = SecondarySfx.GetComponent<AudioSource>();

            //begining scan
            for (int i = 0; i < SourceArray.Length; i++)
            {

                SourceReference = SourceArray[i];

                //if the source is empty
                if (SourceReference.isPlaying == false)
                {
                    if (SourceReference != null)
                    {

                        if (Clip != null)
                        {
                            //play it and log out
                            SourceReference.pitch = 1;
                            // With time slowed below 0.9, the clip plays as 2D (spatialBlend 0) so
                            // it is not affected by distance. Otherwise it plays as 3D.
                            if (Time.timeScale < .9f)
                            {
                                SourceReference.spatialBlend = 0;
                                SourceReference.pitch = 1f;
                                SourceReference.PlayOneShot(Clip);
                            }
                            else
                            {
                                SourceReference.spatialBlend = 1;
                                SourceReference.pitch = 1f;
                                SourceReference.PlayOneShot(Clip);
                            }

                            Played = true;
                            Fallbacker = true;
                            break;

                        }
                    }
                }
            }

            //if by the end there is still no played sound, overlap one
            if (Played == false)
            {
                // The second pass scans from the last source back to the first, applies the same
                // idle test and always plays as 3D.
                for (int x = 0; x < SourceArray.Length; x++)
                {

                    SourceReference = SourceArray[SourceArray.Length - (1 + x)];

                    //if the source is empty
                    if (SourceReference.isPlaying == false)
                    {
                        if (SourceReference != null)
                        {

                            if (Clip != null)
                            {
                                //play it and log out
                                SourceReference.spatialBlend = 1;
                                SourceReference.pitch = 1f;
                                SourceReference.PlayOneShot(Clip);
                                Played = true;
                                Fallbacker = true;
                                break;

                            }
                        }
                    }
                }
            }

            //fallback tic
            if (Fallbacker == false)
            {
                //just play the first one anyways idgaf
                SourceReference = SourceArray[0];

                //if the source is empty

                if (SourceReference != null)
                {

                    if (Clip != null)
                    {
                        //play it and log out
                        SourceReference.PlayOneShot(Clip);


                    }
                }



            }

        }
    }

    //clear out the sources
    public void ClearSecondarySources()
    {

        //go get the secondary sfx source


        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        if (SecondarySfx != null)
        {


            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            for (int i = SourceArray.Length - 1; i >= 0; i--)
            {

                AudioSource SourceReference = SourceArray[i];

                SourceReference.Stop();
                SourceReference.clip = null;
                SourceReference.loop = false;
                SourceReference.pitch = 1f;

            }

        }
    }

    //Play one shot on Secondary Source Delayed
    public void PlayOneShotOnSecondary(AudioClip Clip,float Delaye)
    {

        //go get the secondary sfx source
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        if(SecondarySfx != null)
        {

            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            for (int i = SourceArray.Length - 1; i >= 0; i--)
            {

                AudioSource SourceReference = SourceArray[i];

                //if the source is empty
                if (SourceReference.isPlaying == false)
                {
                    if(SourceReference != null)
                    {

                        if(Clip != null)
                        {
                            //play it and log out
                            SourceReference.loop = false;
                            SourceReference.clip = Clip;
                            SourceReference.pitch = 1f;
                            SourceReference.PlayDelayed(Delaye);
                            break;

                        }
                    }
                }
            }


        }
    }
    //Play one shot on Secondary Source Volume
    public void PlayOneShotOnSecondaryVol(AudioClip Clip,float Voler)
    {

        //go get the secondary sfx source
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        if(SecondarySfx != null)
        {

            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            for (int i = SourceArray.Length - 1; i >= 0; i--)
            {

                AudioSource SourceReference = SourceArray[i];

                //if the source is empty
                if (SourceReference.isPlaying == false)
                {
                    if(SourceReference != null)
                    {

                        if(Clip != null)
                        {
                            //play it and log out
                            SourceReference.pitch = 1f;
                            SourceReference.PlayOneShot(Clip,Voler);
                            break;

                        }
                    }
                }
            }


        }
    }

    //Play one shot on Secondary Source Pitch
    public void PlayOneShotOnSecondaryPitch(AudioClip Clip,float Pitcher)
    {

        //go get the secondary sfx source
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        if(SecondarySfx != null)
        {

            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            for (int i = SourceArray.Length - 1; i >= 0; i--)
            {

                AudioSource SourceReference = SourceArray[i];

                //if the source is empty
                if (SourceReference.isPlaying == false)
                {
                    if(SourceReference != null)
                    {

                        if(Clip != null)
                        {
                            //play it and log out
                            SourceReference.loop = false;
                            // The pitch stays on that source after the clip ends.
                            // PlayOneShotOnSecondary resets it to 1 before its next use.
                            SourceReference.pitch = Pitcher;
                            SourceReference.PlayOneShot(Clip);
                            break;

                        }
                    }
                }
            }


        }
    }

    //stop delayed secondary sources
    public void StopDelayedSecondary()
    {

        //go get the secondary sfx source
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");


        if(SecondarySfx != null)
        {

            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            for (int i = SourceArray.Length - 1; i >= 0; i--)
            {

                AudioSource SourceReference = SourceArray[i];

                //if the source is playing
                if (SourceReference.isPlaying == true)
                {
                    if(SourceReference != null)
                    {

                        //stop it and log out
                        SourceReference.loop = false;
                        SourceReference.Stop();
                        SourceReference.clip = null;
                        break;


                    }
                }
            }


        }
    }

    //play oneshot on specific source
    public void PlayOneShotOnSpecific(AudioSource Source, AudioClip Clipper)
    {

        if (Source != null)
        {
          
            if(Clipper != null)
            {

                Source.loop = false;
                Source.Stop();
                Source.PlayOneShot(Clipper);

            }
        }

    }

    //test
    public void Testtem(AudioSource Source, AudioClip Clipper)
    {

        if (Source != null)
        {

            if (Clipper != null)
            {

                Source.loop = false;
                Source.Stop();
                Source.PlayOneShot(Clipper);

            }
        }

    }

    //play Looped on specific source
    public void PlayLoopedOnSpecific(AudioSource Source, AudioClip Clipper)
    {

        if (Source != null)
        {

            if (Clipper != null)
            {

                //if the clips are different
                if (Source.isPlaying)
                {

                  
                    // A looping source already playing the same clip keeps playing, so calling
                    // this every frame does not restart it.
                    if (Source.clip != Clipper)
                    {
                        Source.Stop();

                        Source.loop = true;
                        Source.clip = Clipper;
                        Source.Play();

                    }

                }
                else
                {
                    Source.loop = true;
                    Source.clip = Clipper;
                    Source.Play();

                }

            }
        }


    }

    //music in secondary music source
    public void PlayOneShotMusicInSecondary(AudioClip Clipper)
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Aux Music Source") && GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>())
        {

            // Before playing, the aux music source is moved onto the player, so a player must
            // exist.
            GameObject.Find("Secondary Aux Music Source").transform.position = PlayerFindingMethod3().transform.position;
            PlayOneShotOnSpecific(GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>(), Clipper);


        }

    }
    //music in secondary music source
    public void PlayMusicLoopedInSecondary(AudioClip Clipper)
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Aux Music Source") && GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>())
        {

            GameObject.Find("Secondary Aux Music Source").transform.position = PlayerFindingMethod3().transform.position;

            PlayLoopedOnSpecific(GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>(), Clipper);


        }


    }

    //play music in secondary source oneshot effect
    public void PlayMusicSingleInSecondary(AudioClip Clipper)
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Aux Music Source") && GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>())
        {

            GameObject.Find("Secondary Aux Music Source").transform.position = PlayerFindingMethod3().transform.position;
            PlayOneShotOnSpecific(GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>(), Clipper);


        }

    }


    //stop music loops in secondary
    public void StopMusicLoopedInSecondary()
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Aux Music Source") && GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>())
        {

            AuSourceStopper(GameObject.Find("Secondary Aux Music Source").GetComponent<AudioSource>());


        }

    }

    //check if seconary loop source is playing
    public bool CheckIfSecondaryLoopedSourceIsPlaying()
    {
        // Returns true when the loop source is missing, so callers read "absent" as "playing".
        bool SecheckOn = true;

        //go get the Secondary
        if (GameObject.Find("Secondary Loop Source") && GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
        {


            if(GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>().isPlaying == false)
            {

                SecheckOn = false;

            }

        }

        return SecheckOn;
    }

    //play a track in the secondary source
    public void PlayLoopedInSecondary(AudioClip Clipper)
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Loop Source") && GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
        {

            // The state is set before the clip, so SecondaryLoopedScr sees Playing when the new
            // clip starts.
            GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState = SecondaryLoopedScr.Staters.Playing;

            PlayLoopedOnSpecific(GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>(), Clipper);


        }

    }

    //play a track in the secondary source v2
    public void PlayLoopedInSecondary2(AudioClip Clipper)
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Loop Source") && GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
        {

            GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState = SecondaryLoopedScr.Staters.Playing;
            PlayLoopedOnSpecific(GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>(), Clipper);


        }

    }
    //stop the music in the loop
    public void StopLoopedInSecondary()
    {

        //go get the Secondary
        if (GameObject.Find("Secondary Loop Source") && GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
        {


            // Stopping only sets the state to Fading. SecondaryLoopedScr does the fade itself.
            GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState = SecondaryLoopedScr.Staters.Fading;


        }

    }

    //play a sound on an object if not playing, othewise play on second
    public void TrySinglePlayOnObjtOrSecond(GameObject ToTry, AudioClip Clipper)
    {

        // If the object has no idle AudioSource, or Clip is null, the clip goes to the secondary
        // pool instead.
        if (ToTry.GetComponent<AudioSource>())
        {
            AudioSource Source = ToTry.GetComponent<AudioSource>();
            if (Source != null)
            {
                if (Clipper != null)
                {

                    if (Source.isPlaying == false)
                    {

                        Source.loop = false;
                        Source.PlayOneShot(Clipper);

                    }
                    else
                    {
                        PlayOneShotOnSecondary(Clipper);
                    }

                }
                else
                {
                    PlayOneShotOnSecondary(Clipper);
                }
            }
            else
            {
                PlayOneShotOnSecondary(Clipper);
            }

        }
        else
        {
            PlayOneShotOnSecondary(Clipper);

        }


    }

    //turns off an ausource loop and sound
    public void AuSourceStopper(AudioSource Source)
    {


        if (Source != null)
        {
            Source.Stop();

            // Loop is cleared after Stop, so a later Play() on this source will not repeat.
            if (Source.loop == true)
            {
                Source.loop = false;
            }


        }

    }



    //gives the player a status
    public void GivePlayerStatus(PlayerHeatlhScript.Statuses ToGive)
    {
        PlayerHeatlhScript PlayerRef = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>();

        //if the current status is not the one to give
        if (PlayerRef.CurrStatus != ToGive)
        {
            PlayerRef.CurrStatus = ToGive; //set it to the player ref.
        }

    }

    //restooretherefhealth to max
    public void RestoreThePlayerM()
    {


        PlayerHeatlhScript PlayerRef = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>();
        PlayerRef.CurrentHealth = PlayerRef.MaxHealth;

        //if its not normal, make it normal
        if (PlayerRef.CurrStatus != PlayerHeatlhScript.Statuses.Normal)
        {
            PlayerRef.CurrStatus = PlayerHeatlhScript.Statuses.Normal;
        }

    }

    //returns the music boxsSscript
    public MusicBoxScript MusicBoxFinder()
    {


        //name of the gameobject

        MusicBoxScript RefMusScript = null;


        if (GameObject.FindGameObjectWithTag("MusicBox") == true)
        { //if it finds it

            RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();


        }

        return RefMusScript;

    }

    //Plays a song with track, and music bypass
    public void MakeMusicBoxPlay(AudioClip Track, bool BypasEffects, bool BypassReverb, bool Looped)
    {

        //will be filled with the required aus
        AudioSource SourceReference;

        //make it the music box
        SourceReference = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();

        if (SourceReference != null)
        {
            //change the bypass effects
            SourceReference.bypassEffects = BypasEffects;
            SourceReference.bypassListenerEffects = BypasEffects;
            SourceReference.bypassReverbZones = BypassReverb;

            SourceReference.loop = Looped;

            //change its clip
            SourceReference.clip = Track;

            //play it
            SourceReference.Play();
        }

    }

    //make music box play again afte pausing
    public void MakeMusicBoxResumePlay(bool Looped)
    {


        // Resume and pause act on the main and BattleSoul sources only. BeatSoul is left alone.
        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        //make them Looped lol
        RefMusScript.GetComponent<AudioSource>().loop = Looped;
        RefMusScript.BattleSoul.GetComponent<AudioSource>().loop = Looped;



        RefMusScript.GetComponent<AudioSource>().Play();
        RefMusScript.BattleSoul.GetComponent<AudioSource>().Play();


    }


    //make music box pause
    public void MakeMusicBoxPausePlay()
    {

        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        RefMusScript.GetComponent<AudioSource>().Pause();
        RefMusScript.BattleSoul.GetComponent<AudioSource>().Pause();


    }

    //Plays a song with track, and music bypass on music box
    public void MakeTotalMusicBoxPlay(AudioClip Track, bool BypasEffects, bool BypassReverb, bool Looped)
    {

        //make it the music box
        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        if (RefMusScript != null)
        {

            //stop the sources that might be playing
            RefMusScript.GetComponent<AudioSource>().Stop();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Stop();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Stop();


            //change the bypass effects
            RefMusScript.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;

            RefMusScript.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().loop = Looped;


            //change its clip
            RefMusScript.GetComponent<AudioSource>().clip = Track;
            // In this overload BattleSoul gets the same track as the main source. BeatSoul keeps
            // its current clip.
            RefMusScript.BattleSoul.GetComponent<AudioSource>().clip = Track;

            //play it
            RefMusScript.GetComponent<AudioSource>().Play();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Play();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Play();


        }

    }


    //Plays a song with track, and music bypass on music box
    public void MakeTotalMusicBoxPlay(AudioClip Track, AudioClip BattleTrack, bool BypasEffects, bool BypassReverb, bool Looped)
    {

        //make it the music box
        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        if (RefMusScript != null)
        {

            //stop the sources that might be playing
            RefMusScript.GetComponent<AudioSource>().Stop();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Stop();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Stop();


            //change the bypass effects
            RefMusScript.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;

            RefMusScript.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().loop = Looped;


            //change its clip
            RefMusScript.GetComponent<AudioSource>().clip = Track;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().clip = BattleTrack;

            //play it
            RefMusScript.GetComponent<AudioSource>().Play();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Play();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Play();


        }

    }

    //Plays a song with track, and music bypass on music box
    public void MakeTotalMusicBoxPlay(AudioClip Track, AudioClip BattleTrack, AudioClip MetroTrack, bool BypasEffects, bool BypassReverb, bool Looped)
    {

        //make it the music box
        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        if (RefMusScript != null)
        {

            //stop the sources that might be playing
            RefMusScript.GetComponent<AudioSource>().Stop();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Stop();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Stop();


            //change the bypass effects
            RefMusScript.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;

            RefMusScript.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().loop = Looped;


            //change its clip
            RefMusScript.GetComponent<AudioSource>().clip = Track;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().clip = BattleTrack;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().clip = MetroTrack;

            //play it
            RefMusScript.GetComponent<AudioSource>().Play();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Play();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Play();


        }

    }


    //Plays a song with 2 tracks, and music bypass on music box
    public void MakeTotalMusicBoxPlay2(AudioClip Track, AudioClip BeatTrack, bool BypasEffects, bool BypassReverb, bool Looped)
    {

        //make it the music box
        MusicBoxScript RefMusScript = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();

        if (RefMusScript != null)
        {

            //stop the sources that might be playing
            RefMusScript.GetComponent<AudioSource>().Stop();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Stop();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Stop();


            //change the bypass effects
            RefMusScript.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassListenerEffects = BypasEffects;

            RefMusScript.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().bypassReverbZones = BypassReverb;

            RefMusScript.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BattleSoul.GetComponent<AudioSource>().loop = Looped;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().loop = Looped;


            //change its clip
            RefMusScript.GetComponent<AudioSource>().clip = Track;
            // The battle layer copies the main track, and BeatTrack goes to BeatSoul.
            RefMusScript.BattleSoul.GetComponent<AudioSource>().clip = Track;
            RefMusScript.BeatSoul.GetComponent<AudioSource>().clip = BeatTrack;

            //play it
            RefMusScript.GetComponent<AudioSource>().Play();
            RefMusScript.BattleSoul.GetComponent<AudioSource>().Play();
            RefMusScript.BeatSoul.GetComponent<AudioSource>().Play();


        }

    }


    //my randomizer method
    public int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
    {

        // Random.Range with ints never returns Max, so the draw is Min to Max-1.
        int Rando_Dandy = UnityEngine.Random.Range(Min, Max); //gets the random number

        // Bucket width. With Possibilities 2 and Max 2000 it is 1000: draws 0-999 give 0 and
        // 1000-1999 give 1.
        int RandoDan = Max / Possibilities;

        // If Max does not divide evenly, draws past the last full bucket match nothing, and the
        // Returner passed in comes back unchanged.
        for (int i = 0; i < Possibilities; i++)
        {

            if (Rando_Dandy >= RandoDan * i)
            {

                if (Rando_Dandy < RandoDan * (i + 1))
                {

                    Returner = i;
                    break;
                }

            }

        } // da for


        //this is the order of the possibilities - Each possibility has an id

        // 0,1,2,3,4,5,6....... Possibilities

        //if there are 2 Possibilities, you have this where the for first checks if its half, each possibility, has an id
        //    0 is < half, 1 is > = half

        //if there are 4
        // 0 = < 250(half), 1 = 250 =< yy < 500, 2 = 500 =< yy < 750, 3 = over 750

        return Returner;




    }

    //makes camera clampers activate
    public void MakeCamClampers(bool Marker)
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>())
        {
            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
            CamManger.IgnoreClampers = Marker;
        }
    }

    //makes camera shake
    public void ShakeTheCamM2()
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>())
        {
            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();

            //do the shaking cheqa
            if (CamManger.MaxTime < Time.time)
            {

                CamManger.MakeShakeM();

            }


        }


    }

    //makes camera shake
    public void ShakeTheCamM()
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>())
        {
            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
            CamManger.MakeShakeM();

        }//do the shaking cheqa
    }

    //makes camera shake
    public void ShakeTheCamM(float ShakeOffset, float ShakeTime, AnimationCurve ShakeCurve)
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() && GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MaxTime < Time.time - .05f)
        {

            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();

            CamManger.MakeShakeM(ShakeOffset, ShakeTime, ShakeCurve);


        }//do the shaking cheqa
    }


    //makes camera shake
    public void ShakeTheCamM(float ShakeTime)
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() == true)
        {
            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
            CamManger.MakeShakeM(ShakeTime);

        }//do the shaking cheqa
    }


    //make camera shake for dialog shennigans
    public void DialogShakeTheCam(bool Sounds)
    {

        //if the cam manager is within the cam
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() == true)
        {

            //dialog shake
            Character_Follow CamManger = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
            CamManger.DialogShakeM();

            //if there should be sounds, toss that text shak
            if(Sounds)
            PlayOneShotOnSecondary(Resources.Load<AudioClip>("Sounds/Otros/Misc/Text Shake Sound Use"));

        }
    }

    //play eureka sound
    public void PlayEureka()
    {

        //move eureka
        PlayOneShotOnSecondary(Resources.Load<AudioClip>("Sounds/Otros/Misc/UH Eureka"));
    }




    //returns the X dialog shake value of the camera
    public float CameraEvalX()
    {
        float XMove = 0;
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() == true)
        {

            XMove = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().ReturnDialogShakeX();

        }
        return XMove;
    }

    //returns the Y dialog shake value of the camera
    public float CameraEvalY()
    {
        float YMove = 0;
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() == true)
        {

            YMove = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().ReturnDialogShakeY();

        }
        return YMove;
    }

    //lowers the music little bit
    public void MusicBoxDowner(float Speeder)
    {

        //set the music box audio source
        AudioSource Reference = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();

        //make sure theres a ref
        if (Reference != null)
        {


            //if it is not at the lowest, lower it
            if (Reference.volume > 0)
            {
                // This can take the volume below zero for one step. Unity clamps
                // AudioSource.volume to 0-1.
                Reference.volume -= Speeder;
            }

        }

    }

    //raises the music little bit
    public bool MusicBoxUpper(float Speeder, bool Booler)
    {

        //to be returned
        bool Return = Booler;


        //set the loudness to the desired
        float Loudness = 0.1f * PlayerPrefs.GetFloat("MusicVolume");


        //set the music box audio source
        AudioSource Reference = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();

        //make sure theres a ref
        if (Reference != null)
        {


            //if it is not at the highest, make it so
            if (Reference.volume < Loudness)
            {
                Reference.volume += Speeder;
                Return = false;
            }
            else if (Reference.volume >= Loudness)
            {

                //return the bool as enough
                Return = true;

            }

        }

        //return the result
        return Return;

    }

    //plays a pickup sound iff no other is playing
    public void PlayPickUpSecondary()
    {

        //go get the Secondary
        GameObject SecondarySfx = GameObject.Find("Secondary Au Source");




        if (SecondarySfx != null)
        {


            //get all the audio sources
            AudioSource[] SourceArray = SecondarySfx.GetComponents<AudioSource>();


            //begining scan
            foreach (AudioSource SourceReference in SourceArray)
            {

                //if the source is empty
                if (SourceReference.isPlaying == false)
                {

                    // The clip is loaded only when a source is idle. If every source is busy,
                    // nothing plays, and no other source is overlapped.
                    AudioClip PickUp = Resources.Load<AudioClip>("Sounds/Player Sounds/Pick up Item");
                    if (SourceReference != null)
                    {

                        if (PickUp != null)
                        {
                            //play it and log out
                            SourceReference.PlayOneShot(PickUp);
                            break;

                        }
                    }
                }
            }


        }
    }

    //wont toss out the player
    public void PlayerDamageNoToss(int Damage)
    {

        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;

        SoundPlayerDamageM();

    }

    //my player damaged base mehtod
    public void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce)
    {

        // Rotation and Z are frozen and velocity is zeroed before the impulse, so the push starts
        // from rest and stays in the 2D plane.
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        // PlayerResetter runs on Explore_Movement, so it stops if that component is disabled or
        // destroyed.
        Player.GetComponent<Explore_Movement>().StartCoroutine(Player.GetComponent<Explore_Movement>().PlayerResetter());

    }

    //my player damaged base mehtod with status
    public void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce, PlayerHeatlhScript.Statuses ToGiveStatus, int StatusChancer)
    {

        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;


        //give status
        //if the random number is equal or less than the chancer, give it
        int Radonissimo = UnityEngine.Random.Range(0, 1000);

        // Random.Range(0, 1000) gives 0-999, and the test includes the bound. StatusChancer 30
        // passes on 0-300, which is 301 draws in 1000.
        if(Radonissimo <= StatusChancer * 10)
        {

            Player.GetComponent<PlayerHeatlhScript>().CurrStatus = ToGiveStatus;

        }

        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        Player.GetComponent<Explore_Movement>().StartCoroutine(Player.GetComponent<Explore_Movement>().PlayerResetter());

    }

    //my player damaged base mehtod for Explosions
    public void PlayerDamageAndExplosionToss(Vector3 ExplPos, GameObject Player, int Damage, float PushForce, float ExplRadius)
    {

        bool IsOnRaduis = false;

        // Damage and push apply only when one of the player's own colliders is inside the sphere.
        // Colliders on child objects do not count.
        Collider[] HitColls = Physics.OverlapSphere(ExplPos, ExplRadius);
        if (HitColls.Length > 0)
        {

            for (int i = 0; i < HitColls.Length; i++)
            {

                if(HitColls[i].gameObject == Player)
                {

                    IsOnRaduis = true;
                    break;

                }

            }

        }//past the sphere checks


        //if it is within the collider: proceed
        if(IsOnRaduis)
        {

            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
            // AddExplosionForce uses the default force mode and no upward modifier, unlike the
            // impulse tosses above.
            Player.GetComponent<Rigidbody>().AddExplosionForce(PushForce, ExplPos, ExplRadius);
            Player.GetComponent<Explore_Movement>().StartCoroutine(Player.GetComponent<Explore_Movement>().PlayerResetter());
        }

    }

    //my player damaged base mehtod with upDoir offset
    public void PlayerDamageAndTossUp(GameObject Player, int Damage, Vector3 PushVector, float PushForce, float UpForce)
    {

        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
        // Only the Y part of the push is scaled. PushVector (1,1,0) with UpForce 2 and PushForce 5
        // gives an impulse of (5,10,0).
        Player.GetComponent<Rigidbody>().AddForce(new Vector3(PushVector.x, PushVector.y * UpForce, PushVector.z) * PushForce, ForceMode.Impulse);
        Player.GetComponent<Explore_Movement>().StartCoroutine(Player.GetComponent<Explore_Movement>().PlayerResetter());

    }


    //keeps the explore eshe in one piece
    public void KeepExplorerInState(Explore_Movement Explorer, Explore_Movement.Player_States Stater)
    {

        if (Explorer.Over_State != Stater)
        {
            Explorer.Over_State = Stater;
        }

    }

    //moves objts towards other pos
    public void MoveToM(GameObject ToMove, Vector3 ToPos, float Speedster)
    {



        ToMove.transform.position = Vector3.Lerp(ToMove.transform.position, ToPos, Speedster);
    }

    //moves objts towards other pos and boolerizes
    public bool MoveToBoolerM(GameObject ToMove, Vector3 ToPos, float Speedster, float Offset)
    {

        bool Booler = false;


        Vector3 TempPos = ToMove.transform.position;

        // Arrival only checks x and y. Z keeps lerping until x and y are inside the offset box.
        if (TempPos.x >= (ToPos.x - Offset) && TempPos.x <= (ToPos.x + Offset) && TempPos.y >= (ToPos.y - Offset) && TempPos.y <= (ToPos.y + Offset))
        {
            Booler = true;
        }
        else
        {
            TempPos = Vector3.Lerp(TempPos, ToPos, Speedster);
            ToMove.transform.position = TempPos;

        }

        return Booler;


    }

    //inputless playe can intearct checker
    public bool CheckIfNonInputCanInteract(Explore_Movement Explorer)
    {

        bool Passer = false;

        //load the animator
        tk2dSpriteAnimator Minator = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();



        //load the exploring vars at the end
        //check if its exploring
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {

            //check if its playing other things
            if (Minator.IsPlaying(Explorer.Anims[0].Text) || Minator.IsPlaying(Explorer.Anims[1].Text)
                || Minator.IsPlaying(Explorer.Anims[96].Text) || Minator.IsPlaying(Explorer.Anims[97].Text) || CheckIfPlayerIsNotPlayingAnyIdleAnimM(Minator,Explorer) == false)
            {
             
                Passer = true;
            }


        }
        //end exploring bracket

        return Passer;
    }


    //check if can interact with a normal inpput
    public bool CheckIfCanInteract(Explore_Movement Explorer)
    {

        bool Passer = false;

        //load the animator
        tk2dSpriteAnimator Minator = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();

        //if the input button is pressed
        if (Input.GetButtonDown("joystick button 2"))
        {

            //load the exploring vars at the end
            //check if its exploring
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {

                //check if its playing other things
                if (Minator.IsPlaying(Explorer.Anims[0].Text) || Minator.IsPlaying(Explorer.Anims[1].Text)
                    || Minator.IsPlaying(Explorer.Anims[96].Text) || Minator.IsPlaying(Explorer.Anims[97].Text) || CheckIfPlayerIsNotPlayingAnyIdleAnimM(Minator, Explorer) == false)
                {
                    //if its not in the inventory
                    if (Explorer.gameObject.GetComponent<PlayerInventory>().DisplayInventory != true && Explorer.gameObject.GetComponent<PauseMenuScript>().enabled == false && Explorer.AfterPause == false)
                    {


                        Passer = true;
                    }

                }

            }
            //end exploring bracket
        }

        return Passer;
    }

    //Checks if player is not playing any of the weird turn transition anims
    private bool CheckIfPlayerIsNotPlayingAnyIdleAnimM(tk2dSpriteAnimator Animatrix, Explore_Movement Explorer)
    {

        bool Chequer = true;

        // The transition checks need at least 136 entries. With fewer, the method treats no
        // transition as playing.
        if (Explorer.Anims.Count >= 136)
        {

            if (Animatrix.IsPlaying(Explorer.Anims[98].Text) || Animatrix.IsPlaying(Explorer.Anims[99].Text) || Animatrix.IsPlaying(Explorer.Anims[100].Text) || Animatrix.IsPlaying(Explorer.Anims[101].Text)
                      || Animatrix.IsPlaying(Explorer.Anims[102].Text) || Animatrix.IsPlaying(Explorer.Anims[103].Text) || Animatrix.IsPlaying(Explorer.Anims[104].Text) || Animatrix.IsPlaying(Explorer.Anims[105].Text)
                      || Animatrix.IsPlaying(Explorer.Anims[108].Text) || Animatrix.IsPlaying(Explorer.Anims[109].Text) || Animatrix.IsPlaying(Explorer.Anims[112].Text) || Animatrix.IsPlaying(Explorer.Anims[113].Text)
                      || Animatrix.IsPlaying(Explorer.Anims[110].Text) || Animatrix.IsPlaying(Explorer.Anims[111].Text) || Animatrix.IsPlaying(Explorer.Anims[120].Text) || Animatrix.IsPlaying(Explorer.Anims[121].Text)
                      || Animatrix.IsPlaying(Explorer.Anims[134].Text) || Animatrix.IsPlaying(Explorer.Anims[135].Text) || Animatrix.IsPlaying("Final Blow") || Animatrix.IsPlaying("Elizabeth Dropping"))
            {
                //just one is permited
                Chequer = false;
            }

        }

        return Chequer;

    }

    //check if can interact with a normal inpput
    public bool CheckIfCanInteractNoStill(Explore_Movement Explorer)
    {

        bool Passer = false;

        //load the animator
        tk2dSpriteAnimator Minator = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();

        //if the input button is pressed
        if (Input.GetButtonDown("joystick button 2"))
        {

            //load the exploring vars at the end
            //check if its exploring
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {

                //check if its playing other things
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    //if its not in the inventory
                    if (Explorer.gameObject.GetComponent<PlayerInventory>().DisplayInventory != true && Explorer.gameObject.GetComponent<PauseMenuScript>().enabled == false && Explorer.AfterPause == false)
                    {


                        Passer = true;
                    }

                }

            }
            //end exploring bracket
        }

        return Passer;
    }

    //almost the same as the first one, but without the input
    public bool CheckInteractConditions(Explore_Movement Explorer)
    {

        bool Passer = false;

        //load the animator
        tk2dSpriteAnimator Minator = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();

        //load the exploring vars at the end
        //check if its exploring
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {

            //check if its playing other things
            if (Minator.IsPlaying(Explorer.Anims[0].Text) || Minator.IsPlaying(Explorer.Anims[1].Text)
                || Minator.IsPlaying(Explorer.Anims[96].Text) || Minator.IsPlaying(Explorer.Anims[97].Text))
            {
                //if its not in the inventory
                if (Explorer.gameObject.GetComponent<PlayerInventory>().DisplayInventory != true && Explorer.gameObject.GetComponent<PauseMenuScript>().enabled == false)
                {


                    Passer = true;
                }

            }

            //end exploring bracket
        }

        return Passer;
    }

    //lags the gameplay
    public void MakeCombatSpasmM()
    {
        if (GameObject.Find("Time Manager"))
        {

            TimeManagerObjtScr Targeter = GameObject.Find("Time Manager").GetComponent<TimeManagerObjtScr>();
            // A spasm starts only from the Idle state, so spasms do not overlap.
            if (Targeter.CurrState == TimeManagerObjtScr.Staters.Idle)
            {

                Targeter.StartCombatSpasm();
            }
        }

    }

    //returns if the time is not spasing
    public bool MakeCombatSpasmPlayerM()
    {

        // Returns true when the time is Idle, which means a spasm could start. It does not start
        // one.
        bool Spasmed = false;

        if (GameObject.Find("Time Manager"))
        {

            TimeManagerObjtScr Targeter = GameObject.Find("Time Manager").GetComponent<TimeManagerObjtScr>();
            if (Targeter.CurrState == TimeManagerObjtScr.Staters.Idle)
            {

                Spasmed = true;

            }
        }

        return Spasmed;

    }

    //Lerps a music box vol to zero - for fade out
    public void LerpVolToZeroM(float Lerper)
    {

        MusicBoxScript MusicRef = new MusicBoxScript();

        //make sure theres a volume manager somewhere in the scene
        if (GameObject.FindWithTag("MusicBox"))
        {

            MusicRef = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }

        if (MusicRef != null)
        {

            //lerp the volume to zero
            MusicRef.MuscVol = Mathf.Lerp(MusicRef.TargetVolum, 0, Lerper);

        }
    }

    //Lerps a music box vol to zero - for fade out, and stops the sfx
    public void FinalLerpVolToZeroM(float Lerper)
    {


        //a bit of cleanup first
        if (GameObject.Find("Secondary Loop Source"))
        {
            if (GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
            {
                if (GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState == SecondaryLoopedScr.Staters.Playing)
                {

                    GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState = SecondaryLoopedScr.Staters.Fading;

                }

            }

        }


        //make sure theres a volume manager somewhere in the scene
        if (GameObject.FindWithTag("MusicBox"))
        {

            MusicBoxScript MusicRef = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

            if (MusicRef != null)
            {

                //lerp the volume to zero
                MusicRef.MuscVol = Mathf.Lerp(MusicRef.TargetVolum, 0, Lerper);

                //make sure theres stuff
                MusicRef.MuscVol = Mathf.Lerp(MusicRef.MuscVol, 0, Lerper);

            }

        }


        //now fades the SFX
        FinalMakeAllSfxVolsM(Mathf.Lerp((0.1f) * PlayerPrefs.GetFloat("SFXVolume"), 0, Lerper));
    }

    //Lerps a music box vol to zero - for fade out, and FINAL mutes the music box
    public void FinalLerpVolToZeroMuteM(float Lerper)
    {


        //a bit of cleanup first
        if (GameObject.Find("Secondary Loop Source"))
        {
            if (GameObject.Find("Secondary Loop Source").GetComponent<AudioSource>())
            {
                if (GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState == SecondaryLoopedScr.Staters.Playing)
                {

                    GameObject.Find("Secondary Loop Source").GetComponent<SecondaryLoopedScr>().CurrState = SecondaryLoopedScr.Staters.Fading;

                }

            }

        }


        //make sure theres a volume manager somewhere in the scene
        if (GameObject.FindWithTag("MusicBox"))
        {

            MusicBoxScript MusicRef = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

            if (MusicRef != null)
            {

                //lerp the volume to zero
                MusicRef.MuscVol = Mathf.Lerp(MusicRef.TargetVolum, 0, Lerper);

                //make sure theres stuff
                MusicRef.MuscVol = Mathf.Lerp(MusicRef.MuscVol, 0, Lerper);

                //if the music volume is too low, then desabme it
                if (MusicRef.MuscVol < .2f)
                {

                    if (MusicRef.SceneType != MusicBoxScript.SceneTypes.Muted)
                    {

                        MusicRef.SceneType = MusicBoxScript.SceneTypes.Muted;

                    }

                }

            }

        }

        //now fades the SFX
        FinalMakeAllSfxVolsM(Mathf.Lerp((0.1f) * PlayerPrefs.GetFloat("SFXVolume"), 0, Lerper));
    }

    //makes bypasses
    public void MakeBypassModesM(ScenePlayerSpawner.BypasserModes Modest)
    {

        //this will have the bool that kefine the actual treatment of the values, 
        bool Sfws = false;
        bool Music = false;

        // None leaves both flags false, so only the SFX scan below runs, and it changes nothing.
        switch (Modest)
        {

            //in case the mode is none
            case ScenePlayerSpawner.BypasserModes.None:

                

                break;



            //this bypasses the sfx ones
            case ScenePlayerSpawner.BypasserModes.JustSfx:

                Sfws = true;
                

                break;


            //this bypasses the music ones
            case ScenePlayerSpawner.BypasserModes.JustMusic:

                Music = true;
                

                break;


            //this bypasses everything
            case ScenePlayerSpawner.BypasserModes.Everything:

                Sfws = true;
                Music = true;

                break;
        }





        //time to catch jerkets

        if (Music)
        {

            //find the musicbox first
            if (GameObject.FindWithTag("MusicBox"))
            {

                MusicBoxScript Musicker = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
                if (Musicker != null)
                {

                    //bypass the music box sources
                    MakeSourceBypassM(Musicker.GetComponent<AudioSource>());
                    // MakeSourceBypassM skips null sources, so a box without DualSoul or BeatSoul
                    // is fine.
                    MakeSourceBypassM(Musicker.BeatSoul);
                    MakeSourceBypassM(Musicker.BattleSoul);
                    MakeSourceBypassM(Musicker.DualSoul);

                }

            }

            


        }//end music bypasses

        //get all the objgameobjts in the scene
        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        if (TempObjts.Count > 0)
        {



            //make some checks for required ones
            bool SoundChecker = false;





            //scans all the gameobjs in the scene - usually there is no to less than a dozen
            for (int i = 0; i < TempObjts.Count; i++)
            {

                SoundChecker = false; //nothing found unless said

                if (TempObjts[i] != null)
                {


                    //if it has any of the scripts that define those sounds as sfx, mark it
                    if (TempObjts[i].GetComponent<SfxVolumeSetter>() || TempObjts[i].GetComponent<SfxVolumesSetter>())
                    {

                        SoundChecker = true;

                    }



                    //if it has any of the scripts that define those sounds as sfx, mark it
                    if (TempObjts[i].GetComponent<RelativeSfxVolScr>())
                    {

                        SoundChecker = true;

                    }

                    //if it has any of the scripts that define those sounds as sfx, mark it
                    if (TempObjts[i].GetComponent<AreaRelativeSfxVolScr>())
                    {

                        SoundChecker = true;

                    }

                    if (TempObjts[i].GetComponent<MultiVolumeSetter>())
                    {

                        SoundChecker = true;

                    }
                }




                //kecki
                if (SoundChecker && Sfws)
                {

                    AudioSource[] Minisources = TempObjts[i].GetComponents<AudioSource>();

                    if (Minisources.Length > 0)
                    {

                        for (int x = 0; x < Minisources.Length; x++)
                        {

                            //do the stuff
                            MakeSourceBypassM(Minisources[x]);

                        }//end sfx sources scan

                    }//end on 0 check


                }//end sfx checker bracket

            }//scan ends here



        }//end on 0 brac

    } // end my method




    //makes an adustable bypasser for an audiosource
    private void MakeSourceBypassM(AudioSource Sourcert)
    {

        if(Sourcert != null)
        {

            //das all
            Sourcert.bypassEffects = true;
            Sourcert.bypassListenerEffects = true;
            Sourcert.bypassReverbZones = true;

        }

    }


    //filling the list of all the objs in the scnee
    public List<GameObject> AllObtsListTurnerM()
    {

        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        return TempObjts;

    } // end my method

    //destroy all shadows -worling method
    public void KillAllTheShadowsM()
    {


        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        if (TempObjts.Count > 0)
        {

            //scans all the gameobjs in the scene - usually there is no to less than a dozen
            for (int i = 0; i < TempObjts.Count; i++)
            {

                //no more shadows
                if (TempObjts[i].GetComponent<Renderer>())
                {

                    // castShadows is the older Renderer flag. This turns off both casting and
                    // receiving.
                    TempObjts[i].GetComponent<Renderer>().receiveShadows = false;
                    TempObjts[i].GetComponent<Renderer>().castShadows = false;

                }

                //sound no longer recides from one side to the other -atm delienable 
                if (TempObjts[i].GetComponent<AudioSource>())
                {

                    // Every AudioSource is centered and spread to 180, so panning no longer
                    // follows position.
                    TempObjts[i].GetComponent<AudioSource>().panStereo = 0;
                    TempObjts[i].GetComponent<AudioSource>().spread = 180;

                }

            }

        }

    } // end my method



    //filling the list of all the objs in the scnee
    public List<GameObject> AllGameobjectsTurnerM()
    {

        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        return TempObjts;

    } // end my method

    //sets the sfx volumes of the objects around the player, leaving the music box alone
    public void PlayerMakeAllSfxVolsM(float ToMake)
    {

        //the volume always comes from the prefs
        ToMake = 0.1f * PlayerPrefs.GetFloat("SFXVolume");

        MusicBoxScript Musicker = MusicBoxFinder();

        AudioSource Sourcer = null;
        AudioSource[] ChildSources = new AudioSource[0];

        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        if (TempObjts.Count > 0)
        {

            bool IsMusicBox = false;

            for (int i = 0; i < TempObjts.Count; i++)
            {

                IsMusicBox = false;

                //check if its one of the music box objts
                if (Musicker != null && Musicker.BattleSoul != null && Musicker.BeatSoul != null)
                {
                    if (TempObjts[i] == Musicker.gameObject || TempObjts[i] == Musicker.BattleSoul.gameObject || TempObjts[i] == Musicker.BeatSoul.gameObject)
                    {
                        IsMusicBox = true;
                    }
                }

                //only the player related ones
                if (TempObjts[i].GetComponent<Explore_Movement>() || TempObjts[i].GetComponentInParent<Explore_Movement>() || TempObjts[i].GetComponentInChildren<Explore_Movement>() && !IsMusicBox)
                {

                    if (TempObjts[i] != null)
                    {

                        if (TempObjts[i].GetComponent<SfxVolumeSetter>() || TempObjts[i].GetComponent<SfxVolumesSetter>())
                        {

                            if (TempObjts[i].GetComponent<SfxVolumeSetter>())
                            {
                                TempObjts[i].GetComponent<SfxVolumeSetter>().TargetVol = ToMake;
                            }

                            if (TempObjts[i].GetComponent<SfxVolumesSetter>())
                            {
                                TempObjts[i].GetComponent<SfxVolumesSetter>().TargetVol = ToMake;
                            }

                            Sourcer = TempObjts[i].GetComponent<AudioSource>();
                            ChildSources = TempObjts[i].GetComponentsInChildren<AudioSource>();

                            if (Sourcer != null)
                            {

                                // Source volumes change only when a music box exists. Without one,
                                // only the setter scripts get the new value.
                                if (Musicker == null)
                                {
                                    Musicker = MusicBoxFinder();
                                }

                                if (Musicker != null)
                                {

                                    //the music box sources are left alone
                                    if (Sourcer.gameObject != Musicker.gameObject && Sourcer.gameObject != Musicker.BattleSoul.gameObject && Sourcer.gameObject != Musicker.BeatSoul.gameObject)
                                    {
                                        Sourcer.volume = ToMake;
                                    }

                                }

                            }

                            if (ChildSources.Length > 0)
                            {

                                bool ChildIsMusicBox = false;

                                for (int x = 0; x < ChildSources.Length; x++)
                                {

                                    ChildIsMusicBox = false;

                                    if (Musicker != null && Musicker.BattleSoul != null && Musicker.BeatSoul != null)
                                    {
                                        if (ChildSources[x].gameObject == Musicker.gameObject || ChildSources[x].gameObject == Musicker.BattleSoul.gameObject || ChildSources[x].gameObject == Musicker.BeatSoul.gameObject)
                                        {
                                            ChildIsMusicBox = true;
                                        }
                                    }

                                    if (ChildSources[x] != null && !ChildIsMusicBox)
                                    {
                                        ChildSources[x].volume = ToMake;
                                    }

                                }

                            }

                        }

                        if (TempObjts[i].GetComponent<RelativeSfxVolScr>())
                        {
                            TempObjts[i].GetComponent<RelativeSfxVolScr>().MaxSfxVol = ToMake;
                        }

                        if (TempObjts[i].GetComponent<AreaRelativeSfxVolScr>())
                        {
                            TempObjts[i].GetComponent<AreaRelativeSfxVolScr>().TargetVol = ToMake;
                        }

                        if (TempObjts[i].GetComponent<MultiVolumeSetter>())
                        {
                            TempObjts[i].GetComponent<MultiVolumeSetter>().Voler = ToMake;
                        }

                    }

                }

            }

        }

        //clean the secondary sources too
        ClearSecondarySources();

    }

    //sets all the sfx volumes in the scene
    public void FinalMakeAllSfxVolsM(float ToMake)
    {

        AudioSource Sourcer = null;
        AudioSource[] ChildSources = new AudioSource[0];

        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        if (TempObjts.Count > 0)
        {

            for (int i = 0; i < TempObjts.Count; i++)
            {

                if (TempObjts[i].GetComponent<SfxVolumeSetter>() || TempObjts[i].GetComponent<SfxVolumesSetter>())
                {

                    if (TempObjts[i].GetComponent<SfxVolumeSetter>())
                    {
                        TempObjts[i].GetComponent<SfxVolumeSetter>().TargetVol = ToMake;
                    }

                    if (TempObjts[i].GetComponent<SfxVolumesSetter>())
                    {
                        TempObjts[i].GetComponent<SfxVolumesSetter>().TargetVol = ToMake;
                    }

                    Sourcer = TempObjts[i].GetComponent<AudioSource>();
                    ChildSources = TempObjts[i].GetComponentsInChildren<AudioSource>();

                    if (Sourcer != null)
                    {
                        Sourcer.volume = ToMake;
                    }

                    if (ChildSources.Length > 0)
                    {
                        for (int x = 0; x < ChildSources.Length; x++)
                        {
                            if (ChildSources[x] != null)
                            {
                                ChildSources[x].volume = ToMake;
                            }
                        }
                    }

                }

                if (TempObjts[i].GetComponent<RelativeSfxVolScr>())
                {
                    TempObjts[i].GetComponent<RelativeSfxVolScr>().MaxSfxVol = ToMake;
                }

                if (TempObjts[i].GetComponent<AreaRelativeSfxVolScr>())
                {
                    TempObjts[i].GetComponent<AreaRelativeSfxVolScr>().TargetVol = ToMake;
                }

                if (TempObjts[i].GetComponent<MultiVolumeSetter>())
                {
                    TempObjts[i].GetComponent<MultiVolumeSetter>().Voler = ToMake;
                }

            }

        }

    }

    //sets all the sfx volumes in the scene
    public void MakeAllSfxVolsM(float ToMake)
    {

        float TargetVol = ToMake;

        List<GameObject> TempObjts = new List<GameObject>();

        //all objts in scene
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it
        // The scene list is added twice, so every object is processed twice. Setting the same
        // volume twice gives the same result.
        AddObjtsToListM(ref TempObjts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]);

        if (TempObjts.Count > 0)
        {

            for (int i = 0; i < TempObjts.Count; i++)
            {

                if (TempObjts[i].GetComponent<SfxVolumeSetter>() || TempObjts[i].GetComponent<SfxVolumesSetter>())
                {

                    if (TempObjts[i].GetComponent<SfxVolumeSetter>())
                    {
                        TempObjts[i].GetComponent<SfxVolumeSetter>().TargetVol = TargetVol;
                    }

                    if (TempObjts[i].GetComponent<SfxVolumesSetter>())
                    {
                        TempObjts[i].GetComponent<SfxVolumesSetter>().TargetVol = TargetVol;
                    }

                    AudioSource Sourcer = TempObjts[i].GetComponent<AudioSource>();
                    AudioSource[] ChildSources = TempObjts[i].GetComponentsInChildren<AudioSource>();

                    if (Sourcer != null)
                    {
                        Sourcer.volume = TargetVol;
                    }

                    if (ChildSources.Length > 0)
                    {
                        for (int x = 0; x < ChildSources.Length; x++)
                        {
                            if (ChildSources[x] != null)
                            {
                                ChildSources[x].volume = TargetVol;
                            }
                        }
                    }

                }

                if (TempObjts[i].GetComponent<RelativeSfxVolScr>())
                {
                    TempObjts[i].GetComponent<RelativeSfxVolScr>().MaxSfxVol = TargetVol;
                }

                if (TempObjts[i].GetComponent<AreaRelativeSfxVolScr>())
                {
                    TempObjts[i].GetComponent<AreaRelativeSfxVolScr>().TargetVol = TargetVol;
                }

                if (TempObjts[i].GetComponent<MultiVolumeSetter>())
                {
                    TempObjts[i].GetComponent<MultiVolumeSetter>().Voler = TargetVol;
                }

            }

        }

    }



    //Lerps a music box vol to Normal
    public void LerpVolToNormalM(float Lerper)
    {

        MusicBoxScript MusicRef = new MusicBoxScript();

        //make sure theres a volume manager somewhere in the scene
        if (GameObject.FindWithTag("MusicBox"))
        {

            MusicRef = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }

        if (MusicRef != null)
        {

            //lerp the volume to normal
            MusicRef.MuscVol = Mathf.Lerp(0, MusicRef.TargetVolum, Lerper);

        }
    }


    //Lerps a music box vol to zero - for fade out
    public void LerpSpecificVolToZeroM(float Lerper, AudioSource MuscBoxer)
    {

        if (MuscBoxer != null)
        {

            //lerp the volume to zero
            MuscBoxer.volume = Mathf.Lerp(MuscBoxer.volume, 0, Lerper);

        }
    }

    //Lerps a sfx vol to zero - for fade out
    public void LerpSfxVolToZeroM(AudioSource Sourcert, float Lerper)
    {

        if (Sourcert != null)
        {

            //lerp the volume to zero
            Sourcert.volume = Mathf.Lerp(0.1f * PlayerPrefs.GetFloat("SFXVolume"), 0, Lerper);

        }
    }

    //Lerps a sfx vol to normal - for fade in
    public void LerpSfxVolToNormalM(AudioSource Sourcert, float Lerper)
    {

        if (Sourcert != null)
        {

            //lerp the volume to normal
            Sourcert.volume = Mathf.Lerp(0, 0.1f * PlayerPrefs.GetFloat("SFXVolume"), Lerper);

        }
    }

    //Changes the music box pitch mode
    public void MakePitchTypeM(MusicBoxScript.PitchModes ToMode)
    {

        if (GameObject.FindWithTag("MusicBox"))
        {

            if (GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>())
            {

                MusicBoxScript Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

                if (Muser.PitchMode != ToMode)
                {
                    Muser.PitchMode = ToMode;
                }
            }


        }


    }


    //Changes the music box pitch mode and Target
    public void MakePitchTypeM(MusicBoxScript.PitchModes ToMode, float ToPitch)
    {

        if (GameObject.FindWithTag("MusicBox"))
        {

            if (GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>())
            {

                MusicBoxScript Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

                // The target pitch is set even when the mode does not change.
                Muser.TargetPitch = ToPitch;

                if (Muser.PitchMode != ToMode)
                {
                    Muser.PitchMode = ToMode;
                }
            }


        }


    }


    //changes the scene type
    public void MakeSceneTypeM(MusicBoxScript.SceneTypes ToType)
    {


        MusicBoxScript Muser = new MusicBoxScript();

        if (GameObject.FindWithTag("MusicBox"))
        {

            Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }



        //the method
        if (Muser != null)
        {
            if (Muser.SceneType != ToType)
            {

                //if the last scene was muted, just start the vol at zero
                if (Muser.SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    Muser.StartAtZeroM();
                }
                else
                {
                    //normal lerp operation
                    Muser.MuscVol = Muser.TargetVolum;
                }

                Muser.SceneType = ToType;


            }
        }
    }

    //changes the scene type, starting the muted ones from the top
    public void MakeSceneType3M(MusicBoxScript.SceneTypes ToType)
    {


        MusicBoxScript Muser = new MusicBoxScript();

        if (GameObject.FindWithTag("MusicBox"))
        {

            Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }



        //the method
        if (Muser != null)
        {
            if (Muser.SceneType != ToType)
            {

                //if the last scene was muted, just start the vol at zero
                if (Muser.SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    // Same as MakeSceneTypeM, except StartAtZeroM gets an explicit 0.
                    Muser.StartAtZeroM(0f);
                }
                else
                {
                    //normal lerp operation
                    Muser.MuscVol = Muser.TargetVolum;
                }

                Muser.SceneType = ToType;


            }
        }
    }

    //changes the scene type, starting the muted ones from a point of the track
    public void MakeSceneType3M(MusicBoxScript.SceneTypes ToType, float StartTime)
    {


        MusicBoxScript Muser = new MusicBoxScript();

        if (GameObject.FindWithTag("MusicBox"))
        {

            Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }



        //the method
        if (Muser != null)
        {
            if (Muser.SceneType != ToType)
            {

                //if the last scene was muted, start the vol at zero from the point
                if (Muser.SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    // Muted scenes resume from StartTime instead of the track start.
                    Muser.StartAtPointM(0f, StartTime);
                }
                else
                {
                    //normal lerp operation
                    Muser.MuscVol = Muser.TargetVolum;
                }

                Muser.SceneType = ToType;


            }
        }
    }

    //changes the scene type and returns the one it had before
    public MusicBoxScript.SceneTypes MakeSceneType2M(MusicBoxScript.SceneTypes ToType)
    {

        MusicBoxScript.SceneTypes LastType = MusicBoxScript.SceneTypes.Normal;

        MusicBoxScript Muser = new MusicBoxScript();

        if (GameObject.FindWithTag("MusicBox"))
        {

            Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        }



        //the method
        if (Muser != null)
        {
            if (Muser.SceneType != ToType)
            {

                //if the last scene was muted, just start the vol at zero
                if (Muser.SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    Muser.StartAtZeroM();
                }
                else
                {
                    //normal lerp operation
                    Muser.MuscVol = Muser.TargetVolum;
                }

                // Returns Normal when the type did not change or no music box was found, so
                // callers cannot tell those apart from a real Normal.
                LastType = Muser.SceneType;
                Muser.SceneType = ToType;


            }
        }

        return LastType;
    }

    //changes the victory redux
    public void MakeMusicReduxM(bool ToMake)
    {

        if (GameObject.FindWithTag("MusicBox"))
        {

            MusicBoxScript Muser = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();



            //the method
            if (Muser != null)
            {

                Muser.VictoryReduxed = ToMake;


            }
        }
    }

    //Creates healing numbers
    public void MakeHealingNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.HealColor);


    }

    //Creates damage numbres
    public void MakeDamageNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.DamageColor);


    }

    //Creates damage numbres
    public void MakeOtherDamageNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.BeatDamageColor);


    }

    //Creates damage numbres
    public void MakeScaryNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.ScaryColor);


    }

    //makes shield numbers
    public void MakeShieldNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.ShieldColor);


    }

    //Creates Exp numbres
    public void MakeExpNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.ExperienceColor, NumberersSpawnerScr.AdditActs.Exp);


    }

    //Creates Gold numbers
    public void MakeGoldNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.GoldColor, NumberersSpawnerScr.AdditActs.Gold);


    }

    //Creates Null numbers
    public void MakeNullNumbers(GameObject BaseObjt, string Stringer)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnNumberersM(BaseObjt, Stringer, Spawn.NullColor);


    }

    //Creates Gham letters
    public void MakeLetters(GameObject BaseObjt, NumberersSpawnerScr.AdditActs Additter)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnOtherLettersM(BaseObjt, Additter);


    }

    //checks if the parry was a whiff or not
    public void CheckIfWasTryingToParryUnParryableM(Explore_Movement Exper)
    {

        //if the players was trying to counter, show him wrong
        if (Exper.Countering)
        {

            MakeLetters(Exper.gameObject, NumberersSpawnerScr.AdditActs.CantParry);

        }


    }


    //Creates Ballons over a ganden
    public void MakeBallons(GameObject BaseObjt)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnBallonsM(BaseObjt);


    }

    //Creates love ballons over a ganden
    public void MakeBribeBallons(GameObject BaseObjt)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnBribeBallonsM(BaseObjt);


    }

    //Creates white Flash
    public void MakeWhiteFlash()
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnWhiteFlashM();


    }

    //Creates the exclaimation
    public void MakeExclamation(GameObject Objt, Vector3 Offsit)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnExclamation(Objt, Offsit);


    }


    //Creates Interrogation Mark
    public void MakeInterrogation(GameObject Objt, Vector3 Offsit)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnInterrogation(Objt, Offsit);


    }

    //creates the throw thing
    public void SpawnThrowFab(Component Fabber)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnThrowItem(Fabber);


    }

    //creates water splash
    public void SpawnWaterSplashFab(Vector3 Pooser)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnWaterSplashM(Pooser);


    }

    //creates salsa splash
    public void SpawnSalsaSplashFab(Vector3 Pooser)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnSalsaSplashM(Pooser);


    }

    //creates the explosions doer
    public void SpawnExplosionsDoerFab(GameObject Parenter)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnExplosionsDoerM(Parenter);


    }

    //creates vfx spwan
    public void SpawnBigImpactVfxFab(GameObject Parenter, bool Parints)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnBigImpactVfxM(Parenter, Parints);


    }

    //creates another vfx spwan
    public void SpawnBigImpactVfxFab(GameObject Parenter)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnBigImpactVfxM(Parenter);


    }

    //creates another vfx spwan
    public void SpawnBigImpactVfxFab(Vector3 Pooser)
    {

        //find da spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        Spawn.SpawnBigImpactVfxM(Pooser);


    }

    //spawn pick up liners
    public void SpawnPickUpLiners(string Line1)
    {

         //find da spawner
        ItemDatabase Spawn = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();


        //create lines list
        List<string> Lines = new List<string>();
        Lines.Add(Line1);
        Lines.Add(string.Empty);
        Lines.Add(string.Empty);
        Lines.Add(string.Empty);

        


        Spawn.SpawnPickIfCan(Lines);
    }

    //spawn pick up liners
    public void SpawnPickUpLiners(string Line1, string Line2)
    {

        //find da spawner
        ItemDatabase Spawn = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();


        //create lines list
        List<string> Lines = new List<string>();
        Lines.Add(Line1);
        Lines.Add(Line2);
        Lines.Add(string.Empty);
        Lines.Add(string.Empty);




        Spawn.SpawnPickIfCan(Lines);
    }

    //spawn pick up liners
    public void SpawnPickUpLiners(string Line1, string Line2,string Line3)
    {

        //find da spawner
        ItemDatabase Spawn = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();


        //create lines list
        List<string> Lines = new List<string>();
        Lines.Add(Line1);
        Lines.Add(Line2);
        Lines.Add(Line3);
        Lines.Add(string.Empty);




        Spawn.SpawnPickIfCan(Lines);
    }

    //spawn pick up liners
    public void SpawnPickUpLiners(string Line1, string Line2, string Line3, string Line4)
    {

        //find da spawner
        ItemDatabase Spawn = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();


        //create lines list
        List<string> Lines = new List<string>();
        Lines.Add(Line1);
        Lines.Add(Line2);
        Lines.Add(Line3);
        Lines.Add(Line4);




        Spawn.SpawnPickIfCan(Lines);
    }


    //creaes a timer for a cooldown
    public void TimeMakerM(ref float Starter, ref float Maxer, float Differ)
    {
        Starter = Time.time;
        // Maxer is the end time. At Time.time 10 with Differ 2 it becomes 12.
        Maxer = Differ + Starter;
    }

    //Turns an Icon on StandBy
    public void MakeActionIconStandByM(ref GameObject Icon)
    {

        //if its not active, active it
        if (Icon.activeInHierarchy != true)
        {
            Icon.SetActive(true);
        }
        else if (Icon.GetComponent<ActionIconChangerOnInput>())
        {



            //get the reference
            ActionIconChangerOnInput ChangerRef = Icon.GetComponent<ActionIconChangerOnInput>();

            //if the change state is not the deacitve
            if (ChangerRef.CurrState != ActionIconChangerOnInput.Staters.Inactive)
            {
                ChangerRef.CurrState = ActionIconChangerOnInput.Staters.Inactive;
            }
            else
            {

            }
        }

    }

    //Turns an Icon to active
    public void MakeActionIconActiveM(ref GameObject Icon)
    {

        //if its not active, active it
        if (Icon.activeInHierarchy != true)
        {
            Icon.SetActive(true);
        }
        else if (Icon.GetComponent<ActionIconChangerOnInput>())
        {

            //get the reference
            ActionIconChangerOnInput ChangerRef = Icon.GetComponent<ActionIconChangerOnInput>();

            //if the change state is not the actve
            if (ChangerRef.CurrState != ActionIconChangerOnInput.Staters.Active)
            {
                ChangerRef.CurrState = ActionIconChangerOnInput.Staters.Active;
            }
            else
            {

            }
        }

    }

    //Makes the tutorial arrow point at something
    public void TutArrowPointAtM(GameObject ToPoing, Vector2 Offset)
    {

        //look for the arrow
        if (GameObject.Find("Tutorial Arrow Fab"))
        {

            TutArrowFabScr RRow = GameObject.Find("Tutorial Arrow Fab").GetComponent<TutArrowFabScr>();
            RRow.MakeShowM(ToPoing, Offset);

            RRow.gameObject.GetComponent<Renderer>().enabled = true;

        }

    }


    //Makes the tutorial arrow point at something with the sizer
    public void TutArrowPointAtM(GameObject ToPoing, Vector2 Offset, float SizerMult)
    {

        //look for the arrow
        if (GameObject.Find("Tutorial Arrow Fab"))
        {

            TutArrowFabScr RRow = GameObject.Find("Tutorial Arrow Fab").GetComponent<TutArrowFabScr>();
            RRow.MakeShowM(ToPoing, Offset, SizerMult);

            RRow.gameObject.GetComponent<Renderer>().enabled = true;

        }

    }

    //stops chasing things
    public void TutArrowStopperAtM()
    {

        //look for the arrow
        if (GameObject.Find("Tutorial Arrow Fab"))
        {

            TutArrowFabScr RRow = GameObject.Find("Tutorial Arrow Fab").GetComponent<TutArrowFabScr>();
            RRow.StopMeM();

            RRow.gameObject.GetComponent<Renderer>().enabled = false;

        }
    }


    //checks if an interact is following
    public void MakeInteractFollow(bool ToMaker)
    {

        //if the cam manager is within the cam
        if (GameObject.FindWithTag("MainCamera") && GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>())
        {
            Character_Follow CamManger = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            CamManger.FollowInteracting = ToMaker;
        }
    }

    //makes the camera follow other
    public void MakeFollowOther(GameObject OtherObjt)
    {

        //the camera manager
        Character_Follow CamManger = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        //set the focus to other object
        if (CamManger.OtherToFollow != OtherObjt)
        {
            CamManger.OtherToFollow = OtherObjt;
        }

        //change its state
        if (CamManger.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CamManger.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }

    }

    //makes the camera follow the player
    public void MakeFollowPlayer()
    {

        //the camera manager
        Character_Follow CamManger = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();


        //change its state
        if (CamManger.CurrentStates != Character_Follow.CameraStates.FollowingPlayer)
        {
            CamManger.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        }

    }

    //Lerps one float to another, with an offest of error and returns true if its over, also does the work of moving the value ye
    public Boolean LerpOffsetToM(ref float ToMod, float TargetVal, float ArrivalOffset, float Speed)
    {

        Boolean Done = false;

        float Tempy = ToMod;

        // Arrival is inclusive. Target 10 with offset 0.5 stops anywhere in 9.5-10.5.
        if (Tempy >= TargetVal - ArrivalOffset && Tempy <= TargetVal + ArrivalOffset)
        {
            Done = true;
        }
        else
        {
            ToMod = Mathf.Lerp(ToMod, TargetVal, Speed);
        }



        return Done;
    }


    //checks if there is a controller on Pc
    public Explore_Movement.InputType CheckIfControllerConnectedM()
    {

        Explore_Movement.InputType Chequito = Explore_Movement.InputType.PcController;

        string[] connectedControllers = Input.GetJoystickNames();

        // At least two joystick entries are needed, so a single name always falls back to mouse
        // and keyboard.
        if (connectedControllers.Length > 1)
        {
            bool founded = false;
            for (int i = 0; i < connectedControllers.Length; i++)
            {

                // Names of 5 characters or fewer, and names that fail the character check, count
                // as no controller.
                if (connectedControllers[i].Length > 5 && CheckStringDoesntHaveErrorControlCharsM(connectedControllers[i]))
                {


                    { founded = true; Chequito = Explore_Movement.InputType.PcController; break; }

                }

            }

            if (founded == false)
            {

                Chequito = Explore_Movement.InputType.MouseAndKey;

            }


        }
        else
        {
            Chequito = Explore_Movement.InputType.MouseAndKey;

        }

        return Chequito;
    }

    //checks if there is a controller on Pc - boolerizer version
    public bool CheckBoolIfControllerConnectedM()
    {

        string[] connectedControllers = Input.GetJoystickNames();

        bool Chequito = false;

        if (connectedControllers.Length > 1)
        {

            for (int i = 0; i < connectedControllers.Length; i++)
            {

                if (connectedControllers[i].Length > 5 && CheckStringDoesntHaveErrorControlCharsM(connectedControllers[i]))
                {


                    { Chequito = true; break; }

                }

            }

        }

        return Chequito;
    }

    //checks if that helps not bug out
    public bool CheckStringDoesntHaveErrorControlCharsM(string CheckString)
    {

        bool Chequito = true;

        //all the chars

        string[] CheckingChars = new string[] { "Ø","Ù","Û","Þ","ã","ë","î","ð","ñ","ù","ø","÷","û","û","ÿ","þ"};

        //checks all the chars
        for (int i = 0; i < CheckingChars.Length; i++)
        {

            //if it has em but also it has james chars
            if (CheckString.Contains(CheckingChars[i]) && !CheckString.Contains("          "))
            {
                Chequito = false;
                break;
            }

        }


        return Chequito;
    }

    //checks if there is a controller on Pc
    public void CheckIfControllerConnectedM(ref Explore_Movement.InputType Turner)
    {

        string[] connectedControllers = Input.GetJoystickNames();

        if (connectedControllers.Length > 1)
        {
            bool founded = false;
            for (int i = 0; i < connectedControllers.Length; i++)
            {

                if (connectedControllers[i].Length > 5 && CheckStringDoesntHaveErrorControlCharsM(connectedControllers[i]))
                {


                    { founded = true; Turner = Explore_Movement.InputType.PcController; break; }

                }

            }

            if (founded == false)
            {

                Turner = Explore_Movement.InputType.MouseAndKey;

            }


        }
        else
        {
            Turner = Explore_Movement.InputType.MouseAndKey;

        }

    }

    //checks if the CombatVictory Effects are done
    public bool CheckIfVictoryEffectDoneM()
    {


        //if the cam manager is within the cam
        return !GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled;


    }

    //Makes the talk icons
    public void MakeTalkIcon(GameObject BaseObjt, DialogScript.TalkIconOffsets Offsit)
    {
        //find da spawner
        ConvTalkIconManagerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<ConvTalkIconManagerScr>();

        Spawn.ActivateIconAtM(BaseObjt, Offsit);

    }

    //make the talk icon vanish
    public void DisableConvTalIcon()
    {
        //find da spawner
        ConvTalkIconManagerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<ConvTalkIconManagerScr>();

        Spawn.TalkIconDisablerM();

    }

    //make a chequer for bepeats value
    public bool CheckIfBeated()
    {

        bool Beated = false;

        //check the musicbox ref
        MusicBoxScript RefMusScript = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        if (RefMusScript != null)
        {
            if (RefMusScript.BeatSoul != null)
            {
                if (RefMusScript.BeatSoul.GetComponent<SpectrumDetektor>())
                {
                    SpectrumDetektor Spectrum = RefMusScript.BeatSoul.GetComponent<SpectrumDetektor>();
                    if (Spectrum.Beated)
                    {
                        Beated = true;
                    }
                }
            }
        }

        return Beated;

    }

    //Controls animation of the handy and his platform
    //============= HANDY MANAGER =================
    //finds the handy manager
    public GameObject FindHandyManager()
    {

        GameObject Handier = null;

        if (GameObject.Find("Mr Handy Manager"))
        {

            Handier = GameObject.Find("Mr Handy Manager");
        }

        return Handier;

    }

    //makes handy want to carry worker
    public void MakeHandyCarry(GameObject CarryObjt)
    {

        if (GameObject.Find("Mr Handy Manager"))
        {

            GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().ActivateHandyCarryM(CarryObjt);

        }


    }

    //makes handy want to carry worker with a Vect3 offset
    public void MakeHandyCarry(GameObject CarryObjt, Vector3 Offset)
    {

        if (GameObject.Find("Mr Handy Manager"))
        {

            GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().ActivateHandyCarryM(CarryObjt, Offset);

        }


    }

    //make handy follow again
    public void ActivateHandyM()
    {

        FindHandyManager().GetComponent<MrHandyManagerScript>().ActivateHandyM();

    }

    //make handy not follow
    public void DeactivateHandyM()
    {

        FindHandyManager().GetComponent<MrHandyManagerScript>().DeactivateHandyM();

    }

    //make handy want to light
    public void MakeHandyGoingLit(Vector3 LittingPos)
    {
        MrHandyManagerScript Manger = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();

        if (Manger.MrHandy.activeInHierarchy)
        {
            GameObject Handy = Manger.MrHandy;

            // Handy starts lighting only while following with a burnt-out candle. The target keeps
            // Handy's own Z.
            if (Handy.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.Following
                && Handy.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0)
            {
                Handy.GetComponent<MrHandyCharacterScript>().LittinVector = new Vector3 (LittingPos.x, LittingPos.y, Handy.transform.position.z);
                Handy.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
            }
        }

    }

    //make handy want to stop light
    public void MakeHandyStopLit()
    {
        MrHandyManagerScript Manger = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();

        if (Manger.MrHandy.activeInHierarchy)
        {
            GameObject Handy = Manger.MrHandy;

            if (Handy.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles)
            {
                Handy.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            }
        }

    }

    //make the handy lose all his candle life
    public void KillHandyLife()
    {
        MrHandyManagerScript Manger = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();

        if (Manger.MrHandy.activeInHierarchy)
        {
            GameObject Handy = Manger.MrHandy;
            Handy.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
        }


    }


    //=============== DEVELOPEMENT ONLY ============

    //makes the pref thingy
    public void SetTestPrefM(PrefTestSetterBuilder Preff)
    {

        //see wich type of pref it is
        switch (Preff.Typer)
        {
            case PrefTestSetterBuilder.Typers.Int:

                //sets the pref as int
                PlayerPrefs.SetInt(Preff.Pref, int.Parse(Preff.Value));

                break;
            case PrefTestSetterBuilder.Typers.Float:

                //set the pref as float
                PlayerPrefs.SetFloat(Preff.Pref, float.Parse(Preff.Value, System.Globalization.CultureInfo.InvariantCulture));

                break;
            case PrefTestSetterBuilder.Typers.String:

                //set the pref as string
                PlayerPrefs.SetString(Preff.Pref, Preff.Value);

                break;
        }


    }


    //multiplies two v3s together
    public Vector3 Vector3MultiplierM(Vector3 Vect1, Vector3 Vect2)
    {

        //we will return this one
        return new Vector3(Vect1.x * Vect2.x, Vect1.y * Vect2.y, Vect1.z * Vect2.z);

    }

    //===================== UPGRADE METHODS =====================

    //for upgrade prefs, checks if upgrade pref has been set to true, if not, it sets it to true
    private bool UpgradePrefCheckerOrDoerM(string Preffer)
    {

        bool Bolg = false;

        //if the pref is true, return true
        if (PlayerPrefs.GetInt(Preffer) == 1)
        {
            Bolg = true;
        }
        else
        {
            //if not, make it true
            PlayerPrefs.SetInt(Preffer, 1);
        }

        return Bolg;
    }

    //caller for visual Upgrade
    public void VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades Typer)
    {

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(Typer);

        }
    }

    //adds the upgrades for the sword
    public void UpgradeTheSwordM()
    {

        //checks upgrades prefs to see if all active, if not sets em
        if (UpgradePrefCheckerOrDoerM("SwordChargeUpgrade1") && UpgradePrefCheckerOrDoerM("SwordChargeUpgrade2") &&
            UpgradePrefCheckerOrDoerM("SwordStaminaUpgrade1"))
        {

        }



        // Stamina values are refreshed after the prefs change, so the new upgrade takes effect at
        // once.
        RefreshPlayerValsM();
        AddTheSwordM();

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades.SwordUpgrade);

        }
    }

    //adds the upgrades for the slingshot
    public void UpgradeTheSlingM()
    {

        //checks upgrades prefs to see if all active, if not sets em
        if (UpgradePrefCheckerOrDoerM("SlingshotSizeUpgrade1") && UpgradePrefCheckerOrDoerM("SlingshotSizeUpgrade2") && UpgradePrefCheckerOrDoerM("SlingshotReticuleUpgrade") &&
            UpgradePrefCheckerOrDoerM("SlingshotSizeUpgrade3"))
        {

        }


        // The sling upgrade does not call RefreshPlayerValsM, unlike the others.
        AddTheSlingM();

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades.SlingUpgrade);

        }

    }

    //adds the upgrades for the hammer
    public void UpgradeTheHammerM()
    {

        //checks upgrades prefs to see if all active, if not sets em
        if (UpgradePrefCheckerOrDoerM("HammerStaminaUpgrade1") && UpgradePrefCheckerOrDoerM("HammerStaminaUpgrade2") && UpgradePrefCheckerOrDoerM("HammerStunUpgrade"))
        {



        }


        RefreshPlayerValsM();
        AddTheHammerM();

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades.HammerUpgrade);

        }


    }

    //adds the upgrades for the stamina regen
    public void UpgradeStaminaRegenM()
    {


        //checks upgrades prefs to see if all active, if not sets em
        if (UpgradePrefCheckerOrDoerM("StaminaRegenUpgrade1") && UpgradePrefCheckerOrDoerM("StaminaRegenUpgrade2") && UpgradePrefCheckerOrDoerM("StaminaRegenUpgrade3"))
        {

        }



        RefreshPlayerValsM();
        AddTheStaminaM();

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades.StaminaUpgrade);

        }

    }

    //adds 5 hp max life to the hero
    public void UpgradePlayerHpM()
    {

        //get the reference
        PlayerHeatlhScript HealthRef = PlayerFindingMethod3().GetComponent<PlayerHeatlhScript>();

        // Current health rises by the same 5, so the gap to max stays the same.
        HealthRef.MaxHealth += 5;
        HealthRef.CurrentHealth += 5;

        //get the new temp value
        int Shia = HealthRef.MaxHealth;

        //sets the temp max-health value from the player
        PlayerPrefs.SetInt("TempMaxHealth", Shia);

        //adds the asset to the inventory
        PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

        Invent.InventoryAdderNoLetterMethod(71);

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Spawn.SpawnVisualUpgradeFabM(StoreBoughtUpgradeScr.TypesOfUpgrades.LifeUpgrade);

        }

    }

    //refreshes the stamina upgrade values of the player
    private void RefreshPlayerValsM()
    {


        //refress the values of the player
        PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>().RegenUpgradesCheckerM();

    }

    //gives player the correct stamina upgrade
    private void AddTheStaminaM()
    {

        //calls the inventory
        PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

        //the invventory id to add
        int ToAdd;

        //if the reg 1 is the only one
        if (Invent.CheckIfInventoryContains(83) && !Invent.CheckIfInventoryContains(84))
        {

            ToAdd = 84;

        }
        else if (Invent.CheckIfInventoryContains(84) && Invent.CheckIfInventoryContains(83))
        {

            ToAdd = 85;

        }
        else
        {

            ToAdd = 83;

        }

        Invent.InventoryAdderNoLetterMethod(ToAdd);


    }

    //give player correct hammer upgrade
    private void AddTheHammerM()
    {

        //calls the inventory
        PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

        //the invventory id to add
        int ToAdd;

        //if the reg 1 is the only one
        if (Invent.CheckIfInventoryContains(80) && !Invent.CheckIfInventoryContains(81))
        {

            ToAdd = 81;

        }
        else if (Invent.CheckIfInventoryContains(81) && Invent.CheckIfInventoryContains(80))
        {

            ToAdd = 82;

        }
        else
        {

            ToAdd = 80;

        }

        Invent.InventoryAdderNoLetterMethod(ToAdd);

    }

    //gives player the correct sling upgrade
    private void AddTheSlingM()
    {

        //calls the inventory
        PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

        //the invventory id to add
        int ToAdd;

        //if the reg 1 is the only one
        if (Invent.CheckIfInventoryContains(76) && !Invent.CheckIfInventoryContains(77) && !Invent.CheckIfInventoryContains(78))
        {

            ToAdd = 77;

        }
        else if (Invent.CheckIfInventoryContains(77) && Invent.CheckIfInventoryContains(76) && !Invent.CheckIfInventoryContains(78))
        {

            ToAdd = 78;

        }
        else if (Invent.CheckIfInventoryContains(78) && Invent.CheckIfInventoryContains(77) && Invent.CheckIfInventoryContains(76))
        {

            ToAdd = 79;

        }
        else
        {

            ToAdd = 76;

        }

        Invent.InventoryAdderNoLetterMethod(ToAdd);

    }

    //give player correct sword upgrade
    private void AddTheSwordM()
    {

        //calls the inventory
        PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

        //the invventory id to add
        int ToAdd;

        //if the reg 1 is the only one
        if (Invent.CheckIfInventoryContains(73) && !Invent.CheckIfInventoryContains(74))
        {

            ToAdd = 74;

        }
        else if (Invent.CheckIfInventoryContains(74) && Invent.CheckIfInventoryContains(73))
        {

            ToAdd = 75;

        }
        else
        {

            ToAdd = 73;

        }

        Invent.InventoryAdderNoLetterMethod(ToAdd);


    }





    //returns the upgrade type
    public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeFinderM()
    {

        StoreBoughtUpgradeScr.TypesOfUpgrades Bolg = StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade;

        //find the spawner
        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        if (Spawn != null)
        {

            Bolg = Spawn.UpgradeTypeHolder;

        }

        return Bolg;
    }


    //sets a prefs list
    public void PrefListSetterM(List<PrefsBuilderScript> ListToSet)
    {

        if (ListToSet.Count > 0)
        {
            for (int i = 0; i < ListToSet.Count; i++)
            {
                //set the staff up
                if (ListToSet[i].PrefName != string.Empty)
                {

                    PlayerPrefs.SetInt(ListToSet[i].PrefName, ListToSet[i].PrefValue);
                }
            }
        }


    }

    //checks a prefs list
    public bool PrefListCheckerM(List<PrefsBuilderScript> ListToCheck)
    {

        bool Approved = true;

        if (ListToCheck.Count > 0)
        {
            for (int i = 0; i < ListToCheck.Count; i++)
            {
                //check the staff
                if (ListToCheck[i].PrefName != string.Empty)
                {

                    if (PlayerPrefs.GetInt(ListToCheck[i].PrefName) != ListToCheck[i].PrefValue)
                    {
                        Approved = false;
                        break;
                    }
                }
            }
        }

        return Approved;
    }

    //copies the values of a component into other objecr
    public void ComponentAdderCopyM(Component OriginalComp, ref GameObject ToCopyTo)
    {
        //fetch type of original object
        System.Type type = OriginalComp.GetType();
        //add component of copy
        Component copy = ToCopyTo.AddComponent(type);
        //store value of fields and properties of original component
        System.Reflection.FieldInfo[] fields = type.GetFields();
        //iterate on fields of original component
        foreach (System.Reflection.FieldInfo field in fields)
        {
            //update copy every time field value is updated in original script
            field.SetValue(copy, field.GetValue(OriginalComp));
        }
    }

    //sets crowds to be excited
    public void CrowdExciterM()
    {

        //to be filled wtih all the game objts
        List<GameObject> Objts = new List<GameObject>();

        //filling
        AddObjtsToListM(ref Objts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it
        // The list is filled twice, so MakeExcitedM runs twice on each crowd object.
        AddObjtsToListM(ref Objts, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]);


        if (Objts.Count > 0)
        {
            for (int i = 0; i < Objts.Count; i++)
            {

                if (Objts[i].GetComponent<CameraCrowdScr>())
                {

                    Objts[i].GetComponent<CameraCrowdScr>().MakeExcitedM();

                }

            }

        }

    }

    //getter null game objects array and sets it on se list
    public void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
    {

        // A null array throws here. An empty array adds nothing.
        if (Arrs.Length > 0)
        {

            for (int i = 0; i < Arrs.Length; i++)
            {

                Objts.Add(Arrs[i]);


            }
        }
    }

    //resets all castle npc dialogs remamber each one of this stuff is a diferent pref
    public void ResetAllCastleNpcsDialogsM()
    {

        //first castle npcs
        for (int i = 1; i <= 72; i++)
        {

            PlayerPrefs.SetInt("PreQueenNpc" + i + "Dialog1", 1);
            PlayerPrefs.SetInt("PreQueenNpc" + i + "Dialog2", 0);


        }


        //spagehtti meneatballs special
        PlayerPrefs.SetInt("CookyDialog1", 1);
        PlayerPrefs.SetInt("CookyDialog2", 0);
        PlayerPrefs.SetInt("SpeechGuyDialog1", 1);
        PlayerPrefs.SetInt("SpeechGuyDialog2", 0);

        //bosses
        PlayerPrefs.SetInt("Boss1Dialog1", 1);
        PlayerPrefs.SetInt("Boss1Dialog2", 0);
        PlayerPrefs.SetInt("Boss2Dialog1", 1); 
        PlayerPrefs.SetInt("Boss2Dialog2", 0);



        //extr
        PlayerPrefs.SetInt("ClerkAminoDialog1", 1);
        PlayerPrefs.SetInt("ClerkAminoDialog2", 0);


        PlayerPrefs.SetInt("World2MobDialog1", 1);
        PlayerPrefs.SetInt("World2MobDialog2", 0);
        PlayerPrefs.SetInt("World2MobDialog3", 0);





    }


    //spawns a fabb of a potion
    public void PotionSpawnCheckM(Vector3 Pooser, int DropChance)
    {

        //randomizes the defining number and then checks if its within the number
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {
            //spawns the fab
            NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

            Spawn.SpawnPotionM(Pooser);

        }



    }

    //spawns a fabb of a free potion
    public void FreePotionSpawnCheckM(Vector3 Pooser, int DropChance)
    {

        //randomizes the defining number and then checks if its within the number
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {
            //spawns the fab
            NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

            Spawn.SpawnFreePotionM(Pooser);

        }



    }

    //returns how many potions are in the scene
    public int CheckHowManyPotionsinSceneM()
    {

        NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

        return Spawn.CheckHowManyPotionsInSceneM();


    }

    //spawns a life drop
    public void LifeDropSpawnCheckM(Vector3 Pooser, int DropChance, int ResAmount)
    {

        //randomizes the defining number and then checks if its within the number
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {
            //spawns the fab
            NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

            Spawn.SpawnLifeDropFabM(Pooser, ResAmount);

        }



    }

    //spawns a life drop but all positional for the puzzle
    public void PuzzleLifeDropSpawnCheckM(Vector3 Pooser, int DropChance, int ResAmount)
    {

        //randomizes the defining number and then checks if its within the number
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {
            //spawns the fab
            NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

            Spawn.SpawnPuzzleLifeDropFabM(Pooser, ResAmount);

        }



    }
    
    //spawns a coin drop
    public void CoinDropSpawnCheckM(Vector3 Pooser, int DropChance, int CoinValue)
    {

        //randomizes the defining number and then checks if its within the number
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {
            //spawns the fab
            NumberersSpawnerScr Spawn = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

            Spawn.SpawnCoinDropM(Pooser, CoinValue);

        }



    }

    //checks if a percent is within percent
    public bool CheckIfPercentTrueM(int DropChance)
    {

        //holder
        bool IsItOn = false;


        // One in 100 buckets per percent point of DropChance, as in the drop spawners.
        if (RandomizerMethod(100, 0, 10000, 0) + 1 <= DropChance)
        {

            //wins
            IsItOn = true;

        }


        return IsItOn;
    }

    //finds the dilog pitch overwrites
    public List<DialogPitchShiftBuilder> FindListOfOverPitcherM()
    {

        return GameObject.FindWithTag("Item Database").GetComponent<DialogPitchHoldersScr>().PitchHolders;


    }

    //checks if all trohpies have been earned and earns all stuff
    public void AllAchievementsCheckerM()
    {

        //loops through all achievements redoing them in the process
        for (int i = 0; i < 43; i++)
        {
            //this one does ReUnlock, in case whatever
            ReUnlockTrophyM(i);
        }


    }


    //unlocks the trophy, based on the platform, returns ifit succeeded to unlock h
    public bool ReUnlockTrophyM(int TrophyID)
    {

        bool Sucess = false; //returned at the end

        bool FoundBuildBool = false; //we need to check if it found something

        // Unlocking happens only when an "Api Selektor" object exists. Otherwise the result is
        // false and no platform is called.
        ApiSelektorScr.Platforms Running = FindRunningBuildM(ref FoundBuildBool); //gets the running build and returns a boolean for if it found something

        //if it found the build
        if (FoundBuildBool)
        {

            //if it meets its conditions
            if (ReCheckAchievementM(TrophyID))
            {

                //achievement happening
                Sucess = true;

                switch (Running)
                {

                    //in case the editor build
                    case ApiSelektorScr.Platforms.EditorBuild:




                        break;

                    //in case steam
                    case ApiSelektorScr.Platforms.SteamBuild:

                        SteamTrophyUnlockingM(TrophyID);

                        break;

                    //in case its gamejolt
                    case ApiSelektorScr.Platforms.GamejoltBuild:

                        GameJoltTrophyUnlockingM(TrophyID);

                        break;

                    //in case gog
                    case ApiSelektorScr.Platforms.GOG_Build:

                        GogTrophyUnlockingM(TrophyID);

                        break;
                }




            }

        }



        return Sucess;

    }


    //controls the varaibale on the achievement system
    public bool UnlockTrophyM(int TrophyID)
    {

        bool Sucess = false; //returned at the end

        bool FoundBuildBool = false; //we need to check if it found something

        ApiSelektorScr.Platforms Running = FindRunningBuildM(ref FoundBuildBool); //gets the running build and returns a boolean for if it found something

        //if it found the build
        if (FoundBuildBool)
        {

            //if it meets its conditions
            if (CheckAchievementM(TrophyID))
            {

                //achievement happening
                Sucess = true;

                switch (Running)
                {

                    //in case the editor build
                    case ApiSelektorScr.Platforms.EditorBuild:




                        break;

                    //in case steam
                    case ApiSelektorScr.Platforms.SteamBuild:

                        SteamTrophyUnlockingM(TrophyID);

                        break;

                    //in case its gamejolt
                    case ApiSelektorScr.Platforms.GamejoltBuild:

                        GameJoltTrophyUnlockingM(TrophyID);

                        break;

                    //in case gog
                    case ApiSelektorScr.Platforms.GOG_Build:

                        GogTrophyUnlockingM(TrophyID);

                        break;
                }



            }

        }



        return Sucess;

    }

    //checks if the trophy would be unlocked
    public bool ReCheckAchievementM(int AchievementId)
    {

        bool Shiaco = false;



        //will be filled when the bool is there
        int ValToCheck = AchievementId;

        //the number to beat
        int HowManyHaveWeGot = 0;
        int NumberToHit = 0;

        switch (ValToCheck)
        {

            //First Upgrade
            case 0:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Upgrades
            case 1:

                //the value to beat
                NumberToHit = 6;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //All Upgrades
            case 2:

                //the value to beat
                NumberToHit = 12;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //First Health Upgrade
            case 3:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Health Upgrades
            case 4:

                //the value to beat
                NumberToHit = 7;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //All Health Upgrades
            case 5:

                //the value to beat
                NumberToHit = 14;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Cassette
            case 6:

                //the value to beat
                NumberToHit = 2;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Cassettes
            case 7:

                //the value to beat
                NumberToHit = 19;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //All Cassettes
            case 8:

                //the value to beat
                NumberToHit = 38;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Shield Upgrade
            case 9:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = ShieldUpgradesCheckerM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Last Shield Upgrade
            case 10:

                //the value to beat
                NumberToHit = 3;

                //how many we have
                HowManyHaveWeGot = ShieldUpgradesCheckerM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Side Room Explored
            case 11:

                //the value to beat
                NumberToHit = 10;

                //how many we have
                HowManyHaveWeGot = 0;
                if (PlayerFindingMethod3() != null)
                {
                    PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

                    // Any one of these items sets the count to 12, which passes the threshold of
                    // 10.
                    if (Invent.CheckIfInventoryContains(61) || Invent.CheckIfInventoryContains(87) || Invent.CheckIfInventoryContains(65) ||
                        Invent.CheckIfInventoryContains(88) || Invent.CheckIfInventoryContains(66) || Invent.CheckIfInventoryContains(89) || Invent.CheckIfInventoryContains(67) ||
                        Invent.CheckIfInventoryContains(90) || Invent.CheckIfInventoryContains(68) || Invent.CheckIfInventoryContains(91) || Invent.CheckIfInventoryContains(69) ||
                        Invent.CheckIfInventoryContains(92) || Invent.CheckIfInventoryContains(70) || Invent.CheckIfInventoryContains(93))
                    {

                        //if there are all of em
                        HowManyHaveWeGot = 12;


                    }
                }

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Last Side Room Explored
            case 12:

                //the value to beat
                NumberToHit = 10;

                //how many we have
                HowManyHaveWeGot = 0;
                if (PlayerFindingMethod3() != null)
                {
                    PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

                    // The nested checks need one item from each of the seven pairs before the
                    // count becomes 12.
                    if (Invent.CheckIfInventoryContains(61) || Invent.CheckIfInventoryContains(87))
                    {

                        if (Invent.CheckIfInventoryContains(65) || Invent.CheckIfInventoryContains(88))
                        {

                            if (Invent.CheckIfInventoryContains(66) || Invent.CheckIfInventoryContains(89))
                            {

                                if (Invent.CheckIfInventoryContains(67) || Invent.CheckIfInventoryContains(90))
                                {

                                    if (Invent.CheckIfInventoryContains(68) || Invent.CheckIfInventoryContains(91))
                                    {

                                        if (Invent.CheckIfInventoryContains(69) || Invent.CheckIfInventoryContains(92))
                                        {

                                            if (Invent.CheckIfInventoryContains(70) || Invent.CheckIfInventoryContains(93))
                                            {


                                                //if there are all of em
                                                HowManyHaveWeGot = 12;

                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }

                }

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Welcome to Underhero (Killed the Hero)
            case 13:


                break;

            //Killed First Enemy
            case 14:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = CheckHowManyKilledEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Bribed First Enemy
            case 15:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = CheckHowManyBribedEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Killed 20 Enemies
            case 16:

                //the value to beat
                NumberToHit = 20;

                //how many we have
                HowManyHaveWeGot = CheckHowManyKilledEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Bribed 20 Enemies
            case 17:

                //the value to beat
                NumberToHit = 20;

                //how many we have
                HowManyHaveWeGot = CheckHowManyBribedEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Won the Ant-Rover Race
            case 18:


                break;

            //Flooded the Tree
            case 19:


                break;

            //Defeated The Moth Queen
            case 20:


                break;

            //Made First Drink
            case 21:


                break;

            //Gave Blowie Correct Drink
            case 22:


                break;

            //Bros Quest Completed
            case 23:


                break;

            //Defeated Gray Kid
            case 24:


                break;

            //Won Ice Skating
            case 25:


                break;

            //Defeated The Baron
            case 26:


                break;

            //Cleared Pica Arena
            case 27:


                break;

            //Chilli Side Quest Done
            case 28:


                break;

            //Grabbed Hidden Beach Chest
            case 29:


                break;

            //Made Spicy Salsa
            case 30:


                break;

            //Defeated The Great Salsamander
            case 31:


                break;

            //Gray Kid Night Encounter Cleared
            case 32:


                break;

            //Read all T.Burs Memos
            case 33:


                break;

            //The World will End Cutscene
            case 34:


                break;

            //Defeated The Mad Scientist
            case 35:


                break;

            //Recruited The Queen
            case 36:


                break;

            //Recruited The Baron
            case 37:


                break;

            //Spared the Masked Children
            case 38:


                break;

            //Defeated Mr. Shadows
            case 39:


                break;

            //Arrived at The Ends Zone
            case 40:


                break;

            //Defeated Ends Man
            case 41:


                break;

            //Bearer of Good News
            case 42:


                break;
        }//end of value chunk
        return Shiaco;
    }

    //returns true if the check passed
    public bool CheckAchievementM(int AchievementId)
    {

        bool Shiaco = false;



        //will be filled when the bool is there
        int ValToCheck = AchievementId;

        //the number to beat
        int HowManyHaveWeGot = 0;
        int NumberToHit = 0;

        switch (ValToCheck)
        {

            //First Upgrade
            case 0:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Upgrades
            case 1:

                //the value to beat
                NumberToHit = 6;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //All Upgrades
            case 2:

                //the value to beat
                NumberToHit = 12;

                //how many we have
                HowManyHaveWeGot = HowManyUpgradesHaveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //First Health Upgrade
            case 3:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Health Upgrades
            case 4:

                //the value to beat
                NumberToHit = 7;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //All Health Upgrades
            case 5:

                //the value to beat
                NumberToHit = 14;

                //how many we have
                HowManyHaveWeGot = HowManyHealthUpgradesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Cassette
            case 6:

                //the value to beat
                NumberToHit = 2;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Half Cassettes
            case 7:

                //the value to beat
                NumberToHit = 19;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //All Cassettes
            case 8:

                //the value to beat
                NumberToHit = 38;

                //how many we have
                HowManyHaveWeGot = HowManyCassettesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Shield Upgrade
            case 9:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = ShieldUpgradesCheckerM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Last Shield Upgrade
            case 10:

                //the value to beat
                NumberToHit = 3;

                //how many we have
                HowManyHaveWeGot = ShieldUpgradesCheckerM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //First Side Room Explored
            case 11:

                //the value to beat
                NumberToHit = 10;

                //how many we have
                HowManyHaveWeGot = 0;
                if (PlayerFindingMethod3() != null)
                {
                    PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

                    if (Invent.CheckIfInventoryContains(61) || Invent.CheckIfInventoryContains(87) || Invent.CheckIfInventoryContains(65) ||
                        Invent.CheckIfInventoryContains(88) || Invent.CheckIfInventoryContains(66) || Invent.CheckIfInventoryContains(89) || Invent.CheckIfInventoryContains(67) ||
                        Invent.CheckIfInventoryContains(90) || Invent.CheckIfInventoryContains(68) || Invent.CheckIfInventoryContains(91) || Invent.CheckIfInventoryContains(69) ||
                        Invent.CheckIfInventoryContains(92) || Invent.CheckIfInventoryContains(70) || Invent.CheckIfInventoryContains(93))
                    {

                        //if there are all of em
                        HowManyHaveWeGot = 12;


                    }
                }

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Last Side Room Explored
            case 12:

                //the value to beat
                NumberToHit = 10;

                //how many we have
                HowManyHaveWeGot = 0;
                if (PlayerFindingMethod3() != null)
                {
                    PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();

                    if (Invent.CheckIfInventoryContains(61) || Invent.CheckIfInventoryContains(87))
                    {

                        if (Invent.CheckIfInventoryContains(65) || Invent.CheckIfInventoryContains(88))
                        {

                            if (Invent.CheckIfInventoryContains(66) || Invent.CheckIfInventoryContains(89))
                            {

                                if (Invent.CheckIfInventoryContains(67) || Invent.CheckIfInventoryContains(90))
                                {

                                    if (Invent.CheckIfInventoryContains(68) || Invent.CheckIfInventoryContains(91))
                                    {

                                        if (Invent.CheckIfInventoryContains(69) || Invent.CheckIfInventoryContains(92))
                                        {

                                            if (Invent.CheckIfInventoryContains(70) || Invent.CheckIfInventoryContains(93))
                                            {


                                                //if there are all of em
                                                HowManyHaveWeGot = 12;

                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }

                }

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Welcome to Underhero (Killed the Hero)
            case 13:

                Shiaco = true;
                break;

            //Killed First Enemy
            case 14:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = CheckHowManyKilledEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Bribed First Enemy
            case 15:

                //the value to beat
                NumberToHit = 1;

                //how many we have
                HowManyHaveWeGot = CheckHowManyBribedEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Killed 20 Enemies
            case 16:

                //the value to beat
                NumberToHit = 20;

                //how many we have
                HowManyHaveWeGot = CheckHowManyKilledEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Bribed 20 Enemies
            case 17:

                //the value to beat
                NumberToHit = 20;

                //how many we have
                HowManyHaveWeGot = CheckHowManyBribedEnemiesM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }


                break;

            //Won the Ant-Rover Race
            case 18:

                Shiaco = true;
                break;

            //Flooded the Tree
            case 19:

                Shiaco = true;
                break;

            //Defeated The Moth Queen
            case 20:

                Shiaco = true;
                break;

            //Made First Drink
            case 21:

                Shiaco = true;
                break;

            //Gave Blowie Correct Drink
            case 22:

                Shiaco = true;
                break;

            //Bros Quest Completed
            case 23:

                Shiaco = true;
                break;

            //Defeated Gray Kid
            case 24:

                Shiaco = true;
                break;

            //Won Ice Skating
            case 25:

                Shiaco = true;
                break;

            //Defeated The Baron
            case 26:

                Shiaco = true;
                break;

            //Cleared Pica Arena
            case 27:

                Shiaco = true;
                break;

            //Chilli Side Quest Done
            case 28:

                Shiaco = true;
                break;

            //Grabbed Hidden Beach Chest
            case 29:

                Shiaco = true;
                break;

            //Made Spicy Salsa
            case 30:

                Shiaco = true;
                break;

            //Defeated The Great Salsamander
            case 31:

                Shiaco = true;
                break;

            //Gray Kid Night Encounter Cleared
            case 32:

                Shiaco = true;
                break;

            //Read all T.Burs Memos
            case 33:

                // Needs the six memo prefs and the extra one in CheckTBurJournalsM.
                Shiaco = CheckTBurJournalsM();
                break;

            //The World will End Cutscene
            case 34:

                Shiaco = true;
                break;

            //Defeated The Mad Scientist
            case 35:

                Shiaco = true;
                break;

            //Recruited The Queen
            case 36:

                Shiaco = true;
                break;

            //Recruited The Baron
            case 37:

                Shiaco = true;
                break;

            //Spared the Masked Children
            case 38:

                //the value to beat
                NumberToHit = 32;

                //how many we have
                HowManyHaveWeGot = CheckIfMaskedKidsAliveM();

                //check
                if (HowManyHaveWeGot >= NumberToHit)
                {
                    Shiaco = true;
                }

                break;

            //Defeated Mr. Shadows
            case 39:

                Shiaco = true;
                break;

            //Arrived at The Ends Zone
            case 40:

                Shiaco = true;
                break;

            //Defeated Ends Man
            case 41:

                Shiaco = true;
                break;

            //Bearer of Good News
            case 42:

                Shiaco = true;
                break;
        }//end of value chunk
        return Shiaco;
    }


    //Controls the gog trophy
    public void GogTrophyUnlockingM(int AchievementId)
    {

        //check for platform
        if (GogGalaxyManager.IsInitialized() && GogGalaxyManager.Instance.IsSignedIn(false))
        {

            //ask for stats
            GogGalaxyManager.Instance.StatsAndAchievements.RequestUserStatsAndAchievements();

            //will be filled when the bool is there
            bool TargetTransform = false;
            uint StatsQuerry = 0;
            string Gaggy = string.Empty;


            //cheq for name of achievement
            Gaggy = GogNamesGetterM(AchievementId);


            //see if its unlocked alredy
            TargetTransform = GogGalaxyManager.Instance.StatsAndAchievements.GetAchievement(Gaggy);
         

            //if its not, unlock it
            if (TargetTransform == false)
            {
                GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(Gaggy);
            }



            //checks if all unlocked but plat
            if (GogCheckAllUnlocksButPlat())
            {

                //see if its unlocked alredy
                TargetTransform = false;
                Gaggy = "573363";
                TargetTransform = GogGalaxyManager.Instance.StatsAndAchievements.GetAchievement(Gaggy);
                

                //if its not, unlock it
                if (TargetTransform == false)
                {
                    GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(Gaggy);
                }


            }





        }//end platform bracket

        return;
    }

    //returns true if all min trophies but the plat are unlocked
    public bool GogCheckAllUnlocksButPlat()
    {
        //first one is true

        bool Settle = true;

        bool TargetTransform = false;
        string Gaggy = string.Empty;
        uint StatsQuerry = 0;


        for (int i = 0; i < 43; i++)
        {

            TargetTransform = false;
            Gaggy = GogNamesGetterM(i);


            // This check reads through GalaxyInstance directly, not through GogGalaxyManager, and
            // it stops at the first locked one.
            GalaxyInstance.Stats().GetAchievement(Gaggy, ref TargetTransform, ref StatsQuerry);
          

            //if its false at anytime it gets cut
            if (TargetTransform == false)
            {

                Settle = false;

                break;

            }

        }


        //at the end return the result
        return Settle;
    }

    //returns the gog achievement id for each trophy
    public string GogNamesGetterM(int Chooser)
    {
        string TargetString = string.Empty;



        switch (Chooser)
        {

            //First Upgrade
            case 0:
                TargetString = "573321";
                break;

            //Half Upgrades
            case 1:
                TargetString = "573322";
                break;

            //All Upgrades
            case 2:
                TargetString = "573341";
                break;

            //First Health Upgrade
            case 3:
                TargetString = "573323";
                break;

            //Half Health Upgrades
            case 4:
                TargetString = "573324";
                break;

            //All Health Upgrades
            case 5:
                TargetString = "573342";
                break;

            //First Cassette
            case 6:
                TargetString = "573325";
                break;

            //Half Cassettes
            case 7:
                TargetString = "573326";
                break;

            //All Cassettes
            case 8:
                TargetString = "573343";
                break;

            //First Shield Upgrade
            case 9:
                TargetString = "573327";
                break;

            //Last Shield Upgrade
            case 10:
                TargetString = "573344";
                break;

            //First Side Room Explored
            case 11:
                TargetString = "573328";
                break;

            //Last Side Room Explored
            case 12:
                TargetString = "573345";
                break;

            //Welcome to Underhero (Killed the Hero)
            case 13:
                TargetString = "573329";
                break;

            //Killed First Enemy
            case 14:
                TargetString = "573330";
                break;

            //Bribed First Enemy
            case 15:
                TargetString = "573331";
                break;

            //Killed 20 Enemies
            case 16:
                TargetString = "573346";
                break;

            //Bribed 20 Enemies
            case 17:
                TargetString = "573347";
                break;

            //Won the Ant-Rover Race
            case 18:
                TargetString = "573348";

                break;

            //Flooded the Tree
            case 19:
                TargetString = "573332";
                break;

            //Defeated The Moth Queen
            case 20:
                TargetString = "573355";
                break;

            //Made First Drink
            case 21:
                TargetString = "573333";
                break;

            //Gave Blowie Correct Drink
            case 22:
                TargetString = "573364";
                break;

            //Bros Quest Completed
            case 23:
                TargetString = "573349";
                break;

            //Defeated Gray Kid
            case 24:
                TargetString = "573356";
                break;

            //Won Ice Skating
            case 25:
                TargetString = "573350";
                break;

            //Defeated The Baron
            case 26:
                TargetString = "573357";
                break;

            //Cleared Pica Arena
            case 27:
                TargetString = "573334";
                break;

            //Chilli Side Quest Done
            case 28:
                TargetString = "573351";
                break;

            //Grabbed Hidden Beach Chest
            case 29:
                TargetString = "573352";
                break;

            //Made Spicy Salsa
            case 30:
                TargetString = "573335";
                break;

            //Defeated The Great Salsamander
            case 31:
                TargetString = "573358";
                break;

            //Gray Kid Night Encounter Cleared
            case 32:
                TargetString = "573336";
                break;

            //Read all T.Burs Memos
            case 33:
                TargetString = "573353";
                break;

            //The World will End Cutscene
            case 34:
                TargetString = "573337";
                break;

            //Defeated The Mad Scientist
            case 35:
                TargetString = "573359";
                break;

            //Recruited The Queen
            case 36:
                TargetString = "573338";
                break;

            //Recruited The Baron
            case 37:
                TargetString = "573339";
                break;

            //Spared the Masked Children
            case 38:
                TargetString = "573360";
                break;

            //Defeated Mr. Shadows
            case 39:
                TargetString = "573361";
                break;

            //Arrived at The Ends Zone
            case 40:
                TargetString = "573340";
                break;

            //Defeated Ends Man
            case 41:
                TargetString = "573362";
                break;

            //Bearer of Good News
            case 42:
                TargetString = "573354";
                break;


        }

        //return the trigger
        return TargetString;
    }

    //Controls the steamworks trophy
    public void SteamTrophyUnlockingM(int AchievementId)
    {

        //check for steamworks
        if (SteamManager.Initialized)
        {

            //ask for stats
            SteamUserStats.RequestCurrentStats();

            //will be filled when the bool is there
            bool TargetTransform = false;
            string TargetAchievement = string.Empty;


            //each case will set an achievement name
            int ValToCheck = AchievementId;

            switch (ValToCheck)
            {

                //First Upgrade
                case 0:
                    TargetAchievement = "First Upgrade";
                    break;

                //Half Upgrades
                case 1:
                    TargetAchievement = "Half Upgrades";
                    break;

                //All Upgrades
                case 2:
                    TargetAchievement = "All Upgrades";
                    break;

                //First Health Upgrade
                case 3:
                    TargetAchievement = "First Health Upgrade";
                    break;

                //Half Health Upgrades
                case 4:
                    TargetAchievement = "Half Health Upgrades";
                    break;

                //All Health Upgrades
                case 5:
                    TargetAchievement = "All Health Upgrades";
                    break;

                //First Cassette
                case 6:
                    TargetAchievement = "First Cassette";
                    break;

                //Half Cassettes
                case 7:
                    TargetAchievement = "Half Cassettes";
                    break;

                //All Cassettes
                case 8:
                    TargetAchievement = "All Cassettes";
                    break;

                //First Shield Upgrade
                case 9:
                    TargetAchievement = "First Shield Upgrade";
                    break;

                //Last Shield Upgrade
                case 10:
                    TargetAchievement = "Last Shield Upgrade";
                    break;

                //First Side Room Explored
                case 11:
                    TargetAchievement = "First Side Room Explored";
                    break;

                //Last Side Room Explored
                case 12:
                    TargetAchievement = "All Side Rooms Explored";
                    break;

                //Welcome to Underhero (Killed the Hero)
                case 13:
                    TargetAchievement = "Welcome to Underhero (Killed the Hero)";
                    break;

                //Killed First Enemy
                case 14:
                    TargetAchievement = "Killed First Enemy";
                    break;

                //Bribed First Enemy
                case 15:
                    TargetAchievement = "Bribed First Enemy";
                    break;

                //Killed 20 Enemies
                case 16:
                    TargetAchievement = "Killed 20 Enemies";
                    break;

                //Bribed 20 Enemies
                case 17:
                    TargetAchievement = "Bribed 20 Enemies";
                    break;

                //Won the Ant-Rover Race
                case 18:
                    TargetAchievement = "Won the Ant-Rover Race";

                    break;

                //Flooded the Tree
                case 19:
                    TargetAchievement = "Flooded the Tree";
                    break;

                //Defeated The Moth Queen
                case 20:
                    TargetAchievement = "Defeated The Moth Queen";
                    break;

                //Made First Drink
                case 21:
                    TargetAchievement = "Made First Drink";
                    break;

                //Gave Blowie Correct Drink
                case 22:
                    TargetAchievement = "Gave Blowie Correct Drink";
                    break;

                //Bros Quest Completed
                case 23:
                    TargetAchievement = "Bros Quest Completed";
                    break;

                //Defeated Gray Kid
                case 24:
                    TargetAchievement = "Defeated Gray Kid";
                    break;

                //Won Ice Skating
                case 25:
                    TargetAchievement = "Won Ice Skating";
                    break;

                //Defeated The Baron
                case 26:
                    TargetAchievement = "Defeated The Baron";
                    break;

                //Cleared Pica Arena
                case 27:
                    TargetAchievement = "Cleared Pica Arena";
                    break;

                //Chilli Side Quest Done
                case 28:
                    TargetAchievement = "Chilli Side Quest Done";
                    break;

                //Grabbed Hidden Beach Chest
                case 29:
                    TargetAchievement = "Grabbed Hidden Beach Chest";
                    break;

                //Made Spicy Salsa
                case 30:
                    TargetAchievement = "Made Spicy Salsa";
                    break;

                //Defeated The Great Salsamander
                case 31:
                    TargetAchievement = "Defeated The Great Salsamander";
                    break;

                //Gray Kid Night Encounter Cleared
                case 32:
                    TargetAchievement = "Gray Kid Night Encounter Cleared";
                    break;

                //Read all T.Burs Memos
                case 33:
                    // Steam names must match the store entries exactly. This one has a space the
                    // comment above it lacks.
                    TargetAchievement = "Read all T. Burs Memos";
                    break;

                //The World will End Cutscene
                case 34:
                    TargetAchievement = "The World will End Cutscene";
                    break;

                //Defeated The Mad Scientist
                case 35:
                    TargetAchievement = "Defeated The Mad Scientist";
                    break;

                //Recruited The Queen
                case 36:
                    TargetAchievement = "Recruited The Queen";
                    break;

                //Recruited The Baron
                case 37:
                    TargetAchievement = "Recruited The Baron";
                    break;

                //Spared the Masked Children
                case 38:
                    TargetAchievement = "Spared the Masked Children";
                    break;

                //Defeated Mr. Shadows
                case 39:
                    TargetAchievement = "Defeated Mr. Shadows";
                    break;

                //Arrived at The Ends Zone
                case 40:
                    TargetAchievement = "Arrived at The Ends Zone";
                    break;

                //Defeated Ends Man
                case 41:
                    TargetAchievement = "Defeated Ends Man";
                    break;

                //Bearer of Good News
                case 42:
                    TargetAchievement = "Bearer of Good News";
                    break;


            }

            //after the big chunk of code -2 enclosed brackets
            //see if its unlocked alredy
            if (SteamUserStats.GetAchievement(TargetAchievement, out TargetTransform) && TargetTransform == false)
            {
                //if it hasnt been unlocked, unlock it
                SteamUserStats.SetAchievement(TargetAchievement);
                SteamUserStats.StoreStats();
            }
            // StoreStats runs every call, even when nothing changed.
            SteamUserStats.StoreStats();


            //once thats over, check for the all unlock

            //checks if all are unlocked
            if (SteamCheckAllUnlocksButPlat())
            {

                TargetAchievement = "Employee of the Month";

                //see if its unlocked alredy
                if (SteamUserStats.GetAchievement(TargetAchievement, out TargetTransform) && TargetTransform == false)
                {
                    //if it hasnt been unlocked, unlock it
                    SteamUserStats.SetAchievement(TargetAchievement);
                    SteamUserStats.StoreStats();
                }
                SteamUserStats.StoreStats();


            }




        }//end platform bracket

        return;
    }

    //returns true if all min trophies but the plat are unlocked
    public bool SteamCheckAllUnlocksButPlat()
    {
        //first one is true

        bool Settle = true;

        bool TargetTransform = false;
        string TargetAchievement = string.Empty;


        for (int i = 0; i < 43; i++)
        {

            TargetAchievement = SteamNamesGetterM(i);

            //if its false at anytime it gets cut
            if (SteamUserStats.GetAchievement(TargetAchievement, out TargetTransform) && TargetTransform == false)
            {

                Settle = false;


            }

        }


        //at the end return the result
        return Settle;
    }

    //returns the steam achievement name for each trophy
    public string SteamNamesGetterM(int Chooser)
    {
        string TargetName = string.Empty;



        switch (Chooser)
        {

            //First Upgrade
            case 0:
                TargetName = "First Upgrade";
                break;

            //Half Upgrades
            case 1:
                TargetName = "Half Upgrades";
                break;

            //All Upgrades
            case 2:
                TargetName = "All Upgrades";
                break;

            //First Health Upgrade
            case 3:
                TargetName = "First Health Upgrade";
                break;

            //Half Health Upgrades
            case 4:
                TargetName = "Half Health Upgrades";
                break;

            //All Health Upgrades
            case 5:
                TargetName = "All Health Upgrades";
                break;

            //First Cassette
            case 6:
                TargetName = "First Cassette";
                break;

            //Half Cassettes
            case 7:
                TargetName = "Half Cassettes";
                break;

            //All Cassettes
            case 8:
                TargetName = "All Cassettes";
                break;

            //First Shield Upgrade
            case 9:
                TargetName = "First Shield Upgrade";
                break;

            //Last Shield Upgrade
            case 10:
                TargetName = "Last Shield Upgrade";
                break;

            //First Side Room Explored
            case 11:
                TargetName = "First Side Room Explored";
                break;

            //Last Side Room Explored
            case 12:
                TargetName = "All Side Rooms Explored";
                break;

            //Welcome to Underhero (Killed the Hero)
            case 13:
                TargetName = "Welcome to Underhero (Killed the Hero)";
                break;

            //Killed First Enemy
            case 14:
                TargetName = "Killed First Enemy";
                break;

            //Bribed First Enemy
            case 15:
                TargetName = "Bribed First Enemy";
                break;

            //Killed 20 Enemies
            case 16:
                TargetName = "Killed 20 Enemies";
                break;

            //Bribed 20 Enemies
            case 17:
                TargetName = "Bribed 20 Enemies";
                break;

            //Won the Ant-Rover Race
            case 18:
                TargetName = "Won the Ant-Rover Race";

                break;

            //Flooded the Tree
            case 19:
                TargetName = "Flooded the Tree";
                break;

            //Defeated The Moth Queen
            case 20:
                TargetName = "Defeated The Moth Queen";
                break;

            //Made First Drink
            case 21:
                TargetName = "Made First Drink";
                break;

            //Gave Blowie Correct Drink
            case 22:
                TargetName = "Gave Blowie Correct Drink";
                break;

            //Bros Quest Completed
            case 23:
                TargetName = "Bros Quest Completed";
                break;

            //Defeated Gray Kid
            case 24:
                TargetName = "Defeated Gray Kid";
                break;

            //Won Ice Skating
            case 25:
                TargetName = "Won Ice Skating";
                break;

            //Defeated The Baron
            case 26:
                TargetName = "Defeated The Baron";
                break;

            //Cleared Pica Arena
            case 27:
                TargetName = "Cleared Pica Arena";
                break;

            //Chilli Side Quest Done
            case 28:
                TargetName = "Chilli Side Quest Done";
                break;

            //Grabbed Hidden Beach Chest
            case 29:
                TargetName = "Grabbed Hidden Beach Chest";
                break;

            //Made Spicy Salsa
            case 30:
                TargetName = "Made Spicy Salsa";
                break;

            //Defeated The Great Salsamander
            case 31:
                TargetName = "Defeated The Great Salsamander";
                break;

            //Gray Kid Night Encounter Cleared
            case 32:
                TargetName = "Gray Kid Night Encounter Cleared";
                break;

            //Read all T.Burs Memos
            case 33:
                TargetName = "Read all T. Burs Memos";
                break;

            //The World will End Cutscene
            case 34:
                TargetName = "The World will End Cutscene";
                break;

            //Defeated The Mad Scientist
            case 35:
                TargetName = "Defeated The Mad Scientist";
                break;

            //Recruited The Queen
            case 36:
                TargetName = "Recruited The Queen";
                break;

            //Recruited The Baron
            case 37:
                TargetName = "Recruited The Baron";
                break;

            //Spared the Masked Children
            case 38:
                TargetName = "Spared the Masked Children";
                break;

            //Defeated Mr. Shadows
            case 39:
                TargetName = "Defeated Mr. Shadows";
                break;

            //Arrived at The Ends Zone
            case 40:
                TargetName = "Arrived at The Ends Zone";
                break;

            //Defeated Ends Man
            case 41:
                TargetName = "Defeated Ends Man";
                break;

            //Bearer of Good News
            case 42:
                TargetName = "Bearer of Good News";
                break;


        }

        //return the trigger
        return TargetName;
    }

    //controls the gamejolt trophy side
    public void GameJoltTrophyUnlockingM(int AchievementId)
    {

        //each case will set an achievement name
        int ValToCheck = AchievementId;

        //checks s if succeeed or failed
        bool SuccessTrophy = false;

        //checks if api is on
        bool GJ_API_ON = GameJoltAPI.Instance.CurrentUser != null;

        if (GJ_API_ON == true)
        {

            switch (ValToCheck)
            {

                //First Upgrade
                case 0:
                    Trophies.Unlock(93579, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Half Upgrades
                case 1:
                    Trophies.Unlock(93580, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //All Upgrades
                case 2:
                    Trophies.Unlock(93582, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //First Health Upgrade
                case 3:
                    Trophies.Unlock(93583, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Half Health Upgrades
                case 4:
                    Trophies.Unlock(93584, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //All Health Upgrades
                case 5:
                    Trophies.Unlock(93585, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //First Cassette
                case 6:
                    Trophies.Unlock(93586, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Half Cassettes
                case 7:
                    Trophies.Unlock(93587, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //All Cassettes
                case 8:
                    Trophies.Unlock(93588, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //First Shield Upgrade
                case 9:
                    Trophies.Unlock(93589, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Last Shield Upgrade
                case 10:
                    Trophies.Unlock(93590, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //First Side Room Explored
                case 11:
                    Trophies.Unlock(93591, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Last Side Room Explored
                case 12:
                    Trophies.Unlock(93592, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Welcome to Underhero (Killed the Hero)
                case 13:
                    Trophies.Unlock(93593, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Killed First Enemy
                case 14:
                    Trophies.Unlock(93594, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Bribed First Enemy
                case 15:
                    Trophies.Unlock(93595, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Killed 20 Enemies
                case 16:
                    Trophies.Unlock(93596, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Bribed 20 Enemies
                case 17:
                    Trophies.Unlock(93597, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Won the Ant-Rover Race
                case 18:
                    Trophies.Unlock(93598, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Flooded the Tree
                case 19:
                    Trophies.Unlock(93599, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated The Moth Queen
                case 20:
                    Trophies.Unlock(93600, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Made First Drink
                case 21:
                    Trophies.Unlock(93601, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Gave Blowie Correct Drink
                case 22:
                    Trophies.Unlock(93602, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Bros Quest Completed
                case 23:
                    Trophies.Unlock(93603, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated Gray Kid
                case 24:
                    Trophies.Unlock(93604, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Won Ice Skating
                case 25:
                    Trophies.Unlock(93605, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated The Baron
                case 26:
                    Trophies.Unlock(93606, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Cleared Pica Arena
                case 27:
                    Trophies.Unlock(93607, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Chilli Side Quest Done
                case 28:
                    Trophies.Unlock(93608, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Grabbed Hidden Beach Chest
                case 29:
                    Trophies.Unlock(93609, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Made Spicy Salsa
                case 30:
                    Trophies.Unlock(93610, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated The Great Salsamander
                case 31:
                    Trophies.Unlock(93611, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Gray Kid Night Encounter Cleared
                case 32:
                    Trophies.Unlock(93612, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Read all T.Burs Memos
                case 33:
                    Trophies.Unlock(93613, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //The World will End Cutscene
                case 34:
                    Trophies.Unlock(93614, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated The Mad Scientist
                case 35:
                    Trophies.Unlock(93615, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Recruited The Queen
                case 36:
                    Trophies.Unlock(93616, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Recruited The Baron
                case 37:
                    Trophies.Unlock(93617, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Spared the Masked Children
                case 38:
                    Trophies.Unlock(93618, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated Mr. Shadows
                case 39:
                    Trophies.Unlock(93619, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Arrived at The Ends Zone
                case 40:
                    Trophies.Unlock(93620, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Defeated Ends Man
                case 41:
                    Trophies.Unlock(93621, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;

                //Bearer of Good News
                case 42:
                    Trophies.Unlock(93986, (bool Succest) =>
                    {
                        //if the app was sucessful
                        if (Succest == true)
                        {
                            SuccessTrophy = true;
                        }
                    });
                    break;


            }//end of gamejolt platform

            //if the succes was true, spawn the fab for da trophy
            if (SuccessTrophy == true)
            {

                if(GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>())
                GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SpawnGameJoltTrophyFabM(AchievementId);

            }

            //chequer for the el platino mentiroso
            bool PlatinoTrophy = true;
            // The all-unlocked check uses CheckAchievementM, not the store. It counts story
            // trophies as true, so it comes down to the countable ones.
            for (int i = 0; i <= 42; i++)
            {
                if (CheckAchievementM(i) == false)
                {
                    PlatinoTrophy = false;
                    break;
                }
            }

                //if they are all true, do the last one
            if (PlatinoTrophy == true)
            {

                if (GameObject.FindWithTag("Item Database") && GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>())
                    GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SpawnGameJoltTrophyFabM(43);

                Trophies.Unlock(93622, (bool Succest) =>
                {
                });
            }





            
        }//end api on bracket

        

        return;

    }

    //Checks what tye of platform is running
    public ApiSelektorScr.Platforms FindRunningBuildM(ref bool Found)
    {

        //we set these values if we dont find the selector
        Found = false;
        ApiSelektorScr.Platforms Running = ApiSelektorScr.Platforms.EditorBuild;

        //look for the api selector
        if (GameObject.Find("Api Selektor"))
        {

            Running = GameObject.Find("Api Selektor").GetComponent<ApiSelektorScr>().TargetPlatform;
            Found = true;

        }


            //at the end return whay ever it got
            return Running;
     
    }

    //======================= ACCESORY METHODS OF ACHIEVEMENTS =====================

    //returns true if all the tburs journas are read
    private bool CheckTBurJournalsM()
    {

        //will return true if all are read
        bool Shairu = true;

        //scans memos
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt("DefeatedSidePoladroid" + i) != 1)
            {
                Shairu = false;
            }

        }


        //scans itormon memate
        if (PlayerPrefs.GetInt("DefeatedSideItormon1") != 1)
        {
            Shairu = false;
        }

        //return check
        return Shairu;
    }

    //checks if masked kids are alive
    private int CheckIfMaskedKidsAliveM()
    {

        int Aliver = 0;

        for (int i = 1; i <= 32; i++)
        {

            if (PlayerPrefs.GetInt("HeroesMaskedKidAlive" + i.ToString()) == 1)
            {
                Aliver++;
            }


        }

        return Aliver;
    }

    //check hov many enemies are bribed
    private int CheckHowManyBribedEnemiesM()
    {

        int Bribers = 0;

        // GamePlayerPrefList.Database must be set before this runs.
        for (int i = 0; i < GamePlayerPrefList.Database.EnemiesBribeList.Count; i++)
        {

            if (PlayerPrefs.GetInt(GamePlayerPrefList.Database.EnemiesBribeList[i].PrefName) == 1)
            {
                Bribers++;
            }


        }


        //and some for the masked heroes
        for (int i = 1; i <= 32; i++)
        {

            if (PlayerPrefs.GetInt("HeroesMaskedKidAlive" + i.ToString() + "Bribed") == 1)
            {
                Bribers++;
            }


        }


        return Bribers;
    }

    //check hov many enemies are killed
    private int CheckHowManyKilledEnemiesM()
    {

        int Killers = 0;

        for (int i = 0; i < GamePlayerPrefList.Database.EnemiesList.Count; i++)
        {

            // A pref reading 0 counts as killed, so an enemy with no stored value counts too.
            if (PlayerPrefs.GetInt(GamePlayerPrefList.Database.EnemiesList[i].PrefName) == 0)
            {
                Killers++;
            }


        }


        //and some for the heores
        for (int i = 1; i <= 32; i++)
        {

            // A masked kid whose alive pref is 0 or missing counts as killed. That is the opposite
            // reading from CheckIfMaskedKidsAliveM.
            if (PlayerPrefs.GetInt("HeroesMaskedKidAlive" + i.ToString()) == 0)
            {
                Killers++;
            }


        }



        return Killers;
    }

    //returns the value of the shield upgrades ye
    private int ShieldUpgradesCheckerM()
    {

        int Shielder = 0;

        PlayerShieldScr ShieldRef = PlayerFindingMethod3().GetComponent<Explore_Movement>().Shielder;

        //if the max durability is above min, set it to 2
        if (ShieldRef.ShieldMaxDura > 40)
        {

            Shielder = 2;

        }

        //if the max durability is above the top, set it to 5
        if (ShieldRef.ShieldMaxDura > 100)
        {

            Shielder = 5;

        }

        //if the last shield can be used, set it to 5
        if (PlayerPrefs.GetInt("CanUseShield4") == 1)
        {

            Shielder = 5;

        }

        if (PlayerPrefs.GetInt("TempShieldDurability") >= 100)
        {

            Shielder = 5;

        }

        return Shielder;
    }

    //return how many cassettes we have played
    private int HowManyCassettesM()
    {

        int CassCount = 0;

        for (int i = 1; i <= 44; i++)
        {
            // Six song numbers are skipped, leaving 38, which is the count the All Cassettes
            // trophy needs.
            if (i != 31 && i != 32 && i != 33 && i != 34 && i != 35 && i != 42 && PlayerPrefs.GetInt("MusicAlbumUnlockedSong" + i.ToString()) == 1)
            {
                CassCount++;
            }
        }

        return CassCount;
    }

    //returns how many health upgrades we have
    private int HowManyHealthUpgradesM()
    {

        int HelthCount = 0;

        // Three upgrade prefs plus ten chests plus the last condition give at most 14, which
        // matches All Health Upgrades.
        for (int i = 1; i <= 3; i++)
        {

            if (PlayerPrefs.GetInt("VidaUpgrade" + i.ToString()) == 1)
            {

                HelthCount++;
            }
        }


        //the chests

        if (PlayerPrefs.GetInt("SlingSceneChest1") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("ForestScene9GoldChest") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("MansionMazeSceneChest2") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("FrontScene3GoldChest") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("PicaJungleChest1") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("PicaJungleChest12") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("VolcanoInsideChest2") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("FactoryChest3") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("HeroFourthFloorChest2") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("SecretRoom1Chest") == 0)
        {

            HelthCount++;
        }
        if (PlayerPrefs.GetInt("PreQueenNpc3Dialog2") == 1 && PlayerPrefs.GetInt("T.BurDefeated") == 1)
        {

            HelthCount++;
        }



        return HelthCount;


    }

    //returns how many upgrades we have
    private int HowManyUpgradesHaveM()
    {

        // The maximum is 13 (3+2+1+3+1+2+1). The All Upgrades trophy needs 12.
        int UpgradeCount = 0;

        for (int i = 1; i <= 3; i++)
        {

            if (PlayerPrefs.GetInt("StaminaRegenUpgrade" + i.ToString()) == 1)
            {

                UpgradeCount++;
            }
        }

        for (int i = 1; i <= 2; i++)
        {

            if (PlayerPrefs.GetInt("SwordChargeUpgrade" + i.ToString()) == 1)
            {

                UpgradeCount++;
            }
        }

        if (PlayerPrefs.GetInt("SwordStaminaUpgrade1") == 1)
        {

            UpgradeCount++;
        }


        for (int i = 1; i <= 3; i++)
        {

            if (PlayerPrefs.GetInt("SlingshotSizeUpgrade" + i.ToString()) == 1)
            {

                UpgradeCount++;
            }
        }

        if (PlayerPrefs.GetInt("SlingshotReticuleUpgrade") == 1)
        {

            UpgradeCount++;
        }


        for (int i = 1; i <= 2; i++)
        {

            if (PlayerPrefs.GetInt("HammerStaminaUpgrade" + i.ToString()) == 1)
            {

                UpgradeCount++;
            }
        }

        if (PlayerPrefs.GetInt("HammerStunUpgrade") == 1)
        {

            UpgradeCount++;
        }

        return UpgradeCount;


    }


    //======================== VOLUME METHODS ===============================
    //player prefs volume calibrator
    public void PlayerVolumesCheckerM()
    {


        //limpia el objt
        GameObject PlayerObjt = null;

        //go get the player so we can change his volumes
        PlayerObjt = PlayerFindingMethod3();



        if (PlayerObjt != null && PlayerObjt.GetComponent<Explore_Movement>())
        {


            // Player sources are set to one tenth of the SFX setting. The player must also have a
            // MultiVolumeSetter, or this line throws.
            float TargetVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume"); //the target volume

            //set its defining var
            PlayerObjt.GetComponent<MultiVolumeSetter>().Voler = TargetVol;

            //cleanup all the audio sources
            List<AudioSource> AdditList = new List<AudioSource>();

            // GetComponentsInChildren already includes the root's own sources, so root sources are
            // set twice with the same value.
            AudioSource[] Shiaco = PlayerObjt.GetComponentsInChildren<AudioSource>();
            AudioSource[] DatList = PlayerObjt.GetComponents<AudioSource>();

            for (int i = 0; i < Shiaco.Length; i++)
            {

                AdditList.Add(Shiaco[i]);

            }

            for (int i = 0; i < DatList.Length; i++)
            {

                AdditList.Add(DatList[i]);

            }

            //scans audios on player objt in the scene
            for (int i = 0; i < AdditList.Count; i++)
            {
                AdditList[i].volume = TargetVol;
            }//end of scan loop
        }





    }


    //gets all the objts in the scene


    public List<GameObject> GetAllObjtsInSceneM()
    {

        List<GameObject> GatheredList = new List<GameObject>();

        //get all the stuff
        //filling
        AddObjtsToListM(ref GatheredList, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]); //dont even ask, just accept it

        return GatheredList;
    }

    //goes for the text dumps
    public void HarvestTextFromObjtsInSceneM()
    {

        //gets all the objs from that scene
        List<GameObject> SourceObjts = GetAllObjtsInSceneM();

        //if theres something, turn it into text format
        if(SourceObjts.Count > 0)
        {

            //scans all game objts
            for (int i = 0; i < SourceObjts.Count; i++)
            {

                if (SourceObjts[i] != null)
                {

                    //last check adds the final thing
                    if (i >= SourceObjts.Count - 1)
                        CommitAssetLocalizationAssetM("Original English", Application.loadedLevelName, SourceObjts[i].GetInstanceID(), SourceObjts[i],true);
                    else
                        CommitAssetLocalizationAssetM("Original English", Application.loadedLevelName, SourceObjts[i].GetInstanceID(), SourceObjts[i],false);

                }


            }

        }

    }

    //commits a dump of text on an asset from a method
    public void CommitAssetLocalizationAssetM(string BuildLanguage, string CurrentScene, int ObjectInstance, GameObject BuildFromObjt,bool ClearEmptyInstances)
    {

        //the folder of the language and the scene
        string AssetDir = "Assets/Language Objects/" + BuildLanguage + "/" + CurrentScene;

        //builds the text holder from the dialogs the object carries
        TextDialogScriptableBuilder Instancer = new TextDialogScriptableBuilder(BuildLanguage, CurrentScene, ObjectInstance, BuildFromObjt);

        //an asset per object, unless its texts are there already
        if (CheckIfNotRecurrentInstanceM(AssetDir, Instancer))
        {
            Directory.CreateDirectory(AssetDir);
            AssetDatabase.CreateAsset(Instancer, AssetDir + "/" + ClearSpecialCharactersFromStringM(BuildFromObjt.name) + " " + ObjectInstance + ".asset");
        }

        //the last object of the scene clears the ones without dialogs
        if (ClearEmptyInstances)
        {
            ClearBlankMinnedTextIntancesM(BuildLanguage, CurrentScene);
        }
    }

    //clears special characters from a string
    public string ClearSpecialCharactersFromStringM(string BaseString)
    {

        string Returner = BaseString;

        // Only these characters are removed, and ñ becomes n.
        Returner = Returner.Replace("(", string.Empty);
        Returner = Returner.Replace(")", string.Empty);
        Returner = Returner.Replace(":", string.Empty);
        Returner = Returner.Replace(";", string.Empty);
        Returner = Returner.Replace("ñ", "n");
        Returner = Returner.Replace("<",string.Empty);
        Returner = Returner.Replace(">", string.Empty);


        return  Returner;

    }


    //clears blank minede text instances
    public void ClearBlankMinnedTextIntancesM(string BuildLanguage, string CurrentScene)
    {

        string AssetDir = "Assets/Language Objects/" + BuildLanguage + "/" + CurrentScene;

        if (Directory.Exists(AssetDir))
        {
            List<string> Assets = ClearOfMetasM(new List<string>(Directory.GetFiles(AssetDir)));

            for (int i = 0; i < Assets.Count; i++)
            {
                //an object with no dialogs to translate leaves no asset
                TextDialogScriptableBuilder Stored = AssetDatabase.LoadAssetAtPath<TextDialogScriptableBuilder>(Assets[i]);
                if (Stored != null && Stored.InstanceDialogs.Count <= 0)
                {
                    AssetDatabase.DeleteAsset(Assets[i]);
                }
            }
        }
    }

    //check if a value is not recurrent
    public bool CheckIfNotRecurrentInstanceM(string CheckDir, TextDialogScriptableBuilder Instancer)
    {

        bool NoDublicates = true;

        //an asset in the folder that already holds the same texts (the scene entered again, the same npc placed twice)
        //makes this instance a duplicate
        if (Directory.Exists(CheckDir))
        {
            List<string> Assets = ClearOfMetasM(new List<string>(Directory.GetFiles(CheckDir)));

            for (int i = 0; i < Assets.Count && NoDublicates; i++)
            {
                TextDialogScriptableBuilder Stored = AssetDatabase.LoadAssetAtPath<TextDialogScriptableBuilder>(Assets[i]);
                if (Stored != null && Stored.SceneName == Instancer.SceneName && Stored.InstanceDialogs.Count == Instancer.InstanceDialogs.Count)
                {
                    bool Same = true;
                    for (int j = 0; j < Stored.InstanceDialogs.Count && Same; j++)
                    {
                        List<DialogActorLocalizationHolder> Olds = Stored.InstanceDialogs[j].Dialogs;
                        List<DialogActorLocalizationHolder> News = Instancer.InstanceDialogs[j].Dialogs;
                        Same = Olds.Count == News.Count;
                        for (int k = 0; k < Olds.Count && Same; k++)
                        {
                            Same = Olds[k].Name == News[k].Name && Olds[k].StringWithSets == News[k].StringWithSets;
                        }
                    }
                    NoDublicates = !Same;
                }
            }
        }

        return NoDublicates;
    }

    //clear of metas
    public List<string> ClearOfMetasM(List<string> OriginalList)
    {

        List<string> Shairu = new List<string>();

        if(OriginalList.Count > 0)
        {
            for (int i = 0; i < OriginalList.Count; i++)
            {
                // Any entry containing ".meta" anywhere is dropped, not only entries that end with
                // it.
                if(!OriginalList[i].Contains(".meta"))
                {
                    Shairu.Add(OriginalList[i]);
                }


            }
        }

        return Shairu;
    }

}
