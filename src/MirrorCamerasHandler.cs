/*
 * Switches between two cameras according to which side of this object's x position the player is
 * on. At or right of it the right camera is enabled with the high depth, otherwise the left one
 * is. The player is searched for until found, and no switching happens in those frames.
 */
using UnityEngine;

public class MirrorCamerasHandler : MonoBehaviour {

    public int LowValue; public int HiValue;
    public Camera RightCamera; public Camera LeftCamera;//for frustum culling

    GameObject PlayerS;    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Update is called once per frame
	void Update () {
        CamerasCullerControl();
    }

    void CamerasCullerControl()
    {
        if (PlayerS == null)
        {PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);  }
        else
        {
            // A player exactly at this x counts as the right side.
            if (PlayerS.transform.position.x >= transform.position.x)
            {
                // Testing the right camera's depth lets the four assignments run only when the
                // side changes, not every frame.
                if (RightCamera.depth != HiValue)
                {
                    LeftCamera.depth = LowValue;
                    LeftCamera.enabled = false;
                    RightCamera.depth = HiValue;
                    RightCamera.enabled = true;
                }
            }
            else
            {
                if (RightCamera.depth != LowValue)
                {
                    LeftCamera.depth = HiValue;
                    LeftCamera.enabled = true;
                    RightCamera.depth = LowValue;
                    RightCamera.enabled = false;
                }}}}}
