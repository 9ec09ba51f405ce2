// Stands in for 2D Toolkit's tk2dBaseSprite: the sprite state tk2dSprite and tk2dTiledSprite share (collection,
// sprite id or name, colour, scale, flips, sorting order). State only; nothing is drawn.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;
	public bool FlipY;
	public int SortingOrder;

	// The name last given to SetSprite(string) when the collection has no sprite of that name, or there is no
	// collection at all (a scene built without art): CurrentSprite then reports that name.
	[SerializeField] string spriteName;

	/// <summary>The collection's definition at spriteId; else a definition carrying the name last set.</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			if (Collection != null && Collection.spriteDefinitions != null && spriteId >= 0 && spriteId < Collection.spriteDefinitions.Length)
			{
				return Collection.spriteDefinitions[spriteId];
			}
			return new tk2dSpriteDefinition { name = spriteName };
		}
	}

	/// <summary>Shows the collection's sprite of that name; a name the collection lacks gives spriteId -1 and is kept as the name.</summary>
	public void SetSprite(string name)
	{
		spriteName = name;
		spriteId = -1;
		if (Collection != null && Collection.spriteDefinitions != null)
		{
			spriteId = Array.FindIndex(Collection.spriteDefinitions, d => d != null && d.name == name);
		}
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
		spriteName = null;
	}
}
