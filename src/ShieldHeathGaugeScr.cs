/*
 * Drives a UI Image's fill and colour from the shield durability. The fill is durability as a
 * fraction of ShieldMaxDura, so 30 of 120 gives 0.25. The colour blends from UnfilledColor to
 * FilledColor by that fraction, and its alpha eases toward 1 when the shield can be used and
 * toward 0 when it cannot. At zero or less the gauge empties and shows UnfilledColor.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShieldHeathGaugeScr : MonoBehaviour {

    public Explore_Movement Explorer; 

    [SerializeField]
    private PlayerShieldScr ShieldScr;
 
   
    private Image ImageScr;
    public Color UnfilledColor;
    public Color FilledColor;
    public Color ActColor;
    private Color RiffColor; 
    private int CurrColor;
    private int TargetColor; 
	private float MinChangeColor; 
    private float MaxTimeHolder; 
    public float LerpSpeed;
    private float Lerper; 

    void Start()
    {
        MinChangeColor = 0f; 
        ImageScr = GetComponent<Image>(); 
    }
	void Update()
	{
		if (ShieldScr.ShieldDuability <= 0)
		{
			Lerper = 0;
			ImageScr.color = UnfilledColor;
		}
		else
		{
			Lerper = Mathf.InverseLerp(0, ShieldScr.ShieldMaxDura, ShieldScr.ShieldDuability);
			ActColor = Color.Lerp(UnfilledColor, FilledColor, Lerper); 
				if (Explorer.CanShieldUse == true)
                {
				RiffColor.a = Mathf.SmoothDamp (RiffColor.a, 1, ref MinChangeColor,  LerpSpeed); 
                }
                else
                {
				RiffColor.a = Mathf.SmoothDamp (RiffColor.a, 0, ref MinChangeColor,  LerpSpeed); 
                }
			RiffColor = new Color (ActColor.r, ActColor.g, ActColor.b, RiffColor.a);
			ImageScr.color = RiffColor;
		}
		ImageScr.fillAmount = Lerper;
	}
}
