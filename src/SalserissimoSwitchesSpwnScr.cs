/*
 * Builds one object pool per entry in Objects on the first enable. It then spawns a randomly
 * chosen entry at SpawnPoint right away, and again every WaitTime seconds through a coroutine that
 * restarts itself after each wait.
 */
using UnityEngine;
using System.Collections;

public class SalserissimoSwitchesSpwnScr : MonoBehaviour {


    public Component[] Objects;
    public float WaitTime;
    public Vector3 SpawnPoint;

    private bool CreatedPool = false;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void OnEnable () {

        // The flag keeps the pools from being built again when the object is disabled and enabled
        // once more.
        if (!CreatedPool) {
            PoolsBuilderM();
            CreatedPool = true;
        }

        SpawningM();

        StartCoroutine(WaiterM());	
	}

    IEnumerator WaiterM () {

        yield return new WaitForSeconds(WaitTime);

        SpawningM();

        StartCoroutine(WaiterM());
    }

    void SpawningM () {

        int Randomizer = 0;
        // The returned value is used directly as an index into Objects.
        Randomizer = Trackingtong.RandomizerMethod(Objects.Length, 0, Objects.Length * 1000, Randomizer);
        
        ObjectPool.Spawn <Component> (Objects [Randomizer], SpawnPoint);
   
       
    }

    void PoolsBuilderM () {

        foreach (Component i in Objects)
        ObjectPool.CreatePool<Component>(i);
    }
}
