/*
 * A settings asset whose public fields hold the serialized data and whose read-only properties
 * expose that data to the SDK. AdMobIDs first chooses between the regular placements and a named
 * test placement, then picks the Android or iOS IDs for the running platform. JalvaTix reads
 * AdsAdvancedSettings for its interstitial pacing.
 */
using System.Collections.Generic;

using UnityEngine;

namespace DraneVan
{

    /// <summary>
    /// The SDK's settings asset: ad placements, debug switches and ad pacing.
    /// </summary>
    public class JalvaTixSettings : ScriptableObject
    {

        public AdMobPlacementSettings adMobPlacementSettings = new AdMobPlacementSettings(new AdMobIDs("", "", "", ""), new AdMobIDs("", "", "", ""));
        public List<AdMobTestPlacement> adMobTestPlacements = new List<AdMobTestPlacement>();
        public bool useAdMobTestPlacements;
        public string nameOfTestPlacementToUse;
        public bool debugFirebaseRemoteConfig;
        public bool useMediationTestSuite;
        public AdsAdvancedSettings adsAdvancedSettings = new AdsAdvancedSettings();

        /// <summary>
        /// The IDs of the running platform, from the test placement named NameOfTestPlacementToUse
        /// when UseAdMobTestPlacements is on.
        /// </summary>
        public AdMobIDs AdMobIDs
        {
            get
            {
                AdMobPlacementSettings placementSettings = adMobPlacementSettings;
                if (useAdMobTestPlacements)
                {
                    // Find returns the first entry whose name matches, so duplicate names resolve
                    // to the earliest one. A null name matches only an entry whose name is also
                    // null.
                    AdMobTestPlacement testPlacement = adMobTestPlacements.Find(placement => placement.placementName == nameOfTestPlacementToUse);
                    if (testPlacement != null)
                    {
                        placementSettings = testPlacement.placementSettings;
                    }
                    else
                    {
                        // The regular placements are then used, so a name with no match runs on
                        // the regular IDs after this warning.
                        JalvaTixLog.LogWarning("JalvaTixSettings : AdMobIDs : no test placement named " + nameOfTestPlacementToUse);
                    }
                }

                // Every platform other than Android, including the editor, gets the iOS IDs.
                return Application.platform == RuntimePlatform.Android ? placementSettings.android : placementSettings.ios;
            }
        }

        public bool UseAdMobTestPlacements
        {
            get { return useAdMobTestPlacements; }
        }

        public string NameOfTestPlacementToUse
        {
            get { return nameOfTestPlacementToUse; }
        }

        public bool DebugFirebaseRemoteConfig
        {
            get { return debugFirebaseRemoteConfig; }
        }

        public bool UseMediationTestSuite
        {
            get { return useMediationTestSuite; }
        }

        public AdsAdvancedSettings AdsAdvancedSettings
        {
            get { return adsAdvancedSettings; }
            set { adsAdvancedSettings = value; }
        }

    }

}
