/*
 * Walks right at MoveSpeed until x reaches TargetX, then enables TheTimsAnimsScr and switches to
 * idling. While idling and the animation script reports NotInCharge, it picks which personality
 * takes over by the side a reference object is on: PuzzleMan if it is active in the hierarchy,
 * otherwise MrStitches. A reference to the right gives TimboldtOver; equal or left gives TimOver.
 */
using UnityEngine;

public class FinalTimsScr : MonoBehaviour
{
    public float MoveSpeed;
    public float TargetX;
    public GameObject MrStitches;
    public GameObject PuzzleMan;

    public enum Staters
    {
        MovingTo,
        BackIdling
    }
    public FinalTimsScr.Staters CurrState;
    TheTimsAnimsScr TimsScr;

    // Start is called before the first frame update
    void Start()
    {
        TimsScr = GetComponent<TheTimsAnimsScr>();
        CurrState = Staters.MovingTo;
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
            case Staters.MovingTo:           MovingToM(); break;
            case Staters.BackIdling:         BackIdlingM(); break;
        }
    }

    void BackIdlingM()
    {
        // Once a personality is set, this check fails, so no new choice is made until the
        // animation script goes back to NotInCharge.
        if(TimsScr.TakingOver == TheTimsAnimsScr.Personalities.NotInCharge)
        {
            if(PuzzleMan.activeInHierarchy)
            {
                if(PuzzleMan.transform.position.x > transform.position.x)
                {
                    MakeTimsOverState(TheTimsAnimsScr.Personalities.TimboldtOver);
                }
                else
                {
                    MakeTimsOverState(TheTimsAnimsScr.Personalities.TimOver);
                }
            }
            else if(MrStitches.transform.position.x > transform.position.x)
            {
                MakeTimsOverState(TheTimsAnimsScr.Personalities.TimboldtOver);
            }
            else
            {
                MakeTimsOverState(TheTimsAnimsScr.Personalities.TimOver);
            }
        }
    }

    void MakeTimsOverState(TheTimsAnimsScr.Personalities ToMake)
    {
        // Skips the write when the requested personality is already set.
        if(TimsScr.TakingOver != ToMake)
        {
            TimsScr.TakingOver = ToMake;
        }
    }

    void MovingToM()
    {
        if(transform.position.x >= TargetX)
        {
            // Enabling the animation script only on arrival keeps it inactive during the walk.
            TimsScr.enabled = true;
            CurrState = Staters.BackIdling;
        }
        else
        {
            transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
        }
    }
}
