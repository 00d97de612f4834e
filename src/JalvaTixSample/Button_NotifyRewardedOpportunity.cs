/*
 * Button that asks JalvaTix about a rewarded opportunity and then enables or disables a separate
 * show-rewarded button from the callback's answer.
 */
using Juicy;

using UnityEngine;
using UnityEngine.UI;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_NotifyRewardedOpportunity))]
    public class Button_NotifyRewardedOpportunity : ButtonBase
    {

        public Button showRewardedButton;

        protected override void OnClick()
        {
            JalvaTix.NotifyRewardedOpportunity(OnRewardedCanBeCalled);
        }

        void Start()
        {
            // Starts disabled so the rewarded button can't be pressed before any callback has
            // allowed it.
            showRewardedButton.interactable = false;
        }

        void OnRewardedCanBeCalled(bool canBeCalled)
        {
            Debug.Log($"{nameof(Button_NotifyRewardedOpportunity)} : {nameof(OnRewardedCanBeCalled)} : {nameof(canBeCalled)} = {canBeCalled}");

            showRewardedButton.interactable = canBeCalled;
        }

    }

}
