/*
 * A serializable UnityEvent with a bool argument, so it can be stored and edited as a field.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEvent_Bool : UnityEvent<bool>
{
}
