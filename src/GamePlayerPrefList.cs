using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The "Data Manager": knows every saved PlayerPref and moves them between the running game, the
/// three save slots and the checkpoint, using the keys FileGameSaverFabScr writes to SaveFile.dat:
/// an int pref Name runs as Name, is kept for slot N as Name + "File" + N and for the checkpoint as
/// "Checkpoint" + Name; the slot strings are "FileName" + N and "File" + N + "SaveScene"; the shared
/// checkpoint strings are "CheckPointScene" and "CheckSpawnPoint".
/// </summary>
public class GamePlayerPrefList : MonoBehaviour {

	public static GamePlayerPrefList Database;

	//The slot being played, 1 to 3 (also kept in the pref "CurrentFilePref" that GameOverPlayerScript reads)
	public int CurrentFile;

	//The scene a new game starts in
	public string NewGameScene;

	//Every saved int pref, with its new game value
	public List<PrefsBuilderScript> PrefList = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> EnemiesList = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> EnemiesBribeList = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> CoinsList = new List<PrefsBuilderScript>();
	//The slot strings with their new game values: [0] the file (player) name, [1] the saved scene
	public List<StringsBuilder> StringsList = new List<StringsBuilder>();
	//The saved float prefs with their new game values: TempMaxBurstEnergy, TempCurrBurstEnergy, CameraCountdownVal
	public List<FloatsBuilder> FloatsList = new List<FloatsBuilder>();

	//What the prefs hold: running now, and in each slot (same order as the lists above)
	public SaveFileBuilderClass RunningLists = new SaveFileBuilderClass();
	public SaveFileBuilderClass File1Lists = new SaveFileBuilderClass();
	public SaveFileBuilderClass File2Lists = new SaveFileBuilderClass();
	public SaveFileBuilderClass File3Lists = new SaveFileBuilderClass();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// The first copy is kept for the whole game (like ItemDatabase and ScreenBlackOvlFab); a later
	/// copy removes itself.
	/// </summary>
	void Awake () {
		if (Database == null)
		{
			Database = this;
			DontDestroyOnLoad(gameObject);
			CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
			RefreshListsM();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	//Called by every scene's player spawner on arrival
	public void CallGarbageCollector () {
		System.GC.Collect();
	}

	/// <summary>
	/// Starts a new game in slot CurrentFile: every pref gets its new game value, the slot gets its
	/// name and no saved scene (so it counts as unsaved), and the first scene loads with "Main Menu"
	/// as the past scene, which ScenePlayerSpawner places at its sixth spawn point.
	/// </summary>
	public void NewGamePrefSetter () {
		PlayerPrefs.SetInt("CurrentFilePref", CurrentFile);

		NewValuesSetterM(PrefList);
		NewValuesSetterM(EnemiesList);
		NewValuesSetterM(EnemiesBribeList);
		NewValuesSetterM(CoinsList);

		for (int i = 0; i < FloatsList.Count; i++)
		{
			PlayerPrefs.SetFloat(FloatsList[i].ParamName, FloatsList[i].ParamValue);
		}

		PlayerPrefs.SetString("FileName" + CurrentFile, StringsList[0].Text);
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", string.Empty);

		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		RefreshListsM();

		Application.LoadLevel(NewGameScene);
	}

	/// <summary>
	/// Restores slot CurrentFile into the running prefs and loads the scene it was saved in, with
	/// "Load Scene" as the past scene (ScenePlayerSpawner's arrival from a load).
	/// </summary>
	public void LoadGameFunction () {
		PlayerPrefs.SetInt("CurrentFilePref", CurrentFile);

		RestoreValuesM(PrefList, "", "File" + CurrentFile);
		RestoreValuesM(EnemiesList, "", "File" + CurrentFile);
		RestoreValuesM(EnemiesBribeList, "", "File" + CurrentFile);
		RestoreValuesM(CoinsList, "", "File" + CurrentFile);

		for (int i = 0; i < FloatsList.Count; i++)
		{
			PlayerPrefs.SetFloat(FloatsList[i].ParamName, PlayerPrefs.GetFloat(FloatFileKeyM(FloatsList[i].ParamName, CurrentFile)));
		}

		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Load Scene");
		RefreshListsM();

		Application.LoadLevel(PlayerPrefs.GetString("File" + CurrentFile + "SaveScene"));
	}

	/// <summary>
	/// Restores the checkpoint into the running prefs and loads its scene, arriving at the spawn
	/// point the checkpoint named.
	/// </summary>
	public void CheckpointLoadFunction () {
		RestoreValuesM(PrefList, "Checkpoint", "");
		RestoreValuesM(EnemiesList, "Checkpoint", "");
		RestoreValuesM(EnemiesBribeList, "Checkpoint", "");
		RestoreValuesM(CoinsList, "Checkpoint", "");

		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", PlayerPrefs.GetString("CheckSpawnPoint"));
		RefreshListsM();

		Application.LoadLevel(PlayerPrefs.GetString("CheckPointScene"));
	}

	/// <summary>
	/// Saves the running game into slot CurrentFile at this scene, then writes the save file.
	/// </summary>
	public void GameSaveFunction () {
		//The player's own values go into their temp prefs first, so the slot keeps them
		PlayerTempprefSaver.PrefSaver();
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", Application.loadedLevelName);

		RefreshListsM();

		//The running lists already hold this slot's strings
		SaveFileBuilderClass Slot = new SaveFileBuilderClass(RunningLists);
		switch (CurrentFile)
		{
		case 1:
			File1Lists = Slot;
			break;
		case 2:
			File2Lists = Slot;
			break;
		case 3:
			File3Lists = Slot;
			break;
		}

		GameFileSavingM();
	}

	/// <summary>
	/// Writes the running and slot lists into the prefs and spawns the file saver, which writes
	/// SaveFile.dat and then sets "CanLoadScenes" back to 1; until then scene loads wait in the
	/// lagged loader.
	/// </summary>
	public void GameFileSavingM () {
		CommitRunningM(RunningLists);
		CommitFileM(File1Lists, 1);
		CommitFileM(File2Lists, 2);
		CommitFileM(File3Lists, 3);

		PlayerPrefs.SetInt("CanLoadScenes", 0);
		Trackingtong.SpawnFileSaveFab();
	}

	//Reads the running and slot values of every list from the prefs
	void RefreshListsM () {
		RunningLists = ListsFromPrefsM(0);
		File1Lists = ListsFromPrefsM(1);
		File2Lists = ListsFromPrefsM(2);
		File3Lists = ListsFromPrefsM(3);
	}

	//File 0 reads the running values (with the current slot's strings), 1 to 3 that slot's values
	SaveFileBuilderClass ListsFromPrefsM (int File) {
		SaveFileBuilderClass Builder = new SaveFileBuilderClass();
		string Suffix = string.Empty;
		int StringsFile = CurrentFile;
		if (File > 0)
		{
			Suffix = "File" + File;
			StringsFile = File;
		}

		ValuesReaderM(PrefList, Builder.GeneralList, Suffix);
		ValuesReaderM(EnemiesList, Builder.EnemyList, Suffix);
		ValuesReaderM(EnemiesBribeList, Builder.BribeList, Suffix);
		ValuesReaderM(CoinsList, Builder.CoinList, Suffix);

		for (int i = 0; i < FloatsList.Count; i++)
		{
			string Key = FloatsList[i].ParamName;
			if (File > 0)
			{
				Key = FloatFileKeyM(FloatsList[i].ParamName, File);
			}
			Builder.FloatsList.Add(new FloatsBuilder(FloatsList[i].ParamName, PlayerPrefs.GetFloat(Key)));
		}

		Builder.StringsList.Add(new StringsBuilder("FileName" + StringsFile, PlayerPrefs.GetString("FileName" + StringsFile)));
		Builder.StringsList.Add(new StringsBuilder("File" + StringsFile + "SaveScene", PlayerPrefs.GetString("File" + StringsFile + "SaveScene")));

		return Builder;
	}

	void ValuesReaderM (List<PrefsBuilderScript> Names, List<PrefsBuilderScript> Values, string Suffix) {
		for (int i = 0; i < Names.Count; i++)
		{
			Values.Add(new PrefsBuilderScript(Names[i].PrefName, PlayerPrefs.GetInt(Names[i].PrefName + Suffix)));
		}
	}

	void NewValuesSetterM (List<PrefsBuilderScript> Listt) {
		for (int i = 0; i < Listt.Count; i++)
		{
			PlayerPrefs.SetInt(Listt[i].PrefName, Listt[i].PrefValue);
		}
	}

	//Sets each running pref Name from the pref Prefix + Name + Suffix
	void RestoreValuesM (List<PrefsBuilderScript> Listt, string Prefix, string Suffix) {
		for (int i = 0; i < Listt.Count; i++)
		{
			PlayerPrefs.SetInt(Listt[i].PrefName, PlayerPrefs.GetInt(Prefix + Listt[i].PrefName + Suffix));
		}
	}

	void CommitRunningM (SaveFileBuilderClass Lists) {
		NewValuesSetterM(Lists.GeneralList);
		NewValuesSetterM(Lists.EnemyList);
		NewValuesSetterM(Lists.BribeList);
		NewValuesSetterM(Lists.CoinList);
		for (int i = 0; i < Lists.FloatsList.Count; i++)
		{
			PlayerPrefs.SetFloat(Lists.FloatsList[i].ParamName, Lists.FloatsList[i].ParamValue);
		}
		for (int i = 0; i < Lists.StringsList.Count; i++)
		{
			PlayerPrefs.SetString(Lists.StringsList[i].Title, Lists.StringsList[i].Text);
		}
	}

	void CommitFileM (SaveFileBuilderClass Lists, int File) {
		FileValuesSetterM(Lists.GeneralList, File);
		FileValuesSetterM(Lists.EnemyList, File);
		FileValuesSetterM(Lists.BribeList, File);
		FileValuesSetterM(Lists.CoinList, File);
		for (int i = 0; i < Lists.FloatsList.Count; i++)
		{
			PlayerPrefs.SetFloat(FloatFileKeyM(Lists.FloatsList[i].ParamName, File), Lists.FloatsList[i].ParamValue);
		}
		for (int i = 0; i < Lists.StringsList.Count; i++)
		{
			PlayerPrefs.SetString(Lists.StringsList[i].Title, Lists.StringsList[i].Text);
		}
	}

	void FileValuesSetterM (List<PrefsBuilderScript> Listt, int File) {
		for (int i = 0; i < Listt.Count; i++)
		{
			PlayerPrefs.SetInt(Listt[i].PrefName + "File" + File, Listt[i].PrefValue);
		}
	}

	//The slot key of a float pref as FileGameSaverFabScr reads it: "File" + N + "CameraCountdownVal", else Name + "File" + N
	string FloatFileKeyM (string Name, int File) {
		if (Name == "CameraCountdownVal")
		{
			return "File" + File + Name;
		}
		return Name + "File" + File;
	}
}
