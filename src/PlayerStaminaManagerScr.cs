/*
 * Manages the stamina the player regains in chunks during combat, along with upgrade-adjusted
 * stamina costs and regen speed. Each chunk request queues an entry and spawns a flashy prefab.
 * Update then runs a three-state machine: it waits for a prefab tagged "Stamina Counter" to report
 * Inactive, recycles it and unblocks a chunk. Chunks are drained front to back into
 * Explorer.CurrStamina by AddSpeed per frame. Leaving Fighting or Paused discards every queued
 * chunk.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One queued stamina gain: the amount still to add and whether it may be drained yet. New chunks
/// start blocked.
/// </summary>
[System.Serializable]
public class PlayerStaminaChinksBuilder
{
	public bool CanConsume;
	public float StaminaYield;

	public PlayerStaminaChinksBuilder(float Value)
	{
		StaminaYield = Value;
		CanConsume = false;
	}
}

public class PlayerStaminaManagerScr : MonoBehaviour
{
	Explore_Movement Explorer;

	public string StaminaRegenUpgradePref;
	float BaseRegenSpeed;
	public float[] AdditRegenSpeed;

	public string SwordStaminaUpgradePref;
	public int SwordStaminaUpgradesAmount;
	public int SwordStaminaReduceVal;

	public string HammerStaminaUpgradePref;
	public int HammerStaminaUpgradesAmount;
	public int HammerStaminaReduceVal;

	public List<PlayerStaminaChinksBuilder> Chunks = new List<PlayerStaminaChinksBuilder>();
	/// <summary>
	/// Stamina moved from the head chunk each frame.
	/// </summary>
	public float AddSpeed;

	public Component FlashyFab;
	public Vector3 SpawnPosOffset;
	public Component[] LetterFabs;

	public Component BlockFab;
	public Component ParryFab;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public StaminaBarAnimScr BarAnimer;

	public enum Staters{Idle, AwaitingFab, AddingStamina}
	public Staters CurrState;

	void Start ()
	{
		Explorer = GetComponent<Explore_Movement>();
		// The base is read before RegenUpgradesCheckerM changes StaminaRegenSpeed, so the upgrade
		// sum starts from the unupgraded value.
		BaseRegenSpeed = Explorer.StaminaRegenSpeed;
		RegenUpgradesCheckerM();
		ObjectPool.CreatePool(FlashyFab);
		for (int i = 0; i < LetterFabs.Length; i++)
		{
			ObjectPool.CreatePool(LetterFabs[i]);
		}
		ObjectPool.CreatePool(BlockFab);
		ObjectPool.CreatePool(ParryFab);

		// Discards any chunks set in the inspector.
		Chunks.Clear();
	}

	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Paused)
		{
			CombattingM();
		}
		else
		{
			NomCombattingM();
		}
	}

	/// <summary>
	/// Resets the sword and hammer cost entries to 3 and 6, then subtracts one per owned upgrade.
	/// The burst consume speed is raised by whatever the regen upgrades add, on top of its current
	/// value at each call.
	/// </summary>
	public void RegenUpgradesCheckerM()
	{
		Explorer.Values[SwordStaminaReduceVal].ParamValue = 3;
		Explorer.Values[HammerStaminaReduceVal].ParamValue = 6;

		StaminaReducerCheckerM(SwordStaminaUpgradePref, SwordStaminaUpgradesAmount, SwordStaminaReduceVal);
		StaminaReducerCheckerM(HammerStaminaUpgradePref, HammerStaminaUpgradesAmount, HammerStaminaReduceVal);

		float SubRegenSpeed = BaseRegenSpeed;
		for(int i = 0; i < AdditRegenSpeed.Length; i++)
		{
			if(PlayerPrefs.GetInt(StaminaRegenUpgradePref + (i+1)) == 1)
			{
				SubRegenSpeed += AdditRegenSpeed[i];
			}
		}

		Explorer.StaminaRegenSpeed = SubRegenSpeed;
		Explorer.BurstStaminaConsumeSpeed += (SubRegenSpeed - BaseRegenSpeed);

	}

	/// <summary>
	/// Keys are the prefix plus a 1-based index. With upgrades 1 and 2 owned out of 3, a cost of 3
	/// becomes 1.
	/// </summary>
	void StaminaReducerCheckerM(string CheckPref, int Amount, int ReduceIndex)
	{
		for(int i = 0; i < Amount; i++)
		{
			if(PlayerPrefs.GetInt(CheckPref + (i+1)) == 1)
			{
				Explorer.Values[ReduceIndex].ParamValue --;
			}
		}
	}

	public void SpawnBlockFabM()
	{
		ObjectPool.Spawn(BlockFab, transform.position);
	}

	public void SpawnParryFabM()
	{
		ObjectPool.Spawn(ParryFab, transform.position);
	}


	public void MakeChunkAddingM(float ToAdd)
	{
		Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
		ObjectPool.Spawn(FlashyFab, transform.position + SpawnPosOffset);
		// The letter prefab's index comes from RandomizerMethod over the length of LetterFabs.
		ObjectPool.Spawn(LetterFabs[Trackingtong.RandomizerMethod(LetterFabs.Length,0, 200*LetterFabs.Length,0)], transform.position);
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
		// Only Idle moves on; while waiting or adding, the new chunk simply joins the queue.
		if(CurrState == Staters.Idle)
		{
			CurrState = Staters.AwaitingFab;
		}
	}

	public void MakeChunkAddingNoLettersM(float ToAdd)
	{
		Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
		ObjectPool.Spawn(FlashyFab, transform.position + SpawnPosOffset);
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
		if(CurrState == Staters.Idle)
		{
			CurrState = Staters.AwaitingFab;
		}
	}

	void CombattingM()
	{
		switch(CurrState)
		{
			case Staters.Idle: IdleM(); break;
			case Staters.AwaitingFab: AwaitingFabM(); break;
			case Staters.AddingStamina: AddingStaminaM(); break;
		}
	}

	void IdleM()
	{
		if(BarAnimer != null)
		{
			if(BarAnimer.CurrState != StaminaBarAnimScr.Staters.Inactive)
			{
				if(BarAnimer.CurrState != StaminaBarAnimScr.Staters.Shrinking)
				{
					BarAnimer.DeactivateM();
				}
			}
		}
	}

	/// <summary>
	/// The head chunk loses AddSpeed each frame and is removed at zero or below, so a yield of 10
	/// with AddSpeed 2 lasts five frames. Stamina is added only while below MaxStamina. A blocked
	/// head is unblocked when it is alone or when the next chunk is already unblocked.
	/// </summary>
	void AddingStaminaM()
	{
		CheckIfCanConsumeM();
		if(Chunks.Count > 0)
		{
			if(Chunks[0].CanConsume == true)
			{
				if(Explorer.CurrStamina < Explorer.MaxStamina)
				{
					Explorer.CurrStamina += AddSpeed;
				}
				Chunks[0].StaminaYield -= AddSpeed;
				if(Chunks[0].StaminaYield <= 0)
				{
					Chunks.RemoveAt(0);
				}
			}
			else if(Chunks.Count == 1)
			{
				Chunks[0].CanConsume = true;
			}
			else if(Chunks[1].CanConsume == true)
			{
				Chunks[0].CanConsume = true;
			}
		}
		else
		{
			BarAnimer.DeactivateM();
			CurrState = Staters.Idle;
		}
	}

	/// <summary>
	/// Each arriving prefab unblocks the newest chunk; only the first Inactive one is handled per
	/// frame.
	/// </summary>
	void CheckIfCanConsumeM()
	{
		GameObject[] Instructor = GameObject.FindGameObjectsWithTag("Stamina Counter");
		if(Instructor.Length > 0)
		{
			for(int i = 0; i < Instructor.Length; i++)
			{
				if(Instructor[i] != null)
				{
					if(Instructor[i].activeInHierarchy == true)
					{
						FlashyStaminaFabScr Rigor = Instructor[i].GetComponent<FlashyStaminaFabScr>();

						if(Rigor.CurrState == FlashyStaminaFabScr.Staters.Inactive)
						{
							Rigor.CurrState = FlashyStaminaFabScr.Staters.InPool;
							ObjectPool.Recycle(Instructor[i].transform);
							Chunks[Chunks.Count -1].CanConsume = true;
							SoundChunkFeedingM();
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits for the first prefab to arrive, then unblocks the head chunk, shows the stamina bar
	/// and starts draining.
	/// </summary>
	void AwaitingFabM()
	{

		GameObject[] Instructor = GameObject.FindGameObjectsWithTag("Stamina Counter");
		if(Instructor.Length > 0)
		{
			for(int i = 0; i < Instructor.Length; i++)
			{
				if(Instructor[i] != null)
				{
					if(Instructor[i].activeInHierarchy == true)
					{
						FlashyStaminaFabScr Rigor = Instructor[i].GetComponent<FlashyStaminaFabScr>();

						if(Rigor.CurrState == FlashyStaminaFabScr.Staters.Inactive)
						{
							Rigor.CurrState = FlashyStaminaFabScr.Staters.InPool;
							ObjectPool.Recycle(Instructor[i].transform);
							Chunks[0].CanConsume = true;
							SoundChunkFeedingM();
							BarAnimer.ActivateM();
							CurrState = Staters.AddingStamina;
							break;
						}
					}
				}
			}
		}
	}

	public void SoundChunkFeedingM()
	{
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[26].Clip);
	}

	void NomCombattingM()
	{
		if(Chunks.Count >0)
		{
			CurrState = Staters.Idle;
			Chunks.Clear();	
		}
	}


}
