/*
 * Spawns pooled dust effects beside an enemy while it moves out of combat. Both dust prefabs are
 * pooled in Start. Each frame out of combat, the enemy's animator is checked for Anims[5] or
 * Anims[4], and the matching side spawns, at most once per Values[2] seconds. Entering combat
 * stops the checks until EnemScr.InCombat turns false again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemMkDusterScr : MonoBehaviour 
{
    public enum Staters {InNonCombat, InCombat}

    public EnemyHealthPointsScript EnemScr;

    tk2dSpriteAnimator Minator;

    public Component LeftDuster, RightDuster;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Vector3 Offset;

    public Staters CurrState;
	
	void Start () 
    {
        ObjectPool.CreatePool<Component>(LeftDuster);
        ObjectPool.CreatePool<Component>(RightDuster);

        Minator = EnemScr.gameObject.GetComponent<tk2dSpriteAnimator>();

        CurrState = Staters.InNonCombat;
	}
	
	void Update () 
    {
        switch(CurrState)
        {
            case Staters.InNonCombat:
                InNonCombatM();
            break;

            case Staters.InCombat:
                InCombatM();
            break;
        }
	}

    void InCombatM()
    {
        if(!EnemScr.InCombat)
        {
            CurrState = Staters.InNonCombat;
        }
    }
    void InNonCombatM()
    {
        if(EnemScr.InCombat)
        {
            CurrState = Staters.InCombat;
        }
        else
        {
            // If Anims[5] is playing, Anims[4] is not checked that frame.
            if(Minator.IsPlaying(EnemScr.Anims[5].Text))
            {
                SpawnDustersM(Explore_Movement.Dusters.RightDust, true);
            }
            else if(Minator.IsPlaying(EnemScr.Anims[4].Text))
            {
                SpawnDustersM(Explore_Movement.Dusters.LeftDust, true);
            }
        }
    }
    /// <summary>
    /// Values[0] holds the next allowed spawn time: a timed spawn at 5 s with Values[2] of 0.3
    /// blocks the next one until 5.3 s. With CheckTime false, the spawn always happens and the
    /// cooldown is left unchanged.
    /// </summary>
    public void SpawnDustersM(Explore_Movement.Dusters ToSpawn, bool CheckTime)
    {
        if(CheckTime)
        {
            if(Time.time >= Values[0].ParamValue)
            {
                FinalGroundEffectM(ToSpawn, LeftDuster, RightDuster);
                Values[0].ParamValue = Time.time + Values[2].ParamValue;
            }
        }
        else
        {
            FinalGroundEffectM(ToSpawn, LeftDuster, RightDuster);
        }
    }

    /// <summary>
    /// Left dust mirrors Offset on x only. Offset (0.5, -1, 0) at position (10, 0, 0) puts right
    /// dust at (10.5, -1, 0) and left dust at (9.5, -1, 0).
    /// </summary>
    void FinalGroundEffectM(Explore_Movement.Dusters Spawnist, Component Lefter, Component Righter)
    {
        switch(Spawnist)
        {
            case Explore_Movement.Dusters.LeftDust:
                SpawnCOmpAtObtPosM(Lefter, this.transform.position + 
                                  new Vector3(-Offset.x,Offset.y, Offset.z));
            break;

            case Explore_Movement.Dusters.RightDust:
                SpawnCOmpAtObtPosM(Righter, this.transform.position + Offset);
            break;

            case Explore_Movement.Dusters.Both:
                SpawnCOmpAtObtPosM(Lefter, this.transform.position + 
                                  new Vector3(-Offset.x,Offset.y, Offset.z));
                SpawnCOmpAtObtPosM(Righter, this.transform.position + Offset);
            break;
        }
    }

    void SpawnCOmpAtObtPosM(Component ToSpawn, Vector3 Poster)
    {
        ObjectPool.Spawn<Component>(ToSpawn, Poster,
                                    this.transform.rotation);
    }
}
