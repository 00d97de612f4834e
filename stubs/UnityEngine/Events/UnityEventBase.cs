// Stand-in of the Unity engine (UnityEngine.Events.UnityEventBase): holds the listeners of a UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        protected List<Delegate> listeners = new List<Delegate>();

        protected void AddDelegate(Delegate call)
        {
            if (call != null)
            {
                listeners.Add(call);
            }
        }

        protected void RemoveDelegate(Delegate call)
        {
            listeners.RemoveAll(listener => listener.Equals(call));
        }

        protected Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }
    }
}
