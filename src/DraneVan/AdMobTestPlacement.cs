/*
 * Serializable pairing of a named test placement with its AdMob placement settings.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


namespace DraneVan
{
    [Serializable]
    public class AdMobTestPlacement
    {
        public string placementName = "test placement";
        public AdMobPlacementSettings placementSettings;

        public AdMobTestPlacement(string placementName, AdMobPlacementSettings placementSettings)
        {
            // The constructor replaces the default name, even with null.
            this.placementName = placementName;
            this.placementSettings = placementSettings;
        }
    }
}
