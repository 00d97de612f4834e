/*
 * Base for privacy toggles. It takes the Toggle on its GameObject, resets its state from the
 * subclass's MustCheckOnEnable each time the object is enabled, and sends value changes to the
 * subclass's OnToggle.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DraneVan
{
    [AddComponentMenu("JalvaTixInternal/PrivacyToggleBase")]
    public abstract class PrivacyToggleBase : MonoBehaviour
    {

        #region Properties

        private Toggle toggle;
        public bool IsOn {
            get { return toggle.isOn; }
        }
        #endregion Properties


        #region Methods
        protected abstract bool MustCheckOnEnable { get; }

        void Awake() {
            toggle = GetComponent<Toggle>();
            if (toggle != null) {
                toggle.onValueChanged.AddListener(OnToggle);
            }
        }

        void OnEnable() {
            if (toggle != null) {
                // Unity's isOn setter fires onValueChanged when the value changes, so OnToggle can
                // run here during enable.
                toggle.isOn = MustCheckOnEnable;
            }
        }


        void OnDestroy() {
            if (toggle != null) {
                // Removes the listener that Awake added, so a destroyed component gets no more
                // calls.
                toggle.onValueChanged.RemoveListener(OnToggle);
            }
        }

        protected abstract void OnToggle(bool isChecked);

        #endregion Methods
    }

}
