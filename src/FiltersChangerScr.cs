/*
 * Each frame, once the player is found, compares the player's height with this object's height. If
 * the player is above, the door scripts get the black filter texture; otherwise they get the white
 * one. Only doors in the Waiting state take the new texture.
 */
using UnityEngine;

public class FiltersChangerScr : MonoBehaviour
{

    //Takes Classes from the game tracker to use their methods
    private Transform PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Texture2D WhiteFilter;
    public Texture2D BlackFilter;

    public SameSceneDoorScript[] Scripters;

    void Update()
    {
        if (PlayerS == null)
        {
            // The player is searched for only while the cached transform is null, so the height
            // comparison starts on the frame after it is found.
            PlayerS = Trackingtong.PlayerFindingMethod3().transform;
        }
        else
        {
            if (PlayerS.position.y > transform.position.y)
            {
                MakeFiltersM(BlackFilter);
            }
            else
            {
                MakeFiltersM(WhiteFilter);
            }

            
        }
    }

    private void MakeFiltersM(Texture2D FIltor)
    {
        if (Scripters.Length > 0)
        {
            // The last door's texture is the check for whether the set needs updating. If it
            // already matches, no door is touched that frame, even doors that were not Waiting
            // when the texture last changed.
            if (Scripters[Scripters.Length - 1].BlackFilter != FIltor)
            {
                for (int i = 0; i < Scripters.Length; i++)
                {
                    if (Scripters[i].CurrState == SameSceneDoorScript.TeleporterStates.Waiting)
                    {
                        Scripters[i].BlackFilter = FIltor;
                    }
                }
            }
        }
    }

}
