/*
 * Animates one pooled rage piece. On enable it copies the manager's Holder amount, starts at zero
 * scale and grows toward a random size while flying toward TargetObjt. It becomes Eaten when it
 * reaches the target's x and y box or when the manager leaves Sucking. It then shrinks, appends a
 * chunk with its amount to the manager's StamChunks and returns itself to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolcarillaRagePieceScr : MonoBehaviour
{
	public enum Staters
	{
		Flying = 0,
		Eaten = 1,
		Dead = 2,
		Growing = 3
	}
	private tk2dSprite Spritter;
	public float MinSizer;
	public float MaxSizer;
	private Vector3 TargetSizer;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public VolcarillaRageHelperScr SuckManager;
	public GameObject TargetObjt;
	private Vector3 StartPos;
	public Staters CurrState;

	private void OnEnable()
	{
		// SuckManager must already be assigned when the piece is enabled.
		Values[4].ParamValue = SuckManager.Holder;
		StartPos = base.transform.position;
		float x = Random.Range(MinSizer, MaxSizer);
		TargetSizer = new Vector3(x, x, x);
		base.transform.localScale = Vector3.zero;
		CurrState = Staters.Growing;
	}

	private void Update()
	{
		switch (CurrState)
		{
		case Staters.Growing:
			GrowingM();
			// Growing also moves the piece, so it flies while it scales up.
			FlyingM();
			break;
		case Staters.Flying:
			FlyingM();
			break;
		case Staters.Eaten:
			DispingM();
			break;
		}
	}

	private void DispingM()
	{
		Vector3 localScale = base.transform.localScale;
		// Values[1] serves both as the arrival distance and as the scale at which shrinking ends.
		if (localScale.x > Values[1].ParamValue)
		{
			localScale = Vector3.Lerp(localScale, Vector3.zero, Values[3].ParamValue);
			base.transform.localScale = localScale;
		}
		else
		{
			// The chunk is queued even when the piece was eaten because the manager stopped
			// sucking, and it waits there until it is consumed or the queue is cleared.
			SuckManager.StamChunks.Add(new PlayerStaminaChinksBuilder(Values[4].ParamValue));
			ObjectPool.Recycle(base.transform);
		}
	}

	private void GrowingM()
	{
		Vector3 localScale = base.transform.localScale;
		if (localScale.x < TargetSizer.x)
		{
			localScale = Vector3.Lerp(localScale, TargetSizer, Values[2].ParamValue);
			base.transform.localScale = localScale;
		}
		else
		{
			CurrState = Staters.Flying;
		}
	}

	private void FlyingM()
	{
		Vector3 position = base.transform.position;
		Vector3 position2 = TargetObjt.transform.position;
		position = Vector3.Lerp(position, position2, Values[0].ParamValue);
		// The arrival test is a square box ignoring z; with Values[1] = 0.1 and a target at (2,3),
		// the piece arrives within x 1.9 to 2.1 and y 2.9 to 3.1.
		if (position.x >= position2.x - Values[1].ParamValue && position.x <= position2.x + Values[1].ParamValue && position.y >= position2.y - Values[1].ParamValue && position.y <= position2.y + Values[1].ParamValue)
		{
			CurrState = Staters.Eaten;
			return;
		}
		// The position is written only when the piece has not arrived.
		base.transform.position = position;
		if (SuckManager.CurrState != VolcarillaRageHelperScr.Staters.Sucking)
		{
			CurrState = Staters.Eaten;
		}
	}
}
