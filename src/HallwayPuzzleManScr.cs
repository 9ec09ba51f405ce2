using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The puzzle man in the ends hallway intro: idles until EndsHallwayIntroManagerScr sets Leaving,
/// then walks right at WalkSpeed (the manager waits for his x to pass its Values[4]).
/// Anims: 0 idle, 1 walking.
/// </summary>
public class HallwayPuzzleManScr : MonoBehaviour
{
    public enum OverStaters { Idling, Leaving }
    public OverStaters OverStates;

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public float WalkSpeed;

    tk2dSpriteAnimator Minator;

    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        switch (OverStates)
        {
            case OverStaters.Idling:
                if (!Minator.IsPlaying(Anims[0].Text))
                {
                    Minator.Play(Anims[0].Text);
                }
                break;
            case OverStaters.Leaving:
                if (!Minator.IsPlaying(Anims[1].Text))
                {
                    Minator.Play(Anims[1].Text);
                }
                transform.Translate(Vector3.right * WalkSpeed * Time.deltaTime);
                break;
        }
    }
}
