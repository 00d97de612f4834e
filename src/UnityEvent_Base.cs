using UnityEngine;

/// <summary>
/// Useful script fo use UnityEvent from different layers(switch for example).
/// </summary>
[System.Serializable]
public class UnityEvent_Base : UnityEngine.Events.UnityEvent
{

}
