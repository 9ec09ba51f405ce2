/*
 * Walks the object left at Values[3] speed until its x reaches Values[4], playing the walk clip, a
 * looped moving sound and pooled dust puffs. On arrival it stops the audio, plays Anims[1] and
 * waits Values[5] seconds before settling in AtPos, which does nothing. Values[0] is shared: while
 * walking it is the next dust time, and after arrival it is the settle deadline.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalTBurScr : MonoBehaviour
{
    public enum Staters
    {
        MovingToPos,
        AtPos,
        AwaitingArrival
    }
    public FinalTBurScr.Staters CurrState;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Component RightDuster;
    public Vector3 DusterVect;
    public AudioClip MovingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    public GameObject MrStitches;

    // Start is called before the first frame update
    void Start()
    {
        // The dust prefab must be pooled before DustingM spawns from it.
        ObjectPool.CreatePool<Component>(RightDuster);
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        CurrState = Staters.MovingToPos;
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
            case Staters.MovingToPos:           MovingToPosM(); break;
            case Staters.AtPos:                 break;
            case Staters.AwaitingArrival:       AwaitingArrivalM(); break;
        }
    }

    void AwaitingArrivalM()
    {
        if(Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.AtPos;
        }
    }

    void MovingToPosM()
    {
        // Uses less-than-or-equal, so starting at or left of the target x skips the walk entirely.
        if(transform.position.x <= Values[4].ParamValue)
        {
            Values[0].ParamValue = Time.time + Values[5].ParamValue;
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Minator.Play(Anims[1].Text);
            CurrState = Staters.AwaitingArrival;
        }
        else
        {
            transform.Translate(Vector3.left * Values[3].ParamValue * Time.deltaTime);
            // This check runs before MakeAnimPlay starts the walk clip, so the looped sound is
            // started only on frames where the clip was not yet playing.
            if(! Minator.IsPlaying(Anims[0].Text))
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), MovingSound);
            }
            Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
            DustingM();
        }
    }

    void DustingM()
    {
        if(Time.time > Values[0].ParamValue)
        {
            // Puffs appear at DusterVect from the object and repeat every Values[2] seconds; the
            // first one appears as soon as Time.time passes the starting value of Values[0].
            ObjectPool.Spawn<Component>(RightDuster, transform.position + DusterVect);
            Values[0].ParamValue = Time.time + Values[2].ParamValue;
        }
    }
}
