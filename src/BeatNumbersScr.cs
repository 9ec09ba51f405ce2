/*
 * Moves a number upward for FloatTime seconds after it is enabled, then deactivates it. MakeFallM
 * switches it to moving down for FallingTime seconds from that call before deactivating. The
 * Static state does nothing and never times out.
 */
using UnityEngine;

public class BeatNumbersScr : MonoBehaviour
{
    public float FloatTime;
    public float FloatSpeed;
    public float FallingTime;
    public float FallingSpeed;
    float MaxTime;
    public enum States
    {
        Upping,
        Failed,
        Static,
    };
    public States CurrState;
    private void OnEnable()
    {
        CurrState = States.Upping;
        // Each enable resets the number to rising and restarts the timer.
        MaxTime = Time.time + FloatTime;
    }
    // Update is called once per frame
    void Update ()
    {
        UberM();
    }

    void UberM ()
    {
        switch (CurrState)
        {
            case States.Upping:
                FloatingM();
                TimeKillerM();
                break;
            case States.Failed:
                FallingM();
                TimeKillerM();
                break;
        }
    }

    void FloatingM ()
    {
        transform.Translate(Vector3.up * FloatSpeed * Time.deltaTime);
    }
    void FallingM ()
    {
        transform.Translate(Vector3.down * FallingSpeed * Time.deltaTime);
    }
    void TimeKillerM ()
    {
        // Both moving states end the same way, and Static never reaches this check.
        if (Time.time > MaxTime)
        {
            switch (CurrState)
            {
                case States.Upping:
                    gameObject.SetActive(false);
                    break;
                case States.Failed:
                    gameObject.SetActive(false);
                    break;
            }
        }
    }

    public void MakeFallM ()
    {
        CurrState = States.Failed;
        // The falling duration counts from this call and replaces any remaining float time.
        MaxTime = Time.time + FallingTime;
    }
}
