/*
 * Each time this component is enabled, it sets the player's Explore_Movement state and left/right
 * flags, then disables itself, so it runs again only on the next enable.
 */
using UnityEngine;

public class MakePlayerStateOnEnableScr : MonoBehaviour
{
    public bool Lefter;
    public bool Righter;
    public Explore_Movement.Player_States Stater;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnEnable()
    {
        Explore_Movement Explore = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();

        Explore.Over_State = Stater;
        Explore.left = Lefter;
        Explore.right = Righter;
        enabled = false;
    }
}
