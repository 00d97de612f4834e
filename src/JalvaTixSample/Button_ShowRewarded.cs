/*
 * Button that asks JalvaTix to show a rewarded ad and only logs the success flag passed back to
 * its callback.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{
    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_ShowRewarded))]
    public class Button_ShowRewarded : ButtonBase
    {

        protected override void OnClick()
        {
            JalvaTix.ShowRewarded(OnRewardedEnd);
        }

        void OnRewardedEnd(bool success)
        {
            Debug.Log($"{nameof(Button_ShowRewarded)} : {nameof(OnRewardedEnd)} : {nameof(success)} = {success}");
        }

    }

}
