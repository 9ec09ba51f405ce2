/*
 * Runs a one-off NPC conversation that appears only while the Used preference is unset and the
 * CarriedCheck preference matches; otherwise the NPC and its dialog object are hidden. Each frame
 * it first finds the player and its movement script, then steps through states. It waits for the
 * player to be exploring, locks them into interacting facing right, then waits for ground below
 * and a fully faded spawner before starting the dialog. When the dialog ends it records the Used
 * preference, spawns a reward at the player and moves to Leaving, which does nothing further.
 */
using UnityEngine;

public class VolcanoTopYanijoScr : MonoBehaviour
{
	public enum Staters
	{
		FindingPlayer = 0,
		PreTalking = 1,
		Talking = 2,
		Leaving = 3
	}
	public PrefsBuilderScript UsedPref;
	public PrefsBuilderScript CarriedCheckPref;
	public GameObject PlayerS;
	private Explore_Movement Explorer;
	public ScenePlayerSpawner Spawner;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public Component RewardFab;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Staters CurrState;

	private void Start()
	{
		// The reward pool is created here, before TalkingM spawns from it.
		ObjectPool.CreatePool(RewardFab);
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		if (PlayerPrefs.GetInt(UsedPref.PrefName) != UsedPref.PrefValue)
		{
			if (PlayerPrefs.GetInt(CarriedCheckPref.PrefName) == CarriedCheckPref.PrefValue)
			{
				CurrState = Staters.FindingPlayer;
			}
			else
			{
				DialogObjt.SetActive(false);
				base.gameObject.SetActive(false);
			}
		}
		else
		{
			DialogObjt.SetActive(false);
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		// Returns early until Explorer is cached; finding the player and reading its component
		// take separate frames.
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				PlayerS = Trackingtong.PlayerFindingMethod3();
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			return;
		}
		switch (CurrState)
		{
		case Staters.FindingPlayer:
			FindingPlayerM();
			break;
		case Staters.PreTalking:
			PreTalkingM();
			break;
		case Staters.Talking:
			TalkingM();
			break;
		}
	}

	private void TalkingM()
	{
		if (!Dialogger.enabled)
		{
			Trackingtong.MakeCamClampers(false);
			// Writing the Used preference makes Start hide this NPC on any later load.
			PlayerPrefs.SetInt(UsedPref.PrefName, UsedPref.PrefValue);
			ObjectPool.Spawn(RewardFab, PlayerS.transform.position);
			CurrState = Staters.Leaving;
		}
		else
		{
			Trackingtong.MakeCamClampers(true);
		}
	}

	private void PreTalkingM()
	{
		// Waits until the spawner's GuiColor alpha has reached zero.
		if (Explorer.GroundBelow && Spawner.GuiColor.a <= 0f)
		{
			// Places the dialog at the midpoint between the player and its current spot; for
			// example, player x 0 and dialog x 4 give x 2.
			DialogObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, DialogObjt.transform.position, 0.5f);
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}

	private void FindingPlayerM()
	{
		if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			// Forces the player to face right while the conversation is set up.
			Explorer.right = true;
			Explorer.left = false;
			CurrState = Staters.PreTalking;
		}
	}
}
