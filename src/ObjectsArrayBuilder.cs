/*
 * Serializable inspector entry grouping an array of GameObjects under a name.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectsArrayBuilder
{
    public string Name;
    public GameObject[] Objects;
}
