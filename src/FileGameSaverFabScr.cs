using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
/// <summary>
/// Spreads the save over frames: every DoBlocksEveryFrames frames it runs one block for the first
/// unfinished list, in the fixed order general, enemy, bribe, coins, strings, floats, and writes
/// the file only on the block after all are done.
/// </summary>
public class FileGameSaverFabScr : MonoBehaviour
{

    //Public Vars
    public GamePlayerPrefList MasterList;//Gets all the Playerpref lists

    public int DoBlocksEveryFrames;//Does Blocks of Code each time the game's frames count hit a certain point
    private int FramesHolder;//Holds to which point to hit then do the next segment of code

    public int PrefAmountPerFrame;//The Amount of Playerpref to get per frame
    public int SlowerPrefAmountPerFrame;//The Amount of Playerpref to get per frame if the game's fps reaches a certain point
    public int FasterPrefAmountPerFrame;//The Amount of Playerpref to get per frame if the game's fps reaches a certain point
    public int FramesLimitHolder;//The point to change the per Frame Playerpref counter
    public int ActAmounterCounter;//holds the amount of playerpref to each frame at any time

    private int PerFrameBlockCounter;//Counter to know how many playerprefs have been gotten this frame

    public int ListSplitterAmount;//Amount to split the big lists into

    //Bools to know when playerpref of each type have been done
    public bool DoneGeneralList;
    public bool[] DoneGeneralListBoolers;
    public int GeneralListCounter;

    public bool DoneEnemyList;
    public bool[] DoneEnemyListBoolers;
    public int EnemyListCounter;

    public bool DoneBribeList;
    public bool[] DoneBribeListBoolers;
    public int BribeListCounter;

    public bool DoneCoinsList;
    public bool[] DoneCoinsListBoolers;
    public int CoinsListCounter;

    public bool DoneStrings;
    public int StringsCounter;

    public bool DoneFloats;
    public int FloatsCounter;


    //Turner lists to make file from
    public List<PrefsBuilderScript> GeneralTurner = new List<PrefsBuilderScript>();
    //Split Lists to feed from
    public List<PrefBuilderListHolder> GeneralSubLists = new List<PrefBuilderListHolder>();

    //Turner lists to make file from
    public List<PrefsBuilderScript> EnemiesTurner = new List<PrefsBuilderScript>();
    //Split Lists to feed from
    public List<PrefBuilderListHolder> EnemySubLists = new List<PrefBuilderListHolder>();

    //Turner lists to make file from
    public List<PrefsBuilderScript> BribesTurner = new List<PrefsBuilderScript>();
    //Split Lists to feed from
    public List<PrefBuilderListHolder> BribeSubLists = new List<PrefBuilderListHolder>();

    //Turner lists to make file from
    public List<PrefsBuilderScript> CoinsTurner = new List<PrefsBuilderScript>();
    //Split Lists to feed from
    public List<PrefBuilderListHolder> CoinsSubLists = new List<PrefBuilderListHolder>();

    //Turner lists to make file from
    public List<StringsBuilder> StringTurner = new List<StringsBuilder>();

    //Turner lists to make file from
    public List<FloatsBuilder> FloatsTurner = new List<FloatsBuilder>();


    //Holder
    private int CheckHolder;

    //Takes Classes from the game tracker to use their methods
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// ListSplitterAmount must be at least 1 before this runs; zero makes the modulo in
    /// SubListFillerM throw and leaves the bool arrays empty.
    /// </summary>
    private void OnEnable()
    {
        //Do Bool List Sizers
        DoneGeneralListBoolers = new bool[ListSplitterAmount];
        DoneEnemyListBoolers = new bool[ListSplitterAmount];
        DoneBribeListBoolers = new bool[ListSplitterAmount];
        DoneCoinsListBoolers = new bool[ListSplitterAmount];

        #region Common
        //Sets amount it will use per frame
        ActAmounterCounter = PrefAmountPerFrame;

        //Finds the master list if it's not populated
        if (MasterList == null)
        {
           MasterList = Trackingtong.DataFinder();
        }

        //Sets common variables
        //Checksers & Counters
        DoneGeneralList = false;
        GeneralListCounter = 0;

        DoneEnemyList = false;
        EnemyListCounter = 0;

        DoneBribeList = false;
        BribeListCounter = 0;

        DoneCoinsList = false;
        CoinsListCounter = 0;

        DoneStrings = false;
        StringsCounter = 0;

        DoneFloats = false;
        FloatsCounter = 0;

        //Calculates the Frame Point at which the first block runs
        FramesHolder = Time.frameCount + DoBlocksEveryFrames;
        #endregion

        //Creates the saving visuals
        Trackingtong.SpawnVisualSaveFab();


        //Fills The sublists with data
        #region Subbies
        SubListFillerM(ref GeneralSubLists,MasterList.PrefList);

        // Each call appends to the sublist, so enabling this object again without clearing the
        // sublists adds a second set of chunks after the first.
        SubListFillerM(ref EnemySubLists, MasterList.EnemiesList);

        SubListFillerM(ref BribeSubLists, MasterList.EnemiesBribeList);

        SubListFillerM(ref CoinsSubLists, MasterList.CoinsList);
        #endregion


    }

    //This function handles splitting the lists up
    private void SubListFillerM(ref List<PrefBuilderListHolder> SubLister, List <PrefsBuilderScript> BaseList)
    {
        // Both branches compute the same floor division; the leftover items are handled after the
        // loop instead.
        int BaseSize = 0;
        int CatchRemainder = 0;
        //Checks if the list divides equally
        if (BaseList.Count % ListSplitterAmount == 0)
        {
            BaseSize = BaseList.Count / ListSplitterAmount;
            
        } else
        {
            BaseSize = BaseList.Count / ListSplitterAmount;
            
        }

        //Loops over the base list getting sections from it and adding it into the sublist
        for (int i = 0; i < ListSplitterAmount; i++)
        {
            SubLister.Add(new PrefBuilderListHolder());

            // Example: 10 items split 3 ways gives BaseSize 3, so chunks cover indices 0-2, 3-5
            // and 6-8, leaving one item.
            SubLister[i].Listt = BaseList.GetRange(i * BaseSize, BaseSize);
           

            // Sums what the chunks took so the shortfall can be found; with 10 items and 3 chunks
            // this reaches 9.
            CatchRemainder += SubLister[i].Listt.Count;
        }

        if(CatchRemainder < BaseList.Count)
        {
            // Adds the leftover items to the last chunk from the end of the base list backwards,
            // so with a shortfall of 2 the last item goes in before the second-to-last one.
            for(int i = 1; i <= (BaseList.Count-CatchRemainder); i++)
            {
                SubLister[SubLister.Count-1].Listt.Add(BaseList[(BaseList.Count-i)]);
            }
        }
    }


    /// <summary>
    /// LateUpdate runs after the frame's other updates, so the fps reading and the prefs read here
    /// see that frame's values.
    /// </summary>
    private void LateUpdate()
    {
        //Runs when the game reaches a certain point
        //Slows down the frame read cycle, which is the crux of the following code structure
        if (Time.frameCount >= FramesHolder)
        {
            //Reset per frame counter
            PerFrameBlockCounter = 0;

            //Checks the frames per second performance of the machine
            //and decides how much to take per frame based on it

            //If fast fps take more
            if ((1.0f / Time.deltaTime) > 60)
            {
                // 1/deltaTime estimates fps from the last frame only; above 60 fps the faster
                // amount is used, above 50 the normal one, otherwise the slower one.
                ActAmounterCounter = FasterPrefAmountPerFrame;
            }//Else if okay fps take "normal" amount
            else if ((1.0f / Time.deltaTime) > 50)
            {
                ActAmounterCounter = PrefAmountPerFrame;
            }//Otherwise take "slower" amount
            else
            {
                ActAmounterCounter = SlowerPrefAmountPerFrame;
            }


            #region The Resource Intensive Functions
            //From this point forward each if/else if block handles running that specific list feeder that block is assigned to and proceeds to the next list
            //when it finishes
            //each if/else if will only run once
            //Runs the General Playerpref list feeder
            if ((!DoneGeneralList))
            {
                RunListPrefM(ref GeneralTurner, GeneralSubLists, ref DoneGeneralListBoolers,ref GeneralListCounter,ref DoneGeneralList);


            } else if((!DoneEnemyList))
            {
                RunListPrefM(ref EnemiesTurner, EnemySubLists, ref DoneEnemyListBoolers,ref EnemyListCounter,ref DoneEnemyList);

            }
            else if ((!DoneBribeList))
            {
                RunListPrefM(ref BribesTurner, BribeSubLists, ref DoneBribeListBoolers,ref BribeListCounter,ref DoneBribeList);

            }
            else if ((!DoneCoinsList))
            {
                RunListPrefM(ref CoinsTurner, CoinsSubLists, ref DoneCoinsListBoolers,ref CoinsListCounter,ref DoneCoinsList);

            }
            else if ((!DoneStrings))
            {
                StringsPrefTurner();
            }
            else if ((!DoneFloats))
            {
                FloatsPrefTurner();
            }


            #endregion
            else
            {
                //Once complete
                //Saves the game
                BinaryFormatter FormatT = new BinaryFormatter();
                // The file name is appended straight onto the data path with no separator, and
                // File.Create overwrites any earlier file at that path.
                FileStream FileS = File.Create(Application.persistentDataPath + "SaveFile.dat");

                SaveFileBuilderClass SaveFile = new SaveFileBuilderClass();
                SaveFile.StringsList = StringTurner;
                SaveFile.FloatsList = FloatsTurner;
                SaveFile.GeneralList = GeneralTurner;
                SaveFile.EnemyList = EnemiesTurner;
                SaveFile.BribeList = BribesTurner;
                SaveFile.CoinList = CoinsTurner;

                // BinaryFormatter needs SaveFileBuilderClass and every type it holds to be
                // serializable, or this throws and the stream is left open.
                FormatT.Serialize(FileS, SaveFile);
                FileS.Close();

                //Relocks the preset scenes
                PlayerPrefs.SetInt("CanLoadScenes", 1);

                //Destroys this
                Destroy(this.gameObject);
            }

            //Changes the amount of frames to wait before running the next block
            FramesHolder = Time.frameCount + DoBlocksEveryFrames;
        }
    }

    //Handles converting float playerpref to data points in a list which can be saved into a binary file later
    private void FloatsPrefTurner()
    {

            // Slots 1 to 3 are read in one block; missing keys come back as PlayerPrefs' default
            // of 0.
            for (int i = 1; i <= 3; i++)
            {

                FloatsTurner.Add(new FloatsBuilder("TempMaxBurstEnergyFile" + i, PlayerPrefs.GetFloat("TempMaxBurstEnergyFile" + i)));
                FloatsTurner.Add(new FloatsBuilder("TempCurrBurstEnergyFile" + i, PlayerPrefs.GetFloat("TempCurrBurstEnergyFile" + i)));

                FloatsTurner.Add(new FloatsBuilder("File" + i + "CameraCountdownVal", PlayerPrefs.GetFloat("File" + i + "CameraCountdownVal")));
            }

            DoneFloats = true;
       
    }

    //Handles converting string playerpref to data points in a list which can be saved into a binary file later
    private void StringsPrefTurner()
    {

            // Reads the per-slot strings for slots 1 to 3, then the one shared checkpoint key.
            for (int i = 1; i <= 3; i++)
            {

                StringTurner.Add(new StringsBuilder("FileName" + i, PlayerPrefs.GetString("FileName" + i)));
                StringTurner.Add(new StringsBuilder("File" + i + "SaveScene", PlayerPrefs.GetString("File" + i + "SaveScene")));

            }

            //Get general strings in here
            StringTurner.Add(new StringsBuilder("CheckPointScene", PlayerPrefs.GetString("CheckPointScene")));
        
           

            DoneStrings = true;
        
    }



    //Handles converting int playerpref to data points in a list which can be saved into a binary file later
    //Gets feeds from the passed in Subling list containing the associated block of playerpref data
    //via the counter and a For loop which moves n playerpref data points at a time onto the passed in feeder list
    //The passed in bools let the function if it's done
    private void RunListPrefM(ref List<PrefsBuilderScript>TurnListt, List<PrefBuilderListHolder> Listt, ref bool[] TempListBoolers, ref int Counter, ref bool DoneBool)
    {
        // Handles only the first unfinished chunk per call; a chunk is marked done one call after
        // its last item, so each chunk costs one extra block.
        bool DoneAlls = true;

        for (int i = 0; i < TempListBoolers.Length; i++)
        {
            if (!TempListBoolers[i])
            {
                if (Counter < Listt[i].Listt.Count)
                {
                    // j starts at PerFrameBlockCounter, which is reset only in LateUpdate and
                    // never raised, so each call copies up to ActAmounterCounter entries.
                    for (int j = PerFrameBlockCounter; j < ActAmounterCounter; j++)
                    {
                        if (Counter < Listt[i].Listt.Count)
                        {

                            // Each base entry becomes four records, one per slot (name + "File" +
                            // 1..3) and one "Checkpoint" + name, so 5 entries per frame add 20
                            // records.
                            for (int k = 1; k <= 3; k++)
                            {
                                TurnListt.Add(new PrefsBuilderScript(Listt[i].Listt[Counter].PrefName + "File" + k, PlayerPrefs.GetInt(Listt[i].Listt[Counter].PrefName + "File" + k)));


                            }

                        
                            TurnListt.Add(new PrefsBuilderScript("Checkpoint" + Listt[i].Listt[Counter].PrefName, PlayerPrefs.GetInt("Checkpoint" + Listt[i].Listt[Counter].PrefName)));
                            


                            Counter = Counter + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Counter is shared by all chunks, so it must go back to 0 before the next
                    // chunk starts.
                    Counter = 0;
                    TempListBoolers[i] = true;
                }



                // Any chunk not yet done marks the list unfinished and ends the scan, so DoneBool
                // is set only when a call finds every chunk done.
                DoneAlls = false;
                break;
            }
            
        }

        if (DoneAlls)
        {
            DoneBool = true;
        }

    }





}
