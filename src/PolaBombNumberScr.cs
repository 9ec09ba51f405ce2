/*
 * Shows the bomb's countdown on this object's UI Text based on BombScr.CurrState. The text is
 * blank in most states and "0" while shooting. While Arrived it shows Values[0].ParamValue minus
 * Time.time, rounded; for example 12.4 at time 10 shows 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class PolaBombNumberScr : MonoBehaviour {

	Text Texter;

	public PoladroidBombFabScr BombScr;

	// Use this for initialization
	void Start () {
	
	Texter = GetComponent<Text>();
	
	}
	
	// Update is called once per frame
	void Update () {

switch (BombScr.CurrState)
	{
		case PoladroidBombFabScr.Staters.Starting:
			MakeTextM("");
			break;
		case PoladroidBombFabScr.Staters.Falling:
			MakeTextM("");
			break;
		case PoladroidBombFabScr.Staters.Rolling:
			MakeTextM("");
			break;
		case PoladroidBombFabScr.Staters.Arrived:
			MakeText2M(Mathf.RoundToInt(BombScr.Values[0].ParamValue-Time.time).ToString());
			break;
		case PoladroidBombFabScr.Staters.Shooting:
			MakeTextM("0");
			break;
		case PoladroidBombFabScr.Staters.Exploding:
			MakeTextM("");
			break;
	}
	
	}



	void MakeTextM (string Maker)
	{
		if (Texter.text!=Maker)
		{
			Texter.text = Maker;
		}

	}


	/// <summary>
	/// Beeps only when the shown number actually changes, so a countdown beeps once per number
	/// rather than once per frame.
	/// </summary>
	void MakeText2M (string Maker)
	{
		if (Texter.text!=Maker)
		{
			BombScr.PlayBeepSoundsM();

			Texter.text = Maker;

			
		}
		
	}



}
