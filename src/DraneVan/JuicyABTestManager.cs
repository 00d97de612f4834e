/*
 * Holds the A/B test cohort as a single scene instance and exposes it through static accessors.
 * Each SetCohort call applies the cohort's ad-timing values to the shared JalvaTix ad settings,
 * then notifies onCohortSet listeners. Awake claims the singleton, and Start hands the instance to
 * an optional serialized sub-manager through Plug. Cohort-dependent reads return defaults until a
 * cohort arrives.
 */
using System;
using UnityEngine;
using Juicy;

namespace DraneVan
{
	/// <summary>
	/// The very negative execution order makes this Awake run ahead of default-order scripts, so
	/// Instance is set before they look it up.
	/// </summary>
	[DefaultExecutionOrder(-31900),AddComponentMenu("JalvaTixInternal/JuicyABTestManager")]
	public class JuicyABTestManager : MonoBehaviour
	{
		/// <summary>
		/// Static so listeners can subscribe before any instance exists; it is invoked only after
		/// the cohort's settings have been applied.
		/// </summary>
		public static System.Action<Cohort> onCohortSet;
		private static JuicyABTestManager instance;
		[SerializeField] private ABTestManagerBase subManager;

		private Cohort cohort;

		public static JuicyABTestManager Instance
		{
			get
			{
				return instance;
			}
		}

		public static string CohortVariantID_ParameterName
		{
			get
			{
				return "ABTestVariantID";
			}
		}

		public static long CohortVariantID
		{
			get
			{
				// Returns 0 both before Awake has run and before any cohort is set.
				if (instance == null || instance.cohort == null)
				{
					return 0L;
				}
				return instance.cohort.variantID;
			}
		}

		public static bool IsCohortSet
		{
			get
			{
				if (instance == null)
				{
					return false;
				}
				return instance.cohort != null;
			}
		}

	    public Cohort Cohort
	    {
	        get { return cohort; }
	    }

        public void SetCohort(Cohort cohort)
        {
            // cohort must be non-null, because ToString here and the TryGet calls later
            // dereference it.
            JalvaTixLog.Log("JuicyABTestManager : this = " + this + " : SetCohort : " + cohort.ToString());
            this.cohort = cohort;
            OnCohortSet(cohort);
        }

	    private void Awake()
		{
			// The first instance to wake wins; any later copy destroys its whole GameObject, not
			// just this component.
			if (instance != null)
			{
				if (instance != this)
				{
					GameObject.Destroy(gameObject);
				}
			}
			else
			{
				instance = this;
				CreateFirebaseRemoteConfig();
			}
		}

		private void Start()
		{
			SetSubManager(subManager);
		}

		private void CreateFirebaseRemoteConfig()
		{
		}

		private void SetSubManager(ABTestManagerBase subManager)
		{
			// A missing sub-manager is skipped silently.
			if (subManager != null)
			{
				subManager.Plug(this);
			}
		}

		private void OnCohortSet(Cohort cohort)
		{
			JalvaTixLog.Log("JuicyABTestManager : OnCohortSet : cohort = " + cohort);
            // Settings go first so that onCohortSet listeners already see the cohort's ad values.
            SetCohortedJalvaTixSettings(cohort);
            if (onCohortSet != null)
			{
				onCohortSet(cohort);
			}
		}

        private void SetCohortedJalvaTixSettings(Cohort cohort)
		{
			JalvaTixSettings jalvaTixSettings = JalvaTix.Settings;
			AdsAdvancedSettings adsAdvancedSettings = jalvaTixSettings.AdsAdvancedSettings;

			// Each key overrides its field only if the cohort provides it; for example, a cohort
			// carrying just interstitialPeriod = 3 changes that one field and leaves the nine
			// other handled fields as they were.
			float delayBetweenInterstitial;
			if (cohort.TryGetFloat("delayBetweenInterstitial", out delayBetweenInterstitial))
			{
				adsAdvancedSettings.delayBetweenInterstitial = delayBetweenInterstitial;
			}

			bool interstitialAtLaunch;
			if (cohort.TryGetBool("interstitialAtLaunch", out interstitialAtLaunch))
			{
				adsAdvancedSettings.interstitialAtLaunch = interstitialAtLaunch;
			}

			bool interstitialOnResume;
			if (cohort.TryGetBool("interstitialOnResume", out interstitialOnResume))
			{
				adsAdvancedSettings.interstitialOnResume = interstitialOnResume;
			}

			int interstitialPeriod;
			if (cohort.TryGetInt("interstitialPeriod", out interstitialPeriod))
			{
				adsAdvancedSettings.interstitialPeriod = interstitialPeriod;
			}

			float launchInterstitialDelay;
			if (cohort.TryGetFloat("launchInterstitialDelay", out launchInterstitialDelay))
			{
				adsAdvancedSettings.launchInterstitialDelay = launchInterstitialDelay;
			}

			float interstitialAtLaunchTimeOut;
			if (cohort.TryGetFloat("interstitialAtLaunchTimeOut", out interstitialAtLaunchTimeOut))
			{
				adsAdvancedSettings.interstitialAtLaunchTimeOut = interstitialAtLaunchTimeOut;
			}

			float launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch;
			if (cohort.TryGetFloat("launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch", out launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch))
			{
				adsAdvancedSettings.launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch = launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch;
			}

			float resumeInterstitialDelay;
			if (cohort.TryGetFloat("resumeInterstitialDelay", out resumeInterstitialDelay))
			{
				adsAdvancedSettings.resumeInterstitialDelay = resumeInterstitialDelay;
			}

			float interstitialOnResumeTimeOut;
			if (cohort.TryGetFloat("interstitialOnResumeTimeOut", out interstitialOnResumeTimeOut))
			{
				adsAdvancedSettings.interstitialOnResumeTimeOut = interstitialOnResumeTimeOut;
			}

			float resumeInterstitialMinDelay;
			if (cohort.TryGetFloat("resumeInterstitialMinDelay", out resumeInterstitialMinDelay))
			{
				adsAdvancedSettings.resumeInterstitialMinDelay = resumeInterstitialMinDelay;
			}

			// Writes the edited settings back through the AdsAdvancedSettings setter once, after
			// all overrides.
			jalvaTixSettings.AdsAdvancedSettings = adsAdvancedSettings;
		}
	}
}
