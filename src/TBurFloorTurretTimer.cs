/*
 * Holds a child turret in Waiting for Timer seconds after ActivateM, then returns it to StandBy
 * and goes idle. Start puts the turret in StandBy first, so ActivateM must run after Start.
 */
using UnityEngine;

public class TBurFloorTurretTimer : MonoBehaviour
{
	private FactoryTurrestScr TurretScr;
	public float Timer;
	private float MaxTime;

	public Staters CurrState;

	public enum Staters
	{
		Inactive, Active
	}

	// Use this for initialization
	void Start ()
	{
		TurretScr = GetComponentInChildren<FactoryTurrestScr> ();
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;

		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM ();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.Inactive:
				break;
			case Staters.Active:
				if (TimingM ())
				{
					TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
					CurrState = Staters.Inactive;
				}
				break;
		}
	}

	bool TimingM()
	{
		bool Axel = false;

		// The comparison is strict, so with Timer 0 the turret is released on the first frame
		// whose time is later than activation.
		if (Time.time > MaxTime)
		{
			Axel = true;
		}

		return Axel;
	}

	public void ActivateM()
	{
		// Calling again while Active pushes the deadline out, restarting the window.
		MaxTime = Time.time + Timer;
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrState = Staters.Active;
	}
}
