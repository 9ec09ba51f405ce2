using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lab door that opens by itself for the player once powered. DoorPref 1 means powered (the bulb
/// turns GreenColor); before that it stays Locked with a RedColor bulb. The door's trigger opens
/// it (OpeningSound) when the player enters and closes it (ClosingSound) when the player leaves.
/// Anims: 0 closed idle, 1 opening, 2 open idle, 3 closing.
/// </summary>
public class LabDoorsScr : MonoBehaviour
{
    public enum DoorStaters { Locked, StandBy, Opening, Opened, Closing }
    public DoorStaters CurrDoorState;

    public tk2dSprite Bulb;
    public Color RedColor;
    public Color GreenColor;
    public string DoorPref;
    public AudioClip OpeningSound;
    public AudioClip ClosingSound;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    bool PlayerHere;
    tk2dSpriteAnimator Minator;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        if (PlayerPrefs.GetInt(DoorPref) == 1)
        {
            Bulb.color = GreenColor;
            CurrDoorState = DoorStaters.StandBy;
        }
        else
        {
            Bulb.color = RedColor;
            CurrDoorState = DoorStaters.Locked;
        }
    }

    void Update()
    {
        switch (CurrDoorState)
        {
            case DoorStaters.Locked:
                // The cutscene writes DoorPref and enables this script again; the door powers up
                // on the next frame. (The console sets StandBy itself.)
                if (PlayerPrefs.GetInt(DoorPref) == 1)
                {
                    Bulb.color = GreenColor;
                    CurrDoorState = DoorStaters.StandBy;
                }
                break;
            case DoorStaters.StandBy:
                // The console sets StandBy past Locked, so powered shows here as well.
                Bulb.color = GreenColor;
                if (PlayerHere)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, OpeningSound);
                    Minator.Play(Anims[1].Text);
                    Minator.AnimationCompleted = OpeningDelgator;
                    CurrDoorState = DoorStaters.Opening;
                }
                break;
            case DoorStaters.Opened:
                if (!PlayerHere)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);
                    Minator.Play(Anims[3].Text);
                    Minator.AnimationCompleted = ClosingDelgator;
                    CurrDoorState = DoorStaters.Closing;
                }
                break;
        }
    }

    void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.AnimationCompleted = null;
        Minator.Play(Anims[2].Text);
        CurrDoorState = DoorStaters.Opened;
    }

    void ClosingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.AnimationCompleted = null;
        Minator.Play(Anims[0].Text);
        CurrDoorState = DoorStaters.StandBy;
    }
}
