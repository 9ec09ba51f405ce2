/*
 * Plays the border animation named for CurrState each frame; VolcarillaRageHelperScr sets that
 * state.
 */
using UnityEngine;

public class VolcarillaRageBorderScr : MonoBehaviour
{
	public enum Staters
	{
		Off = 0,
		On = 1,
		Filled = 2
	}
	public string OffAnim;
	public string OnAnim;
	public string FilledAnim;
	private tk2dSpriteAnimator Minator;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Staters CurrState;

	private void Start()
	{
		// The animator must be on the same object, since it is looked up once.
		Minator = GetComponent<tk2dSpriteAnimator>();
	}

	private void Update()
	{
		switch (CurrState)
		{
		case Staters.Off:
			Trackingtong.MakeAnimPlay(Minator, OffAnim);
			break;
		case Staters.On:
			Trackingtong.MakeAnimPlay(Minator, OnAnim);
			break;
		case Staters.Filled:
			Trackingtong.MakeAnimPlay(Minator, FilledAnim);
			break;
		}
	}
}
