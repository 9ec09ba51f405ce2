using UnityEngine;

/// <summary>
/// One of the two ghosts that carry the player and Cereza away at the end of the second phase.
/// MrStitchesFightManagerScr places it, turns it on and waits for Done after each move. Each move
/// (MakeOffset) glides it in MoveTime seconds to Carried's position plus Offsets[n]; turning on
/// starts move 0. Once PickedUp is set, Carried keeps its offset to the ghost and is moved with it.
/// Carried left empty means the player.
/// </summary>
public class StitchesGhostScr : MonoBehaviour
{
	public enum Staters { Moving, Done }
	public Staters CurrState;

	public bool PickedUp;
	public GameObject Carried;
	public Vector3[] Offsets;
	public float MoveTime;

	Vector3 StartPos;
	Vector3 TargetPos;
	Vector3 CarryOffset;
	float StartTime;
	bool Carrying;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		if (Carried == null)
		{
			Carried = Trackingtong.PlayerFindingMethod3();
		}
		MakeOffset(0);
	}

	void Update()
	{
		if (CurrState == Staters.Moving)
		{
			float Lerper = Mathf.InverseLerp(StartTime, StartTime + MoveTime, Time.time);
			transform.position = Vector3.Lerp(StartPos, TargetPos, Lerper);
			if (Lerper >= 1f)
			{
				CurrState = Staters.Done;
			}
		}

		if (PickedUp)
		{
			if (!Carrying)
			{
				CarryOffset = Carried.transform.position - transform.position;
				Carrying = true;
			}
			Carried.transform.position = transform.position + CarryOffset;
		}
	}

	public void MakeOffset(int Index)
	{
		StartPos = transform.position;
		TargetPos = Carried.transform.position + Offsets[Index];
		StartTime = Time.time;
		CurrState = Staters.Moving;
	}
}
