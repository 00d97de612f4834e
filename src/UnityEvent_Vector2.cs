/*
 * Concrete Vector2 UnityEvent subclass, so Vector2 events can be serialized and set in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEvent_Vector2 : UnityEvent<Vector2>
{
}
