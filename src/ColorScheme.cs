/*
 * Serializable holder for an array of materials, editable in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorScheme {

    public Material[] materialColors;

}
