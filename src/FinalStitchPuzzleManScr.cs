/*
 * Controls an enemy that appears, idles angrily, and on an outside call to MakeAttackM flies in a
 * straight line toward where the player was at that moment. Start finds the player and caches its
 * Explore_Movement, then plays the appear clip and sound. When that clip completes, the callback
 * switches to the idle clip and a looped sound. Flight continues every frame at Values[0] speed
 * until the trigger touches the player, which plays a hit sound and parks the object in AtPlayer,
 * a state whose handler does nothing, so movement stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalStitchPuzzleManScr : MonoBehaviour
{
    public enum Staters
    {
        Appearing,
        AngryIdling,
        AttackingPlayer,
        /// <summary>
        /// AtPlayer is set to 4, leaving the value 3 unused.
        /// </summary>
        AtPlayer = 4
    }
    public FinalStitchPuzzleManScr.Staters CurrState;


    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    Explore_Movement Explorer;

    public GameObject MrStitches;

    GameObject PlayerS;

    /// <summary>
    /// Direction is computed once in MakeAttackM, so the flight does not follow the player after
    /// launch.
    /// </summary>
    Vector3 LaunchVect;

    void OnTriggerEnter(Collider Detektor)
    {
        // Only the player object found in Start counts; other colliders entering the trigger are
        // ignored.
        if(Detektor.gameObject == PlayerS)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            CurrState = Staters.AtPlayer;
        }
    }
    
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();

        Minator.Play(Anims[0].Text);
        Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);

        CurrState = Staters.Appearing;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch(CurrState)
        {
            case Staters.Appearing:             AppearingM(); break;
            case Staters.AngryIdling:           break;
            case Staters.AttackingPlayer:       AttackingPlayerM(); break;
            case Staters.AtPlayer:              break;
        }
    }

    void AttackingPlayerM()
    {
        // Plays the flight clip only when it is not already running, so calling this each frame
        // does not restart it.
        if(! Minator.IsPlaying(Anims[2].Text))
        {
            Minator.Play(Anims[2].Text);
        }
        transform.Translate(LaunchVect * Values[0].ParamValue * Time.deltaTime);
    }

    public void MakeAttackM()
    {
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
        // Normalizing keeps the speed at Values[0] whatever the distance; if the player is at the
        // same position, Unity returns a zero vector and the object stays put.
        LaunchVect = (PlayerS.transform.position - transform.position).normalized;
        CurrState = Staters.AttackingPlayer;
    }

    void AppearingM()
    {
        // Reassigned every frame while appearing; the callback fires once the appear clip started
        // in Start finishes.
        Minator.AnimationCompleted = AppearingDelgator;
    }

    void AppearingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Play(Anims[1].Text);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
        CurrState = Staters.AngryIdling;
    }

}
