// Stand-in of the Unity engine (UnityEngine.Component, Behaviour): parts of a GameObject; Behaviour can be enabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool enableSent;
        internal bool started;

        /// <summary>
        /// A destroyed component still returns its GameObject here, while Unity throws a
        /// MissingReferenceException.
        /// </summary>
        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return go.GetComponentInParent<T>(includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (!awoken || destroyed || !go.activeInHierarchy)
                {
                    return;
                }
                if (value && !enableSent)
                {
                    enableSent = true;
                    PlayerLoop.Send(this, PlayerLoop.Messages(this).onEnable);
                }
                else if (!value && enableSent)
                {
                    enableSent = false;
                    PlayerLoop.Send(this, PlayerLoop.Messages(this).onDisable);
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && go.activeInHierarchy;
    }
}
