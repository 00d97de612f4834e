/*
 * Serializable group of interstitial ad options: flags for showing one at launch or on resume,
 * plus the gap, period, delays and timeouts used in each case.
 */
using System;

namespace DraneVan
{
	[Serializable]
	public class AdsAdvancedSettings
	{
		public bool interstitialAtLaunch = false;

		public bool interstitialOnResume = false;

		public float delayBetweenInterstitial = 30f;

		public int interstitialPeriod = 3;

		public float launchInterstitialDelay = 3f;

		public float interstitialAtLaunchTimeOut = 10f;

		public float launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch = 2f;

		public float resumeInterstitialDelay = 1f;

		public float interstitialOnResumeTimeOut = 10f;

		public float resumeInterstitialMinDelay = 30f;
	}
}
