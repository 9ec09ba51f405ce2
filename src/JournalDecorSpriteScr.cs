/*
 * Tags a journal decoration sprite with the mode that decides when it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using tk2dRuntime.TileMap;

public class JournalDecorSpriteScr : MonoBehaviour
{

    public JournalPerItemManagerScr.DecorSpriteModes DecorMode;

}
