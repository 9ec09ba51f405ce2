/*
 * Drives a coloured doppelganger sprite that trails the player across the x stretch from
 * Values[15] to Values[16], fading in, following and fading out. Start hides it at alpha 0 with a
 * random palette colour and waits in AwaitingX, and Update then runs one state step per frame.
 * Going back below Values[15] fades it out so it can reappear later. Reaching Values[16] fades it
 * out for good and then deactivates both the doppel and this manager. The player and its movement
 * settings come from OverManagerScr, and every tuning value and timer lives in Values, which needs
 * at least 21 entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class MirrorsRoomIntroDoppelManagerScr : MonoBehaviour {

    public MirrorsRoomManagerScr OverManagerScr;

    private tk2dSprite PlayerSpritter;
        public GameObject DoppelKid;
        private tk2dSprite DoppelSpritter;
        public Color[] DoppelColors;
        private Color CurrColor;private Color TargetColor;


    #region var and const
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /*	[0]BlendTimer Start
        [1]SpriteTimer Start
        [2]BlendOperationMemory
        [3]MinTiming
        [4]MaxTiming
        [5]BlendingDuration
        [6]RedBlendingDuration
        [7]GreenBlendingDuration
        [8]AlfaMaximumdeclare
        [9]AlfaBlendDuration
        [10]AlfaBlendOpMemory
        [11]ForX
        [12]BackX
        [13]HeightRedux
        [14]Z
        [15]XActivating
        [16]XDone
        [17]PlayerXtoValueRateVarPacket
        [18]ColorDampener
        [19]SpriteTimerMin
        [20]SpriteTimerMax*/
    #endregion

    private Vector3 PoosReffer = Vector3.zero;
    public Staters CurrState;     public enum Staters
    { Booting, FadingIn, Following, Done, AwaitingX, FadingOut}

	// Use this for initialization
	void Start () {
        CurrState = Staters.Booting;

        DoppelSpritter = DoppelKid.GetComponent<tk2dSprite>();
        DoppelKid.SetActive(false);
        // DoppelColors must not be empty, since a random index into it is read here and at every
        // colour change.
        CurrColor = DoppelColors[UnityEngine.Random.Range(0, DoppelColors.Length)];        TargetColor = CurrColor;
        // The doppel is hidden while its colour is reset and shown again at alpha 0, so it starts
        // invisible.
        Color temporal = CurrColor; temporal.a = 0f;        DoppelSpritter.color = temporal;
        DoppelKid.SetActive(true);
        CurrState = Staters.AwaitingX;
    }
	
	// Update is called once per frame
	void Update () {
        UberM();
	}

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Booting:
                break;
            case Staters.AwaitingX:
                AwaitingXM();
                break;
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.Following:
                FollowingM();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
            case Staters.Done:
                DoneM();
                break;
        }
    }

    void DoneM()
    {
        // Done keeps following and fading until alpha reaches 0. The fade target sits below zero
        // so this test is reached.
        if (DoppelSpritter.color.a <= 0f){
            DoppelKid.SetActive(false);
            gameObject.SetActive(false);
        }else{
            SpritteCopyingM();
            ColorNonAlphaChangerM();
            ColorSettingM();
            PositonSettingM();
        }
    }

    void FadingOutM()
    {
        if (DoppelSpritter.color.a <= 0f)
        {CurrState = Staters.AwaitingX;}
        else if(OverManagerScr.PlayerS.transform.position.x >= Values[15].ParamValue)
        {CurrState = Staters.FadingIn;}
        else{
            // While fading out, the doppel keeps its sprite and stops moving, and only its colour
            // changes.
            ColorNonAlphaChangerM();
            ColorSettingM();
        }}

    /// <summary>
    /// Going back below Values[15] fades out, and reaching Values[16] ends the effect. Otherwise
    /// position, sprite and colour keep updating.
    /// </summary>
    void FollowingM()
    {if(OverManagerScr.PlayerS.transform.position.x < Values[15].ParamValue)
        { CurrState= Staters.FadingOut; }
        else if(OverManagerScr.PlayerS.transform.position.x >= Values[16].ParamValue)
        { CurrState = Staters.Done; }
        else{
            SpritteCopyingM();
            ColorNonAlphaChangerM();
            ColorSettingM();
            PositonSettingM();
        }
    }

    void FadingInM()
    {
        // Reaching the alpha ceiling Values[8] hands over to Following.
        if (DoppelSpritter.color.a >= Values[8].ParamValue)
        {CurrState = Staters.Following; }
        else if(OverManagerScr.PlayerS.transform.position.x < Values[15].ParamValue)
        { CurrState = Staters.FadingOut; }
        else
        {
            SpritteCopyingM();
            ColorNonAlphaChangerM();
            ColorSettingM();
            PositonSettingM();
        }
    }

    void AwaitingXM()
    {
        if (OverManagerScr.PlayerS.transform.position.x >= Values[15].ParamValue)
        {
            // Snapping to the player first stops SmoothDamp from sliding the doppel in from where
            // it was last left.
            DoppelKid.transform.position = OverManagerScr.PlayerS.transform.position;
            CurrState = Staters.FadingIn;
        }
    }

    void PositonSettingM()
    {
        Vector3 BackPos = Vector3.zero; //vector3 the position that will tell how close is the doppelgangers position compared to player's according to x axixs position
        // Progress over the stretch is clamped to 0..1. With Values[15] = 0, Values[16] = 100 and
        // the player at x 25 it is 0.25, so the x offset is the negated point 25% of the way from
        // Values[11] to Values[12].
        Values[17].ParamValue =Mathf.InverseLerp(Values[15].ParamValue, Values[16].ParamValue, OverManagerScr.PlayerS.transform.position.x);//var and conditionals to keep the doppelganger's position according to player's position

        // Rising gives a downward offset, from the fraction of Explorer.Values[54] the upward
        // speed reaches. Falling gives a positive offset, from the fraction of AvityMult times
        // Physics.gravity.y the speed reaches. Both fractions are clamped and scaled by
        // Values[13].
        if (OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y != 0)
        {
            if (OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y > 0)
            {
                BackPos.y = -Mathf.InverseLerp(0f, OverManagerScr.Explorer.Values[54].ParamValue, OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y) * Values[13].ParamValue;
            }else
            {
                BackPos.y = Mathf.InverseLerp(0f, OverManagerScr.Explorer.AvityMult * Physics.gravity.y, OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y) * Values[13].ParamValue;
            }
        }

        BackPos.x = -Mathf.Lerp(Values[11].ParamValue, Values[12].ParamValue , Values[17].ParamValue);                   BackPos.z = Values[14].ParamValue;
        // PoosReffer carries the smoothing velocity from frame to frame, and Values[18] is the
        // smoothing time.
        DoppelKid.transform.position = Vector3.SmoothDamp(DoppelKid.transform.position, OverManagerScr.PlayerS.transform.position + BackPos, ref PoosReffer, Values[18].ParamValue);
    }

    void ColorSettingM()
    {
        // Fading in aims alpha 0.05 above Values[8], because SmoothDamp only approaches its target
        // and the overshoot lets FadingInM's >= test succeed. Fading out aims at -0.05 for the
        // same reason, so the <= 0 tests can pass.
        if (CurrState == Staters.FadingIn)
        {CurrColor =new Color( //end of line 1 full of colors
                Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref Values[2].ParamValue, Values[5].ParamValue),
                Mathf.SmoothDamp(DoppelSpritter.color.a, (Values[8].ParamValue+0.05f) , ref Values[10].ParamValue, Values[9].ParamValue));
        }else if(CurrState == Staters.FadingOut || CurrState == Staters.Done)
        {CurrColor = new Color( //end of line 1 full of colors
                Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref Values[2].ParamValue, Values[5].ParamValue),
                Mathf.SmoothDamp(DoppelSpritter.color.a, (-0.05f), ref Values[10].ParamValue, Values[9].ParamValue));
        }else{
            // While following, alpha is held at Values[8] and only the hue keeps drifting.
            CurrColor = new Color( //end of line 1 full of colors
                    Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref Values[2].ParamValue, Values[5].ParamValue),Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref Values[2].ParamValue, Values[5].ParamValue),
                    (Values[8].ParamValue));
        }        
        DoppelSpritter.color = CurrColor;
    }

    void ColorNonAlphaChangerM()
    {
        // Once the Values[0] deadline passes, the drift restarts from the colour on screen toward
        // a new random palette colour. It takes a new smoothing time from Values[6] to Values[7],
        // and the next change is set Values[3] to Values[4] seconds later.
        if (Time.time > Values[0].ParamValue)
        {
            CurrColor = DoppelSpritter.color;
            TargetColor = DoppelColors[UnityEngine.Random.Range(0, DoppelColors.Length)];

            Values[5].ParamValue= UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            Values[0].ParamValue = Time.time + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }

    void SpritteCopyingM()
    {
        // The first call only caches the player's sprite and a later one only copies its
        // collection, so frame copying starts a frame or two after the doppel appears.
        if (PlayerSpritter == null)
        {PlayerSpritter = OverManagerScr.PlayerS.GetComponent<tk2dSprite>();}
        else if(DoppelSpritter.Collection != PlayerSpritter.Collection)
        {DoppelSpritter.Collection = PlayerSpritter.Collection;}else{

            if (Time.time > Values[1].ParamValue)
            {
                // Frames are copied by name at random intervals of Values[19] to Values[20]
                // seconds, so the doppel's pose lags the player's.
                DoppelSpritter.SetSprite(PlayerSpritter.CurrentSprite.name);

                Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);
            }
        }
    }
}
