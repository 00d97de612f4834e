using UnityEngine;

namespace DraneVan
{
	[AddComponentMenu("JalvaTixInternal/Button_Back_DataSettingsScreen")]
	public class Button_Back_DataSettingsScreen : PrivacyButtonBase
	{
		protected override void OnClick()
		{
			// This relies on JuicyPrivacyManager.Instance already existing when the button is pressed.
			JuicyPrivacyManager.Instance.OnClick_Back_DataSettingsScreen();
		}
	}
}
