/*
 * Serializable data pairing an enemy type with dialog entries, plus an optional preference to
 * write.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemCombatDialogBuilder
{
    public PrefsBuilderScript FirstTimePref;

    public string Dialog;
    public EnemyHealthPointsScript.TypesOfEnemies EnemType;

    public bool SetsPref=false;
    public string PrefToSet;
    public int PrefValue;

    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
}
