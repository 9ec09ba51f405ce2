/*
 * Mirrors a set of tk2d sprites while a DialogScript is enabled. Each sprite's FlipX is toggled
 * when the dialog becomes enabled and toggled back when it is disabled, so every sprite returns to
 * its own facing.
 */
using UnityEngine;

public class SpriteFlipperForDialogScr : MonoBehaviour
{
    public enum Staters
    {
        Idle,
        Talking
    }
    public DialogScript Dialogger;
    public tk2dSprite[] Spritters;
    public Staters CurrState;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Dialogger != null)
        {
            // State changes only on an enabled or disabled edge, so each flip happens once per
            // transition.
            switch (CurrState)
            {
                case Staters.Idle:
                    if (Dialogger.enabled == true)
                    {
                        DoFlipM();
                        CurrState = Staters.Talking;
                    }
                    break;
                case Staters.Talking:
                    if (Dialogger.enabled == false)
                    {
                        DoFlipM();
                        CurrState = Staters.Idle;
                    }
                    break;
            }
        }
	}

    void DoFlipM()
    {
        if ( Spritters.Length > 0)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                // Null slots are skipped, so the rest of the array still flips.
                if (Spritters[i] != null)
                {
                    Spritters[i].FlipX = !Spritters[i].FlipX;
                }
            }
        }
    }
}
