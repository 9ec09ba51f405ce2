/*
 * Restores a saved game into PlayerPrefs over several frames, then moves on from FinalScene to
 * NextScene. Start keeps the object across scene loads and, if the save file exists, deserializes
 * it into FileBuild with BinaryFormatter and sets Loading. While Loading, PrefsLoadingM runs a
 * block every DoBlocksEveryFrames frames. Each block writes a batch of entries whose size depends
 * on the current frame rate, working through the lists in a fixed order: general, enemy, bribe,
 * coins, strings, floats. Once every list is done, or when no file was loaded, DoneCheckingM waits
 * for the controls splash to finish before loading NextScene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public class FileGameLoaderFabScr : MonoBehaviour
{

    public bool Loading = false;
    public string FinalScene;
    public string NextScene;
    /// <summary>
    /// The number of frames between blocks; 0 or 1 gives one block per frame.
    /// </summary>
    public int DoBlocksEveryFrames;
    int FramesHolder;

    /// <summary>
    /// The batch size for frame rates from just above 50 up to 60. The Faster and Slower amounts
    /// cover higher and lower rates.
    /// </summary>
    public int PrefAmountPerFrame;
    public int SlowerPrefAmountPerFrame;
    public int FasterPrefAmountPerFrame;
    public int FramesLimitHolder;
    public int ActAmounterCounter;

    /// <summary>
    /// Reset to 0 at the start of each block and used as the start of the batch loop, so each block
    /// writes up to ActAmounterCounter entries.
    /// </summary>
    int PerFrameBlockCounter = 0;

    public bool DoneGeneralList;
    public int GeneralListCounter = 0;

    public bool DoneEnemyList;
    public int EnemyListCounter = 0;
    public bool DoneBribeList;
    public int BribeListCounter = 0;
    public bool DoneCoinsList;
    public int CoinsListCounter = 0;
    public bool DoneStrings;
    public int StringsCounter = 0;
    public bool DoneFloats;
    public int FloatsCounter = 0;

    public SaveFileBuilderClass FileBuild;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    
    void Start()
	{
        Object.DontDestroyOnLoad(gameObject);
        if (File.Exists(Application.persistentDataPath + "SaveFile.dat"))
        {
            BinaryFormatter SaveFileSeri = new BinaryFormatter();
            FileStream SaveFileStr = File.Open(Application.persistentDataPath + "SaveFile.dat", FileMode.Open);
            FileBuild = (SaveFileBuilderClass)SaveFileSeri.Deserialize(SaveFileStr);
            SaveFileStr.Close();
            Loading = true;
        }
        else Loading = false;

    }
	
	void Update()
	{
        if (!Loading)
        {
           DoneCheckingM();
        }
        else PrefsLoadingM();
    }

    void DoneCheckingM()
    {
        // Each condition short-circuits, so a missing splash object or component just delays
        // loading until a later frame.
        if (Application.loadedLevelName == FinalScene && GameObject.Find("Controls Splash Manager") && GameObject.Find("Controls Splash Manager").GetComponent<ControlsSplasher>() && GameObject.Find("Controls Splash Manager").GetComponent<ControlsSplasher>().CurrState == ControlsSplasher.Staters.Done)
        {
            transform.parent = GameObject.Find("Controls Splash Manager").transform;
            // The frame rate target is set to 62 before NextScene loads.
            Application.targetFrameRate = 62;
            Application.LoadLevel(NextScene);
        }
    }

    void PrefsLoadingM ()
    {
            if (Time.frameCount >= FramesHolder)
            {
            PerFrameBlockCounter = 0;

            // Uses the instantaneous frame rate. deltaTime 0.016 gives 62.5 (faster batch), 0.018
            // gives about 55.6 (normal batch), and 0.025 gives 40 (slower batch).
            if (1 / Time.deltaTime > 60)
            {

                ActAmounterCounter = FasterPrefAmountPerFrame;
            }
            else if (1 / Time.deltaTime > 50)
            {
                ActAmounterCounter = PrefAmountPerFrame;
            }
            else
            {
                ActAmounterCounter = SlowerPrefAmountPerFrame;
            }

            // Only one list is handled per block. When a list's entries run out, the next block
            // for it writes nothing and only marks it done.
            if (!DoneGeneralList)
                {
                    ListPrefSettingM(FileBuild.GeneralList, ref DoneGeneralList, ref GeneralListCounter);
                }
                else if (!DoneEnemyList)
                {
                    ListPrefSettingM(FileBuild.EnemyList, ref DoneEnemyList, ref EnemyListCounter);
                }
                else if (!DoneBribeList)
                {
                    ListPrefSettingM(FileBuild.BribeList, ref DoneBribeList, ref BribeListCounter);
                }
                else if (!DoneCoinsList)
                {
                    ListPrefSettingM(FileBuild.CoinList, ref DoneCoinsList, ref CoinsListCounter);
                }
                else if (!DoneStrings)
                {
                    ListPrefSettingM(FileBuild.StringsList, ref DoneStrings, ref StringsCounter);
                }
                else if (!DoneFloats)
                {
                    ListPrefSettingM(FileBuild.FloatsList, ref DoneFloats, ref FloatsCounter);
                }
                else
                {
                    DoneCheckingM();
                }

                // Schedules the next block. At frame 100 with DoBlocksEveryFrames 3, the next
                // block runs at frame 103.
                FramesHolder = Time.frameCount + DoBlocksEveryFrames;

            }



    }

    /// <summary>
    /// Writes entries starting at Counter and stops after the batch size or at the end of the list.
    /// With 25 entries and a batch of 10, blocks write 10, 10 and 5; a fourth block resets Counter
    /// and sets DoneBool. An empty list is marked done on its first call.
    /// </summary>
    void ListPrefSettingM (List<PrefsBuilderScript> Listt, ref bool DoneBool, ref int Counter)
    {
        
        bool Done = false;
        if (Counter < Listt.Count)
        {
            for (int i = PerFrameBlockCounter; i < ActAmounterCounter && Counter < Listt.Count; i++)
            {
                PlayerPrefs.SetInt(Listt[Counter].PrefName, Listt[Counter].PrefValue);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Done = true;

        }
        
        if (Done)
        {
            DoneBool = true;
        }
    }

    /// <summary>
    /// Works the same as the int version, but stores each Title and Text pair with SetString.
    /// </summary>
    void ListPrefSettingM(List<StringsBuilder> Listt, ref bool DoneBool, ref int Counter)
    {

        bool Done = false;
        if (Counter < Listt.Count)
        {
            for (int i = PerFrameBlockCounter; i < ActAmounterCounter && Counter < Listt.Count; i++)
            {
                PlayerPrefs.SetString(Listt[Counter].Title, Listt[Counter].Text);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Done = true;

        }

        if (Done)
        {
            DoneBool = true;
        }
    }


    /// <summary>
    /// Works the same as the int version, but stores each ParamName and ParamValue pair with
    /// SetFloat.
    /// </summary>
    void ListPrefSettingM(List<FloatsBuilder> Listt, ref bool DoneBool, ref int Counter)
    {

        bool Done = false;
        if (Counter < Listt.Count)
        {
            for (int i = PerFrameBlockCounter; i < ActAmounterCounter && Counter < Listt.Count; i++)
            {
                PlayerPrefs.SetFloat(Listt[Counter].ParamName, Listt[Counter].ParamValue);
                Counter++;
            }
        }
        else
        {
            Counter = 0;
            Done = true;

        }

        if (Done)
        {
            DoneBool = true;
        }
    }


}
