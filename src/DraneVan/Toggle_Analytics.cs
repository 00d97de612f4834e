/*
 * Analytics consent toggle. Each time it is enabled, it is checked when
 * JuicyPrivacyManager.AnalyticsEnabled is true and cleared when it is false.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/Toggle_Analytics")]
    public class Toggle_Analytics : PrivacyToggleBase
    {

        #region PrivacyToggleBase
        protected override bool MustCheckOnEnable { get { return JuicyPrivacyManager.AnalyticsEnabled; } }


        protected override void OnToggle(bool isChecked) {

        }
		#endregion PrivacyToggleBase

	}

}
