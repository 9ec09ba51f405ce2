/*
 * Drives an elevator that becomes usable only after a saved defeat preference matches; otherwise
 * the component is disabled in Start. Trigger callbacks keep PlayerHere up to date, and in Idling
 * the action icon follows it. An interaction press switches the elevator sprite, points the main
 * camera at the elevator and calls StateChangerM. StateChangerM starts dust animations and sounds
 * and then launches WaitToChange, which commits the new state only after a delay. While the
 * elevator moves, the light's intensity is interpolated from its height between two configured
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VolcanoTopElevManager : MonoBehaviour
{
	public enum Staters
	{
		Idling = 0,
		Descending = 1,
		Ascending = 2
	}
	public PrefsBuilderScript SalseroDefeatedPref;
	public GameObject ActionIcon;
	public GameObject ElevatorObj;
	public Light Lighter;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public AudioClip ButtonSound;
	public AudioClip StartSound;
	public AudioClip MovingSound;
	public AudioClip ArrivingSound;
	public tk2dSpriteAnimator[] Dusters;
	public AudioSource[] Sounders;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private bool PlayerHere;
	public Staters CurrState;

	private void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// The player object and its movement script are cached on the first entry only; later
			// entries just set PlayerHere.
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			if (!PlayerHere)
			{
				PlayerHere = true;
			}
		}
	}

	private void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && !PlayerHere)
		{
			PlayerHere = true;
		}
	}

	private void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && PlayerHere)
		{
			PlayerHere = false;
		}
	}

	private void Start()
	{
		PlayerHere = false;
		ActionIcon.SetActive(false);
		// Values must hold at least six entries (indices 0 to 5); element 4 is replaced by the
		// light's starting intensity so the fade can return to it.
		Values[4].ParamValue = Lighter.intensity;
		// Replaces any inspector-assigned array with every AudioSource on the elevator and its
		// children.
		Sounders = ElevatorObj.GetComponentsInChildren<AudioSource>();
		if (PlayerPrefs.GetInt(SalseroDefeatedPref.PrefName) != SalseroDefeatedPref.PrefValue)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		switch (CurrState)
		{
		case Staters.Idling:
			Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
			IdlingM();
			break;
		case Staters.Descending:
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			DescendingM();
			LightsFadingM();
			break;
		case Staters.Ascending:
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			AscendingM();
			LightsFadingM();
			break;
		}
	}

	private void IdlingM()
	{
		if (Explorer != null)
		{
			// Interaction starts only while the player is inside the trigger and the helper
			// accepts the explorer's current state.
			if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
			{
				Trackingtong.PlayOneShotOnSecondary(ButtonSound);
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				ElevatorObj.GetComponent<tk2dSprite>().SetSprite("Volcano Elevator 1");
				Character_Follow character_Follow = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
				character_Follow.OtherToFollow = ElevatorObj;
				character_Follow.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				// Values[5] is the delay before CurrState actually becomes Descending.
				StateChangerM(Staters.Descending, StartSound, Values[5].ParamValue);
			}
		}
		else
		{
			Explorer = Trackingtong.ExploreFiller(Explorer);
		}
	}

	private void AscendingM()
	{
		if (ElevatorObj.transform.position.y < Values[0].ParamValue)
		{
			ElevatorObj.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
		}
		else
		{
			StateChangerM(Staters.Idling, ArrivingSound, Values[5].ParamValue);
		}
	}

	private void DescendingM()
	{
		// Moves at Values[2] units per second; once at or below height Values[1] the elevator
		// stops, but CurrState stays Descending.
		if (ElevatorObj.transform.position.y > Values[1].ParamValue)
		{
			ElevatorObj.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
		}
	}

	private void StateChangerM(Staters ToState, AudioClip Sound, float Delay)
	{
		tk2dSpriteAnimator[] dusters = Dusters;
		foreach (tk2dSpriteAnimator tk2dSpriteAnimator in dusters)
		{
			tk2dSpriteAnimator.Play();
		}
		// Both moving states loop MovingSound on every child source; returning to Idling stops
		// them all.
		switch (ToState)
		{
		case Staters.Descending:
			PlayLoopedOnSounder(MovingSound);
			break;
		case Staters.Ascending:
			PlayLoopedOnSounder(MovingSound);
			break;
		case Staters.Idling:
			StopSounders();
			break;
		}
		Trackingtong.PlayOneShotOnSecondary(Sound);
		// CurrState keeps its old value until the coroutine finishes, so the previous state's
		// per-frame method keeps running for Delay seconds.
		StartCoroutine(WaitToChange(Delay, ToState));
	}

	private void PlayLoopedOnSounder(AudioClip Sounds)
	{
		for (int i = 0; i < Sounders.Length; i++)
		{
			Trackingtong.PlayLoopedOnSpecific(Sounders[i], Sounds);
		}
	}

	private void StopSounders()
	{
		for (int i = 0; i < Sounders.Length; i++)
		{
			Trackingtong.AuSourceStopper(Sounders[i]);
		}
	}

	private IEnumerator WaitToChange(float Timer, Staters ToStat)
	{
		yield return new WaitForSeconds(Timer);
		switch (ToStat)
		{
		case Staters.Descending:
			// The elevator's own AudioSource also starts looping MovingSound once the delay ends.
			Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), MovingSound);
			break;
		case Staters.Idling:
		{
			GameObject g = new GameObject();
			// Arriving in Idling hands control back by setting the found player's movement state
			// to Exploring.
			GameObject gameObject = Trackingtong.PlayerFindingMethod(g);
			gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
			break;
		}
		}
		CurrState = ToStat;
	}

	private void LightsFadingM()
	{
		// InverseLerp clamps to 0..1; for example, with Values[1] = 0, Values[0] = 10 and a height
		// of 5, t = 0.5 and the intensity is halfway between Values[3] and Values[4].
		float t = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, ElevatorObj.transform.position.y);
		Lighter.intensity = Mathf.Lerp(Values[3].ParamValue, Values[4].ParamValue, t);
	}
}
