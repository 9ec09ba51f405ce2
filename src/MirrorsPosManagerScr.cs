/*
 * Moves two mirror objects each frame so they sit on the pair of stored points around the player's
 * x position. The player's height relative to this object picks the up or the down array. The
 * arrays are expected in ascending x, since the first point is treated as the left end and the
 * last as the right end. Each mirror keeps its own z and is only assigned when its position
 * differs. Nothing happens until the player is found.
 */
using UnityEngine;

public class MirrorsPosManagerScr : MonoBehaviour {
    public GameObject LeftMirror; public GameObject RightMirror;
    #region Mirror Objects position arrays for mirros to ride on
    public Vector2[] UpHallwayPos;
    public Vector2[] DownHallwayPos;
    #endregion

    private GameObject PlayerS; PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); //for tracking player
    // Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        MirrorPosSelectingM();
	}

    void MirrorPosSelectingM()
    {
        if (PlayerS == null)
        {Trackingtong.PlayerFindingMethod2(ref PlayerS);}
        else
        {
            
            // A player exactly at this object's height uses the down array.
            if (PlayerS.transform.position.y > transform.position.y)
            {
                MirrorsPositioningM(UpHallwayPos);
            }
            else
            {
                MirrorsPositioningM(DownHallwayPos);
            }}}

    void MirrorsPositioningM(Vector2[] Poosers)
    {
        // Each pass checks points i and i+1. Arrays with fewer than two points skip the loop and
        // leave the mirrors where they are.
        for (int i = 0; i < Poosers.Length-1; i++)
        {
            float MiddlePos = Mathf.Lerp(Poosers[i].x, Poosers[i+1].x, 0.5f);//finds the Middle position between two x values in the array to delimit its measurements
            if (i == 0)//finds positions below in the array lower measure for each mirror
            {
                // Left of the first point, the mirrors take points 0 and 1.
                if (PlayerS.transform.position.x < Poosers[i].x)
                {
                    Vector3 L = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
                    Vector3 R = new Vector3(Poosers[i+1].x, Poosers[i+1].y, RightMirror.transform.position.z);
                    if (LeftMirror.transform.position != L) { LeftMirror.transform.position = L; }
                    if (RightMirror.transform.position != R) { RightMirror.transform.position = R; }
                    break;
            }}
            if(i == Poosers.Length - 2)//finds positions below in the array higher measure for each mirror
            {
                // Right of the last point, the mirrors take the last two. With x stops 0, 10 and
                // 20, a player at 25 puts them on 10 and 20.
                if (PlayerS.transform.position.x > Poosers[i+1].x)
                {
                    Vector3 L = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
                    Vector3 R = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
                    if (LeftMirror.transform.position != L) { LeftMirror.transform.position = L; }
                    if (RightMirror.transform.position != R) { RightMirror.transform.position = R; }
                    break;
            }}
            #region insiude middle Measures finders
            // Strictly between two stops, the mirrors take those two stops. With stops 0, 10 and
            // 20, a player at 14 matches at i = 1 and gets 10 and 20. A player exactly on any
            // stop's x matches no test, so the mirrors stay put.
            if (PlayerS.transform.position.x > Poosers[i].x)
            {
                if(PlayerS.transform.position.x < Poosers[i+1].x)
                {
                    if(PlayerS.transform.position.x >= MiddlePos)
                    {
                        Vector3 L = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
                        Vector3 R = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
                        if (LeftMirror.transform.position != L) { LeftMirror.transform.position = L; }
                        if (RightMirror.transform.position != R) { RightMirror.transform.position = R; }
                    }
                    else
                    {
                        Vector3 L = new Vector3(Poosers[i].x, Poosers[i].y, LeftMirror.transform.position.z);
                        Vector3 R = new Vector3(Poosers[i + 1].x, Poosers[i + 1].y, RightMirror.transform.position.z);
                        if (LeftMirror.transform.position != L) { LeftMirror.transform.position = L; }
                        if (RightMirror.transform.position != R) { RightMirror.transform.position = R; }
                    }

                    // The break ends the search at the first matching pair.
                    break;
            }}
            #endregion
        }
    }}
