/*
 * Flashes a tk2d sprite through random colours. MakeChangeM picks a random number of colour steps
 * and a random step length. ChangerM, run every frame while Changing, eases toward a random target
 * and picks a new target each step until the count is used up, then restores the colour read in
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteDamageColorChangerScr : MonoBehaviour
{
    public enum Staters
    {
        Idle,
        Changing
    }
    public tk2dSprite Spritter;
    /// <summary>
    /// Values is used by index and needs at least ten entries: 0 is the end of the current step, 1
    /// the step start, 2 the current time, 3 and 4 the bounds for the step count, 5 the steps done,
    /// 6 the step count, 7 and 8 the bounds for step length, and 9 the lerp speed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<Color> ChangeColors = new List<Color>();
    public Color BaseColor;
    public Color CurrColor;
    public Color TargetColor;
    public Staters CurrState;


    void Start()
    {
        BaseColor = Spritter.color;
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                break;
            case Staters.Changing:
                ChangerM();
                break;
        }
    }
    /// <summary>
    /// Ignored while already changing, so repeated hits do not restart the flash. The step count is
    /// a float drawn between Values[3] and Values[4].
    /// </summary>
    public void MakeChangeM()
    {
        if (CurrState == Staters.Idle)
        {
            CurrColor = BaseColor;
            TargetColor  = ChangeColors[Random.Range(0, ChangeColors.Count)];
            Values[5].ParamValue = 0;
            Values[6].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + (Random.Range(Values[7].ParamValue, Values[8].ParamValue));
            CurrState = Staters.Changing;
        }
    }
    void ChangerM()
    {
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {

            CurrColor = Spritter.color;
            TargetColor = ChangeColors[Random.Range(0, ChangeColors.Count)];
            Values[5].ParamValue++;
            // For example, with Values[6] at 2.5, the counter values 1 and 2 start new steps and 3
            // ends the flash, restoring BaseColor.
            if (Values[5].ParamValue <= Values[6].ParamValue)
            {
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + (Random.Range(Values[7].ParamValue, Values[8].ParamValue));
            }
            else
            {
                MakeSpritterColorM(BaseColor);
                CurrState = Staters.Idle;
            }
        }
        else
        {
            if (Spritter.color != TargetColor)
            {
                // Each lerp starts from the previous frame's colour, which gives an eased approach
                // whose speed depends on frame time.
                MakeSpritterColorM(Color.Lerp(CurrColor, TargetColor, Values[9].ParamValue * Time.deltaTime));
                CurrColor = Spritter.color;
            }
        }
    }
    void MakeSpritterColorM(Color ToMake)
    {
        Spritter.color = new Color(ToMake.r, ToMake.g, ToMake.b, ToMake.a);
    }
}
