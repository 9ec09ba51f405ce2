/*
 * Replays the animator's clip each time it completes, making it loop; Update reassigns the
 * callback every frame.
 */
using UnityEngine;

public class MakeContinuosPlay : MonoBehaviour
{
    tk2dSpriteAnimator Amminator;

    void Start()
    {
        Amminator = GetComponent<tk2dSpriteAnimator>();
    }

    void Update()
    {
        Amminator.AnimationCompleted = RepeatClipper;
    }

    public void RepeatClipper(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Play();
    }
}
