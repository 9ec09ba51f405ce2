/*
 * Toggles FlipX on a set of tk2d sprites once an enabled DialogScript reaches dialog index
 * FlipDialog, and toggles them back when that dialog is disabled.
 */
using UnityEngine;

public class SpritesFlipperOnDialogScr : MonoBehaviour
{
    public enum Staters
    {
        Inactive,
        Active
    }
    public DialogScript Dialogger;
    public int FlipDialog;
    public tk2dSprite[] Spritters;
    public Staters CurrState;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                if (Dialogger != null)
                {
                    if ( Dialogger.enabled == true)
                    {
                        // Using >= means a jump past FlipDialog still triggers the flip.
                        if (Dialogger.CurrentDialog >= FlipDialog)
                        {
                            FlipEmM();
                            CurrState = Staters.Active;
                        }
                    }
                }
                break;
            case Staters.Active:
                // Dialogger is null-checked only in Inactive; Active is reached only after it was
                // non-null.
                if (Dialogger.enabled == false)
                {
                    FlipEmM();
                    CurrState = Staters.Inactive;
                }
                break;
        }
	}

    void FlipEmM()
    {
        if (Spritters.Length > 0)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                if (Spritters[i] != null)
                {
                    Spritters[i].FlipX = !Spritters[i].FlipX;
                }
            }
        }
    }
}
