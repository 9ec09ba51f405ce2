/*
 * Keeps the player inside a set of areas: a collision with this object resets the player at once,
 * and each frame the player's position is checked against the rectangle spanned by this object's
 * box colliders. When the player is outside this rectangle and outside every other instance's
 * rectangle, only the instance nearest the player performs the reset. A reset either moves the
 * player to ResetPos or asks a scene spawner to reposition it. Start must have filled Floaties on
 * every instance before Update compares against them.
 */
using System.Collections.Generic;
using UnityEngine;

public class OutOfBoundsRepositionerScr : MonoBehaviour
{
    public bool UseInstaPos;
    public Vector3 ResetPos;
    /// <summary>
    /// Start fills this with min x, max x, min y and max y of the box colliders; other instances
    /// read these four indices, so the list should start empty and the hierarchy should hold at
    /// least one BoxCollider.
    /// </summary>
    public List<float> Floaties = new List<float>();
    Transform PlayerFormer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            ActM(Detektor.gameObject);
        }
    }
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            ActM(Detektor.gameObject);
        }
    }

    private void ActM(GameObject Objtt)
    {
        if (UseInstaPos)
        {
            // Direct move, with ResetPos taken as a world position.
            Objtt.transform.position = ResetPos;
        }
        else
        {
            // Without UseInstaPos, a ScenePlayerSpawner on an object named Character Spawner takes
            // over the reset; ResetPos is the fallback when that object or component is missing.
            if (GameObject.Find("Character Spawner"))
            {
                if (GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>())
                {
                    GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>().PlayerPosResetM();
                }
                else
                {
                    Objtt.transform.position = ResetPos;
                }
            }
            else
            {
                Objtt.gameObject.transform.position = ResetPos;
            }
        }
    }

    private void Start()
    {
        // GetComponentsInChildren also returns a BoxCollider on this object itself.
        BoxCollider[] Colldrs = GetComponentsInChildren<BoxCollider>();

        if (Colldrs.Length > 0)
        {
            // The seeds cap the result: a minimum above 1000 or a maximum below -1000 is reported
            // as the seed. Example: x ranges -5..5 and 3..20 give a min of -5 and a max of 20.
            float tempLowestXVal = 1000;
            for (int Numerito = 0; Numerito < Colldrs.Length; Numerito++)
            {
                if (Colldrs[Numerito].bounds.min.x < tempLowestXVal)
                {
                    tempLowestXVal = Colldrs[Numerito].bounds.min.x;
                }
            }
            Floaties.Add(tempLowestXVal);

            tempLowestXVal = -1000;
            for (int Numerito = 0; Numerito < Colldrs.Length; Numerito++)
            {
                if (Colldrs[Numerito].bounds.max.x > tempLowestXVal)
                {
                    tempLowestXVal = Colldrs[Numerito].bounds.max.x;
                }
            }
            Floaties.Add(tempLowestXVal);

            tempLowestXVal = 1000;
            for (int Numerito = 0; Numerito < Colldrs.Length; Numerito++)
            {
                if (Colldrs[Numerito].bounds.min.y < tempLowestXVal)
                {
                    tempLowestXVal = Colldrs[Numerito].bounds.min.y;
                }
            }
            Floaties.Add(tempLowestXVal);

            tempLowestXVal = -1000;
            for (int Numerito = 0; Numerito < Colldrs.Length; Numerito++)
            {
                if (Colldrs[Numerito].bounds.max.y > tempLowestXVal)
                {
                    tempLowestXVal = Colldrs[Numerito].bounds.max.y;
                }
            }
            Floaties.Add(tempLowestXVal);
        }
    }

    private void Update()
    {
        if (Time.frameCount > 100)
        {
            if (PlayerFormer == null)
			{
                // The player is looked up once and cached, and bounds checks begin on the
                // following frame.
                PlayerFormer = Trackingtong.PlayerFindingMethod3().transform;
            } else if (!Trackingtong.IfObjectInBounds(true, PlayerFormer, Floaties[0], Floaties[1], Floaties[2], Floaties[3]))
            {
                // On every frame the player is outside this rectangle, all scene objects are
                // scanned for other repositioners, excluding this one.
                bool NoOtherBounds = true;
                List<OutOfBoundsRepositionerScr> TempOutOfBounders = new List<OutOfBoundsRepositionerScr>();
                List<GameObject> ObjListTempo = new List<GameObject>();
                Trackingtong.AddObjtsToListM(ref ObjListTempo, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
                for (int Numerito2 = 0; Numerito2 < ObjListTempo.Count; Numerito2++)
                {
                    if (ObjListTempo[Numerito2].GetComponent<OutOfBoundsRepositionerScr>() && ObjListTempo[Numerito2] != gameObject)
                    {
                        TempOutOfBounders.Add(ObjListTempo[Numerito2].GetComponent<OutOfBoundsRepositionerScr>());
                    }
                }

                if (TempOutOfBounders.Count > 0)
                {
                    for (int Numerito = 0; Numerito < TempOutOfBounders.Count; Numerito++)
                    {
                        if (Trackingtong.IfObjectInBounds
                            (
                            true,
                            PlayerFormer,
                            TempOutOfBounders[Numerito].Floaties[0],
                            TempOutOfBounders[Numerito].Floaties[1],
                            TempOutOfBounders[Numerito].Floaties[2],
                            TempOutOfBounders[Numerito].Floaties[3]
                            )
                            )
                        {
                            // Being inside any other instance's rectangle means that instance
                            // covers the player, so this one does nothing.
                            NoOtherBounds = false;
                        }
                    }
                }
                
                if (NoOtherBounds)
                {
                    // CheckVec ends as the smallest distance from the player to any other
                    // instance, or stays 1000000 when there are none.
                    float CheckVec = 1000000;
                    if (TempOutOfBounders.Count > 0)
                    {
                        for (int Iterator = 0; Iterator < TempOutOfBounders.Count; Iterator++)
                        {
                            if (Vector3.Distance
                                (TempOutOfBounders[Iterator].gameObject.transform.position, PlayerFormer.position) < CheckVec)
                            {
                                CheckVec = Vector3.Distance
                                (TempOutOfBounders[Iterator].gameObject.transform.position, PlayerFormer.position);
                            }
                        }
                    }

                    // Only an instance strictly nearer than every other acts, so at most one
                    // resets the player. Example: with this one at distance 4 and others at 6 and
                    // 9, this one acts.
                    if (Vector3.Distance(transform.position,
                    PlayerFormer.position) < CheckVec)
                    {
                        ActM(PlayerFormer.gameObject);
                    }
                }
            }
        }
    }
}
