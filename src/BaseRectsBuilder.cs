/*
 * Serializable wrapper that holds a single Rect value, IndiRects.
 */
using System;
using UnityEngine;
[Serializable]
public class BaseRectsBuilder
{
    public Rect IndiRects;
}
