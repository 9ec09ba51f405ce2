/*
 * Fires pooled FireFab shots from this object's position, one per PerShotTime interval, Shots
 * times in all. A pooled sound prefab plays on the first shot and after every SoundEvery silent
 * shots; for example, SoundEvery = 2 plays on shots 1, 4 and 7. On the tick after the last shot,
 * it enables FallingFireManager if one is set and deactivates itself. OnEnable resets the
 * counters, and ShotTimeHolder 0 makes the first shot fire on the first frame.
 */
using UnityEngine;

public class FireShooterMethod : MonoBehaviour
{
    public Component FireFab;
    public Component SoundFab;
    public float PerShotTime;
    float ShotTimeHolder;
    public int Shots;
    public int SoundEvery;
    int SoundHolder;
    int Counter;
    public GameObject FallingFireManager;
    public GhostGregFightScript Greg;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Awake()
    {
        ObjectPool.CreatePool<Component>(FireFab);
        ObjectPool.CreatePool<Component>(SoundFab);
    }

    void OnEnable()
    {
        Counter = 0;
        ShotTimeHolder = 0f;
        SoundHolder = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ShooterMethod();
    }

    void ShooterMethod()
    {
        if(Time.time > ShotTimeHolder)
        {
            if(Counter < Shots)
            {
                ObjectPool.Spawn<Component>(FireFab, transform.position);
                if(SoundHolder <= 0)
                {
                    ObjectPool.Spawn<Component>(SoundFab, transform.position);
                    SoundHolder = SoundEvery;
                }
                else
                {
                    SoundHolder -= 1;
                }
                Counter += 1;
            }
            else
            {
                if(FallingFireManager != null)
                {
                    FallingFireManager.SetActive(true);
                }
                this.gameObject.SetActive(false);
            }
            // The timer is reset on the finishing tick too, so deactivation comes one PerShotTime
            // after the last shot.
            ShotTimeHolder = Time.time + PerShotTime;
        }
    }
}
