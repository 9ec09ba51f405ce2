/*
 * Runs an enemy rage meter stored in EnemScr.Values, comparing the entry at CurrStaminaIndex with
 * the one at MaxStaminaIndex. SpawnChunkM stores an amount in Holder and spawns a flying piece and
 * an up or down popup. When a piece is eaten it appends a chunk holding that amount to StamChunks.
 * While Sucking, the first chunk is moved into the meter by at most Values[4] per frame. Each step
 * recolours the filler and switches the border script, and reaching the maximum clears the queue
 * and shows the Filled border.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolcarillaRageHelperScr : MonoBehaviour
{
	public enum Staters
	{
		Idle = 0,
		Sucking = 1,
		Filled = 2
	}
	public GameObject AnchorBar;
	public GameObject StaminaBarObjt;
	public GameObject AngryBallonObjt;
	public float Holder;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<PlayerStaminaChinksBuilder> StamChunks = new List<PlayerStaminaChinksBuilder>();
	public EnemyHealthPointsScript EnemScr;
	public int CurrStaminaIndex;
	public int MaxStaminaIndex;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public Transform TargetBar;
	public Color RageColor;
	public Color LaughColor;
	public VolcarillaRageBorderScr BorderScr;
	public StaminaBarSizer FillerScr;
	public Component StaminaPieceScr;
	public Component RageUpFab;
	public Component RageDownFab;
	public Vector3 RageFabOffset;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Staters CurrState;

	private void OnEnable()
	{
		// Pools and player lookup happen only on the first enable, while Explorer is still null;
		// later enables just hide the balloon and restart in Sucking.
		if (Explorer == null)
		{
			StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = base.gameObject;
			StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;
			ObjectPool.CreatePool(StaminaPieceScr);
			ObjectPool.CreatePool(RageUpFab);
			ObjectPool.CreatePool(RageDownFab);
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
		CurrState = Staters.Sucking;
	}

	private void Update()
	{
		// The stamina bar is forced visible every frame while this component is enabled.
		if (!StaminaBarObjt.activeInHierarchy)
		{
			StaminaBarObjt.SetActive(true);
		}
		AngryBallonM();
		switch (CurrState)
		{
		case Staters.Idle:
			IdleM();
			MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
			break;
		case Staters.Sucking:
			SuckingM();
			break;
		case Staters.Filled:
			MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
			// Filled returns to Sucking as soon as the meter drops below the maximum.
			if (EnemScr.Values[CurrStaminaIndex].ParamValue < EnemScr.Values[MaxStaminaIndex].ParamValue)
			{
				MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
				CurrState = Staters.Sucking;
			}
			break;
		}
		// Clamps the meter at zero after the state step.
		if (EnemScr.Values[CurrStaminaIndex].ParamValue < 0f)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = 0f;
		}
	}

	private void AngryBallonM()
	{
		if (CurrState == Staters.Sucking)
		{
			if (StamChunks.Count > 0)
			{
				// The balloon shows when the first chunk is within plus or minus Values[4] or
				// positive, and hides when it is more negative than that.
				if (StamChunks[0].StaminaYield >= 0f - Values[4].ParamValue && StamChunks[0].StaminaYield <= Values[4].ParamValue)
				{
					Trackingtong.ObjectCheckEnabler(AngryBallonObjt);
				}
				else if (StamChunks[0].StaminaYield > 0f)
				{
					Trackingtong.ObjectCheckEnabler(AngryBallonObjt);
				}
				else
				{
					Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
				}
			}
			else
			{
				Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
			}
		}
		else
		{
			Trackingtong.ObjectCheckDisabler(AngryBallonObjt);
		}
	}

	private void MakeBorderStateM(VolcarillaRageBorderScr.Staters ToMake)
	{
		// The early return keeps sounds from replaying every frame; EnemScr.Sounds needs at least
		// 13 entries.
		if (BorderScr.CurrState == ToMake)
		{
			return;
		}
		switch (ToMake)
		{
		case VolcarillaRageBorderScr.Staters.Off:
			if (StamChunks.Count > 0)
			{
				Trackingtong.PlayOneShotOnSecondary(EnemScr.Sounds[12].Clip);
			}
			break;
		case VolcarillaRageBorderScr.Staters.On:
			Trackingtong.PlayOneShotOnSecondary(EnemScr.Sounds[11].Clip);
			break;
		}
		BorderScr.CurrState = ToMake;
	}

	public void DeactivatorM()
	{
		// Hides the bar and stops Update; OnEnable restarts Sucking when re-enabled.
		if (StaminaBarObjt.activeInHierarchy)
		{
			StaminaBarObjt.SetActive(false);
		}
		base.enabled = false;
	}

	private void IdleM()
	{
		if (EnemScr.Values[CurrStaminaIndex].ParamValue < EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			MakeFillerColorM(RageColor);
			return;
		}
		// At or above the maximum, the meter is clamped and pending chunks are dropped.
		EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
		StamChunks.Clear();
		MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
		CurrState = Staters.Filled;
	}

	private void SuckingM()
	{
		if (EnemScr.Values[CurrStaminaIndex].ParamValue < EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			if (StamChunks.Count > 0)
			{
				// With Values[4] = 1 and a chunk of 3.5, three frames each add 1 and leave 2.5,
				// 1.5, then 0.5; the fourth adds the last 0.5 and removes the chunk, so the meter
				// gains 3.5.
				if (StamChunks[0].StaminaYield >= 0f - Values[4].ParamValue && StamChunks[0].StaminaYield <= Values[4].ParamValue)
				{
					EnemScr.Values[CurrStaminaIndex].ParamValue += StamChunks[0].StaminaYield;
					StamChunks[0].StaminaYield = 0f;
					StamChunks.RemoveAt(0);
				}
				else if (StamChunks[0].StaminaYield > 0f)
				{
					MakeFillerColorM(RageColor);
					MakeBorderStateM(VolcarillaRageBorderScr.Staters.On);
					EnemScr.Values[CurrStaminaIndex].ParamValue += Values[4].ParamValue;
					StamChunks[0].StaminaYield -= Values[4].ParamValue;
				}
				else
				{
					// Negative chunks drain the meter by Values[4] per frame; if the meter is
					// already at or below zero, the chunk is zeroed so the next frame removes it.
					MakeFillerColorM(LaughColor);
					MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
					if (EnemScr.Values[CurrStaminaIndex].ParamValue > 0f)
					{
						EnemScr.Values[CurrStaminaIndex].ParamValue -= Values[4].ParamValue;
						StamChunks[0].StaminaYield += Values[4].ParamValue;
					}
					else
					{
						EnemScr.Values[CurrStaminaIndex].ParamValue = 0f;
						StamChunks[0].StaminaYield = 0f;
					}
				}
			}
		}
		else
		{
			// At or above the maximum, the meter is clamped and the queue is emptied.
			EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
			StamChunks.Clear();
			MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
		}
	}

	private void MakeFillerColorM(Color ToMakeColor)
	{
		// Values[5] is the fraction moved toward the target colour per frame; 0.1 closes a tenth
		// of the remaining gap each frame.
		FillerScr.MinColor = Color.Lerp(FillerScr.MinColor, ToMakeColor, Values[5].ParamValue);
		FillerScr.MaxColor = Color.Lerp(FillerScr.MaxColor, ToMakeColor, Values[5].ParamValue);
	}

	public void SpawnChunkM(float AdderVal)
	{
		// The spawned piece's OnEnable copies Holder, so it must be set before Spawn.
		Holder = AdderVal;
		StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = StaminaBarObjt;
		StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;
		Vector3 position = base.transform.position;
		// The piece spawns 0.05 toward negative z from this object.
		ObjectPool.Spawn(StaminaPieceScr, new Vector3(position.x, position.y, position.z - 0.05f));
		if (EnemScr.PlayerLeft)
		{
			// The popup's x offset is mirrored when the player is on the left.
			position = base.transform.position + new Vector3(0f - RageFabOffset.x, RageFabOffset.y, RageFabOffset.z);
		}
		else
		{
			position = base.transform.position + RageFabOffset;
		}
		// An amount of zero counts as a rage-down popup.
		if (AdderVal > 0f)
		{
			ObjectPool.Spawn(RageUpFab, position);
		}
		else
		{
			ObjectPool.Spawn(RageDownFab, position);
		}
	}
}
