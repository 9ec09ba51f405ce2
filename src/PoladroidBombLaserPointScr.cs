/*
 * One laser emitter of the bomb: ActivateMeM starts a beam at zero height that grows by a fixed
 * step each frame, holds for a set time, then shrinks away and reports Done. While the beam is
 * growing, holding or shrinking, a linecast along the emitter's up axis sets PlayerInRange, which
 * the parent bomb reads each frame to decide on damage. Values holds the step sizes, the beam's
 * reach in Values[5] and a hold deadline in Values[0]; DeactivateMeM jumps straight to shrinking.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidBombLaserPointScr : MonoBehaviour
{
    /// <summary>
    /// Inactive and Done both do nothing per frame; the bomb treats both as finished.
    /// </summary>
    public enum Staters { Inactive, Growing, Holding, Shrinking, Done }

    public bool PlayerInRange;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public GameObject LaserObjt;
    private tk2dTiledSprite LaserSpritter;

    public Staters CurrState;

    private RaycastHit Hitt;

    private void OnEnable()
    {
        if (LaserSpritter == null)
        {
            LaserSpritter = LaserObjt.GetComponent<tk2dTiledSprite>();
        }
        // Every pool reuse starts idle until the bomb calls ActivateMeM.
        CurrState = Staters.Inactive;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                break;
            case Staters.Growing:
                LineCastingM();
                GrowingM();
                break;
            case Staters.Holding:
                LineCastingM();
                HoldingM();
                break;
            case Staters.Shrinking:
                LineCastingM();
                ShrinkingM();
                break;
            case Staters.Done:
                break;
        }
    }

    private void LineCastingM()
    {
        // Only the first collider on the segment counts, so anything between the emitter and the
        // player blocks the hit; the length is the current Values[5].
        if (Physics.Linecast(transform.position, transform.position + transform.up * Values[5].ParamValue, out Hitt))
        {
            if (Hitt.collider.gameObject.tag == "Player")
            {
                PlayerInRange = true;
            }
            else
            {
                PlayerInRange = false;
            }
        }
        else
        {
            PlayerInRange = false;
        }
    }

    private void ShrinkingM()
    {
        float CurrDimY = LaserSpritter.dimensions.y;
        // Once the height is at most one step the beam is hidden, so the height never goes
        // negative.
        if (CurrDimY <= Values[8].ParamValue)
        {
            LaserObjt.SetActive(false);
            CurrState = Staters.Done;
        }
        else
        {
            CurrDimY -= Values[8].ParamValue;
            // Reach and sprite offset scale with height by Values[4]; height 4 and factor 0.25
            // give a reach of 1.
            Values[5].ParamValue = CurrDimY * Values[4].ParamValue;
            Vector3 TempVec = LaserObjt.transform.localPosition;
            TempVec = new Vector3(TempVec.x, Values[5].ParamValue, TempVec.z);
            LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, CurrDimY);
            LaserObjt.transform.localPosition = TempVec;
        }
    }

    public void DeactivateMeM()
    {
        // Already shrinking or done beams are left alone, so repeated fail-safe calls do not
        // restart anything.
        if (CurrState != Staters.Shrinking && CurrState != Staters.Done)
        {
            CurrState = Staters.Shrinking;
        }
    }

    private void HoldingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // Asks the parent bomb, if there is one, to play the receding sound.
            if ((bool)transform.GetComponentInParent<PoladroidBombFabScr>())
            {
                transform.GetComponentInParent<PoladroidBombFabScr>().PlayRecedingSoundM();
            }
            CurrState = Staters.Shrinking;
        }
    }

    private void GrowingM()
    {
        float CurrDimY = LaserSpritter.dimensions.y;
        // Grows by Values[3] per frame until the height reaches Values[6], then sets the hold
        // deadline to now plus Values[7].
        if (CurrDimY >= Values[6].ParamValue)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
            CurrState = Staters.Holding;
        }
        else
        {
            CurrDimY += Values[3].ParamValue;
            Values[5].ParamValue = CurrDimY * Values[4].ParamValue;
            Vector3 TempVec = LaserObjt.transform.localPosition;
            TempVec = new Vector3(TempVec.x, Values[5].ParamValue, TempVec.z);
            LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, CurrDimY);
            LaserObjt.transform.localPosition = TempVec;
        }
    }

    public void ActivateMeM()
    {
        LaserObjt.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Resets the beam to zero height at the emitter with a tiny z offset before showing it.
        LaserObjt.transform.localPosition = new Vector3(0f, 0f, 0.0002f);
        LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, 0f);
        LaserObjt.SetActive(true);
        CurrState = Staters.Growing;
    }
}
