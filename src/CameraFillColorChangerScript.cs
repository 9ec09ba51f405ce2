/*
 * Cycles the attached camera's background colour among random entries of Colors. Each frame it
 * steps red, green and blue by ChangeSpeed toward the target and copies the result to the camera.
 * When every channel is within twice ChangeSpeed of the target, it starts a coroutine that picks a
 * new target after TimeAtColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFillColorChangerScript : MonoBehaviour
{
    public Color[] Colors;
    private Color CurrColor;
    private Color TargetColor;
    private Camera CameraColor;

    public float ChangeSpeed;
    public float TimeAtColor;

    private bool AtColor;

    private float ColorOffset;
    // Start is called before the first frame update
    void Start()
    {
        AtColor = false;
        // The arrival tolerance is twice the step, so a channel that has stopped moving, within
        // one step of its target, always counts as arrived; e.g. step 0.01 gives a window of
        // ±0.02.
        ColorOffset = ChangeSpeed * 2f;
        CurrColor = GetComponent<Camera>().backgroundColor;
        CameraColor = GetComponent<Camera>();
        // Colors must be non-empty; the integer Random.Range excludes its upper bound, so any
        // index from 0 to Length - 1 can be chosen.
        TargetColor = Colors[Random.Range(0, Colors.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha is also compared; steps carry the target's alpha over, so the other channels
        // decide when the target is reached.
        if (CurrColor.r >= TargetColor.r - ColorOffset && CurrColor.r <= TargetColor.r + ColorOffset &&
            CurrColor.g >= TargetColor.g - ColorOffset && CurrColor.g <= TargetColor.g + ColorOffset &&
            CurrColor.b >= TargetColor.b - ColorOffset && CurrColor.b <= TargetColor.b + ColorOffset &&
            CurrColor.a >= TargetColor.a - ColorOffset && CurrColor.a <= TargetColor.a + ColorOffset
            )
        {
            AtColor = true;
        }
        CameraColor.backgroundColor = CurrColor;
        ColorChangingMethod();
    }

    void ColorChangingMethod()
    {
        bool temp1 = true;
        bool temp2 = AtColor;
        if (temp2 != temp1)
        {
            // A channel moves only while it is more than one step away, so it never passes the
            // target and settles within ChangeSpeed of it.
            if (CurrColor.r < TargetColor.r - ChangeSpeed)
            {
                // The three-argument Color constructor sets alpha to 1; the alpha is replaced with
                // the target's after all three channel steps.
                CurrColor = new Color(CurrColor.r + ChangeSpeed, CurrColor.g, CurrColor.b);
            }
            else if (CurrColor.r > TargetColor.r + ChangeSpeed)
            {
                CurrColor = new Color(CurrColor.r - ChangeSpeed, CurrColor.g, CurrColor.b);
            }

            if (CurrColor.g < TargetColor.g - ChangeSpeed)
            {
                CurrColor = new Color(CurrColor.r, CurrColor.g + ChangeSpeed, CurrColor.b);
            }
            else if (CurrColor.g > TargetColor.g + ChangeSpeed)
            {
                CurrColor = new Color(CurrColor.r, CurrColor.g - ChangeSpeed, CurrColor.b);
            }

            if (CurrColor.b < TargetColor.b - ChangeSpeed)
            {
                CurrColor = new Color(CurrColor.r, CurrColor.g, CurrColor.b + ChangeSpeed);
            }
            else if (CurrColor.b > TargetColor.b + ChangeSpeed)
            {
                CurrColor = new Color(CurrColor.r, CurrColor.g, CurrColor.b - ChangeSpeed);
            }

            CurrColor.a = TargetColor.a;
        }
        else if (temp2 == temp1)
        {
            StartCoroutine(TargetColorWaiter());
            AtColor = false;
        }
    }

    private IEnumerator TargetColorWaiter()
    {
        yield return new WaitForSeconds(TimeAtColor);
        TargetColor = Colors[Random.Range(0, Colors.Length)];
        // A repeated pick gets only one redraw, so the same colour can still be chosen again.
        if (TargetColor == CurrColor)
        {
            TargetColor = Colors[Random.Range(0, Colors.Length)];
        }
        AtColor = false;
    }
}
