/*
 * Tips the object about its X axis with speed growing by SpeedAdder per second up to MaxSpeed,
 * then deactivates it once the tracked turn reaches 90 degrees.
 */
using UnityEngine;

public class SpriteFallBackScr : MonoBehaviour
{
    public float MaxSpeed;
    float CurrSpeed;
    float CurrAngle;
    public float SpeedAdder;

    void Start()
    {
        CurrSpeed = 0f;
        CurrAngle = transform.rotation.eulerAngles.x;
    }

    void Update ()
    {
        if (CurrAngle < 90)
        {
            CurrSpeed += (SpeedAdder * Time.deltaTime);
            if (CurrSpeed > MaxSpeed)
            {
                CurrSpeed = MaxSpeed;
            }
            Vector3 Rotter = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Euler(Rotter.x + CurrSpeed, Rotter.y, Rotter.z);
            // CurrSpeed is degrees per frame, so the fall rate depends on frame rate. CurrAngle
            // adds up the turn itself instead of reading eulerAngles back.
            CurrAngle += CurrSpeed;
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
}
