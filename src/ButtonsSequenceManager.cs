using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using URandom = UnityEngine.Random;

/// <summary>
/// This script handles all the sub-logic that happens during the different instances of the Minigames themselves, as well as overall functions for the minigame itself.
/// </summary>
public class ButtonsSequenceManager : MonoBehaviour
{
    //Variables
        public enum States  //The states to which the gameflow for this minigame will abide to.
        {
            Starting, Playing, Finished, StartCount, Counting, Noner, Done, Muting
        }

        public enum PlayerStates    //The states to which the player will abide to during the gameflow of the minigame.
        {
            Skating, Tricking, PreKating
        }

        public enum Directions  //The directions to which the player will be directed at until it hits 10 consecutive times the prompts, after those 10 hits the player will need to wait until an action button is pressed again to change direction.
        {
            GoingRight, GoingLeft, Idle
        }

        public enum TypeOfHits  //The types of hits that can be performed by the player, each has its own isntance of what is counted as well as acknowledged within the hit window.
        {
            Miss, Baw, Normal, Good, Perfect
        }

        public States CurrState = States.Noner; //Initializes the current state of the minigame to a non-existing value.
        public PlayerStates PrePlayerState = PlayerStates.Tricking; //Initializes the initial state for the player to tricking but through code.
        public float CountingTime = 2.6f;
        public Directions Going;    //Initializies the direction the minigame is going towards (right or left), or if idle in case of when 10 consecutive hits happen to the right or left buttons.
        Directions StartGoing;  //The direction set before the first play, restored on every enable.

        public List<ScoresBuilder> Scorers = new List<ScoresBuilder> ();    //This is the list that stores all of the property scorers at play for this minigame.

        public Transform CameraBaseTrans;   //This is the camera transform for this minigame.

        public float MuteLerpSpeed;
        private float BaseSongVoler;

        public AudioClip Track; //The track playing in this minigame, used to modify the metronome allegro custom functions.
        public float StartTimeWaiter;   //The time to wait before starting the start sequence of the minigame's logic.
        /// <summary>
        /// Each detected beat adds 2 to SongBeats, so the hit share is computed against twice the
        /// number of spawned prompts.
        /// </summary>
        int AddPerBeat = 2;  //The amount to be added to the total beats whenever the Beatter is activated (since it counts for two different metronomes).
        public int HitAmount;   //The amount of hits made.
        public int RequiredHits;    //The amount of hits required, this value is set according to the Allegro tracks list.
        public int AccumulatedTricks;   //The amount of tricks to allow the player to do within the minigame.
        public int SongBeats;
        public int AccumulatedBeats;

        public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder> ();   //The list containing all of the audioclips.

        public List<SongAllegadores>  AllegroTracks = new List<SongAllegadores>   ();//List to be checked to attribute the allegro custom functions for the beatter.

        bool Setted;    //Boolean flag to be checked to determine if the song has started.
        bool ValuesSet; //Boolean flag to be checked to determine if the final scores can be shown.
        bool Jingler;   //Boolean flag to be checked to determine if the jingle has already played.

        public string KeyboardContinueSprite;   //The string name for the keyboard continue sprite
        public string ControlContinueSprite;    //The string name for the controller continue sprite.
        private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();   //Class containing several utility functions that will be used throughout this minigame.
        public GameObject ContinueObjt; //The object containing the Continue sprite (the A button).
        public tk2dSprite ContinueSpritter; //The sprite containing the continue sprite.

        public Component[] Promps;  //The prompts to be spawned.
        public GameObject[] Anchors;    //The anchors that are the spawning points.
        public tk2dSprite[] Spritters;  //The sprites to be faded.
        public tk2dSprite[] Cards;  //The cards for the counting sequence.
        public float[] NoteTimes;   //The timings in which the prompts spawner will happen, each approximating as a beat in the track used.
        public tk2dSpriteAnimator Beater;   //The beater object.
        public float SpawnOffX; //The offset aimed to be checked between the spawned prompt and the anchor.
        public float PreNoteTime;   //The amount of time to wait before playing the track and start the motion within the minigame.
        public string[] PlayerAnims;    //The player's custom animation clips names.
        public float SkatingSpeed;  //The constant skating speed of the player within the minigame.
        GameObject PlayerS; //The player character itself.
        Explore_Movement Explorer;  //The reference to the player's Explore_Movement script.
        tk2dSprite PlayerSpritter;  //The player's spritter component.
        tk2dSpriteAnimator PlayerAmminator; //The player's animator component.
        CapsuleCollider CapCaps;    //The player's capsule collider component.
        public float OriginalHeight;    //The player's original height value.
        public float CapsHeigh; //The player's new height value.
        public float CapsDiff;  //The offset between the set and new height.
        public float JumpSpeed; //The player's jump speed.
        public float[] TrickTimes;  //The array containing the time to wait in between each trick done by the player.
        public AudioClip[] Beeps;   //The beeps before the track has started playing.

        /// <summary>
        /// Animation list:  
        /// 
        /// 0 = Idle.
        /// 1 = Going Left.
        /// 2 = One Footed Spin.
        /// 3 = Front Flip.
        /// 4 = Rotating Flip.
        /// 5 = Going Right.
        /// 6 = Not One Footed Spin.
        /// 7 = Not Front Flip.
        /// 8 = Not Rotating Flip.
        /// </summary>

        Vector3[] ScorersIniPos;    //The initial position of each property scorer.
        public float OffsetsX;
        public Component Textert;   //The text and notification spawner to be used.
        public float[] TextertXs, TextertYs;    //The offsets of the notification spawning.
        public Color[] TextertColors;   //The colours of each notification.
        /// <summary>
        /// Two detectors are used because one can carry only one allegro value: Beatter spawns
        /// prompts and AuxBeatter drives the beater animation.
        /// </summary>
        SpectrumDetektor Beatter, AuxBeatter;   //The components to trnsmit the metronome functionalities IMPORTAINT!!!, since the designed one can only trasmit one allegro value, we emulate it using another object.
        bool BeatAction, BeatAction2;   //Bools to determine if the prompts can be spawned or not.
        float SongStartTime, SongEndTime;
        bool Allegro, StartedRutine, JumpTrick;
        float Allegador;
        bool Volermer;
        public GameObject[] MusicBoxes; //The first object of this list has the mute true functian shifting the values from -80dB to 0dB, the second one doesn't and it is that which is played when the allegro values are present.
        public GameObject OtherSfxBox;
        public AudioClip DrumsSound, NumberSetSound;
        float Fader = 0.01f;    //Alpha fader of the sprites.
        public PlayerStates CurrPlayerState;    //The player's changeable state.
        Character_Follow CameraMan; //Reference to the camera's Character_Follow script.
        public GameObject JuryObjt; //The jury object for the camera to follow on.
        public AudioClip ButtonBadPress, ButtonGoodPress, ButtonPerfectPress;   //The press sounds for each button.
        public AudioClip JingleSound;

        void OnEnable ()
        {
            if (CameraMan == null)  //Check if the Character_Follow component is set or not.
            {
                ContinueSpritter = ContinueObjt.GetComponent<tk2dSprite>(); //Set the spritter of the continue sprite.
                CameraMan =  GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow> ();    //Set the Character_Follow component.
                StartGoing = Going; //Store the starting direction.
            }

            ContinueObjt.SetActive (false); //Dactivate the continue object.

            MusicBoxes [0].GetComponent<SpectrumDetektor> ().enabled = true;    //Enable the beatter's SpectrumDetector component.
            Beatter = MusicBoxes [0].GetComponent<SpectrumDetektor> (); //Set the base beatter.

            MusicBoxes [1].GetComponent<SpectrumDetektor> ().enabled = true;    //Enable the auxiliary beatter's SpectrumDetector component.
            AuxBeatter = MusicBoxes [1].GetComponent<SpectrumDetektor> ();  //Set the auxiliary beatter.


            Beatter.ComplexCompuation = true;   //Activate the complexed computation.
            AuxBeatter.ComplexCompuation = true;    //Activate the complexed computation.


            BeatAction = false; //Set the boolean to false.

            Going = StartGoing; //Restore the starting direction.
            SongBeats = 0;  //Reset the song beats.
            AccumulatedBeats = 0;   //Reset the accumulated beats.
            HitAmount = 0;  //Reset the hit amount.
            AccumulatedTricks = 0;  //Reset the accumulated tricks.

            Setted = false; //Set the boolean to false.
            ValuesSet = false;  //Set the boolean to false.

            StartedRutine = false;  //Set the boolean to false.

            BlankerMethod (0);  //Utility function to pass the alpha to the Spritters array.

            // Runs after Beatter is assigned just above, since CheckForAllegro writes into it.
            CheckForAllegro (); //Method to check for the Allegro track to apply the custom allegro functions at play.

            CurrState = States.Noner;   //Set the minigame to the non-existent state.

            for (int a = 0; a < Promps.Length; a++) //Iteration through the prompts array.
            {
                ObjectPool.CreatePool (Promps [a]); //Create the prompts pool.
            }

            // Starting positions are stored once per enable so each score text can be put back at
            // its own place.
            ScorersIniPos = new Vector3 [Scorers.Count];    //Initializes the vector 3 array.

            for (int a = 0; a < ScorersIniPos.Length; a++)  //Iteration through the array.
            {
                ScorersIniPos [a] = Scorers [a].TextObject.transform.position;  //Set the filler.
            }

            Jingler = false;    //Set the boolean to false.

            ObjectPool.CreatePool (Textert);    //Set the notification spawner pool.

            // The state stays Noner, which has no case, until StartTimeWaiter seconds pass.
            StartCoroutine (StartWait ());  //Initiate the wiaiting rutine to commence the start of the minigame.
        }

        #region function for start delay
        IEnumerator StartWait ()
        {
            yield return new WaitForSeconds (StartTimeWaiter);  //Wait the set time in seconds.

            CurrState = States.Starting;    //Set the current minigame's state to the starting state.
        }
        #endregion function for start delay

        void Update ()
        {
            OverManagerMethod (); //Function that rules out the actions of the states.
        }

        #region State management o- o- o- o- o-
        void OverManagerMethod ()    //Function that rules out the actions of the states.
        {
            // Nothing runs in any state until the player is found, so a state change waits for the
            // player to exist.
            if (PlayerS == null)    //Check if the player object is set or not.
            {
                PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);   //Set the player object.
            }
            else    //Once the player object is set...
            {
                if (Explorer == null)   //Check of the player's Explore_Movement script is set or not.
                {
                    Explorer = PlayerS.GetComponent<Explore_Movement> ();   //Set the player's Explore_Movement script.
                }

                if (PlayerSpritter == null) //Check if the player's spritter component is set or not.
                {
                    PlayerSpritter = PlayerS.GetComponent<tk2dSprite> ();   //Set the player's spritter component.   
                }

                if (PlayerAmminator == null)    //Check if the player's animator is set or not.
                {
                    PlayerAmminator = PlayerS.GetComponent<tk2dSpriteAnimator> ();  //Set the player's animator component.
                }

                // CapCaps doubles as the flag for this one-time setup, so the height is grown only
                // once per player object.
                if (CapCaps == null)    //Check if the player's capsule component is set or not.
                {
                    OriginalHeight = PlayerS.GetComponent<CapsuleCollider> ().height;   //Set the original height.
                    // The collider is grown by 0.03 once and that height becomes the baseline
                    // CapsHeigh, which StartingMethod restores on every later start.
                    PlayerS.GetComponent<CapsuleCollider> ().height += 0.03f;   //Modify the component by adding a thin layer of height to be played out with.
                
                    CapsHeigh = PlayerS.GetComponent<CapsuleCollider> ().height;    //Set the new height

                    CapCaps = PlayerS.GetComponent<CapsuleCollider> ();    //Set the player's capsule component.
                }

                switch (CurrState)  //Switch through the states.
                {
                    case States.Starting:   //Starting state...
                    StartingMethod ();  //Method with logic for the start of the minigame.
                    break;

                    case States.Playing:    //Playing state...
                    PlayingMethod ();   //Method with logic for the minigame itself.
                    break;

                    case States.Muting: //Muting state...
                    MutingM ();
                    break;

                    case States.Finished:   //Finished state...
                    FinisherMethod ();  //Method with logic for the end of the minigame.
                    break;

                    case States.StartCount: //StartCount state...
                    PapersStarter ();
                    break;

                    case States.Counting:   //Counting state...
                    CounterMethod ();
                    break;
                }
            }
        }

        void CounterMethod ()
        {
            // Until WaitToSetVals flips ValuesSet, every frame writes a new random 1.0 to 10.0
            // into each scorer as a slot-machine effect.
            if (!ValuesSet) //Check if the values are set or not.
            {
                for (int a = 0; a < Scorers.Count; a++) //Iteration through the list.
                {
                    Trackingtong.PlayLoopedOnSpecific (PlayerS.GetComponent<AudioSource> (), AuClips [4].Clip);

                    float RandomFill = UnityEngine.Random.Range(1f, 10f);   //Get a random value (for the sake of visual flavor).
                    RandomFill = (float) Math.Round (RandomFill, 1);    //Round it to one number post decimal.

                    Scorers [a].TextFill = RandomFill.ToString ();   //Fill with the random value.
                    Scorers [a].Texters.text = Scorers [a].TextFill;    //Fill it in with the text.
                }
            }
            else    //Once the values are set...
            {
                Trackingtong.AuSourceStopper (Explorer.AuSource2);  //Stop the bass.
                Trackingtong.AuSourceStopper (PlayerS.GetComponent<AudioSource>()); //Stop the player's skate.
            
                Trackingtong.PlayOneShotOnSecondary (NumberSetSound);   //Play the number set clip.

                for (int a = 0; a < Scorers.Count; a++) //Iteration through the list.
                {
                    Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [5].Clip); //Play the number arrangement.

                    Scorers [a].TextFill = Scorers [a].ValueHolder.ToString ();   //Fill with the set value.
                    Scorers [a].Texters.text = Scorers [a].TextFill;    //Fill it in with the text.

                    #region correction for the text localization o- o- o-
                    // Any value other than exactly 10 ends up at the initial position, so only a
                    // score of 10 keeps whatever position the text object already has.
                    if (Scorers [a].ValueHolder == 1 || Scorers [a].ValueHolder == 2 || Scorers [a].ValueHolder == 3 || Scorers [a].ValueHolder == 4 || Scorers [a].ValueHolder == 5 || Scorers [a].ValueHolder == 6 || Scorers [a].ValueHolder == 7 || Scorers [a].ValueHolder == 8 || Scorers [a].ValueHolder == 9)    //Check if the value is only one number or not to input some offset.
                    {
                        Scorers [a].TextObject.transform.position = new Vector3 (ScorersIniPos [a].x, ScorersIniPos [a].y, ScorersIniPos [a].z);
                    }
                    else if (Scorers [a].ValueHolder == 10) //Check if the value is 10.
                    {
                        //Do nothing.
                    }
                    else
                    {
                        Scorers [a].TextObject.transform.position = new Vector3 (ScorersIniPos [a].x, ScorersIniPos [a].y, ScorersIniPos [a].z);
                    }
                    #endregion correction for the text localization o- o- o-

                    // Reads Scorers 0, 1 and 2 directly, so this needs at least three scorers. The
                    // average of the three picks the bad or good crowd clip, with 5 as the
                    // threshold.
                    if ((Scorers [0].ValueHolder + Scorers [1].ValueHolder + Scorers [2].ValueHolder) / 3 < 5) //Check if the value is below 5 or not.
                    {
                        Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [6].Clip); //Play the bad review and noise clip.
                    }
                    else    //Above or equal...
                    {
                        Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [7].Clip); //Play the good review and cheering noise.
                    }
                }

                ContinueObjt.SetActive (true);  //activate the continue object.

                switch (Trackingtong.CheckIfControllerConnectedM ())    //Check if the controller is connected or not.
                {
                    case Explore_Movement.InputType.MouseAndKey:    //Not connected...
                    ContinueSpritter.SetSprite (KeyboardContinueSprite);    //set onto the spritter the keyboard's sprite.
                    break;

                    case Explore_Movement.InputType.PcController:   //Connected...
                    ContinueSpritter.SetSprite (ControlContinueSprite); //Set onto the spritter the controller sprite.
                    break;
                }

                // Done has no case in the state switch, so from here the manager does nothing more
                // each frame.
                CurrState = States.Done;    //Change state.
            }
        }

        void PapersStarter ()
        {
            // The last card is taken as the marker for the whole fade, because every card gets the
            // same step each frame.
            if (Cards [Cards.Length - 1].color.a < 1)   //Check if the cards didnt finish fading-in.
            {
                for (int a = 0; a < Cards.Length; a++)  //Iteration.
                {
                    // Color takes components in 0 to 1, so 255 clamps to full white; only the
                    // alpha changes here.
                    Cards [a].color = new Color (255, 255, 255, Cards [a].color.a + Fader); //Fade-in the cards.
                }
            }
            else if (Scorers [Scorers.Count - 1].Texters.color.a < 1)   //Check if the last scorer is finished fading-in.
            {
                for (int a = 0; a < Scorers.Count; a++) //Iteration
                {
                    Scorers [a].Texters.color = new Color (0, 0, 0, Scorers [a].Texters.color.a + Fader);   //Fade-in the scorers texts.
                }
            }
            else    //Once they finish fading in...
            {
                // The drums loop until CounterMethod stops AuSource2 once ValuesSet turns true.
                Trackingtong.PlayLoopedOnSpecific (Explorer.AuSource2, DrumsSound); //Play the drums sounds through the secondary aud source of the player, incuyded in its Explorer script.

                // The scores cycle through random filler values for CountingTime seconds, then the
                // real values show. Example: with 2.6 the drum roll lasts about 2.6 seconds.
                StartCoroutine (WaitToSetVals ());  //Start the waiting to set the calculation rutine.

                CurrState = States.Counting;    //Change state.
            }
        }

        IEnumerator WaitToSetVals ()
        {
            yield return new WaitForSeconds (CountingTime); //Wait the set couting time in seconds.
        
            ValuesSet = true;   //Set to the value to true.
        }

        void ScoresFillerMethod ()   //Fill the scores according to the arbitrary equation.
        {
            float ForPercentager = PercentageMethod ();   //Call the percentage method.

            for (int a = 0; a < Scorers.Count; a++) //Iteration through the list.
            {
                // The ratio scaled by a random 0.9 to 1.1 gives each judge a slightly different
                // score from the same hit share. Example: 7.4 can become anything from 6.66 to
                // 8.14 before clamping and rounding.
                Scorers [a].ValueHolder = ForPercentager * UnityEngine.Random.Range(0.9f, 1.1f); //Set the value with a random element factor.
            
                #region over and sub state control o- o- o-
                // Clamp keeps every displayed score within 1 to 10, even when the hit share is
                // zero or the random factor pushes it past 10.
                if (Scorers [a].ValueHolder < 1)    //Check if it is below 1.
                {
                    Scorers [a].ValueHolder = 1;    //Set it up to 1.
                }
                else if (Scorers [a].ValueHolder > 10)  //Or, if it is higher than 10.
                {
                    Scorers [a].ValueHolder = 10;   //Set it to 10.
                }
                #endregion over and sub state control o- o- o-

                double Converter = Scorers [a].ValueHolder; //Convert the valuirs to a double.
                Scorers [a].ValueHolder = (float) Math.Round (Converter, 1);    //Round it to one number post decimal.
            }
        }

        float PercentageMethod ()
        {
            // AccumulatedBeats * 100 / SongBeats is integer arithmetic, so the fraction is
            // truncated before the float is assigned. Example: 37 of 50 beats gives 3700 / 50 =
            // 74, then 7.4 after the divide by 10. SongBeats of 0 throws a divide-by-zero here, so
            // at least one beat must have spawned before the song ends.
            float DifferentialA = AccumulatedBeats * 100 / SongBeats; //Gain the fulfilled percentage of the accumulated beats over the total beats with a 100 scale.
            DifferentialA /= 10;    //Reduce the beats to an allowed ceiling of 10.
        
            double Converter = DifferentialA;   //Convert the direfential to a double.
            DifferentialA = (float) Math.Round (Converter, 1);  //Round it to one number post decimal.

            return DifferentialA;   //Return the value.
        }

        void FinisherMethod ()   //Logic for the end of the minigame.
        {
            if (Spritters [Spritters.Length - 1].color.a > 0)   //Check of the last spritter (the fade out) isnt finished.
            {
                for (int a = 0; a < Spritters.Length; a++)  //Iteration of the fade outs.
                {
                    // Every spritter takes the alpha of Spritters[0] minus Fader, so they all stay
                    // in step; the check reads the last spritter, and the two only agree while all
                    // share one alpha.
                    Spritters [a].color = new Color (255, 255, 255, Spritters [0].color.a - Fader);   //Fade out each spritter.
                }
            }
            else    //Once they finish fading out...
            {
                // Forces alpha to exactly 0, since repeated subtraction can undershoot below zero.
                BlankerMethod (0);  //Set the spritters to empty.

                CameraMan.OtherToFollow = JuryObjt; //Set as the object for the camera to follow the jury object.
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther; //Set the state to follow the designated camera for this minigame.

                // The camera has been handed over to the jury, so the score cards can start fading
                // in.
                CurrState = States.StartCount;  //Change the state.
            }
        }

        void MutingM ()
        {
            // Lerp by a fixed fraction each frame, so the volume approaches 0 exponentially and
            // depends on the frame rate; MuteLerpSpeed should stay between 0 and 1.
            MusicBoxes [1].GetComponent<AudioSource> ().volume = Mathf.Lerp (MusicBoxes [1].GetComponent<AudioSource> ().volume, 0, MuteLerpSpeed);   //Lerp the volume with the mute-default volume.

            // An exponential lerp never reaches 0, so once the volume drops under MuteLerpSpeed it
            // is snapped to 0 and the source stopped.
            if (MusicBoxes [1].GetComponent<AudioSource> ().volume <= MuteLerpSpeed)    //Check if the audio source volume is the same or below the set value of the mute lerp speed.
            {
                MusicBoxes [1].GetComponent<AudioSource> ().volume = 0; //Set the volume to 0.
                MusicBoxes [1].GetComponent<AudioSource> ().Stop(); //Stop the source.
                MusicBoxes [1].GetComponent<AudioSource> ().loop = false;   //Set the loop to false.

                CurrState = States.Finished;    //Change the state.
            }
            else if (MusicBoxes [1].GetComponent<AudioSource> ().volume > 0.5f)    //Check if the volume is above .5 or not.
            {
                Jingler = false;    //Reset the bool.
            }
            else    //If not...
            {
                if (!Jingler)   //Check of the jingle has already played or not.
                {
                    Trackingtong.PlayOneShotOnSecondary (JingleSound);  //Play the jingle. 

                    Jingler = true; //Set the bool to true.
                }
            }
        }

        /// <summary>
        /// With beeps set, plays two of the first beep and then the second one a second apart
        /// before the track; without beeps, waits one second and plays a clip instead.
        /// </summary>
        IEnumerator WaitToset ()
        {
            if (Beeps.Length > 0)
            {
                Trackingtong.PlayOneShotOnSecondary (Beeps [0]);    //Play the first beep.

                yield return new WaitForSeconds (1f);   //Wait for a second.

                 Trackingtong.PlayOneShotOnSecondary (Beeps [0]);   //Play the first beep.

                yield return new WaitForSeconds (1f);   //Wait for a second.
                
                Trackingtong.PlayOneShotOnSecondary (Beeps [1]);   //Play the second beep.

                MusicBoxes [0].GetComponent<AudioSource> ().clip = Track;   //Set the Beatter's SpectrumDetektor player clip.
                MusicBoxes [1].GetComponent<AudioSource> ().clip = Track;   //Set the Metronome clip

                // Only MusicBoxes[1] is heard; it starts PreNoteTime later than MusicBoxes[0],
                // whose muted copy drives the prompt beats, so prompts spawn PreNoteTime ahead of
                // the audible beat.
                MusicBoxes [1].GetComponent<AudioSource> ().PlayDelayed (PreNoteTime); //Play the Metronome track with some delay.

                // SongEndTime is measured from the audible start, so the playing phase lasts
                // PreNoteTime plus the track length after this point.
                SongStartTime = Time.time + PreNoteTime;    //Set the song's starttime.
                SongEndTime = SongStartTime + Track.length; //Set the song's ending time.

                MusicBoxes [0].GetComponent<AudioSource> ().mute = true;   //Mute the SpectrumDetektor playing track.
                MusicBoxes [0].GetComponent<AudioSource> ().Play ();    //Play the track on the player.

                PlayerAmminator.Play (PlayerAnims [1]); //Plya the player's going right sequence.

                // Set last, so PlayingMethod only runs the game logic once the start and end times
                // exist.
                Setted = true;  //Set the boolean to true.
            }
            else
            {
            yield return new WaitForSeconds (1f);   //Wait for a second.

            MusicBoxes [0].GetComponent<AudioSource> ().clip = Track;   //Set the Beatter's SpectrumDetektor player clip.
            MusicBoxes [1].GetComponent<AudioSource> ().clip = Track;   //Set the Metronome clip

            MusicBoxes [1].GetComponent<AudioSource> ().PlayDelayed (PreNoteTime); //Play the Metronome track with some delay.

            SongStartTime = Time.time + PreNoteTime;    //Set the song's starttime.
            SongEndTime = SongStartTime + Track.length; //Set the song's ending time.

            MusicBoxes [0].GetComponent<AudioSource> ().mute = true;   //Mute the SpectrumDetektor playing track.
            MusicBoxes [0].GetComponent<AudioSource> ().Play ();    //Play the track on the player.

            PlayerAmminator.Play (PlayerAnims [1]); //Plya the player's going right sequence.

            Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips[1].Clip);

            Setted = true;  //Set the boolean to true.
            }
        }

        void PlayingMethod  ()   //Logic for the minigame itself.
        {
            // The flag makes the start coroutine run once, even though PlayingMethod is called
            // every frame.
            if (!StartedRutine) //Check if the rutine has started or not.
            {
                StartCoroutine (WaitToset());   //Start the rutine.

                StartedRutine = true;   //Set the boolean to true.
            }

            if (Setted) //Check if the attunements have beenset or not...
            {
                // Everything in this branch runs each frame until the audible track has played
                // through once.
                if (Time.time < SongEndTime)    //While the song hasnt ended...
                {
                    ActionResetterMethod (); //The main method

                    TrickAccumulatingMethod (); //Method to add up the tricks to happen.

                    MovingMethod ();    //Method to move the player.

                    SkatingControlsMethod ();   //Method to assign the player the skating positions and controls.

                    TrickPerformerMethod (); //The method to perform the tricks.

                    // Loop is turned on only after the song is underway; MutingM turns it off
                    // again after the fade.
                    if (!MusicBoxes [1].GetComponent<AudioSource> ().loop)   //Check if the louping variable is set or not.
                    {
                        MusicBoxes [1].GetComponent<AudioSource> ().loop = true;    //Set the data to loop.
                    }
                }
                else    //Once the last track ended playing...
                {
                    MovingMethod2   ();   //Method to stop the player's accelerating method.

                    // Waits until the idle clip is not already playing and no trick is in progress
                    // before wrapping up.
                    if (!PlayerAmminator.IsPlaying (PlayerAnims [0]))
                    {
                    if (CurrPlayerState == PlayerStates.Skating)
                    {
                        // A jump trick may still be in the air, so the wrap-up waits for the short
                        // downward linecast to hit ground.
                        if (!JumpTrick)
                        {
                            Trackingtong.AuSourceStopper (OtherSfxBox.GetComponent<AudioSource> ());

                            Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [3].Clip); //Play the confirmation sound.

                            // Stops any pending WaitToTrick so no trick fires after the song,
                            // along with any other coroutine on this object.
                            StopAllCoroutines (); //Stop all other coroutines
                            Beater.Stop ();   //Stop the beater.

                            Beater.gameObject.GetComponent<tk2dSprite> ().SetSprite ("Beat 14");    //Set the sprite for the beater as default.

                            PlayerAmminator.Play (PlayerAnims [0]); //Play the middle bob for the player.

                            // Scores are fixed now, before the mute and the jury sequence, so the
                            // later random display has real values to reveal.
                            ScoresFillerMethod ();  //Set the values of the scorers.

                            Going = Directions.Idle;    //Set the drection as idle.

                            CurrState = States.Muting;    //Change the state.
                        }else
                        {
                            Vector3 PlayerRay = PlayerS.transform.position;
                            if (Physics.Linecast(PlayerRay, PlayerRay + Vector3.down * .13f ) )
                            {
                                Trackingtong.AuSourceStopper (OtherSfxBox.GetComponent<AudioSource> ());

                                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [3].Clip); //Play the confirmation sound.

                                StopAllCoroutines (); //Stop all other coroutines
                                Beater.Stop ();   //Stop the beater.

                                Beater.gameObject.GetComponent<tk2dSprite> ().SetSprite ("Beat 14");    //Set the sprite for the beater as default.

                                PlayerAmminator.Play (PlayerAnims [0]); //Play the middle bob for the player.

                                ScoresFillerMethod ();  //Set the values of the scorers.

                                Going = Directions.Idle;    //Set the drection as idle.

                                CurrState = States.Muting;    //Change the state.
                            }
                            
                        }
                    }
                    }
                }
            }
        }

        void TrickPerformerMethod ()    //Method to shutok the tricks and boost the player to perform them.
        {
            switch (CurrPlayerState)    //Switch through the player's states.
            {
                case PlayerStates.Skating:   //Skating state...
                // A trick is scheduled only if one is earned, at least 1.5 seconds of song remain,
                // and none is already scheduled; PrePlayerState set to Skating blocks a second
                // schedule until the trick runs.
                if (AccumulatedTricks > 0 && Time.time < SongEndTime - 1.5f && PrePlayerState != PlayerStates.Skating)   //Check if there are tricks to happen or not.
                {
                    // TrickTimes needs at least two entries, giving the minimum and maximum delay
                    // in seconds.
                    StartCoroutine (WaitToTrick (URandom.Range (TrickTimes [0], TrickTimes [1])));
                    PrePlayerState = PlayerStates.Skating;  //Set the current state.
                }
                break;
            }
        }

        IEnumerator WaitToTrick (float TempTime)    //Wait automatically calculated to perform said trick.
        {
            yield return new WaitForSeconds (TempTime); //wait it in seconds.

            CurrPlayerState = PlayerStates.Tricking;    //Change the player's state.

            // Six equal buckets of 1000 pick one of six tricks; even cases are jump tricks, odd
            // ones are ground variants.
            int Chooser = RandomizerMethod (6, 0, 6000, 0); //Randomize the trick to be played.

            switch (Chooser)    //Switch through the possibilites.
            {
                case 0:
                PlayerAmminator.Play (PlayerAnims [2]); //Play the trick.

                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [0].Clip); //Play the confirming trick clip.

                JumpTrick = true;   //Set the boolean to true.   
                break;

                case 1:
                PlayerAmminator.Play (PlayerAnims [5]); //Play the trick.

                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [1].Clip); //Play the confirming trick clip.

                JumpTrick = false;   //Set the boolean to false.   
                break;

                case 2:
                PlayerAmminator.Play (PlayerAnims [3]); //Play the trick.
            
                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [0].Clip); //Play the confirming trick clip.

                JumpTrick = true;   //Set the boolean to true.   
                break;

                case 3:
                PlayerAmminator.Play (PlayerAnims [6]); //Play the trick.

                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [1].Clip); //Play the confirming trick clip.

                JumpTrick = false;   //Set the boolean to false.   
                break;

                case 4:
                PlayerAmminator.Play (PlayerAnims [4]); //Play the trick.
            
                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [0].Clip); //Play the confirming trick clip.

                JumpTrick = true;   //Set the boolean to true.   
                break;

                case 5:
                PlayerAmminator.Play (PlayerAnims [7]); //Play the trick.

                Trackingtong.Testtem (PlayerS.GetComponent<AudioSource> (), AuClips [1].Clip); //Play the confirming trick clip.

                JumpTrick = false;   //Set the boolean to false.   
                break;
            }

            // Spends one earned trick; the count can keep growing while a trick is pending, so
            // several may be queued.
            AccumulatedTricks--;    //Subtract the accumulated tricks

            // Resetting to Tricking lets the next trick be scheduled after the player is back to
            // Skating.
            PrePlayerState = PlayerStates.Tricking; //Set the new previous state.
        }

        void SkatingControlsMethod  ()   //Method to commandeer the player with the skating state and controls.
        {
            SkatingAudioM ();

            switch (CurrPlayerState)    //Switch through the player's state.
            {
                case PlayerStates.Skating:  //Skating state...

                switch (Going)  //Switch through the player's orientation.
                {
                    case Directions.GoingRight: //Going right state...

                    if (Input.GetButtonDown ("joystick button 4"))   //Check if the key/button to revert the going direction is pressed or not.
                    {
                        Going = Directions.GoingLeft;   //Set to the opposite direction.
                        InverseSpritteMethod ();    //Flip x the sprite.
                    }

                    if (Input.GetKeyDown (KeyCode.Space))   //Check if the key/button to revert the going direction is pressed or not.
                    {
                        Going = Directions.GoingLeft;   //Set to the opposite direction.
                        InverseSpritteMethod ();    //Flip x the sprite.
                    }
                    break;

                    case Directions.GoingLeft:  //Going left state...

                    if (Input.GetButtonDown ("joystick button 5"))   //Check if the key/button to revert the going direction is pressed or not.
                    {
                        Going = Directions.GoingRight;   //Set to the opposite direction.
                        InverseSpritteMethod ();    //Flip x the sprite.
                    }

                    if (Input.GetKeyDown (KeyCode.Space))   //Check if the key/button to revert the going direction is pressed or not.
                    {
                        Going = Directions.GoingRight;   //Set to the opposite direction.
                        InverseSpritteMethod ();    //Flip x the sprite.
                    }
                    break;
                }
                break;

                case PlayerStates.Tricking:  //Tricking state...
                    // Assigned every tricking frame; since it is a plain assignment the handler is
                    // not stacked.
                    PlayerAmminator.AnimationCompleted = TrickAminCompleted;   //Set the event to reset the player onto a compatible mode.
                    switch (Going)  //Switch through the player's orientation.
                    {
                        case Directions.GoingRight: //Going right state...
                        // Direction changes are ignored during a jump trick so the flip does not
                        // happen mid-air.
                        if (Input.GetButtonDown ("joystick button 4") && !JumpTrick)   //Check if the key/button to revert the going direction is pressed or not.
                        {
                            Going = Directions.GoingLeft;   //Set to the opposite direction.
                            InverseSpritteMethod ();    //Flip x the sprite.
                        }

                        if (Input.GetKeyDown (KeyCode.Space)&& !JumpTrick)   //Check if the key/button to revert the going direction is pressed or not.
                        {
                            Going = Directions.GoingLeft;   //Set to the opposite direction.
                            InverseSpritteMethod ();    //Flip x the sprite.
                        }
                        break;

                        case Directions.GoingLeft:  //Going left state...

                        if (Input.GetButtonDown ("joystick button 5") && !JumpTrick)   //Check if the key/button to revert the going direction is pressed or not.
                        {
                            Going = Directions.GoingRight;   //Set to the opposite direction.
                            InverseSpritteMethod ();    //Flip x the sprite.
                        }

                        if (Input.GetKeyDown (KeyCode.Space)&& !JumpTrick)   //Check if the key/button to revert the going direction is pressed or not.
                        {
                            Going = Directions.GoingRight;   //Set to the opposite direction.
                            InverseSpritteMethod ();    //Flip x the sprite.
                        }
                        break;
                    }
                break;
            }
        }

        void SkatingAudioM ()
        {
            OtherSfxBox.transform.position = PlayerS.transform.position;

            // The sliding loop plays only during the ground skating clips; during jump tricks it
            // stops.
            if (PlayerAmminator.IsPlaying (PlayerAnims [1]) || PlayerAmminator.IsPlaying (PlayerAnims [5]) || PlayerAmminator.IsPlaying (PlayerAnims [6]) || PlayerAmminator.IsPlaying (PlayerAnims [7]))
            {
                Trackingtong.PlayLoopedOnSpecific (OtherSfxBox.GetComponent<AudioSource> (), AuClips [2].Clip); //Play the sliding noise while the player is not in a tricking animation.
            }
            else
            {
                Trackingtong.AuSourceStopper (OtherSfxBox.GetComponent<AudioSource> ());    //Stop the sound.
            }
        }

        /// <summary>
        /// Also fires when any other clip finishes while the handler is set, and always returns the
        /// player to Skating.
        /// </summary>
        void TrickAminCompleted (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)   //Method to stipulate the event that happens once the animator has completed.
        {
            if (!JumpTrick) //Check if it a jump trick or not..
            {
                PlayerAmminator.Play (PlayerAnims [1]); //Play the skating animation going right.
            }
            else if (JumpTrick) //Else, if its an actual jump trick...
            {
                // After a jump trick the skater lands either facing the same way or flipped, with
                // even odds.
                switch (RandomizerMethod (2, 0, 6000, 0))   //Randomize the follow ups of the jump tricks.
                {
                    case 0:
                    PlayerAmminator.Play (PlayerAnims [1]); //Play the skating animation going right.
                    break;

                    case 1:
                    // This flip changes the sprite but not Going, so the sprite can face against
                    // the travel direction.
                    PlayerSpritter.FlipX = !PlayerSpritter.FlipX;   //Flip the player following the landing.
                    PlayerAmminator.Play (PlayerAnims [1]); //Play the skating animation going right.
                    break;
                }
            }

            CurrPlayerState = PlayerStates.Skating; //Set the player's state to skating again.
        }

        void InverseSpritteMethod   ()   //Method that flipx the sprite.
        {
            PlayerSpritter.FlipX = !PlayerSpritter.FlipX;
        }

        public void TextSpawnerMethod   (TypeOfHits Type)   //Method for the notifications.
        {
            TextMesh Texting = Textert.GetComponent<TextMesh>();    //Get the Text component.

            tk2dSprite Spritting = Textert.GetComponent<tk2dSprite>();  //Get the Spritter.

            switch (Type)   //Switch through the different types of notifications to be shown.
            {
                case TypeOfHits.Miss:   //Miss notification...
                Texting.color = TextertColors[0];   //Set the designated colour.
                Texting.text = "Miss";  //Set the text.
                Spritting.SetSprite ("miss");   //Set the sprite.
                break;

                case TypeOfHits.Baw:    //Boo notification...
                Texting.color = TextertColors[1];   //Set the designated colour.
                Texting.text = "Boo";   //Set the text.
                Spritting.SetSprite ("boo");    //Set the sprite.
                break;

                case TypeOfHits.Normal: //Normal notification...
                Trackingtong.PlayOneShotOnSecondary (ButtonGoodPress);  //Play the button press noise.
                Texting.color = TextertColors[2];   //Set the designated colour.
                Texting.text = "Normal";    //Set the text.
                Spritting.SetSprite ("normal"); //Set the sprite.
                break;

                case TypeOfHits.Good:   //Good notification...
                Trackingtong.PlayOneShotOnSecondary (ButtonGoodPress);  //Play the button press noise.
                Texting.color = TextertColors[3];   //Set the designated colour.
                Texting.text = "Good";  //Set the text.
                Spritting.SetSprite ("good");   //Set the sprite.
                break;

                case TypeOfHits.Perfect:    //Perfect notification...
                Trackingtong.PlayOneShotOnSecondary (ButtonPerfectPress);   //Play the buttom press noise.
                Texting.color = TextertColors[4];   //Set the designated colour.
                Texting.text = "Perfect";   //Set the text.
                Spritting.SetSprite ("perfect");    //Set the sprite.
                break;
            }

            // Notifications spawn around the camera within plus or minus the first X and Y
            // offsets; only index 0 of the offset arrays is used.
            ObjectPool.Spawn (Textert, new Vector3 (CameraBaseTrans.position.x + URandom.Range (-TextertXs [0], TextertXs [0]), CameraBaseTrans.position.y + URandom.Range (-TextertYs [0], TextertYs [0]), transform.position.z));   //Spawn the notification.
        }


        /// <summary>
        /// Same as the other overload, but the Sounds flag lets the caller mute the hit sounds;
        /// Miss and Boo never play a sound.
        /// </summary>
        public void TextSpawnerMethod   (TypeOfHits Type, bool Sounds)   //Method for the notifications.
        {
            TextMesh Texting = Textert.GetComponent<TextMesh>();    //Get the Text component.

            tk2dSprite Spritting = Textert.GetComponent<tk2dSprite>();  //Get the Spritter.

            switch (Type)   //Switch through the different types of notifications to be shown.
            {
                case TypeOfHits.Miss:   //Miss notification...
                Texting.color = TextertColors[0];   //Set the designated colour.
                Texting.text = "Miss";  //Set the text.
                Spritting.SetSprite ("miss");   //Set the sprite.
                break;

                case TypeOfHits.Baw:    //Boo notification...
                Texting.color = TextertColors[1];   //Set the designated colour.
                Texting.text = "Boo";   //Set the text.
                Spritting.SetSprite ("boo");    //Set the sprite.
                break;

                case TypeOfHits.Normal: //Normal notification...
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary (ButtonGoodPress);  //Play the button press noise.
                }
                
                Texting.color = TextertColors[2];   //Set the designated colour.
                Texting.text = "Normal";    //Set the text.
                Spritting.SetSprite ("normal"); //Set the sprite.
                break;

                case TypeOfHits.Good:   //Good notification...
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary (ButtonGoodPress);  //Play the button press noise.
                }
                Texting.color = TextertColors[3];   //Set the designated colour.
                Texting.text = "Good";  //Set the text.
                Spritting.SetSprite ("good");   //Set the sprite.
                break;

                case TypeOfHits.Perfect:    //Perfect notification...
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary (ButtonPerfectPress);   //Play the buttom press noise.
                }
                Texting.color = TextertColors[4];   //Set the designated colour.
                Texting.text = "Perfect";   //Set the text.
                Spritting.SetSprite ("perfect");    //Set the sprite.
                break;
            }

            ObjectPool.Spawn (Textert, new Vector3 (CameraBaseTrans.position.x + URandom.Range (-TextertXs [0], TextertXs [0]), CameraBaseTrans.position.y + URandom.Range (-TextertYs [0], TextertYs [0]), transform.position.z));   //Spawn the notification.
        }

        void MovingMethod   ()   //Moving method for the player.
        {
            switch (Going)  //Switch through the moving directions
            {
                case Directions.GoingRight: //Going right..
                    // While a jump sprite shows, the skater moves at 70% speed and the collider
                    // grows by CapsDiff to clear the rough area. Example: with SkatingSpeed 4 the
                    // jump speed is 2.8.
                    if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")   //Check if the player's current sprite is that of e ajumping one or not.
                    {
                        SpeedSetterMethod (SkatingSpeed * .7f);

                        CapsHandlerMethod (CapsHeigh + CapsDiff);   //Add to the capsule height to have it jump the problematic area.
                    }
                    else    //If its not the jumping animation..
                    {
                        SpeedSetterMethod (SkatingSpeed);

                        CapsHandlerMethod (CapsHeigh);  //Set to the default height.
                    }
                break;

                case Directions.GoingLeft:  //Going left...
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")   //Check if the player's current sprite is that of e ajumping one or not.
                    {
                        SpeedSetterMethod (-SkatingSpeed * .7f);

                        CapsHandlerMethod (CapsHeigh + CapsDiff);   //Add to the capsule height to have it jump the problematic area.
                    }
                    else    //If its not the jumping animation.
                    {
                        SpeedSetterMethod (-SkatingSpeed);

                        CapsHandlerMethod (CapsHeigh);  //Back to the default height.
                    }
                break;
            }
        }

        /// <summary>
        /// Used after the song ends: speed goes to zero in either direction while the collider
        /// height still follows the jump sprites.
        /// </summary>
        void MovingMethod2   ()   //Moving method for the player.
        {
            switch (Going)  //Switch through the moving directions
            {
                case Directions.GoingRight: //Going right..
                    if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")   //Check if the player's current sprite is that of e ajumping one or not.
                    {
                        SpeedSetterMethod (0);   //Stop the velocity and all other values.

                        CapsHandlerMethod (CapsHeigh + CapsDiff);   //Add to the capsule height to have it jump the problematic area.
                    }
                    else    //If its not the jumping animation..
                    {
                        SpeedSetterMethod (0);   //Stop the velocity and all other values.

                        CapsHandlerMethod (CapsHeigh);  //Set to the default height.
                    }
                break;

                case Directions.GoingLeft:  //Going left...
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")   //Check if the player's current sprite is that of e ajumping one or not.
                    {
                        SpeedSetterMethod (0);

                        CapsHandlerMethod (CapsHeigh + CapsDiff);   //Add to the capsule height to have it jump the problematic area.
                    }
                    else    //If its not the jumping animation.
                    {
                        SpeedSetterMethod (0);

                        CapsHandlerMethod (CapsHeigh);  //Back to the default height.
                    }
                break;
            }
        }


        void CapsHandlerMethod (float TargetHeight) //Manages lerping the player's collider height to the set one through the methods.
        {
            // Steps the height by JumpSpeed each frame instead of jumping to the target; a step
            // larger than the gap makes it overshoot and oscillate around the target.
            if (CapCaps.height < TargetHeight)
            {
                CapCaps.height += JumpSpeed;
            }
            else if (CapCaps.height > TargetHeight)
            {
                CapCaps.height -= JumpSpeed;
            }
        }

        void SpeedSetterMethod  (float TargetSpeed) //Manages lerping the player's velocity to the set one through the methods.
        {
            // Only sets the movement vector; vertical velocity is kept so gravity and jumps still
            // act.
            if (PlayerS.GetComponent<Rigidbody> ().velocity.x != TargetSpeed)
            {
                Explorer.MovementVector = new Vector3 (TargetSpeed, PlayerS.GetComponent<Rigidbody> ().velocity.y, 0);   //Set the vector.
            }
        }

        void TrickAccumulatingMethod ()  //Method to manage the accumulation of the tricks.
        {
            // Each time RequiredHits hits are reached one trick is earned and the count restarts.
            // Example: with RequiredHits 8, 17 hits give two tricks and leave 1 carried... the
            // remainder is dropped since the counter resets to 0.
            if (HitAmount >= RequiredHits)  //Check of the hit amount is higher or equal to the set required amount.
            {
                AccumulatedTricks++;    //Add to the tricks amount.

                HitAmount = 0;  //Reset the hit amount.
            }
        }
        #endregion State management o- o- o-
    #region Metronome aimed functions for the song's beatings
        /// <summary>
        /// Scales the allegro value from full at the song start down to 0 at the song end. Example:
        /// halfway through, Allegrante is half of Allegador.
        /// </summary>
        void AllegranteManagerMethod()  //Modifies the Base Beatter's allegro speed increment value.
        {
            Beatter.Allegrante = Allegador * Mathf.InverseLerp (SongEndTime, SongStartTime, Time.time);   //Interpolate on the variable.
        }

        void ActionResetterMethod() //Manages the different instances to set the prompts onto the screen and make it grant hits once they become hit by the player character.
        {
            // Beated stays true over several frames, so BeatAction acts as an edge trigger: one
            // prompt per beat, re-armed only once Beated drops.
            if (Beatter.Beated)    //Check if the System has found in the array any bands containing data.
                {
                    if (!BeatAction) //Check if the action is ready to be performed by the methods...
                    {
        
                        // Four equal buckets of 350 choose a prompt; each prompt has its own
                        // anchor offset of -3, -1, 1 or 3 times SpawnOffX.
                        int Randomate = RandomizerMethod (4, 0, 1400, 0);   //Shut a random value between a range of 1400 and divide it into 4 divisions.

                        switch  (Randomate) //Switch throughout th randomizer values...
                        {
                            case 0:
                            SpawnPrompsMethod (Randomate, -3);  //Spawn and set the prompt to the set anchor.
                            break;

                            case 1:
                            SpawnPrompsMethod (Randomate, -1);  //Spawn and set the prompt to the set anchor.
                            break;

                            case 2:
                            SpawnPrompsMethod (Randomate, 1);  //Spawn and set the prompt to the set anchor.
                            break;

                            case 3:
                            SpawnPrompsMethod (Randomate, 3);  //Spawn and set the prompt to the set anchor.
                            break;
                        }

                        // Each beat adds AddPerBeat (2) to the total, so the percentage in
                        // PercentageMethod assumes AccumulatedBeats also grows by two per fully
                        // scored beat.
                        SongBeats += AddPerBeat;    //Modify the song beats value.

                        BeatAction = true;  //Set the actuion to true.
                    }
                }
            else    //If the System has found its intersecting array data to have null data in it...
                {
                    if (BeatAction) //Check if its actupn sstill on or not.
                    BeatAction = false; //Set it off.
                }

            // The second detector only drives the beater animation, giving a second beat pattern
            // the single detector cannot provide.
            if (AuxBeatter.Beated)    //Check if the System has found in the array any bands containing data.
                {
                    if (!BeatAction2) //Check if the action is ready to be performed by the methods...
                    {
                        MakeBeaterPlayMethod    ();   //Method to make the beater be played.

                        BeatAction2 = true; //Set the actuion to true.
                    }
                }
            else    //If the System has found its intersecting array data to have null data in it...
                {
                    if (BeatAction2) //Check if its actupn sstill on or not.
                    BeatAction2 = false; //Set it off.
                }
        }

        void MakeBeaterPlayMethod   ()   //Method to make the beater play on time and accoriging to the assigned rate.
        {
                // Stopping and resetting the sprite first restarts the beater on each beat even
                // when the last cycle has not finished.
                Beater.Stop ();   //Stop any past beats.

                Beater.gameObject.GetComponent<tk2dSprite> ().SetSprite ("Beat 14");    //Set the sprite back to default.

                Beater.Play (); //Play the beats.
        }
        #endregion Metronome aimed functions for the song's beatings
        #region Spawner methods xxxoxxxoxxxoxxx
        void StartingMethod ()  //Starting logic method...
        {
            // Freezes the player's own movement state once at the start and faces the sprite one
            // way before the fade-in begins.
            if (Explorer.Over_State != Explore_Movement.Player_States.LooseLess)
            {
                PlayerS.GetComponent<Rigidbody> ().velocity = Vector3.zero;

                Explorer.Over_State = Explore_Movement.Player_States.LooseLess;

                PlayerAmminator.Play (PlayerAnims [0]);
            PlayerSpritter.FlipX = true;
            }


            // Same lockstep fade as the finish: all spritters copy the first one's alpha plus
            // Fader, and the loop ends once the last one reaches 1.
            if (Spritters [Spritters.Length - 1].color.a < 1)   //Check if the last spritter (set to fade-in) is met or not.
            {
                for (int a = 0; a < Spritters.Length ; a++) //Iteration.
                {
                    Spritters [a].color = new Color (255, 255, 255, Spritters [0].color.a + Fader); //Fade-in.
                }
            }
            else    //Once they've finished fading in...
            {
                BlankerMethod (1);  //Clear the spritters.

                // The metronome volume is fades to 0 in MutingM, so its first value is stored once
                // and restored on every later start; storing it again would save the muted value.
                if (!Volermer)
                {
                    BaseSongVoler = MusicBoxes [1].GetComponent<AudioSource> ().volume;  //Set the mute base volume (since it can be played again at every finish it must only be set once).

                    Volermer = true;    //Set the boolean to true.
                }
                else
                {
                    MusicBoxes [1].GetComponent<AudioSource> ().volume = BaseSongVoler; //Set the metronome's volume to its default.
                }

                // CapCaps can still be null if the player was not found yet, so the height reset
                // is skipped in that case.
                if (CapCaps != null)    //Check if the player's capsule collider is initialized and no null or not.
                {
                    CapCaps.height = CapsHeigh; //Initialize its height.
                }

                JumpTrick = false;  //Reset the bool value.
                // PreKating differs from Skating, which lets TrickPerformerMethod schedule the
                // first trick as soon as one is earned.
                PrePlayerState = PlayerStates.PreKating;   //Initialize the assigned state.

                CurrState = States.Playing; //Change the state.
            }
        }

        void BlankerMethod (float Setter)   //Method to set the spritters to a designated alpha.
            {
                for (int a = 0; a < Spritters.Length; a++)  //Iteration.
                {
                    Spritters [a].color = new Color (255, 255, 255, Setter);    //Set the value.
                }
            }

        /// <summary>
        /// Spawns a random prompt every 2 to 3 seconds and restarts itself, so it repeats until the
        /// coroutines are stopped.
        /// </summary>
        IEnumerator TestSpawnerRutine ()
        {
            yield return new WaitForSeconds (URandom.Range (2f, 3f)); //Wait for a set amount of seconds.

            int Indexer = RandomizerMethod (4, 0, 1400, 0); //Get the randomized index.

            switch  (Indexer) //Switch throughout th randomizer values...
            {
                case 0:
                    SpawnPrompsMethod (Indexer, -3);  //Spawn and set the prompt to the set anchor.
                break;

                case 1:
                    SpawnPrompsMethod (Indexer, -1);  //Spawn and set the prompt to the set anchor.
                break;

                case 2:
                    SpawnPrompsMethod (Indexer, 1);  //Spawn and set the prompt to the set anchor.
                break;

                case 3:
                    SpawnPrompsMethod (Indexer, 3);  //Spawn and set the prompt to the set anchor.
                break;
            }

            StartCoroutine (TestSpawnerRutine ());  //Repeat the method.
        }

        void SpawnPrompsMethod (int ComponentIndex, float Xoffset)  //Method to spawn the prompt at the designated spot while offsetting it on the x-axis.
        {
            // Writes the lead time onto the prefab before spawning, so the spawned prompt gets
            // PreNoteTime to match the delay of the audible track.
            Promps [ComponentIndex].GetComponent<ButtomPrompScript> ().TimerDiffer = PreNoteTime;   //Set the difference time to be played.

            ObjectPool.Spawn (Promps [ComponentIndex], new Vector3(transform.position.x + SpawnOffX * Xoffset, transform.position.y, transform.position.z));   //Spawn the prompts at the set location and with an offset if theres one set.
        }
        #endregion Spawner methods xxxoxxxoxxxoxxx
        #region randomizer methods xxx!!xxx!!xxx
        /// <summary>
        /// Maps one draw from [Min, Max) onto Possibilities equal buckets and returns the bucket
        /// index. Example: (4, 0, 1400, 0) gives Divisions = 350, so a draw of 720 lands in bucket
        /// 2 (700 to 1049). The result is only uniform when Max divides evenly by Possibilities and
        /// Min is 0; a draw past the last bucket leaves Returner at the value passed in.
        /// </summary>
        int RandomizerMethod    (int Possibilities, int Min, int Max, int Returner) //Method to randomize in a multi-range system.
        {
            int Randomizer = UnityEngine.Random.Range (Min, Max);   //Get the randomized value in the set range.

            // Integer division, so with Max = 6000 and Possibilities = 6 each bucket spans 1000
            // values; a remainder would leave the top values outside every bucket.
            int Divisions = Max / Possibilities; //Get the divisions of the range.

            for (int a = 0; a < Possibilities; a++) //Iteration.
            {
                if (Randomizer >= Divisions * a && Randomizer < Divisions * (a + 1))    //Check if the randomized value is within the division values.
                {
                    Returner = a;   //Set as the return value.

                    break;
                }
            }

            return Returner;    //Return the value.
        }
        #endregion randomizer methods xxx!!xxx!!xxx

        /// <summary>
        /// The first entry whose clip matches Track sets the hits per trick and the detector
        /// settings; with no match, the Inspector values stay.
        /// </summary>
        void CheckForAllegro    ()   //Method to check the allegro values to fulfill..
        {
            for (int a = 0; a < AllegroTracks.Count; a++)   //Iteration through the list of tracks.
            {
                if (Track == AllegroTracks [a].Track)   //Check if the set track matches the one onto which we need to apply the allegro beats.
                {
                    RequiredHits = AllegroTracks [a].BeatsPerTrick; //Set the required hits value.

                    Beatter.NumberOfBands = Mathf.RoundToInt (AllegroTracks [a].Bands);    //Set the variable.

                    Beatter.BeatDuration = AllegroTracks [a].BeatDuration;    //Set the variable.

                    break;
                }
            }
        }
    }
