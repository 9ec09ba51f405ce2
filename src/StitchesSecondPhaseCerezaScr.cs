using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cereza in the dark second phase. The player finding her (touching her while the fight manager
/// looks for her) starts the phase talk. Once every bomb in BombsScrs is lit during the phase she
/// stops the stalking (MakeSecondPhaseCerezaWait), plays her fall (Anims[1]) and, when it ends,
/// starts the fell dialog. Anims[0] is her idle and Anims[2] her leaving clip, which the manager
/// plays. ExplodeThemFokas blows up all the bombs.
/// </summary>
public class StitchesSecondPhaseCerezaScr : MonoBehaviour
{
	public enum Staters { Waiting, Falling, Fallen }
	public Staters CurrState;

	public MrStitchesFightManagerScr Manager;
	public StitchesBombScr[] BombsScrs;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	tk2dSpriteAnimator Minator;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		if (Minator == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
		}
		CurrState = Staters.Waiting;
	}

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// The manager ignores the call unless it is looking for her.
			Manager.Phase2CerezaFinderMaker();
		}
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Waiting:
				Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
				if (Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase && AllBombsOnM())
				{
					Manager.MakeSecondPhaseCerezaWait();
					Minator.Play(Anims[1].Text);
					Minator.AnimationCompleted = FallenDelgator;
					CurrState = Staters.Falling;
				}
				break;
			case Staters.Falling:
				break;
			case Staters.Fallen:
				break;
		}
	}

	void FallenDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.AnimationCompleted = null;
		Manager.MakeCerezaFellDialog();
		CurrState = Staters.Fallen;
	}

	bool AllBombsOnM()
	{
		for (int i = 0; i < BombsScrs.Length; i++)
		{
			if (BombsScrs[i].CurrState != StitchesBombScr.Staters.IdleOn)
			{
				return false;
			}
		}
		return true;
	}

	public void ExplodeThemFokas()
	{
		for (int i = 0; i < BombsScrs.Length; i++)
		{
			if (BombsScrs[i].CurrState != StitchesBombScr.Staters.Exploded)
			{
				BombsScrs[i].ExplodeM();
			}
		}
	}
}
