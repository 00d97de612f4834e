/*
 * Serializable data holders for AdMob identifiers. AdMobPlacementSettings pairs one AdMobIDs set
 * for iOS with one for Android, and each AdMobIDs carries an app ID plus unit IDs for banner,
 * interstitial and rewarded ads.
 */
using System;

using UnityEngine;

namespace DraneVan
{

    [Serializable]
    public class AdMobPlacementSettings
    {

        public AdMobIDs ios;
        public AdMobIDs android;

        public AdMobPlacementSettings(AdMobIDs ios, AdMobIDs android)
        {
            this.ios = ios;
            this.android = android;
        }

    }

    [Serializable]
    public class AdMobIDs
    {

        public string appID;
        public string banner;
        public string interstitial;
        public string rewarded;

        public AdMobIDs(string appID, string banner, string interstitial, string rewarded)
        {
            this.appID = appID;
            this.banner = banner;
            this.interstitial = interstitial;
            this.rewarded = rewarded;
        }

    }

}
