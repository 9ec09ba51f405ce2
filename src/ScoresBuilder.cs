using System;
using UnityEngine;

// Script for Number / Time tracking GUI text...

[Serializable]
public class ScoresBuilder {
    public GameObject TextObject;
    public TextMesh Texters;

    public string TextFill;
    public float ValueHolder;
}
