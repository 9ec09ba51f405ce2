/*
 * Leaves an afterimage trail behind a tk2d sprite by spawning pooled copies every TimePerTrailer
 * seconds. Awake records the target's transform scale and sprite scale, gives the prefab's
 * SpritesTrailerFabScr a reference back to this component so copies can read the sprite and
 * colours, and creates the pool. Each copy is placed along the target's forward axis at an offset
 * that steps out toward MaxOffsetZ and back.
 */
using UnityEngine;

public class SpritesTrailRenderScr : MonoBehaviour
{
    public enum OffsetModes
    {
        GoingBack,
        GoingFront
    }
    public Component SpriteTrailerFab;
    public GameObject TargetObjt;
    public tk2dSprite TargetSpritter;
    public Color[] TrailColors;
    public Vector3 TargetObjtSizer;
    public Vector3 TargetSprtSizer;
    public float TimePerTrailer;
    float MaxTimeHolder;
    public float PerTrailerOffsetAdder;
    float OffsetHolder;
    public float MaxOffsetZ;
    public OffsetModes GoingTo;
	// Use this for initialization
    void Awake()
    {
        TargetSpritter = TargetObjt.GetComponent<tk2dSprite>();
        TargetObjtSizer = TargetSpritter.gameObject.transform.localScale;
        TargetSprtSizer = TargetSpritter.scale;
        // This is set on the prefab before the pool is created, because each copy reads
        // TrailerManager in its OnEnable.
        SpriteTrailerFab.GetComponent<SpritesTrailerFabScr>().TrailerManager = this;
        ObjectPool.CreatePool(SpriteTrailerFab);
    }

    void OnEnable()
    {
        // Each enable restarts the offset sweep at one step, moving outward.
        OffsetHolder = PerTrailerOffsetAdder;
        GoingTo = OffsetModes.GoingBack;
    }
	
	// Update is called once per frame
	void Update () 
    {
        FabsSpawnerM();
	}

    void FabsSpawnerM()
    { 
        if (Time.time >= MaxTimeHolder)
        {
            SpawnThemM();
            MaxTimeHolder = Time.time + TimePerTrailer;
        }
    }

    void SpawnThemM()
    {
        Transform CoffinForSouls = TargetObjt.transform;
        Quaternion nullRotsss = CoffinForSouls.rotation;
        ObjectPool.Spawn(SpriteTrailerFab, CoffinForSouls.position + (CoffinForSouls.forward * OffsetHolder), nullRotsss);
        // For example, with a step of 1 and MaxOffsetZ 3, spawns land at offsets 1, 2, 3, 3, 2, 1,
        // 1, 2; each end is used twice because the turn-around spawn does not move the offset.
        switch (GoingTo)
        {
            case OffsetModes.GoingBack:
                if (OffsetHolder >= MaxOffsetZ)
                {
                    GoingTo = OffsetModes.GoingFront;
                }
                else
                {
                    OffsetHolder += PerTrailerOffsetAdder;
                }
                break;
            case OffsetModes.GoingFront:
                if (OffsetHolder <= PerTrailerOffsetAdder)
                {
                    GoingTo = OffsetModes.GoingBack;
                }
                else
                {
                    OffsetHolder -= PerTrailerOffsetAdder;
                }
                break;
        }
       
    }
}
