/*
 * Changes the follow camera's explore distance, and optionally its explore height, while the
 * player's x is between MinX and MaxX, and restores the values captured at Start once the player
 * leaves on either side. Each switch also sets a temporary zoom speed and starts a coroutine that
 * puts the earlier speed back after WaitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFarAweScript : MonoBehaviour
{
    public float MinX;
    public float MaxX;

    public float InBetweenDist;
    private float NormalDist;

    public float TempSpeed;
    private float NormalSpeed;

    public float WaitTime;

    public float InBetweenHeigh;
    private float NormalHeigh;

    private Character_Follow CameraMan;
    private GameObject PlayerS;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    // Start is called before the first frame update
    void Start()
    {
        CameraMan = GetComponent<Character_Follow>();
        // Captured once at Start; leaving the zone always restores this distance.
        NormalDist = CameraMan.Explore_Distance;
        NormalSpeed = CameraMan.ZoomSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (PlayerS.transform.position.x >= MinX)
            {
                if (PlayerS.transform.position.x <= MaxX)
                {
                    // Acting only when the distance differs makes each switch happen once per
                    // crossing rather than every frame.
                    if (CameraMan.Explore_Distance != InBetweenDist)
                    {
                        // The current speed is saved as normal only when it is not already
                        // TempSpeed, so switching again before a pending wait ends does not record
                        // the temporary speed as normal.
                        if (CameraMan.ZoomSpeed != TempSpeed)
                            NormalSpeed = CameraMan.ZoomSpeed;
                        CameraMan.ZoomSpeed = TempSpeed;
                        // Each switch starts its own coroutine; overlapping ones each write
                        // NormalSpeed back when their own wait ends.
                        StartCoroutine(WaitToNormalizeSpeed());
                        CameraMan.Explore_Distance = InBetweenDist;
                        // A height of 0 leaves the camera height alone; otherwise the current
                        // height is saved so leaving can restore it.
                        if (InBetweenHeigh != 0.0f)
                        {
                            NormalHeigh = CameraMan.Heigh_for_Explore;
                            CameraMan.Heigh_for_Explore = InBetweenHeigh;
                        }
                    }
                }
                else
                {
                    if (CameraMan.Explore_Distance != NormalDist)
                    {
                        if (CameraMan.ZoomSpeed != TempSpeed)
                            NormalSpeed = CameraMan.ZoomSpeed;
                        CameraMan.ZoomSpeed = TempSpeed;
                        StartCoroutine(WaitToNormalizeSpeed());
                        CameraMan.Explore_Distance = NormalDist;
                        if (InBetweenHeigh != 0.0f)
                        {
                            CameraMan.Heigh_for_Explore = NormalHeigh;
                        }
                    }
                }
            }
            else
            {
                // Left of MinX uses the same restore as right of MaxX.
                if (CameraMan.Explore_Distance != NormalDist)
                {
                    if (CameraMan.ZoomSpeed != TempSpeed)
                        NormalSpeed = CameraMan.ZoomSpeed;
                    CameraMan.ZoomSpeed = TempSpeed;
                    StartCoroutine(WaitToNormalizeSpeed());
                    CameraMan.Explore_Distance = NormalDist;
                    if (InBetweenHeigh != 0.0f)
                    {
                        CameraMan.Heigh_for_Explore = NormalHeigh;
                    }
                }
            }
        }
    }

    private IEnumerator WaitToNormalizeSpeed()
    {
        yield return new WaitForSeconds(WaitTime);
        CameraMan.ZoomSpeed = NormalSpeed;
    }
}
