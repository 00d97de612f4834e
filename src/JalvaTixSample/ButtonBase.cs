/*
 * Abstract base for the sample buttons: Awake hooks the subclass's OnClick to the sibling UI
 * Button's click event, and OnDestroy unhooks it; with no Button component nothing is wired.
 */
using Juicy;

using UnityEngine;
using UnityEngine.UI;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(ButtonBase))]
    public abstract class ButtonBase : MonoBehaviour
    {

        Button button;

        void Awake()
        {
            button = GetComponent<Button>();

            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        void OnDestroy()
        {
            if (button != null)
            {
                button.onClick.RemoveListener(OnClick);
            }
        }

        protected abstract void OnClick();

    }

}
