/*
 * Draws a pooled on-screen saving indicator that fades in, holds until CanLoadScenes is 1, then
 * fades out and returns itself to the pool. OnEnable resets the state on each reuse. Update runs
 * the fade state machine and cycles through the texture list on a timer. OnGUI draws the current
 * texture over four black copies at offsets, which form an outline, all using the fade alpha.
 */
using UnityEngine;

using System.Collections.Generic;

public class SavingGameVisualFabScr : MonoBehaviour {
	public int GuiDepth;
	public int CheckEveryFrames;
	/// <summary>
	/// Frame number at which HoldingM next checks CanLoadScenes. It is re-armed every
	/// CheckEveryFrames frames while the key is not 1.
	/// </summary>
	private int FramesHolder;
	public float PerFrameTime;
	/// <summary>
	/// Time at which the next texture shows. For example, with PerFrameTime 0.1 set at time 5.0,
	/// the texture advances on the first frame after 5.1.
	/// </summary>
	private float FrameTimeHolder;
	public enum Staters
	{
		FadingIn,
		Holding,
		FadingOut,
		Faded,
	}
	public Color Colort;
	public float FadeSpeed;
	public List <IconAndRectBuild> Textures = new List <IconAndRectBuild> ();
	public float BorderOffsetX;
	public float BorderOffsetY;
	private Matrix4x4 Matrixt;
	private int CurrText;
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	// Use this for initialization
	void OnEnable () {
		CurrText = 0;
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		FramesHolder = Time.frameCount + CheckEveryFrames;
		FrameTimeHolder = Time.time + PerFrameTime;
		Colort.a = 0.0f;
		CurrState = Staters.FadingIn;
	}

	void Update ()
	{
		FadeManagingM ();
		TextureManagingM ();
	}

	void OnGUI ()
	{
		GUI.depth = GuiDepth;
		GUI.matrix = Matrixt;
		Color Blackish = Color.black;
		Blackish.a = Colort.a;
		GUI.color = Blackish;
		// Each draw takes its rectangle from the first entry's Recter and only its texture from
		// the current entry, so all frames share one position and size. Textures must hold at
		// least one entry.
		GUI.DrawTexture (Trackingtong.RectOffsetsAdderM (Trackingtong.CenteredRectTurnerM
		                                                 (Textures [0].Recter),
		                                                 BorderOffsetX, 0.0f), Textures [CurrText].Texturer);
		GUI.DrawTexture (Trackingtong.RectOffsetsAdderM (Trackingtong.CenteredRectTurnerM
		                                                 (Textures [0].Recter),
		                                                 -BorderOffsetX, 0.0f), Textures [CurrText].Texturer);
		GUI.DrawTexture (Trackingtong.RectOffsetsAdderM (Trackingtong.CenteredRectTurnerM
		                                                 (Textures [0].Recter),
		                                                 0.0f, BorderOffsetY), Textures [CurrText].Texturer);
		GUI.DrawTexture (Trackingtong.RectOffsetsAdderM (Trackingtong.CenteredRectTurnerM
		                                                 (Textures [0].Recter),
		                                                 0.0f, -BorderOffsetY), Textures [CurrText].Texturer);
		// The main texture is drawn last, on top of the outline copies, in Colort with the shared
		// fade alpha.
		GUI.color = Colort;
		GUI.DrawTexture (Trackingtong.CenteredRectTurnerM (Textures [0].Recter), Textures [CurrText].Texturer);
	}

	void TextureManagingM ()
	{
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		if (Time.time > FrameTimeHolder)
		{
			// Wraps to the first texture after the last one; with 3 textures the index runs 0, 1,
			// 2, 0.
			if (CurrText >= Textures.Count -1)
			{
				CurrText = 0;
			}
			else
			{
				CurrText ++;
			}
			FrameTimeHolder = Time.time + PerFrameTime;
		}
	}

	void FadeManagingM ()
	{
		switch (CurrState)
		{
		case Staters.FadingIn:
			FadingInM ();
			break;
		case Staters.Holding:
			HoldingM ();
			break;
		case Staters.FadingOut:
			FadingOutM ();
			break;
		}
	}

	void FadingOutM ()
	{
		// The last step can push alpha slightly below zero; the object is recycled on the next
		// frame, once alpha is no longer positive.
		if (Colort.a > 0.0f)
		{
			Colort.a -= FadeSpeed * Time.deltaTime;
		}
		else
		{
			CurrState = Staters.Faded;
			ObjectPool.Recycle <Transform> (transform);
		}
	}

	void HoldingM ()
	{
		// The test is strictly greater, so with CheckEveryFrames 30 the key is polled once every
		// 31 frames.
		if (Time.frameCount > FramesHolder)
		{
			if (PlayerPrefs.GetInt ("CanLoadScenes") == 1)
			{
				CurrState = Staters.FadingOut;
			}
			else
			{
				FramesHolder = Time.frameCount + CheckEveryFrames;
			}
		}
	}

	void FadingInM ()
	{
		// With FadeSpeed 2, alpha reaches 1 in about half a second; the last step may overshoot 1
		// before the switch to Holding.
		if (Colort.a < 1.0f)
		{
			Colort.a += FadeSpeed  * Time.deltaTime;
		}
		else
		{
			CurrState = Staters.Holding;
		}
	}
}
