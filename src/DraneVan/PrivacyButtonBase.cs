/*
 * Base class for privacy-screen buttons: Awake subscribes the subclass's OnClick to a Button on
 * the same GameObject, if there is one, and OnDestroy unsubscribes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DraneVan
{
	[AddComponentMenu("JalvaTixInternal/PrivacyButtonBase")]
	public abstract class PrivacyButtonBase : MonoBehaviour
	{
		private Button button;

		protected abstract void OnClick();

		private void Awake()
		{
			this.button = base.GetComponent<Button>();
			if (this.button != null)
			{
				this.button.onClick.AddListener(this.OnClick);
			}
		}

		private void OnDestroy()
		{
			if (this.button != null)
			{
				this.button.onClick.RemoveListener(this.OnClick);
			}
		}
	}
}
