/*
 * Switches the privacy pop-up between its welcome and data-settings screens by toggling their
 * GameObjects. One screen is turned off before the other is turned on, leaving just the chosen one
 * active.
 */
using UnityEngine;

namespace DraneVan
{
	/// <summary>
	/// Shows one of the privacy pop-up's two screens.
	/// </summary>
	[AddComponentMenu("JalvaTixInternal/PrivacySettingsPopUp_ScreenController")]
	public class PrivacySettingsPopUp_ScreenController : MonoBehaviour
	{
		[SerializeField]
		private GameObject welcomeScreen;

		[SerializeField]
		private GameObject dataSettingsScreen;

		public void SelectWelcomeScreen()
		{
			this.dataSettingsScreen.SetActive(false);
			this.welcomeScreen.SetActive(true);
		}

		public void SelectDataSettingsScreen()
		{
			this.welcomeScreen.SetActive(false);
			this.dataSettingsScreen.SetActive(true);
		}
	}
}
