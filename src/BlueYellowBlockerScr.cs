using UnityEngine;

/// <summary>
/// A blue/yellow gate that BandY_LeversScr flips: Hidding moves it from its outside (blocking)
/// place to the hidden one, UnHidding moves it back. The state set in the scene (Hidden or
/// Outside) says where it stands at start; HideOffset goes from the outside place to the hidden one.
/// </summary>
public class BlueYellowBlockerScr : MonoBehaviour
{
    public enum Staters { Hidden, Hidding, Outside, UnHidding }
    public Staters CurrState;

    public Vector3 HideOffset;
    // Fraction of the remaining way covered per frame (MoveToBoolerM).
    public float Spped;

    Vector3 OutsidePos;
    Vector3 HiddenPos;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        if (CurrState == Staters.Hidden || CurrState == Staters.Hidding)
        {
            HiddenPos = transform.position;
            OutsidePos = HiddenPos - HideOffset;
        }
        else
        {
            OutsidePos = transform.position;
            HiddenPos = OutsidePos + HideOffset;
        }
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.Hidden:
                break;
            case Staters.Hidding:
                MovingToM(HiddenPos, Staters.Hidden);
                break;
            case Staters.Outside:
                break;
            case Staters.UnHidding:
                MovingToM(OutsidePos, Staters.Outside);
                break;
        }
    }

    void MovingToM(Vector3 ToPos, Staters AtArrival)
    {
        if (Trackingtong.MoveToBoolerM(gameObject, ToPos, Spped, 0.005f))
        {
            transform.position = ToPos;
            CurrState = AtArrival;
        }
    }

    public void MakeState(Staters ToState)
    {
        CurrState = ToState;
    }
}
