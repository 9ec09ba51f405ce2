/*
 * Serializable inspector entry holding a GameObject with two associated strings.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectsAndPrefList
{
    public string ObjectToEnableName;
    public string ObjectPrefToCheck;
    public GameObject ObjectToEnable;
}
