/*
 * Concrete int UnityEvent subclass, so int events can be serialized and set in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEvent_Int : UnityEvent<int>
{
}
