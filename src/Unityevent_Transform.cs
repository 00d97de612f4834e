using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Concrete non-generic subclass so the Transform event can be serialized and shown in the
/// inspector.
/// </summary>
[Serializable]
public class Unityevent_Transform : UnityEvent<Transform>
{
}
