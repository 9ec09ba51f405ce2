using UnityEngine;

/// <summary>
/// The tree dungeon door: the action button in its trigger (or TreeDungeonDoorCutsceneManager at
/// the end of its cutscene) sets Fading, which fades the screen to black and then loads NextScene.
/// EnderType is chosen by TreeDungeonDoorEnderMakerSCr: a Normal ender leaves as a door does,
/// recording this scene as "PastScene"; a Cutscene ender goes straight on to NextScene.
/// </summary>
public class DungeonDoorManager : MonoBehaviour
{
	public enum OverEnders { Cutscene, Normal }
	public enum Staters { Idle, Fading, Done }

	public OverEnders EnderType;
	public string NextScene;
	public Staters CurrState;

	public GameObject ActionIcon;
	public Texture2D Filter;
	// Alpha added per frame while fading.
	public float FadeStep = 0.04f;

	Color TemperColor = Color.white;
	bool PlayerHere;
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	void Start()
	{
		TemperColor.a = 0;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Idle:
				Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
				if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
				{
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					CurrState = Staters.Fading;
				}
				break;
			case Staters.Fading:
				FadingM();
				break;
			case Staters.Done:
				break;
		}
	}

	void OnGUI()
	{
		if (CurrState != Staters.Idle)
		{
			GUI.depth = 2;
			GUI.color = TemperColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}

	void FadingM()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, false);
		Trackingtong.FinalLerpVolToZeroM(TemperColor.a);
		if (TemperColor.a < 1f)
		{
			TemperColor.a += FadeStep;
		}
		else
		{
			switch (EnderType)
			{
				case OverEnders.Normal:
					PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
					Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black);
					break;
				case OverEnders.Cutscene:
					Trackingtong.CheckIfCanLoadM(NextScene);
					break;
			}
			CurrState = Staters.Done;
		}
	}
}
