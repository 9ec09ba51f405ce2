/*
 * On Start, finds the object named TileMap and switches the listed tk2d layers on or off by Modo.
 * Each Layers entry is an index into the map's layer array and must be in range.
 */
using UnityEngine;

public class TileMapLayerAblerOnPref : MonoBehaviour {
	public enum LayerModes
	{
		Enables,Disables
	}
	public int[] Layers;
	public LayerModes Modo;

	void Start () {
		tk2dTileMap TileMapper = GameObject.Find("TileMap").GetComponent<tk2dTileMap>();
		switch(Modo) {
			case LayerModes.Enables:
				for (int i = 0; i < Layers.Length; i++) {
					TileMapper.Layers[Layers[i]].gameObject.SetActive(true);
				}
				break;
			case LayerModes.Disables:
				for (int i = 0; i < Layers.Length; i++) {
					TileMapper.Layers[Layers[i]].gameObject.SetActive(false);
				}
				break;
		}
	}
}
