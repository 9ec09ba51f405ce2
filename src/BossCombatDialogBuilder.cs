using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-boss combat dialog entry for the player's dialog holder, optionally setting PrefToSet to
/// PrefValue when it is used.
/// </summary>
[System.Serializable]
public class BossCombatDialogBuilder {

	public BossHealthPointsScript.TypesOfBosses BossType;

	public bool SetsPref = false;
	public string PrefToSet;
	public int PrefValue;

	public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
}
