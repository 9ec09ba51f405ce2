/*
 * When Ripping is set, survives scene loads. After each scene change it hands every object in the
 * new scene to the tracking helper, one per frame under "Original English", then marks the scene
 * done. Otherwise it destroys itself in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextRipperObjtScr : MonoBehaviour
{
	public bool Ripping;

	public bool Done;

	public string CurrentScene;

	public int HoldFrames;

	public int FrameHolder;

	public bool Holding;

	private int Counter;

	private List<GameObject> ObjtsInScene;

	private PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();

	private void Start()
	{
		if (!Ripping)
		{
			Object.DestroyImmediate(base.gameObject);
		}
		else
		{
			Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	private void Update()
	{
		if (Application.loadedLevelName != CurrentScene)
		{
			if (!Holding)
			{
				Counter = 0;
				ObjtsInScene = TrackingFunctions.GetAllObjtsInSceneM();
				// Commits start HoldFrames frames after the snapshot. With frameCount 100 and
				// HoldFrames 10, the first runs on frame 111.
				FrameHolder = Time.frameCount + HoldFrames;
				Holding = true;
			}
			if (Time.frameCount > FrameHolder)
			{
				// Destroyed entries are skipped but still advance Counter.
				if (ObjtsInScene[Counter] != null)
				{
					if (Counter >= ObjtsInScene.Count - 1)
					{
						TrackingFunctions.CommitAssetLocalizationAssetM("Original English", Application.loadedLevelName, ObjtsInScene[Counter].GetInstanceID(), ObjtsInScene[Counter], true);
					}
					else
					{
						TrackingFunctions.CommitAssetLocalizationAssetM("Original English", Application.loadedLevelName, ObjtsInScene[Counter].GetInstanceID(), ObjtsInScene[Counter], false);
					}
				}
				Counter++;
				if (Counter >= ObjtsInScene.Count)
				{
					TrackingFunctions.ClearBlankMinnedTextIntancesM("Original English", Application.loadedLevelName);
					CurrentScene = Application.loadedLevelName;
					Done = true;
				}
			}
		}
		else
		{
			// Resetting Holding here lets the next scene change take a fresh snapshot.
			Done = false;
			Holding = false;
		}
	}
}
