/*
 * Pools a prefab at start; SpawnM spawns one copy at this object's x and y with a fixed z, always
 * when Testing is set, otherwise only when the saved integer pref equals Preffer.PrefValue.
 */
using UnityEngine;

public class ObjectSpawnerOnCmdScr : MonoBehaviour
{
	public Component Fabb;
    public PrefsBuilderScript Preffer;
    [SerializeField]
    bool Testing;

	void Start ()
    {
        ObjectPool.CreatePool(Fabb);
	}
	
	void Update ()
    {
    }

    public void SpawnM()
    {
        if (Testing)
        {
            ObjectPool.Spawn(Fabb, new Vector3(transform.position.x, transform.position.y, 
                -0.092863f));
        }
        else if(PlayerPrefs.GetInt(Preffer.PrefName) == Preffer.PrefValue)
        {
            ObjectPool.Spawn(Fabb, new Vector3(transform.position.x, transform.position.y,
                -0.092863f));
        }
    }
}
