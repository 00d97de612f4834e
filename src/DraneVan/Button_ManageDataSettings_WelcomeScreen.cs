/*
 * Welcome-screen privacy button whose click is forwarded to the JuicyPrivacyManager singleton's
 * manage-data-settings handler.
 */
using UnityEngine;


namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/Button_ManageDataSettings_WelcomeScreen")]
    public class Button_ManageDataSettings_WelcomeScreen : PrivacyButtonBase
    {
        protected override void OnClick()
        {
            JuicyPrivacyManager.Instance.OnClick_ManageDataSettings_WelcomeScreen();
        }
    }
}
