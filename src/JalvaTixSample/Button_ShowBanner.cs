/*
 * Button whose click asks JalvaTix to show the banner ad, wired through ButtonBase.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_ShowBanner))]
    public class Button_ShowBanner : ButtonBase
    {

        protected override void OnClick()
        {
            JalvaTix.ShowBanner();
        }

    }

}
