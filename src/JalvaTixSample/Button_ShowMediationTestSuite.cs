using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_ShowMediationTestSuite))]
    public class Button_ShowMediationTestSuite : ButtonBase
    {

        /// <summary>
        /// Opens the SDK's mediation test suite.
        /// </summary>
        protected override void OnClick()
        {
            JalvaTix.ShowMediationTestSuite();
        }

        /// <summary>
        /// Destroying the GameObject also removes its Button, so the suite cannot be opened.
        /// </summary>
        void Start()
        {
            // If a Mediation Test Suite is not to be used, remove this button.
            if (!JalvaTix.Settings.UseMediationTestSuite)
            {
                Destroy(gameObject);
            }
        }

    }

}
