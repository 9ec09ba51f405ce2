/*
 * Applies camera limits while the player is inside this object's box collider. Each frame it finds
 * the player and the main camera's follow script if they are missing, then checks the player
 * against the collider's x and y bounds. Inside, it copies its limits to the camera, optionally
 * swaps in a chute height multiplier and, once per entry, sets the explore distance chosen by
 * SizerMode. On leaving it restores the multiplier and reopens the once-per-entry step; the limits
 * and distance stay as last set.
 */
using UnityEngine;

public class CameraRoomLimiterScript : MonoBehaviour
{
    public enum SizerModes { None, WorksWithHold, ForcedSpecific, SetsSceneBasic };
    private BoxCollider BoxerColl;
    private GameObject PlayerS;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private Character_Follow CameraMan;
    public bool InBounds;

    public float CameraMinX;
    public float CameraMaxX;
    public float CameraMinY;
    public float CameraMaxY;

    public bool ModsChute;
    private bool ModdedChute;
    private float ChuteOffsetHolder;
    public float ChuteOffset;

    private bool HolderSize;
    private bool SetHold;
    private float SizerHolder;
    public float ForcedSize;

    public float SceneBaseSizer;
    private float TimeFeedHolder;
    /// <summary>
    /// Seconds after Start before SetsSceneBasic samples the camera's explore distance.
    /// </summary>
    private float TimeToFeedSizer = 3f;
    public SizerModes SizerMode;
    // Start is called before the first frame update
    void Start()
    {
        SceneBaseSizer = 0;
        TimeFeedHolder = Time.time + TimeToFeedSizer;
        HolderSize = false;
        ModdedChute = false;
        BoxerColl = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }

        if (CameraMan == null)
        {
            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        }

        // SceneBaseSizer uses 0 as "not yet known"; other modes set it to 1 only to end this
        // check.
        if(SceneBaseSizer == 0)
        {
            if (SizerMode == SizerModes.SetsSceneBasic)
            {
                // Sampling waits until TimeToFeedSizer has passed; e.g. a Start at 10 seconds
                // samples on the first frame after 13 seconds.
                if(Time.time > TimeFeedHolder)
                {
                    if(CameraMan != null)
                    {
                        SceneBaseSizer = CameraMan.Explore_Distance;
                    }
                }
            }
            else
            {
                SceneBaseSizer = 1;
            }
        }

        if (CameraMan != null)
        {
            if (PlayerS != null)
            {
                InBounds = Trackingtong.IfObjectInBounds(InBounds, PlayerS, BoxerColl.bounds.min.x, BoxerColl.bounds.max.x, BoxerColl.bounds.min.y, BoxerColl.bounds.max.y);
                if (InBounds)
                {
                    if (CameraMan.MinX != CameraMinX)
                    {
                        CameraMan.MinX = CameraMinX;
                    }
                    if (CameraMan.MaxX != CameraMaxX)
                    {
                        CameraMan.MaxX = CameraMaxX;
                    }
                    if (CameraMan.MinY != CameraMinY)
                    {
                        CameraMan.MinY = CameraMinY;
                    }
                    if (CameraMan.MaxY != CameraMaxY)
                    {
                        CameraMan.MaxY = CameraMaxY;
                    }
                    if (ModsChute)
                    {
                        // The camera's own multiplier is saved only on the first frame inside, so
                        // later frames do not save ChuteOffset over it.
                        switch (ModdedChute)
                        {
                            case false:
                                ChuteOffsetHolder = CameraMan.ChuteHeighMult;
                                CameraMan.ChuteHeighMult = ChuteOffset;
                                ModdedChute = true;
                                break;
                        }
                    }
                    // SetHold limits the size step to once per entry, so later changes to the
                    // distance during the same stay are not overridden.
                    switch (SetHold)
                    {
                        case false:
                            switch (SizerMode)
                            {
                                case SizerModes.None:
                                    break;
                                case SizerModes.WorksWithHold:
                                    // The distance is captured on the first entry ever, because
                                    // HolderSize is never reset, and that same value is applied on
                                    // every later entry.
                                    if (!HolderSize)
                                    {
                                        SizerHolder = CameraMan.Explore_Distance;
                                        HolderSize = true;
                                    }
                                    CameraMan.Explore_Distance = SizerHolder;
                                    break;
                                case SizerModes.ForcedSpecific:
                                    CameraMan.Explore_Distance = ForcedSize;
                                    break;
                                case SizerModes.SetsSceneBasic:
                                    // If the player enters before the sample is taken, no distance
                                    // is set for that stay, since SetHold still becomes true.
                                    if(SceneBaseSizer != 0)
                                    {
                                        CameraMan.Explore_Distance = SceneBaseSizer;
                                    }
                                    break;
                            }
                            SetHold = true;
                            break;
                    }
                }
                else
                {
                    // Leaving restores the saved multiplier and reopens the size step for the next
                    // entry; the x and y limits are not reset.
                    if (ModdedChute)
                    {
                        CameraMan.ChuteHeighMult = ChuteOffsetHolder;
                        ModdedChute = false;
                    }
                    if (SetHold)
                    {
                        SetHold = false;
                    }
                }
            }
        }
    }
}
