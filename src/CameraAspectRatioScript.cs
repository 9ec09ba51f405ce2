/*
 * Hides the cursor, makes the attached camera's aspect follow the screen again and disables
 * itself; a helper returns the widest of the screen's supported resolutions.
 */
using UnityEngine;

public class CameraAspectRatioScript : MonoBehaviour
{
    private float RatioFloat;

    void Awake()
    {
        Cursor.visible = false;
        gameObject.GetComponent<Camera>().ResetAspect();
        enabled = false;
    }

    Resolution REsor()
    {
        Resolution resultant = new Resolution();
        resultant.width = 0;
        for (int i = 0, n = Screen.resolutions.Length; i < n; i++)
        {
            if (Screen.resolutions[i].width > resultant.width)
            {
                resultant = Screen.resolutions[i];
            }
        }
        return resultant;
    }
}
