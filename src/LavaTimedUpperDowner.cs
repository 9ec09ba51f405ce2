/*
 * Cycles the lava through its levels on a timer, one step at a time. It waits WaitTime, asks the
 * manager to step up or down, waits for the manager to report movement and then Idle, and starts
 * the timer again.
 */
using UnityEngine;

public class LavaTimedUpperDowner : MonoBehaviour {

	public enum Staters
	{
		Choosing, 
		Idling,
		Moving
	}
	public Staters CurrState;
	public LocalLavaManager Manager;

	public float WaitTime;
	private float TargetTime;

	public enum GoingDirection
	{
		GoingUp,
		GoingDown
	}
	public GoingDirection Direction;

	void OnEnable()
	{
		TargetTime = Time.time + WaitTime;
		CurrState = Staters.Choosing;
	}

	void MoveLavaM()
	{
		switch(Direction)
		{
			case GoingDirection.GoingUp:
				// Bounces at the ends: with 4 levels and the lava at index 3 going up, it steps
				// down instead and reverses direction.
				if(Manager.CurrSalsaLevel >= Manager.SalsaLevels.Count - 1)
				{
					Manager.DownSwitchPressM(0f, false, false);
					Direction = GoingDirection.GoingDown;
				}
				else
				{
					Manager.UpSwitchPressM(0f, false, false);
				}
				break;
			case GoingDirection.GoingDown:
				if(Manager.CurrSalsaLevel <= 0)
				{
					Manager.UpSwitchPressM(0f, false, false);
					Direction = GoingDirection.GoingUp;
				}
				else
				{
					Manager.DownSwitchPressM(0f, false, false);
				}
				break;
		}
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Choosing:
			if(Time.time >= TargetTime)
			{
				CurrState = Staters.Idling;
				MoveLavaM();
			}
			break;
		case Staters.Idling:
			// If the manager never reports Ascending or Descending, the cycle stays in this state.
			if(Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending ||
				Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Descending)
			{
				CurrState = Staters.Moving;
			}
			break;
		case Staters.Moving:
			if(Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle)
			{
				TargetTime = Time.time + WaitTime;
				CurrState = Staters.Choosing;
			}
			break;
		}
	}
}
