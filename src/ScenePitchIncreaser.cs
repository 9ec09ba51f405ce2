/*
 * Changes audio pitch as the player meets a start and an end trigger, using a state machine. On
 * first entry, the start trigger is disabled and a specific music box pitch is set, moving to
 * Holding. A later entry in Holding restores normal music box pitch and ends in Done. Update
 * drives the lerps of Sources toward TargetPitch or back to 1. It moves on once every source is
 * within DetectOffset of the target.
 */
using UnityEngine;

public class ScenePitchIncreaser : MonoBehaviour {

	public enum Staters
	{
		AwaitingPlayer,
		Pitching,
		Holding,
		Unpitiching,
		Done,
	}

	public GameObject StartTrigger;
	public GameObject EndTrigger;
	public AudioSource[] Sources;
	public float TargetPitch;
	public float LerpSpeed;
	public float DetectOffset;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	public Staters CurrState;

	//Detectar trigger
	void OnTriggerEnter (Collider Detektor) {
		//Chequear qué está tocando
		if (Detektor.gameObject.tag == "Player")
		{
			//Chequear el estado activo
			switch (CurrState)
			{
			case Staters.AwaitingPlayer:
				StartTrigger.SetActive (false);
				Trackingtong.MakePitchTypeM (MusicBoxScript.PitchModes.Specific, TargetPitch);
				CurrState = Staters.Holding;
				break;
			case Staters.Pitching:
				EndTrigger.SetActive (false);
				CurrState = Staters.Unpitiching;
				break;
			case Staters.Holding:
				EndTrigger.SetActive (false);
				Trackingtong.MakePitchTypeM (MusicBoxScript.PitchModes.Normal);
				CurrState = Staters.Done;
				break;
			}
		}
	}

	/// <summary>
	/// While the player stays inside, Holding and Pitching both move to Unpitiching, which lerps
	/// Sources back to pitch 1.
	/// </summary>
	void OnTriggerStay (Collider Detektor) {
		//Chequear qué está tocando
		if (Detektor.gameObject.tag == "Player")
		{
			//Chequear el estado activo
			switch (CurrState)
			{
			case Staters.AwaitingPlayer:
				StartTrigger.SetActive (false);
				CurrState = Staters.Pitching;
				break;
			case Staters.Pitching:
				EndTrigger.SetActive (false);
				CurrState = Staters.Unpitiching;
				break;
			case Staters.Holding:
				EndTrigger.SetActive (false);
				CurrState = Staters.Unpitiching;
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		StartTrigger.SetActive (true);
		EndTrigger.SetActive (true);
		CurrState = Staters.AwaitingPlayer;
	}
	
	// Update is called once per frame
	void Update () {
		switch (CurrState)
		{
		case Staters.AwaitingPlayer:
			break;
		case Staters.Pitching:
			if (MakeSourcesPitchM (TargetPitch))
			{
				CurrState = Staters.Holding;
			}
			break;
		case Staters.Holding:
			//Nada que hacer
			break;
		case Staters.Unpitiching:
			if (MakeSourcesPitchM (1.0f))
			{
				CurrState = Staters.Done;
			}
			break;
		case Staters.Done:
			//Nada que hacer
			break;
		}
	}

	/// <summary>
	/// Moves each source by a fraction LerpSpeed of the remaining gap per call. It returns true
	/// only when every source is within DetectOffset of the target. For example, pitch 1.0 toward
	/// 1.5 with LerpSpeed 0.1 gives 1.05, then 1.095. With no sources, it returns true at once.
	/// </summary>
	bool MakeSourcesPitchM (float TargetPith)
	{
		for (int i = 0; i < Sources.Length; i++)
		{
			float pit = Sources [i].pitch;
			pit = Mathf.Lerp (pit, TargetPith, LerpSpeed);
			Sources [i].pitch = pit;
		}
		bool Pitchariado = true;
		for (int i = 0; i < Sources.Length; i++)
		{
			// The band of plus or minus DetectOffset sets when the lerp counts as finished, since
			// each step covers only part of the remaining gap.
			if (Sources [i].pitch < TargetPith - DetectOffset || Sources [i].pitch > TargetPith + DetectOffset)
			{
				Pitchariado = false;
				break;
			}
		}
		return Pitchariado;
	}
}
