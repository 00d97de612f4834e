/*
 * Runs the ad lifecycle for banner, interstitial and rewarded ads on top of AdsManagerBase,
 * passing each request and ad event to the base class reporting hooks. InitializeAdsManager
 * records whether ads were removed. It then requests a banner and an interstitial only when they
 * were not, and requests a rewarded ad in every case. Each load handler makes a fresh GUID string,
 * and the later open, click and close handlers of that ad type report it, so one ad's events share
 * one id until the next load. When an interstitial or rewarded ad closes, a name-based Invoke
 * timer queues the next fetch; OnRemoveAds cancels any queued interstitial refetch.
 */
using DraneVan;
using Juicy;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/AdMobManager")]
    [DefaultExecutionOrder(-31899)]
    public class AdMobManager : AdsManagerBase
    {
        #region Configuration
        static float refetchPeriodAfterError          = 1f;
        /// <summary>
        /// Delay in seconds handed to Invoke by the refetch timer methods; both the interstitial
        /// and the rewarded close handlers use this value.
        /// </summary>
        static float refetchPeriodAfterClose          = 1f;
        #endregion Configuration

        #region AdsManagerBase overrides
        /// <summary>
        /// These are fixed answers: banners report as supported, while interstitial and rewarded
        /// report false whatever has loaded.
        /// </summary>
        override public bool BannerAvailable { get { return true; } } 
        override public bool InterstitialAvailable { get { return false; } }
        override public bool RewardedAvailable { get { return false; } }
        #endregion AdsManagerBase overrides

        #region Properties
        /// <summary>
        /// Read from JalvaTix.Settings on each access, so logs show the IDs in the settings object
        /// at that moment.
        /// </summary>
        AdMobIDs AdMobIDs { get { return JalvaTix.Settings.AdMobIDs; } }

        /// <summary>
        /// Set by InitializeAdsManager and OnRemoveAds; RefetchInterstitial checks it, so a timer
        /// queued before removal does nothing when it fires.
        /// </summary>
        private bool adsRemoved;

        private bool rewardedAdSuccess;
        #endregion Properties

        #region AdsManagerBase overrides
        #region Banner
        override public void ShowBanner() {
            base.ShowBanner();

        }

        override public void HideBanner() {
            base.HideBanner();

        }

        #endregion Banner

        #region Interstitial
        override public void ShowInterstitial() {
            base.ShowInterstitial();

        }

        #endregion Interstitial

        #region Rewarded
        override public void ShowRewarded() {
            base.ShowRewarded();

            // Cleared at each show so OnRewardedEnd reports false unless the reward is earned
            // (Rewarded_OnUserEarnedReward) before the ad closes.
            rewardedAdSuccess = false;

        }

        #endregion Rewarded
        #endregion AdsManagerBase overrides

        #region MediationTestSuite
        override public void ShowMediationTestSuite() {
            base.ShowMediationTestSuite();

            JalvaTixLog.Log("AdMobManager : ShowMediationTestSuite : adMobAppId = " + AdMobIDs.appID);
        }
        #endregion MediationTestSuite

        #region IAPCallbacksListener
        override public void OnRemoveAds() {
            base.OnRemoveAds();
            JalvaTixLog.Log("AdMobManager : OnRemoveAds");
            adsRemoved = true;
            // CancelInvoke finds the method by its name string, so this string must match
            // RefetchInterstitial exactly. The rewarded refetch timer is left running.
            CancelInvoke("RefetchInterstitial");
        }
        #endregion IAPCallbacksListener

        override public void InitializeAdsManager(bool adsRemoved) {
            base.InitializeAdsManager(adsRemoved);

            // The parameter shadows the field, so this. is needed for the flag to be kept.
            this.adsRemoved = adsRemoved;

            JalvaTixLog.Log("AdMobManager : Initialize : adMobAppId = " + AdMobIDs.appID);

            if (JalvaTix.Settings.UseMediationTestSuite) {
            }


            if (!adsRemoved) {
                JalvaTixLog.Log("AdMobManager : Start : banner_unitID = " + AdMobIDs.banner);
                // Banner creation is reported before the first banner request below.
                OnBannerCreated();
            }


            //if the ads have not been removed, fetch the next ads at the start
            if (!adsRemoved) {
                FetchBanner();
                FetchInterstitial();
            }
            // Rewarded ads are requested even when ads were removed; removal only gates banners
            // and interstitials.
            FetchRewarded();
        }

        #region Banner
        void FetchBanner() {
            OnBannerRequest();
        }

        /// <summary>
        /// Until the first load, events report "notSet" as their id.
        /// </summary>
        string bannerGUID = "notSet";

        void Banner_OnAdLoaded(object sender, EventArgs args) {
            bannerGUID = System.Guid.NewGuid().ToString();
        }

        void Banner_OnAdOpened(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Banner_OnAdOpened : bannerGUID = " + bannerGUID);
            // Opening a banner counts as a click, as does leaving the application, and both carry
            // the same GUID.
            OnBannerClick(bannerGUID);
        }

        void Banner_OnAdClosed(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Banner_OnAdClosed : bannerGUID = " + bannerGUID);
        }

        void Banner_OnAdLeavingApplication(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Banner_OnAdLeavingApplication : bannerGUID = " + bannerGUID);
            OnBannerClick(bannerGUID);
        }

        #endregion Banner

        #region Interstitial
        void FetchInterstitial() {
            // Lets a load handler measure the fetch time as Time.time minus this value; a fetch
            // started at 12.0 s and loaded at 14.5 s took 2.5 s.
            lastInterstitialFetchStartTime = Time.time;

            JalvaTixLog.Log("AdMobManager : FetchInterstitial : interstitial_unitID = " + AdMobIDs.interstitial);

            OnInterstitialRequest();
        }

        void DestroyInterstitial() {
        }

        void RefetchInterstitial() {
            if (adsRemoved) {
                return;
            }

            JalvaTixLog.Log("AdMobManager : RefetchInterstitial");

            FetchInterstitial();
        }

        string interstitialGUID = "notSet";

        void ResetInterstitialRefetchTimer(float refetchPeriod) {
            JalvaTixLog.Log("AdMobManager : ResetInterstitialRefetchTimer : refetchPeriod = " + refetchPeriod);

            // Cancelling first keeps at most one refetch queued. With a period of 1, a close at 30
            // s queues a single fetch at about 31 s.
            CancelInvoke("RefetchInterstitial");
            Invoke("RefetchInterstitial", refetchPeriod);
        }
        void Interstitial_OnAdLoaded(object sender, EventArgs args) {
            interstitialGUID = System.Guid.NewGuid().ToString();

            float currentFetchDuration = Time.time - lastInterstitialFetchStartTime;

        }

        void Interstitial_OnAdOpened(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Interstitial_OnAdOpened : interstitialGUID = " + interstitialGUID);
            OnInterstitialStart(interstitialGUID);


        }

        void Interstitial_OnAdClosed(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Interstitial_OnAdClosed : interstitialGUID = " + interstitialGUID);
            OnInterstitialEnd(interstitialGUID);
            ResetInterstitialRefetchTimer(refetchPeriodAfterClose);
        }

        void Interstitial_OnAdLeavingApplication(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Interstitial_OnAdLeavingApplication : interstitialGUID = " + interstitialGUID);
            OnInterstitialClick(interstitialGUID);
        }

        /// <summary>
        /// Static, so every instance of this class shares one start time.
        /// </summary>
        static float lastInterstitialFetchStartTime;
        #endregion Interstitial

        #region Rewarded
        void FetchRewarded() {
            lastRewardedFetchStartTime = Time.time;
            JalvaTixLog.Log("AdMobManager : FetchRewarded : rewardedAd_unitID = " + AdMobIDs.rewarded);

            OnRewardedRequest();
        }

        /// <summary>
        /// Unlike RefetchInterstitial, this has no adsRemoved check, which matches rewarded ads
        /// being fetched in every case.
        /// </summary>
        void RefetchRewarded() {
            JalvaTixLog.Log("AdMobManager : RefetchRewarded");
            FetchRewarded();
        }

        string rewardedGUID = "notSet";

        void ResetRewardedRefetchTimer(float refetchPeriod) {
            JalvaTixLog.Log("AdMobManager : ResetRewardedRefetchTimer : refetchPeriod = " + refetchPeriod);

            CancelInvoke("RefetchRewarded");
            Invoke("RefetchRewarded", refetchPeriod);
        }

        void Rewarded_OnAdLoaded(object sender, EventArgs args) {
            rewardedGUID = System.Guid.NewGuid().ToString();

            float currentFetchDuration = Time.time - lastRewardedFetchStartTime;

        }

        void Rewarded_OnAdOpening(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Rewarded_OnAdOpening : rewardedGUID = " + rewardedGUID);
            OnRewardedStart(rewardedGUID);
        }

        void Rewarded_OnAdStarted(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Rewarded_OnAdStarted : rewardedGUID = " + rewardedGUID);
        }

        void Rewarded_OnUserEarnedReward(object sender, EventArgs args) {
            // ShowRewarded clears this flag, and the close handler reads it.
            rewardedAdSuccess = true;
        }

        void Rewarded_OnAdClosed(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Rewarded_OnAdClosed : rewardedGUID = " + rewardedGUID);
            // Reports whether the reward was earned before the close, and then queues the next
            // rewarded fetch.
            OnRewardedEnd(rewardedAdSuccess, rewardedGUID);
            ResetRewardedRefetchTimer(refetchPeriodAfterClose);
        }

        void Rewarded_OnAdLeavingApplication(object sender, EventArgs args) {
            JalvaTixLog.Log("AdMobManager : Rewarded_OnAdLeavingApplication : rewardedGUID = " + rewardedGUID);
            OnRewardedClick(rewardedGUID);
        }

        static float lastRewardedFetchStartTime;
        #endregion Rewarded
    }
}
