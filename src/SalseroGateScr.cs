/*
 * Moves a gate vertically with a state machine whose state is set from outside. Downing lowers the
 * gate at Speed units per second until its y reaches MinPosY, then plays every dust animator and
 * idles. Upping raises it to MaxPosY and idles.
 */
using UnityEngine;

public class SalseroGateScr : MonoBehaviour {
    public enum Staters { Idling, Downing, Upping }

    public float Speed;

    public float MinPosY;
    public float MaxPosY;

    public Staters CurrState;

    public tk2dSpriteAnimator[] Dusters;

    // Use this for initialization
    void Start ()
    {
	    
	}

    // Update is called once per frame
    void Update()
    {
        switch(CurrState)
        {
            case Staters.Idling:
                break;
            case Staters.Downing:
                // The position is checked before each move, so the last step can overshoot the
                // limit by up to one frame's travel.
                if (transform.position.y > MinPosY)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }
                else
                {
                    foreach (tk2dSpriteAnimator i in Dusters)
                    {
                        i.Play();
                    }

                    CurrState = Staters.Idling;
                }
                break;
            case Staters.Upping:
                if (transform.position.y < MaxPosY)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }
                else
                    CurrState = Staters.Idling;
                break;

        }
    }
}
