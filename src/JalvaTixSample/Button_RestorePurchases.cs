/*
 * Button that asks JalvaTix to restore purchases on click; at Start it destroys its own GameObject
 * when JalvaTix reports restoring as unsupported.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_RestorePurchases))]
    public class Button_RestorePurchases : ButtonBase
    {

        protected override void OnClick()
        {
            JalvaTix.RestorePurchases();
        }

        void Start()
        {
            if (!JalvaTix.RestorePurchasesSupported)
            {
                Destroy(gameObject);
            }
        }

    }

}
