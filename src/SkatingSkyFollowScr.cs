/*
 * Sets this object's local height each frame by where the player's world Y falls between
 * MinCharPosY and MaxCharPosY, mapped onto MinOffset to MaxOffset, at local Z 14.
 */
using UnityEngine;

public class SkatingSkyFollowScr : MonoBehaviour
{
    public float MinOffset;
    public float MaxOffset;

    public float MinCharPosY;
    public float MaxCharPosY;
    private GameObject PlayerS;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves until the player is found; InverseLerp clamps to 0 to 1, so heights
        // outside the range pin to the ends.
        if (PlayerS == null)
        { PlayerS = Trackingtong.PlayerFindingMethod(PlayerS); }
        else
        { this.transform.localPosition = new Vector3(0f, Mathf.Lerp(MinOffset, MaxOffset, Mathf.InverseLerp(MinCharPosY, MaxCharPosY, PlayerS.transform.position.y)), 14f); }
    }
}
