/*
 * Handles the OK button on the data settings screen by passing the click to the shared
 * JuicyPrivacyManager instance.
 */
using UnityEngine;

namespace DraneVan
{

    [AddComponentMenu("JalvaTixInternal/Button_OK_DataSettingsScreen")]
    public class Button_OK_DataSettingsScreen : PrivacyButtonBase
    {

		#region PrivacyButtonBase
		protected override void OnClick() {
            JuicyPrivacyManager.Instance.OnClick_OK_DataSettingsScreen();
        }
        #endregion PrivacyButtonBase

	}

}
