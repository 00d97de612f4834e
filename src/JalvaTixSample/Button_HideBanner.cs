/*
 * Button whose click asks JalvaTix to hide the banner ad, with the click wiring inherited from
 * ButtonBase.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_HideBanner))]
    public class Button_HideBanner : ButtonBase
    {

        protected override void OnClick()
        {
            JalvaTix.HideBanner();
        }

    }

}
