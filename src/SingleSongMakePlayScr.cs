/*
 * A trigger-area switch that toggles one song on the music box: interacting plays Song when the
 * box is silent or playing another clip, and stops the box's main, beat and battle sources when
 * Song is already playing. The player and its Explore_Movement are found lazily in Update, and
 * nothing reacts until both are set. Every interaction plays ButtonSound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SingleSongMakePlayScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public bool PlayerHere;
    public GameObject InteractIcon;

    public AudioClip ButtonSound;

    public AudioClip Song;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        // Trigger events are ignored until Update has found PlayerS.
        if(PlayerS != null && Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        if (PlayerS != null && Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (PlayerS != null && Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

    private void Start()
    {
        PlayerHere = false;
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
    }

    private void Update()
    {
        if(Explorer == null)
        {
            if(PlayerS == null)
            {
                // The player is found on one frame and Explore_Movement read on a later one.
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);

            if(PlayerHere == true && Trackingtong.CheckIfCanInteract(Explorer) == true)
            {
                Trackingtong.PlayOneShotOnSecondary(ButtonSound);

                MusicBoxScript Boxer = Trackingtong.MusicBoxFinder();

                // The box's main AudioSource decides the toggle: same clip playing means stop,
                // anything else means play Song.
                if (Boxer.GetComponent<AudioSource>().isPlaying == true)
                {
                    if (Boxer.GetComponent<AudioSource>().clip != Song)
                    {
                        Trackingtong.MakeTotalMusicBoxPlay(Song, true, true, true);
                    }
                    else
                    {
                        Boxer.GetComponent<AudioSource>().Stop();
                        Boxer.BeatSoul.Stop();
                        Boxer.BattleSoul.Stop();
                    }
                }
                else Trackingtong.MakeTotalMusicBoxPlay(Song, true, true, true);
            }
        }
    }
}
