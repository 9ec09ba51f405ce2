using UnityEngine;

/// <summary>
/// Base of WindzoneController: holds the wind zone's main strength, WindMain, which the controller
/// sets every frame. Init, called from the controller's Start, starts the zone still.
/// </summary>
public class ScriptableWindzoneInterface : MonoBehaviour
{
	public float WindMain;

	public void Init()
	{
		WindMain = 0f;
	}
}
