using UnityEngine;

/// <summary>
/// Raises LightBulb to TargetIntent while Litting, and lowers it to zero otherwise; LampKiller
/// lowers it at KillSpeed, SlowLampKiller at SlowKillSpeed. Speeds are intensity per second. A lamp
/// meant to start lit has Litting set in the scene.
/// </summary>
public class LightStarterScript : MonoBehaviour
{
    public Light LightBulb;
    public float TargetIntent;
    public bool Litting;

    public float LitSpeed;
    public float KillSpeed;
    public float SlowKillSpeed;
    float CurrKillSpeed;

    void Start()
    {
        CurrKillSpeed = KillSpeed;
    }

    void Update()
    {
        if (Litting)
        {
            LightBulb.intensity = Mathf.Clamp(LightBulb.intensity + LitSpeed * Time.deltaTime, 0f, TargetIntent);
        }
        else
        {
            LightBulb.intensity = Mathf.Max(LightBulb.intensity - CurrKillSpeed * Time.deltaTime, 0f);
        }
    }

    public void LampLitter()
    {
        Litting = true;
    }

    public void LampKiller()
    {
        CurrKillSpeed = KillSpeed;
        Litting = false;
    }

    public void SlowLampKiller()
    {
        CurrKillSpeed = SlowKillSpeed;
        Litting = false;
    }
}
