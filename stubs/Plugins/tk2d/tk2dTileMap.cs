// Stands in for 2D Toolkit's tk2dTileMap and its namespace tk2dRuntime.TileMap: a tile map whose layers each
// have the GameObject holding that layer. Nothing is drawn.
using UnityEngine;

public class tk2dTileMap : MonoBehaviour
{
	public tk2dRuntime.TileMap.Layer[] Layers;
}

namespace tk2dRuntime.TileMap
{
	[System.Serializable]
	public class Layer
	{
		public GameObject gameObject;
	}
}
