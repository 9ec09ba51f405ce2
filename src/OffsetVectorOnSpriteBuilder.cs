/*
 * Copy constructor that either copies an entry or mirrors it: inverted copies negate x and replace
 * every "L" in the name with "R", so "RunL" with (2,1,0) becomes "RunR" with (-2,1,0).
 */
using System;
using UnityEngine;

[Serializable]
public class OffsetVectorOnSpriteBuilder
{
    public string SpriteName;
    public Vector3 OffsetForSprite;

    public OffsetVectorOnSpriteBuilder(OffsetVectorOnSpriteBuilder Base, bool Inverted)
    {
        if (Inverted)
        {
            OffsetForSprite = new Vector3(-Base.OffsetForSprite.x, Base.OffsetForSprite.y,Base.OffsetForSprite.z);
            SpriteName = Base.SpriteName.Replace("L", "R");
        }
        else
        {
            OffsetForSprite = Base.OffsetForSprite;
            SpriteName = Base.SpriteName;
        }
    }
}
