/*
 * Launches fireworks from a self-restarting coroutine and tints a light toward each burst. Each
 * launch moves the current firework to a random point in SpawnXs and SpawnYs at SpawnZ, gives it a
 * random color from FireWorksColors, plays it with a sound, and averages the light's color with
 * that color. It then waits a random time in WaitTimes and starts a new coroutine for the next
 * firework. Meanwhile Update eases the light back to its starting color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireworksManager : MonoBehaviour
{
    public GameObject[] Fireworks;
    public ParticleSystem[] Particles;
    /// <summary>
    /// Index of the next firework; it cycles through 0 to 3, so Fireworks needs at least four
    /// entries.
    /// </summary>
    int ParticleUser;
    public Color[] FireWorksColors;
    public float[] SpawnXs;
    public float[] SpawnYs;
    public float SpawnZ;
    public float NormalizeSpeed;
    public float[] WaitTimes;
    Color NormalColor;
    public Light OverLight;
    public AudioClip FireworksSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        NormalColor = OverLight.color;
        for(int i = 0; i < Fireworks.Length; i++)
        {
            // Particles must be at least as long as Fireworks, since each entry is filled here by
            // index.
            Particles[i] = Fireworks[i].GetComponent<ParticleSystem>();
        }
        ParticleUser = 0;
        StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
    }

    // Update is called once per frame
    void Update()
    {
        ColorNormalizer();
    }

    IEnumerator FireWorksShooter(float Timer)
    {
        Fireworks[ParticleUser].transform.position = new Vector3(Random.Range(SpawnXs[0], SpawnXs[1]), Random.Range(SpawnYs[0], SpawnYs[1]), SpawnZ);
        int ColorSelektor = Random.Range(0, FireWorksColors.Length);
        Particles[ParticleUser].startColor = FireWorksColors[ColorSelektor];
        Particles[ParticleUser].Play();
        Trackingtong.PlayOneShotOnSecondary(FireworksSound);
        OverLight.color = ColorCombiner(OverLight.color, FireWorksColors[ColorSelektor]);
        yield return new WaitForSeconds(Timer);
        ParticleUser += 1;
        if(ParticleUser == 4)
        {
            ParticleUser = 0;
        }
        // Each run starts the next one before ending, so only one shooter coroutine runs at a
        // time.
        StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
    }

    /// <summary>
    /// Moves each channel by NormalizeSpeed per frame, not scaled by time, and new Color(r, g, b)
    /// resets alpha to 1.
    /// </summary>
    void ColorNormalizer()
    {
        // RED
        if(OverLight.color.r > NormalColor.r)
        {
            OverLight.color = new Color(OverLight.color.r - NormalizeSpeed, OverLight.color.g, OverLight.color.b);
        }
        else if(OverLight.color.r < NormalColor.r)
        {
            OverLight.color = new Color(OverLight.color.r + NormalizeSpeed, OverLight.color.g, OverLight.color.b);
        }

        // GREEN
        if(OverLight.color.g > NormalColor.g)
        {
            OverLight.color = new Color(OverLight.color.r, OverLight.color.g - NormalizeSpeed, OverLight.color.b);
        }
        else if(OverLight.color.g < NormalColor.g)
        {
            OverLight.color = new Color(OverLight.color.r, OverLight.color.g + NormalizeSpeed, OverLight.color.b);
        }

        // BLUE
        if(OverLight.color.b > NormalColor.b)
        {
            OverLight.color = new Color(OverLight.color.r, OverLight.color.g, OverLight.color.b - NormalizeSpeed);
        }
        else if(OverLight.color.b < NormalColor.b)
        {
            OverLight.color = new Color(OverLight.color.r, OverLight.color.g, OverLight.color.b + NormalizeSpeed);
        }
    }

    Color ColorCombiner(Color ColorA, Color ColorB)
    {
        // Averages the two colors channel by channel with alpha 1; for example, red (1,0,0) and
        // blue (0,0,1) give (0.5,0,0.5).
        Color CombinedColor = new Color((ColorA.r+ColorB.r)/2, (ColorA.g+ColorB.g)/2, (ColorA.b+ColorB.b)/2, 1);
        return CombinedColor;
    }
}
