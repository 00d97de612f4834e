/*
 * Subscribes to a Variable_Float only while this component is enabled, and OnEventRaised passes
 * each received float on to the UnityEvent_Float, so its Inspector targets get the value.
 */
using UnityEngine;

public class Listener_Float : MonoBehaviour
{
    public Variable_Float variableToListen;
    public UnityEvent_Float events;

    private void OnEnable()
    {
        AddToList();
    }

    private void OnDisable()
    {
        RemoveFromList();
    }

    private void AddToList()
    {
        variableToListen.AddListener(this);
    }

    private void RemoveFromList()
    {
        variableToListen.RemoveListener(this);
    }

    public void OnEventRaised(float _value)
    {
        events.Invoke(_value);
    }
}
