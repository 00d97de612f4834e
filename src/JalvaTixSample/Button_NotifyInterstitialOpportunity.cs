/*
 * Button that, on click, notifies JalvaTix of an interstitial opportunity; ButtonBase hooks the
 * click up.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_NotifyInterstitialOpportunity))]
    public class Button_NotifyInterstitialOpportunity : ButtonBase
    {

        protected override void OnClick()
        {
            JalvaTix.NotifyInterstitialOpportunity();
        }

    }

}
