/*
 * Ads consent toggle. Each time it is enabled, it is checked when JuicyPrivacyManager.AdsEnabled
 * is true and cleared when it is false.
 */
using UnityEngine;


namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/Toggle_Ads")]
    public class Toggle_Ads : PrivacyToggleBase
    {

        #region PrivacyToggleBase
        protected override bool MustCheckOnEnable { get { return JuicyPrivacyManager.AdsEnabled; } }


        protected override void OnToggle(bool isChecked) {

        }
        #endregion PrivacyToggleBase

    }

}
