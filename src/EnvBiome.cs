/*
 * Serializable holder for an array of island GameObjects, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class EnvBiome
{
    public GameObject[] islands;
}
