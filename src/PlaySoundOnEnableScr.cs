/*
 * When the object is enabled, passes the Sounder clip to a PlayerTrackingFunctions helper, picking
 * the helper method from FormOfPlay (single or looped) and Type (PlayOnThis, PlayOnSecondary or
 * TryOnThis).
 */
using UnityEngine;

public class PlaySoundOnEnableScr : MonoBehaviour {

	public AudioClip Sounder;
	public Typers Type;
	public PlayForms FormOfPlay;
PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

public enum Typers
{
	PlayOnThis,
	PlayOnSecondary,
	TryOnThis
}

public enum PlayForms
{
	SinglePlay, LoopedPlay
}

/// <summary>
/// Runs on every enable, not only the first, so toggling the object off and on requests the sound
/// again.
/// </summary>
void OnEnable()
{

	switch (FormOfPlay)
	{
		case PlayForms.SinglePlay:
						switch (Type)
			{
				case Typers.PlayOnThis:
					Trackingtong.Testtem(GetComponent<AudioSource>(),Sounder);
					break;
				case Typers.PlayOnSecondary:
					Trackingtong.PlayOneShotOnSecondary(Sounder);//+id_ar_60
					break;

				case Typers.TryOnThis:
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounder);


					break;
			}
			break;

		case PlayForms.LoopedPlay:
			
			
			
			
			
			
						switch (Type)
			{
				case Typers.PlayOnThis:
					Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),Sounder);
					break;
				case Typers.PlayOnSecondary:
					Trackingtong.PlayLoopedInSecondary(Sounder);
					break;
				// In looped mode TryOnThis makes the same call as PlayOnSecondary, so this
				// object's own AudioSource is not used for it.
				case Typers.TryOnThis:
					Trackingtong.PlayLoopedInSecondary(Sounder);

					break;
			}




			break;
	}








}














}
