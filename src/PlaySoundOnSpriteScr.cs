/*
 * Checks the name of the tk2dSprite's current frame every frame and plays one clip when it matches
 * any entry in Spriters, using the same three Type choices as PlaySoundOnEnableScr. The Sounded
 * flag latches after a play and clears only on a frame whose name is outside the list, so each run
 * of matching frames gives one sound, and a later return to a listed frame sounds again.
 */
using UnityEngine;

public class PlaySoundOnSpriteScr : MonoBehaviour {

	tk2dSprite SPritter;

	public string[] Spriters;
	bool Sounded;
	
	public AudioClip Sounder;
	public AudioClip[] MultiSounds;
	public PlaySoundOnEnableScr.Typers Type; //20 +ids
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();




	// Use this for initialization
	void Start () {
	




		Sounded = false;
		SPritter = GetComponent<tk2dSprite>();






		
	}
	
	// Update is called once per frame
	void Update () {
	
	if (Sounded == false)
	{
	 // With an empty Spriters array nothing ever plays.
	 if (Spriters.Length>0) {

		for (int i=0; i < Spriters.Length; i++)
		{


			if (SPritter.CurrentSprite.name == Spriters[i])
			{
				switch (Type)
				{
					case PlaySoundOnEnableScr.Typers.PlayOnThis:
						Trackingtong.Testtem(GetComponent<AudioSource>(),SoundSelectorM());
						break;
					case PlaySoundOnEnableScr.Typers.PlayOnSecondary:
						Trackingtong.PlayOneShotOnSecondary(SoundSelectorM());//+id_ar_60
						break;
						
					case PlaySoundOnEnableScr.Typers.TryOnThis:
						Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, SoundSelectorM());
						
						
						break;
				}

				Sounded = true;
				
				break;
				
				
			}
			
		}
	
	}
	}
	else
	{
	 if(Spriters.Length>0)
		{
			
			// Stays true only if no entry matches, which is the one case that re-arms the sound.
			bool Noner = true;

			for (int i=0; i < Spriters.Length; i++)
			{
				
				
				if (SPritter.CurrentSprite.name == Spriters[i])
				{
					
					Noner = false;
					break;
					
					
				}
				
			}


			if (Noner == true)
			{
				
				Sounded = false;
			}
			
		}
	}
}



//6x +id_ar_5m












AudioClip SoundSelectorM()
{
AudioClip SoundReturner = Sounder;

	if (MultiSounds.Length>0)
	{
		
		int Rando = Random.Range(0,MultiSounds.Length);
		if(MultiSounds[Rando] != null)
		{
			SoundReturner = MultiSounds[Rando];
			
		}

	}



return SoundReturner;
}




}
