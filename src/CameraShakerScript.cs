using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes the follow camera by alternating its explore height above and below the start value.
/// </summary>
public class CameraShakerScript : MonoBehaviour
{
    private Character_Follow CameraMan;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private IEnumerator Rutiner;

    // Start is called before the first frame update
    void Start()
    {
        CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        Rutiner = ShakerShaker();
    }

    public void StartShakeM()
    {
        // Slot 0 holds the base height, slot 1 counts steps, slot 2 the step limit, slot 3 the
        // delay and slot 4 the amplitude. A shake still running is stopped back at its base.
        StopAllCoroutines();
        if (Values[1].ParamValue > 1f && Values[1].ParamValue <= Values[2].ParamValue) { CameraMan.Heigh_for_Explore = Values[0].ParamValue; }
        Values[0].ParamValue = CameraMan.Heigh_for_Explore;
        Values[1].ParamValue = 1f;
        StartCoroutine(ShakerShaker());
    }

    private IEnumerator ShakerShaker()
    {
        yield return new WaitForSeconds(Values[3].ParamValue);
        if (Values[1].ParamValue <= Values[2].ParamValue)
        {
            // Even steps go up and odd steps down; with a limit of 4 the camera moves down, up,
            // down, up, then returns to base.
            if (Mathf.RoundToInt(Values[1].ParamValue) % 2 == 0)
            {
                CameraMan.Heigh_for_Explore = Values[0].ParamValue + Values[4].ParamValue;
            }
            else if (Mathf.RoundToInt(Values[1].ParamValue) % 2 == 1)
            {
                CameraMan.Heigh_for_Explore = Values[0].ParamValue - Values[4].ParamValue;
            }
            Values[1].ParamValue++;
            StartCoroutine(ShakerShaker());
        }
        else
        {
            CameraMan.Heigh_for_Explore = Values[0].ParamValue;
        }
    }
}
