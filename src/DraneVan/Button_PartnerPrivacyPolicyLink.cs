/*
 * Privacy-screen button that opens a fixed URL when clicked and, at start, copies that URL into an
 * optional Text label.
 */
using UnityEngine;
using UnityEngine.UI;
using Logger = UnityEngine.Logger;


namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/Button_PartnerPrivacyPolicyLink")]
    [ExecuteInEditMode]
    public class Button_PartnerPrivacyPolicyLink : PrivacyButtonBase
    {
        public string url;
        public Text textComponent;

        protected override void OnClick()
        {
            Application.OpenURL(url);
        }

        /// <summary>
        /// ExecuteInEditMode makes Start run in the editor as well, so the label shows the URL
        /// outside Play mode.
        /// </summary>
        private void Start()
        {
            UpdateText();
        }

        private void UpdateText()
        {
            if (textComponent == null)
            {
                return;
            }

            textComponent.text = url;
        }
    }
}
