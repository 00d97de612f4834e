using UnityEngine;

/// <summary>
/// Serializable so these look settings can be set per biome in the inspector.
/// </summary>
[System.Serializable]
public class WeatherBiome
{
    //the holder for all the needed parameters to create diff biome
    public Color skyBoxColor;
    public Material waterMat;
    public Color fogColor, cloudColor;
}
