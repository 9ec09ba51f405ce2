/*
 * Shows the player's burst energy on a UI Image. Fill is the ratio of current to maximum energy,
 * and below the maximum the colour is UnfilledColor. At the maximum the colour drifts toward a
 * random entry of FilledColors that is re-picked after a random MinChangeColor to MaxChangeColor
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BurstMeterFillerScr : MonoBehaviour 
{

    [SerializeField]
    private Explore_Movement Explorer;
    private Image ImageScr;
    public Color UnfilledColor;
    public Color[] FilledColors;
    public Color ActColor;
    private int CurrColor;
    private int TargetColor;

    public float MinChangeColor;
    public float MaxChangeColor;
    private float MaxTimeHolder = 0;
    public float LerpSpeed;

	void Start () {
        ImageScr = GetComponent<Image>();
	}

	void Update () 
    {
        // InverseLerp clamps, so energy above the maximum still shows a full bar; e.g. 30 of 60
        // gives 0.5.
        ImageScr.fillAmount = Mathf.InverseLerp(0, Explorer.MaxBurstEnergy, Explorer.CurrBurstEnergy);
        if(Explorer.CurrBurstEnergy < Explorer.MaxBurstEnergy)
        {
            ImageScr.color = UnfilledColor;
            // Resetting the timer makes the first full frame pick a new target right away.
            MaxTimeHolder = 0;
        }
        else
        {
            if(Time.time > MaxTimeHolder)
            {
                // Integer Random.Range excludes its upper bound, so the index stays within
                // FilledColors.
                TargetColor = Random.Range(0, FilledColors.Length);
                MaxTimeHolder = Time.time + Random.Range(MinChangeColor, MaxChangeColor);
            }
            else
            {
                // The colour is not changed on a re-pick frame. Otherwise it moves the LerpSpeed
                // fraction of the remaining distance each frame.
                ActColor = Color.Lerp(ActColor, FilledColors[TargetColor], LerpSpeed);
                ImageScr.color = ActColor;
            }
        }
        
	}
}
