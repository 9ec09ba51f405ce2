/*
 * Survives scene loads and reapplies a 60 fps target once each time the loaded scene name changes.
 */
using UnityEngine;

public class FamesLockerScript : MonoBehaviour
{

    string SceneChecker;
    void Awake()
    {
        Object.DontDestroyOnLoad(gameObject);
        Application.targetFrameRate =  60;
    }

    void Update()
    {

        if (Application.loadedLevelName != SceneChecker)
        {
            Application.targetFrameRate = 60;
            SceneChecker = Application.loadedLevelName;
        }

    }
}
