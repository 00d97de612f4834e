/*
 * Serializable settings pairing a base level with counts for three colors.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyGroup
{
    public int baseLevel;
    public int numberOfColor0;
    public int numberOfColor1;
    public int numberOfColor2;
}
