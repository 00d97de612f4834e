using UnityEngine;

namespace DraneVan
{
	/// <summary>
	/// Holds the player's ads and analytics consent, kept in PlayerPrefs, and answers the privacy
	/// pop-up's buttons. Both consents read as on until the player chooses.
	/// </summary>
	[AddComponentMenu("JalvaTixInternal/JuicyPrivacyManager")]
	public class JuicyPrivacyManager : MonoBehaviour
	{
		private const string AdsEnabledKey = "JuicyPrivacyManager_AdsEnabled";
		private const string AnalyticsEnabledKey = "JuicyPrivacyManager_AnalyticsEnabled";

		[SerializeField]
		private PrivacySettingsPopUp popUp;

		[SerializeField]
		private Toggle_Ads adsToggle;

		[SerializeField]
		private Toggle_Analytics analyticsToggle;

		public static JuicyPrivacyManager Instance { get; private set; }

		public static bool AdsEnabled
		{
			get { return PlayerPrefs.GetInt(AdsEnabledKey, 1) == 1; }
		}

		public static bool AnalyticsEnabled
		{
			get { return PlayerPrefs.GetInt(AnalyticsEnabledKey, 1) == 1; }
		}

		private static bool IsConsentStored
		{
			get { return PlayerPrefs.HasKey(AdsEnabledKey) && PlayerPrefs.HasKey(AnalyticsEnabledKey); }
		}

		public void OnClick_OK_WelcomeScreen()
		{
			StoreConsent(true, true);
			this.popUp.Close();
		}

		public void OnClick_ManageDataSettings_WelcomeScreen()
		{
			this.popUp.OpenOnDataSettingsScreen();
		}

		public void OnClick_OK_DataSettingsScreen()
		{
			StoreConsent(this.adsToggle.IsOn, this.analyticsToggle.IsOn);
			this.popUp.Close();
		}

		public void OnClick_Back_DataSettingsScreen()
		{
			this.popUp.OpenOnWelcomeScreen();
		}

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// At the first start no consent is stored yet, so the pop-up asks for it.
		/// </summary>
		private void Start()
		{
			if (!IsConsentStored)
			{
				this.popUp.OpenOnWelcomeScreen();
			}
		}

		private static void StoreConsent(bool adsEnabled, bool analyticsEnabled)
		{
			JalvaTixLog.Log("JuicyPrivacyManager : StoreConsent : adsEnabled = " + adsEnabled + " | analyticsEnabled = " + analyticsEnabled);
			PlayerPrefs.SetInt(AdsEnabledKey, adsEnabled ? 1 : 0);
			PlayerPrefs.SetInt(AnalyticsEnabledKey, analyticsEnabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
