using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cereza running in after the first sack phase is won. MrStitchesFightManagerScr turns her on
/// and waits for Arrived before the next dialog: she runs to TargetX at MoveSpeed playing Anims[0],
/// then plays Anims[1] and is Arrived.
/// </summary>
public class FirstSackDefeatCerezaScr : MonoBehaviour
{
	public enum Staters { Arriving, Arrived }
	public Staters CurrState;

	public float TargetX;
	public float MoveSpeed;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	tk2dSpriteAnimator Minator;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		if (Minator == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
		}
		CurrState = Staters.Arriving;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Arriving:
				ArrivingM();
				break;
			case Staters.Arrived:
				break;
		}
	}

	void ArrivingM()
	{
		float Step = MoveSpeed * Time.deltaTime;
		float Left = TargetX - transform.position.x;
		if (Left <= Step && Left >= -Step)
		{
			transform.position = new Vector3(TargetX, transform.position.y, transform.position.z);
			Minator.Play(Anims[1].Text);
			CurrState = Staters.Arrived;
		}
		else
		{
			transform.Translate((Left > 0 ? Vector3.right : Vector3.left) * Step, Space.World);
			Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
		}
	}
}
