/*
 * Keeps SDK-wide state in static fields: the settings asset, the time of the last game start and
 * the interstitial pacing counters. The best score and games count are kept in PlayerPrefs. Each
 * ad call looks up the scene's AdsManagerBase anew, and each analytics call finds all
 * AnalyticsManagerBase components, so managers added or removed at run time are picked up. Calls
 * made while no manager exists reach none. NotifyGameEnd measures the duration from the latest
 * NotifyGameStart. Purchases restored through StoreStandIn are reported one product at a time to
 * the analytics managers.
 */
using System;
using System.Collections.Generic;
using DraneVan;
using UnityEngine;

namespace Juicy
{
    /// <summary>
    /// The SDK's entry point. It hands the game's calls on to the ads manager and to the analytics
    /// managers that the scene holds, the latter only while analytics consent is on.
    /// </summary>
    public static class JalvaTix
    {
        const string BestScoreKey = "JalvaTix_BestScore";
        const string GamesCountKey = "JalvaTix_GamesCount";

        static JalvaTixSettings settings;

        /// <summary>
        /// This is zero until NotifyGameStart runs, so an end without a start reports the seconds
        /// since startup as the game's duration.
        /// </summary>
        static float gameStartTime;

        static int interstitialOpportunitiesSinceLast;
        static float lastInterstitialTime;

        public static JalvaTixSettings Settings
        {
            get
            {
                // Without an assigned asset, a new instance holding only field defaults is created
                // once and reused, so later reads see any changes made to it.
                if (settings == null)
                {
                    settings = ScriptableObject.CreateInstance<JalvaTixSettings>();
                }
                return settings;
            }
            set { settings = value; }
        }

        public static int BestScore
        {
            get { return PlayerPrefs.GetInt(BestScoreKey, 0); }
        }

        /// <summary>
        /// The store stand-in answers on the store platforms.
        /// </summary>
        public static bool RestorePurchasesSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        static AdsManagerBase AdsManager
        {
            // The search runs on every call. FindObjectOfType skips inactive GameObjects, so a
            // manager on an inactive object counts as absent.
            get { return UnityEngine.Object.FindObjectOfType<AdsManagerBase>(); }
        }

        static AnalyticsManagerBase[] AnalyticsManagers
        {
            get
            {
                // Consent is read from PlayerPrefs on each call, so a change to it takes effect at
                // the next call.
                if (!JuicyPrivacyManager.AnalyticsEnabled)
                {
                    return new AnalyticsManagerBase[0];
                }
                return UnityEngine.Object.FindObjectsOfType<AnalyticsManagerBase>();
            }
        }

        public static void NotifyGameStart(int level)
        {
            gameStartTime = Time.time;
            foreach (AnalyticsManagerBase analyticsManager in AnalyticsManagers)
            {
                analyticsManager.NotifyGameStart(level);
            }
        }

        public static void NotifyGameEnd(int score, bool success, int level)
        {
            float gameDurationInSeconds = Time.time - gameStartTime;
            // The game is counted before the managers are told, so the first finished game reports
            // gamesCount 1.
            int gamesCount = PlayerPrefs.GetInt(GamesCountKey, 0) + 1;
            PlayerPrefs.SetInt(GamesCountKey, gamesCount);
            // Only a strictly higher score is stored. With nothing stored the best reads 0, so a
            // score of 0 or less is never saved.
            if (score > BestScore)
            {
                PlayerPrefs.SetInt(BestScoreKey, score);
            }
            PlayerPrefs.Save();

            foreach (AnalyticsManagerBase analyticsManager in AnalyticsManagers)
            {
                analyticsManager.NotifyGameEnd(score, success, level, gameDurationInSeconds, gamesCount);
            }
        }

        public static void TrackEvent(string eventName, params EventProperty[] eventProperties)
        {
            foreach (AnalyticsManagerBase analyticsManager in AnalyticsManagers)
            {
                analyticsManager.SendEvent(eventName, eventProperties);
            }
        }

        /// <summary>
        /// Shows an interstitial once interstitialPeriod opportunities and delayBetweenInterstitial
        /// seconds have passed since the last one (or since the start), if the ads manager has one.
        /// </summary>
        public static void NotifyInterstitialOpportunity()
        {
            AdsAdvancedSettings adsAdvancedSettings = Settings.AdsAdvancedSettings;
            // The opportunity is counted before the checks, so opportunities turned down for time
            // or for a missing ad still count toward the period.
            interstitialOpportunitiesSinceLast++;
            float secondsSinceLast = Time.time - lastInterstitialTime;
            JalvaTixLog.Log("JalvaTix : NotifyInterstitialOpportunity : opportunities = " + interstitialOpportunitiesSinceLast + "/" + adsAdvancedSettings.interstitialPeriod + " | seconds since last = " + secondsSinceLast + "/" + adsAdvancedSettings.delayBetweenInterstitial);

            // Example with interstitialPeriod 3 and delayBetweenInterstitial 30. A third
            // opportunity at 40 s passes both checks (3 ≥ 3, 40 ≥ 30). At 20 s it returns here
            // with the count left at 3, and the fourth call passes once 30 s have gone by.
            if (interstitialOpportunitiesSinceLast < adsAdvancedSettings.interstitialPeriod || secondsSinceLast < adsAdvancedSettings.delayBetweenInterstitial)
            {
                return;
            }

            AdsManagerBase adsManager = AdsManager;
            if (adsManager == null || !adsManager.InterstitialAvailable)
            {
                JalvaTixLog.Log("JalvaTix : NotifyInterstitialOpportunity : no interstitial available");
                return;
            }

            // The counters reset only when an ad is shown. Otherwise the next opportunity that
            // passes the checks tries again.
            interstitialOpportunitiesSinceLast = 0;
            lastInterstitialTime = Time.time;
            adsManager.ShowInterstitial();
        }

        public static void NotifyRewardedOpportunity(Action<bool> callback)
        {
            AdsManagerBase adsManager = AdsManager;
            // This only reports availability; no ad is shown here.
            bool available = adsManager != null && adsManager.RewardedAvailable;
            JalvaTixLog.Log("JalvaTix : NotifyRewardedOpportunity : available = " + available);
            if (callback != null)
            {
                callback(available);
            }
        }

        /// <summary>
        /// The callback gets whether the reward was earned; false at once when no rewarded ad is
        /// available.
        /// </summary>
        public static void ShowRewarded(Action<bool> callback)
        {
            AdsManagerBase adsManager = AdsManager;
            if (adsManager == null || !adsManager.RewardedAvailable)
            {
                JalvaTixLog.Log("JalvaTix : ShowRewarded : no rewarded ad available");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            // The result reaches the callback later, through the manager's OnRewardedEnd.
            adsManager.ShowRewarded(callback);
        }

        public static void ShowBanner()
        {
            AdsManagerBase adsManager = AdsManager;
            if (adsManager != null)
            {
                adsManager.ShowBanner();
            }
        }

        public static void HideBanner()
        {
            AdsManagerBase adsManager = AdsManager;
            if (adsManager != null)
            {
                adsManager.HideBanner();
            }
        }

        public static void ShowMediationTestSuite()
        {
            AdsManagerBase adsManager = AdsManager;
            if (adsManager != null)
            {
                adsManager.ShowMediationTestSuite();
            }
        }

        public static void RestorePurchases()
        {
            JalvaTixLog.Log("JalvaTix : RestorePurchases");
            StoreStandIn.RestorePurchases(OnPurchasesRestored);
        }

        static void OnPurchasesRestored(List<ProductSummary> products)
        {
            JalvaTixLog.Log("JalvaTix : OnPurchasesRestored : products = " + products.Count);
            // Each product goes to every analytics manager, which are looked up again for each
            // product. With analytics consent off, nothing is sent.
            foreach (ProductSummary product in products)
            {
                foreach (AnalyticsManagerBase analyticsManager in AnalyticsManagers)
                {
                    analyticsManager.NotifyProductDelivery(product);
                }
            }
        }
    }
}
