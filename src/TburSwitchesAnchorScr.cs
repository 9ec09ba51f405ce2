/*
 * Slides a rack of child water switches out to OutsideX and back to the x it had at Start. The
 * switches are activated once the rack is fully out and deactivated while it hides. Hidden and
 * Active are resting states, and motion begins only when CurrState is set to Unhidding or Hidding.
 */
using UnityEngine;

public class TburSwitchesAnchorScr : MonoBehaviour
{
	public float Speed, OutsideX;
	private float HiddenX;

	private TBurFightWaterSwitch[] SwitchesScrs;

	public Staters CurrState;

	public enum Staters
	{
		Hidden, Unhidding, Active, Hidding
	}

	// Use this for initialization
	void Start ()
	{
		HiddenX = transform.position.x;
		SwitchesScrs = GetComponentsInChildren<TBurFightWaterSwitch> ();

		CurrState = Staters.Hidden;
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
			case Staters.Hidden:
				break;
			case Staters.Unhidding:
				UnhiddingM ();
				break;
			case Staters.Active:
				break;
			case Staters.Hidding:
				HiddingM ();
				break;
		}
	}

	void HiddingM()
	{
		if (LerpToPos (new Vector3 (HiddenX, transform.position.y, transform.position.z)))
		{
			CurrState = Staters.Hidden;
		}
		else
		{
			// The switches are told to go inactive on each frame of the slide back, not on the
			// arrival frame.
			for (int j = 0; j < SwitchesScrs.Length; j++)
			{
				SwitchesScrs [j].MakeInactiveM ();
			}
		}
	}

	void UnhiddingM()
	{
		if (LerpToPos (new Vector3 (OutsideX, transform.position.y, transform.position.z)))
		{
			CurrState = Staters.Active;
			for (int j = 0; j < SwitchesScrs.Length; j++)
			{
				SwitchesScrs [j].MakeActiveM ();
			}
		}
	}

	bool LerpToPos(Vector3 TargetPos)
	{
		bool Axel = false;
		// Eases in: each frame covers Speed*deltaTime of the remaining distance, so Speed 5 at
		// 0.02 s closes 10% per frame. It counts as arrived within 0.002 of the target x, and a
		// fraction of 1 or more snaps straight to the target.
		if (transform.position.x >= (TargetPos.x - .002f) && transform.position.x <= (TargetPos.x + .002f))
		{
			Axel = true;
		}
		else
		{
			transform.position = Vector3.Lerp (transform.position, TargetPos, Speed * Time.deltaTime);
		}

		return Axel;
	}
}
