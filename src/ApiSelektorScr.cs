/*
 * At startup this turns off analytics and keeps the object across scene loads. It keeps only the
 * API objects whose platform matches TargetPlatform, parenting them under itself so they persist
 * too, and destroys the rest. Editor builds destroy all of them. If no entry matches,
 * TargetPlatform falls back to EditorBuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ApiSelektorScr : MonoBehaviour 
{
	public enum Platforms { EditorBuild, SteamBuild, GamejoltBuild, GOG_Build }
	public Platforms TargetPlatform;
	public List<PlatformAndObjectBuilder> ApiObjects = new List<PlatformAndObjectBuilder>();

	void Awake()
	{
		Analytics.enabled = false;
		Analytics.deviceStatsEnabled = false;
		DontDestroyOnLoad(gameObject);
		if (TargetPlatform == Platforms.EditorBuild) {
			for (int i = 0; i < ApiObjects.Count; i++) {
				Destroy(ApiObjects[i].ApiObject);
			}	
		} else {
			bool HasFound = false;
			for (int i = 0; i < ApiObjects.Count; i++) {
				if (ApiObjects[i].ObjectPlatform != TargetPlatform) {
					Destroy(ApiObjects[i].ApiObject);
				} else {
					ApiObjects[i].ApiObject.transform.parent = transform;
					HasFound = true;
				}
			}
			if (!HasFound) {
				TargetPlatform = Platforms.EditorBuild;
			}
		}
	}
}
