/*
 * Serializable group of three values: color count, patch count and patch size.
 */
using System;

[Serializable]
public class PatchSizeNumber
{
    public int numberOfColor;
    public int patchCount;
    public float patchSize;
}
