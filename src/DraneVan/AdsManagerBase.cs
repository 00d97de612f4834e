/*
 * Defines the abstract ad component: a subclass supplies the three availability flags, may
 * override the virtual show and hide calls, and calls the protected On* hooks as its ads load,
 * start, end and are clicked. The only state is the pending rewarded callback.
 * ShowRewarded(callback) stores it and then calls the overridable ShowRewarded(). OnRewardedEnd
 * hands the callback its result and clears it. Start calls InitializeAdsManager with false, so a
 * subclass override of it runs when the component starts.
 */
using System;
using UnityEngine;

namespace DraneVan
{
	/// <summary>
	/// Base of the ads managers. The base methods only write to the log; a subclass shows the ads
	/// and reports their life with the On* methods.
	/// </summary>
	[AddComponentMenu("JalvaTixInternal/AdsManagerBase")]
	public abstract class AdsManagerBase : MonoBehaviour
	{
		/// <summary>
		/// Only one callback is held. A second ShowRewarded(callback) before the first ad ends
		/// replaces it, and the earlier caller is not called.
		/// </summary>
		private Action<bool> rewardedCallback;

		public abstract bool BannerAvailable { get; }

		public abstract bool InterstitialAvailable { get; }

		public abstract bool RewardedAvailable { get; }

		/// <summary>
		/// Nothing can be bought here, so ads are never removed at start.
		/// </summary>
		private void Start()
		{
			InitializeAdsManager(false);
		}

		public virtual void InitializeAdsManager(bool adsRemoved)
		{
			JalvaTixLog.Log("AdsManagerBase : InitializeAdsManager : adsRemoved = " + adsRemoved);
		}

		public virtual void ShowBanner()
		{
			JalvaTixLog.Log("AdsManagerBase : ShowBanner");
		}

		public virtual void HideBanner()
		{
			JalvaTixLog.Log("AdsManagerBase : HideBanner");
		}

		public virtual void ShowInterstitial()
		{
			JalvaTixLog.Log("AdsManagerBase : ShowInterstitial");
		}

		/// <summary>
		/// The callback gets the result that OnRewardedEnd reports.
		/// </summary>
		public void ShowRewarded(Action<bool> callback)
		{
			// The callback is stored before the show call, so a subclass that reports
			// OnRewardedEnd synchronously inside ShowRewarded() still reaches it.
			rewardedCallback = callback;
			ShowRewarded();
		}

		public virtual void ShowRewarded()
		{
			JalvaTixLog.Log("AdsManagerBase : ShowRewarded");
		}

		public virtual void ShowMediationTestSuite()
		{
			JalvaTixLog.Log("AdsManagerBase : ShowMediationTestSuite");
		}

		public virtual void OnRemoveAds()
		{
			JalvaTixLog.Log("AdsManagerBase : OnRemoveAds");
		}

		protected void OnBannerCreated()
		{
			JalvaTixLog.Log("AdsManagerBase : OnBannerCreated");
		}

		protected void OnBannerRequest()
		{
			JalvaTixLog.Log("AdsManagerBase : OnBannerRequest");
		}

		protected void OnBannerClick(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnBannerClick : guid = " + guid);
		}

		protected void OnInterstitialRequest()
		{
			JalvaTixLog.Log("AdsManagerBase : OnInterstitialRequest");
		}

		protected void OnInterstitialStart(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnInterstitialStart : guid = " + guid);
		}

		protected void OnInterstitialEnd(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnInterstitialEnd : guid = " + guid);
		}

		protected void OnInterstitialClick(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnInterstitialClick : guid = " + guid);
		}

		protected void OnRewardedRequest()
		{
			JalvaTixLog.Log("AdsManagerBase : OnRewardedRequest");
		}

		protected void OnRewardedStart(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnRewardedStart : guid = " + guid);
		}

		protected void OnRewardedEnd(bool success, string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnRewardedEnd : success = " + success + " | guid = " + guid);
			// The field is cleared before the call, so a stored callback fires at most once. A
			// callback that starts another rewarded ad keeps the new callback it stores.
			Action<bool> callback = rewardedCallback;
			rewardedCallback = null;
			if (callback != null)
			{
				callback(success);
			}
		}

		protected void OnRewardedClick(string guid)
		{
			JalvaTixLog.Log("AdsManagerBase : OnRewardedClick : guid = " + guid);
		}
	}
}
