// Stands in for 2D Toolkit's tk2dSpriteAnimator: plays clips from its Library. Frames advance by the clip's fps as
// the engine steps frames (LateUpdate, Time.deltaTime); each new frame's sprite is set on the tk2dSprite of the same
// GameObject, AnimationEventTriggered fires on frames marked triggerEvent, and AnimationCompleted fires when a Once
// clip has shown its last frame for its full time (Playing is false by then).
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	/// <summary>Index in Library.clips of the clip Play() starts when no clip has been played yet.</summary>
	public int DefaultClipId;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip currentClip;
	int currentFrame;
	int framesEntered;	// frames entered since the clip started, counting on past the end when looping
	float clipTime;		// time since the clip started, in frames (seconds * fps)
	bool playing, paused;
	int plays;			// changes whenever a clip starts or stops, so a callback that does so ends the current step

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public int CurrentFrame { get { return currentFrame; } }
	/// <summary>A clip is running and not paused.</summary>
	public bool Playing { get { return playing && !paused; } }

	public bool IsPlaying(string name)
	{
		return Playing && currentClip.name == name;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (Library == null || Library.clips == null) return null;
		return Array.Find(Library.clips, c => c != null && c.name == name);
	}

	/// <summary>Plays the current clip, or the default clip if none was played yet.</summary>
	public void Play()
	{
		PlayClip(currentClip ?? DefaultClip());
	}

	/// <summary>A name the library lacks plays nothing. The clip already playing goes on without restarting.</summary>
	public void Play(string name)
	{
		PlayClip(GetClipByName(name));
	}

	public void PlayFromFrame(int frame)
	{
		StartClip(currentClip ?? DefaultClip(), frame);
	}

	public void PlayFromFrame(string name, int frame)
	{
		StartClip(GetClipByName(name), frame);
	}

	public void Stop()
	{
		playing = false;
		paused = false;
		plays++;
	}

	public void Pause()
	{
		paused = true;
	}

	tk2dSpriteAnimationClip DefaultClip()
	{
		if (Library == null || Library.clips == null || DefaultClipId < 0 || DefaultClipId >= Library.clips.Length) return null;
		return Library.clips[DefaultClipId];
	}

	void PlayClip(tk2dSpriteAnimationClip clip)
	{
		if (clip != null && clip == currentClip && playing)
		{
			paused = false;
			return;
		}
		StartClip(clip, 0);
	}

	void StartClip(tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null || clip.frames == null || clip.frames.Length == 0) return;
		currentClip = clip;
		playing = true;
		paused = false;
		plays++;
		// A looping clip wraps the start frame round; a Once clip stops at its last frame.
		int count = clip.frames.Length;
		frame = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop ? ((frame % count) + count) % count : Mathf.Clamp(frame, 0, count - 1);
		framesEntered = frame;
		clipTime = frame;
		EnterFrame(frame);
	}

	void LateUpdate()
	{
		if (!playing || paused) return;
		clipTime += Time.deltaTime * currentClip.fps;
		int started = plays;
		while (framesEntered + 1 <= clipTime)
		{
			framesEntered++;
			if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && framesEntered >= currentClip.frames.Length)
			{
				playing = false;
				plays++;
				if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
				return;
			}
			EnterFrame(framesEntered % currentClip.frames.Length);
			if (plays != started) return;
		}
	}

	void EnterFrame(int frame)
	{
		currentFrame = frame;
		tk2dSpriteAnimationFrame f = currentClip.frames[frame];
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null)
		{
			if (f.spriteCollection != null) sprite.Collection = f.spriteCollection;
			sprite.SetSprite(f.spriteId);
		}
		if (f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, currentClip, frame);
	}
}
