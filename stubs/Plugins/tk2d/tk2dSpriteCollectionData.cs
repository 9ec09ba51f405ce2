// Stands in for 2D Toolkit's sprite collection (tk2dSpriteCollectionData) and its sprite definitions: the sprite
// names a sprite's spriteId indexes. An asset shared by reference, so it derives from UnityEngine.Object and
// can be made with `new`; the host fills it.
using System;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public tk2dSpriteDefinition[] spriteDefinitions;
}

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}
