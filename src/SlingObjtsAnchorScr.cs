/*
 * Keeps this sprite beside the player on the side where Explorer reports the enemy, and shows
 * TheArrow. On enable it snaps to OffsetFromPlayer, or its X-mirror with the sprite flipped for
 * the left side, and then activates TheArrow. Each Update repositions it using the offset turned
 * into the parent's axes, and disabling hides the arrow. When EnemyRight and EnemyLeft are both
 * true or both false, neither path moves it.
 */
using UnityEngine;

public class SlingObjtsAnchorScr : MonoBehaviour {
    public Explore_Movement Explorer;
    private tk2dSprite Spritter;

    public Vector3 OffsetFromPlayer;

    public GameObject TheArrow;

    private void OnEnable()
    {
        // Hidden first; FlippingAndPoosingM shows it again after positioning.
        TheArrow.SetActive(false);
        if (Spritter == null)
        { Spritter = this.GetComponent<tk2dSprite>(); }
        FlippingAndPoosingM();
    }
    private void OnDisable()
    {
        TheArrow.SetActive(false);
    }
    void Update()
    {
        FlippingAndPoosing2M();
    }
    private void FlippingAndPoosing2M()
    {
        if (Explorer.EnemyRight == true && Explorer.EnemyLeft == false)
        { MoveMeToPosAndFlipM(VectorAdaptingM(OffsetFromPlayer), false); }
        else if (Explorer.EnemyRight == false && Explorer.EnemyLeft == true)
        { MoveMeToPosAndFlipM(VectorAdaptingM(new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z)), false); }
    }
    /// <summary>
    /// Sums the parent's world right, up and forward vectors scaled by the offset's X, Y and Z. For
    /// example, a parent turned 180 degrees about Y has right (-1,0,0), so the offset (1,0.5,0)
    /// becomes (-1,0.5,0).
    /// </summary>
    private Vector3 VectorAdaptingM(Vector3 ToAdapt)
    {
        Vector3 ReturnValue = Vector3.zero;
        ReturnValue += this.transform.parent.transform.right * ToAdapt.x;
        ReturnValue += this.transform.parent.transform.up * ToAdapt.y;
        ReturnValue += this.transform.parent.transform.forward * ToAdapt.z;
        return ReturnValue;
    }
    private void MoveMeToPosAndFlipM(Vector3 TargetPos, bool SpritterFlip)
    {
        // Writes only when the position differs, so the flip is set only together with a move.
        if (this.transform.localPosition != TargetPos)
        {
            Spritter.FlipX = SpritterFlip;
            this.transform.localPosition = TargetPos;
        }
    }
    private void FlippingAndPoosingM()
    {
        if (Explorer.EnemyRight == true && Explorer.EnemyLeft == false)
        {
            if (this.transform.localPosition != OffsetFromPlayer)
            {
                Spritter.FlipX = false;
                this.transform.localPosition = OffsetFromPlayer;
            }
        }
        else if (Explorer.EnemyRight == false && Explorer.EnemyLeft == true)
        {
            if (this.transform.localPosition != new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z))
            {
                Spritter.FlipX = true;
                this.transform.localPosition = new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z);
            }
        }



        // Activated only after positioning, so the arrow appears with the sprite already on the
        // correct side.
        if (TheArrow.activeInHierarchy == false)
        {
            TheArrow.SetActive(true);
        }
    }
}
