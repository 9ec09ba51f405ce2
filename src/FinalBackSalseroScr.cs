/*
 * Moves the object up at speed Values[2] until its y passes Values[3], then holds it in AtTop.
 * Nothing here leaves AtTop; the public CurrState must be set to Descending from elsewhere. It
 * then moves down at the same speed and deactivates itself below Values[4].
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalBackSalseroScr : MonoBehaviour
{

    public enum Staters {Rising,AtTop,Descending,}
    public Staters CurrState;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// Use this for initialization
	void Start ()
    {
        CurrState = Staters.Rising;
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.Rising:
                RisingM();
                break;
            case Staters.AtTop:
                break;
            case Staters.Descending:
                DescendingM();
                break;
        }
    }

    private void RisingM()
    {
        if(transform.position.y > Values[3].ParamValue)
        {
            CurrState = Staters.AtTop;
        }
        else
        {
            // Speed times deltaTime makes the motion frame-rate independent. For example, 2 units
            // per second at 0.02 s per frame moves 0.04 units each frame.
            transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }
    }

    private void DescendingM()
    {
        if(transform.position.y < Values[4].ParamValue)
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.Translate(Vector3.up * (-Values[2].ParamValue) * Time.deltaTime);
        }
    }





}
