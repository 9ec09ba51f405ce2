/*
 * Serializable pair linking an ApiSelektorScr.Platforms value to a GameObject, editable in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class PlatformAndObjectBuilder
{
    public ApiSelektorScr.Platforms ObjectPlatform;
    public GameObject ApiObject;
}
