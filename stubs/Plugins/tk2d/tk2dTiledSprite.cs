// Stands in for 2D Toolkit's tk2dTiledSprite: a sprite repeated over an area of the given dimensions.
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}
