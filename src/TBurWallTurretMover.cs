/*
 * Slides a wall turret between a top and a bottom stop each time ActivateM is called. The child
 * turret is held in Waiting during the move and returned to StandBy on arrival. MinY and MaxY are
 * world heights, and AtPos has to match where the turret starts, since ActivateM aims for the
 * opposite stop.
 */
using UnityEngine;

public class TBurWallTurretMover : MonoBehaviour
{
	private FactoryTurrestScr TurretScr;
	public float Speed, MinY, MaxY;

	public Staters CurrState;

	public Siders Side;
	public Poosers AtPos;
	private Poosers TargetPos;

	public enum Siders
	{
		LeftTurret, RightTurret
	}

	public enum Poosers
	{
		Top, Bottom
	}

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
				if (MovingM ())
				{
					// AtPos changes only on arrival, so calling ActivateM mid-move aims again at
					// the same stop.
					AtPos = TargetPos;
					TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
					CurrState = Staters.Inactive;
				}
				break;
		}
	}

	bool MovingM()
	{
		bool Axel = false;

		switch (TargetPos)
		{
			case Poosers.Bottom:
				// Moves along local x while testing world y, so the rotation has to turn local x
				// into vertical travel. Left and right turrets step in opposite local directions,
				// and y may pass the bound by one frame's step.
				if (transform.position.y > MinY)
				{
					switch (Side)
					{
						case Siders.LeftTurret:
							transform.Translate (Vector3.left * Speed * Time.deltaTime);
							break;
						case Siders.RightTurret:
							transform.Translate (Vector3.right * Speed * Time.deltaTime);
							break;
					}
				}
				else
				{
					Axel = true;
				}
				break;
			case Poosers.Top:
				if (transform.position.y < MaxY)
				{
					switch (Side)
					{
						case Siders.LeftTurret:
							transform.Translate (Vector3.right * Speed * Time.deltaTime);
							break;
						case Siders.RightTurret:
							transform.Translate (Vector3.left * Speed * Time.deltaTime);
							break;
					}
				}
				else
				{
					Axel = true;
				}
				break;
		}

		return Axel;
	}

	public void ActivateM()
	{
		switch (AtPos)
		{
			case Poosers.Top:
				TargetPos = Poosers.Bottom;
				break;
			case Poosers.Bottom:
				TargetPos = Poosers.Top;
				break;
		}
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrState = Staters.Active;
	}
}
