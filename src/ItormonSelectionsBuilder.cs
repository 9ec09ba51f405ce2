/*
 * Serializable record pairing a selection name and its sprite names with a selection value.
 */
using UnityEngine;
using UnityEngine.UI;
using tk2dRuntime.TileMap;

[System.Serializable]

public class ItormonSelectionsBuilder
{
    public string SelectionName;
    public string[] SelectionSprites;
    public ItormonIconsManagerScr.SelectionsEnums Selection;
}
