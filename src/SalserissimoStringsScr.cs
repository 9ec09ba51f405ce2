/*
 * Pools the short and long string objects once at Start. The two public methods then spawn one of
 * them at SpawnPoint, which only works after Start has built the pools.
 */
using UnityEngine;

public class SalserissimoStringsScr : MonoBehaviour {

    public Component ShortString;
    public Component LongString;
    public Vector3 SpawnPoint;


    // Use this for initialization
    void Start () {

        ObjectPool.CreatePool<Component> (ShortString);
        ObjectPool.CreatePool<Component> (LongString);
    }

    public void SpawnShortString () {

        ObjectPool.Spawn <Component> (ShortString, SpawnPoint);
    }

    public void SpawnLongString () {

        ObjectPool.Spawn<Component>(LongString, SpawnPoint);
    }
}
