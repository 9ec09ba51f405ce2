/*
 * Runs a one-time volcano-top cutscene. In Start, a saved preference equal to its configured value
 * keeps the scene and turns off the regular billboard and the elevator switch collider; any other
 * value hides the cutscene objects and this object. Each frame a small state machine first locates
 * the player and its movement script, then waits for the player to stand grounded, exploring and
 * to the left of this object before locking them into interacting and enabling the dialog. When
 * the dialog component is disabled again, the special billboard's collider is switched on and the
 * camera countdown preferences are reset.
 */
using UnityEngine;

public class VolcanoTopCutsceneManager : MonoBehaviour
{
	public enum Staters
	{
		Starting = 0,
		Awating = 1,
		Talking = 2,
		Triggered = 3
	}
	public PrefsBuilderScript SequencePref;
	public GameObject CutsceneObjtsAnchor;
	public GameObject ActualBillboard;
	public GameObject SpecialBillboard;
	public Collider ElevSwitch;
	private PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private DialogScript Dialogger;
	public Staters CurrState;

	private void Start()
	{
		Dialogger = GetComponent<DialogScript>();
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unset key only keeps the cutscene
		// when PrefValue is 0.
		if (PlayerPrefs.GetInt(SequencePref.PrefName) == SequencePref.PrefValue)
		{
			ActualBillboard.SetActive(false);
			ElevSwitch.enabled = false;
		}
		else
		{
			NoGoM();
		}
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		// States not listed here do nothing per frame, so once Triggered is reached this component
		// stays idle.
		switch (CurrState)
		{
		case Staters.Starting:
			AwaitingM();
			break;
		case Staters.Talking:
			TalkingM();
			break;
		}
	}

	private void TalkingM()
	{
		// A disabled dialog marks the end of the conversation that AwaitingM started.
		if (!Dialogger.enabled)
		{
			SpecialBillboard.GetComponent<Collider>().enabled = true;
			PlayerPrefs.SetFloat("CameraCountdownVal", 0f);
			PlayerPrefs.SetInt("CameraCountdownDone", 0);
			CurrState = Staters.Triggered;
		}
	}

	private void AwaitingM()
	{
		// The chain of else-ifs does one setup step per frame, so the position and state check
		// only runs after both the player and its Explore_Movement have been found.
		if (PlayerS == null)
		{
			PlayerS = Trackingong.PlayerFindingMethod(PlayerS);
		}
		else if (Explorer == null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else if (PlayerS.transform.position.x < base.transform.position.x && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			base.transform.position = PlayerS.transform.position;
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}

	private void NoGoM()
	{
		CutsceneObjtsAnchor.SetActive(false);
		base.gameObject.SetActive(false);
	}
}
