/*
 * Fills a running save store from lists set in the Inspector, or copies that store's lists back
 * into this component, each after a fixed delay. Start checks two flags and starts a coroutine for
 * each flag that is set. Both coroutines wait CopyWaitTime seconds before reading
 * GamePlayerPrefList.Database, so that object must exist by then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaveFileManualMakerClass : MonoBehaviour {

	public bool SetList;
	public bool CopyList;
	/// <summary>
	/// Delay in seconds shared by both coroutines. At the default of 2.0, each coroutine resumes
	/// about two seconds after Start.
	/// </summary>
	private float CopyWaitTime = 2.0f;
	public List <PrefsBuilderScript> GeneralList = new List <PrefsBuilderScript>();
	public List <StringsBuilder> StringList = new List <StringsBuilder>();
	public List <FloatsBuilder> FloatList = new List <FloatsBuilder>();
	public List <PrefsBuilderScript> EnemiesList = new List <PrefsBuilderScript>();
	public List <PrefsBuilderScript> BribesList = new List <PrefsBuilderScript>();
	public List <PrefsBuilderScript> CoinsList = new List <PrefsBuilderScript>();
	// Use this for initialization
	void Start () {
		if (CopyList)
		{
			StartCoroutine (CopyWaiterM());
		}
		if (SetList)
		{
			StartCoroutine (SetWaiterM());
		}
	}

	/// <summary>
	/// Builds a new list from each Inspector list for both RunningLists and File1Lists. The two
	/// sets hold separate list objects with the same elements. It then calls GameFileSavingM to
	/// write them.
	/// </summary>
	IEnumerator SetWaiterM ()
	{
		yield return new WaitForSeconds (CopyWaitTime);
		GamePlayerPrefList Preff = GamePlayerPrefList.Database;
		Preff.RunningLists.GeneralList = new List <PrefsBuilderScript> (GeneralList);
		Preff.RunningLists.StringsList = new List <StringsBuilder> (StringList);
		Preff.RunningLists.FloatsList = new List <FloatsBuilder> (FloatList);
		Preff.RunningLists.EnemyList = new List <PrefsBuilderScript> (EnemiesList);
		Preff.RunningLists.BribeList = new List <PrefsBuilderScript> (BribesList);
		Preff.RunningLists.CoinList = new List <PrefsBuilderScript> (CoinsList);

		Preff.File1Lists.GeneralList = new List <PrefsBuilderScript> (GeneralList);
		Preff.File1Lists.StringsList = new List <StringsBuilder> (StringList);
		Preff.File1Lists.FloatsList = new List <FloatsBuilder> (FloatList);
		Preff.File1Lists.EnemyList = new List <PrefsBuilderScript> (EnemiesList);
		Preff.File1Lists.BribeList = new List <PrefsBuilderScript> (BribesList);
		Preff.File1Lists.CoinList = new List <PrefsBuilderScript> (CoinsList);

		Preff.GameFileSavingM();
	}

	/// <summary>
	/// Assigns the database's lists to these fields by reference, not by copy, so later edits made
	/// through either side show in both.
	/// </summary>
	IEnumerator CopyWaiterM ()
	{
		yield return new WaitForSeconds (CopyWaitTime);
		GamePlayerPrefList Preff = GamePlayerPrefList.Database;
		GeneralList = Preff.PrefList;
		StringList = Preff.StringsList;
		FloatList = Preff.FloatsList;
		EnemiesList = Preff.EnemiesList;
		BribesList = Preff.EnemiesBribeList;
		CoinsList = Preff.CoinsList;
	}
}
