// Stands in for 2D Toolkit's clip library (tk2dSpriteAnimation), its clips and their frames. The library is an
// asset shared by reference (derives from UnityEngine.Object, made with `new`); the host fills it with clips.
using System;

public class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames;
	public WrapMode wrapMode;
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
	/// <summary>Given to the sprite before spriteId is set; null keeps the sprite's own collection.</summary>
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	/// <summary>Entering this frame calls the animator's AnimationEventTriggered.</summary>
	public bool triggerEvent;
}
