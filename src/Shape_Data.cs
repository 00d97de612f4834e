using System;
using UnityEngine;

/// <summary>
/// relatedBool holds the unlocked state that the shape list reads.
/// </summary>
[Serializable]
public class Shape_Data
{
    public Variable_Bool relatedBool;
    public Sprite skinSprite;
    public Sprite skinSpriteLocked;
    public Mesh relatedMesh;
}
