/*
 * Creates an object pool for each of six prefabs at Start and offers one spawn method per prefab.
 * The running committer, lagged loader, saver and visual saving spawners first look for an active
 * object named after the prefab plus "(Clone)". They spawn only when none is found, which keeps
 * one active copy of each. The file saver and journal spawners spawn on every call.
 */
using UnityEngine;

public class SaveObjtsFabsScr : MonoBehaviour {
	public Component LaggedLoaderFab;
	public Component SaverFab;
	public Component VisualSavingFab;
	public Component JournalFab;
	public Component FileSaverFab;
	public Component RunningCommiterFab;
	public LaggedSceneLoaderScr.FiltertModes FiltertModd;
	// Use this for initialization
	void Start () {
		ObjectPool.CreatePool <Component> (LaggedLoaderFab);
		ObjectPool.CreatePool <Component> (SaverFab);
		ObjectPool.CreatePool <Component> (VisualSavingFab);
		ObjectPool.CreatePool <Component> (JournalFab);
		ObjectPool.CreatePool <Component> (FileSaverFab);
		ObjectPool.CreatePool <Component> (RunningCommiterFab);
	}

	public void SpawnRunningCommiter ()
	{
		if (!GameObject.Find (RunningCommiterFab.name + "(Clone)"))
		{
			ObjectPool.Spawn <Component> (RunningCommiterFab);
		}
	}

	public void SpawnFileSaver ()
	{
		ObjectPool.Spawn <Component> (FileSaverFab);
	}

	public void SpawnJournal ()
	{
		ObjectPool.Spawn <Component> (JournalFab);
	}


	public void SpawnLaggedLoader ()
	{
		if (!GameObject.Find (LaggedLoaderFab.name + "(Clone)"))
		{
			ObjectPool.Spawn <Component> (LaggedLoaderFab);
		}
	}

	public void SpawnSaverFab ()
	{
		if (!GameObject.Find (SaverFab.name + "(Clone)"))
		{
			ObjectPool.Spawn <Component> (SaverFab);
		}
	}
	public void SpawnVisualSaveFab ()
	{
		// The Find result converts to bool through Unity's object test, so it is true when a
		// matching active clone exists.
		bool Checkery = GameObject.Find (VisualSavingFab.name + "(Clone)");
		if (!Checkery)
		{
			ObjectPool.Spawn <Component> (VisualSavingFab);
		}
	}
}
