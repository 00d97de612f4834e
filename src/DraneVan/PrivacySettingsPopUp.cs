/*
 * Shows or hides a privacy pop-up by switching its own GameObject on and off. Each open method
 * logs a tracking event and picks the welcome or data-settings screen before activating it.
 */
using Juicy;
using UnityEngine;

namespace DraneVan
{
	[DefaultExecutionOrder(-32000)]
	[AddComponentMenu("JalvaTixInternal/PrivacySettingsPopUp")]
	public class PrivacySettingsPopUp : MonoBehaviour
	{
		[SerializeField]
		private PrivacySettingsPopUp_ScreenController screenController;

		public void OpenOnWelcomeScreen()
		{
			JalvaTix.TrackEvent("privacy_show_welcome");
			this.screenController.SelectWelcomeScreen();
			this.SetActive(true);
		}

		public void OpenOnDataSettingsScreen()
		{
			JalvaTix.TrackEvent("privacy_show_settings");
			this.screenController.SelectDataSettingsScreen();
			this.SetActive(true);
		}

		public void Close()
		{
			this.SetActive(false);
		}

		/// <summary>
		/// The pop-up hides itself on Awake, so it stays closed until an Open method is called.
		/// </summary>
		private void Awake()
		{
			this.SetActive(false);
		}

		private void SetActive(bool active)
		{
			base.gameObject.SetActive(active);
		}
	}
}
