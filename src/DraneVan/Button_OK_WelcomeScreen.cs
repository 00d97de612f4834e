/*
 * Privacy button whose click handler tells the JuicyPrivacyManager instance that the welcome
 * screen's OK was pressed.
 */
using UnityEngine;

namespace DraneVan
{

    [AddComponentMenu(InternalCategory.JalvaTixInternal + "/" + nameof(Button_OK_WelcomeScreen))]
    public class Button_OK_WelcomeScreen : PrivacyButtonBase
    {

        protected override void OnClick()
        {
            JuicyPrivacyManager.Instance.OnClick_OK_WelcomeScreen();
        }

    }

}
