/*
 * Plays a one-shot tk2d animation beside a parent sprite. It mirrors its local x to match the
 * parent's facing and deactivates itself when the clip ends.
 */
using UnityEngine;

public class SalseroShineScr : MonoBehaviour
{
    public tk2dSprite ParentSpritter;
    private tk2dSpriteAnimator Minator;

    void OnEnable()
    {
        if (Minator == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
        }

        if(ParentSpritter == null)
        {
            ParentSpritter = GetComponentInParent<tk2dSprite>();
            Debug.Log(ParentSpritter.gameObject.name);
        }

        // With the parent flipped, the offset is made positive; otherwise it is made negative. For
        // example, local x -0.5 under a flipped parent becomes 0.5.
        if(ParentSpritter.FlipX == true)
        {
            if (this.transform.localPosition.x < 0)
            {
                this.transform.localPosition = new Vector3(-(this.transform.localPosition.x), this.transform.localPosition.y, this.transform.localPosition.z);
            } 
        }
        else
        {
            if (this.transform.localPosition.x > 0)
            {
                this.transform.localPosition = new Vector3(-(this.transform.localPosition.x), this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
        Minator.Play();
    }

    void Update()
    {
        // The completion callback is set each frame, so it is in place before the clip ends.
        Minator.AnimationCompleted = AnimDelgator;
    }

    void AnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        this.gameObject.SetActive(false);
    }
}
