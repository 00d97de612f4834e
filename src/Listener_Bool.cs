/*
 * Bridges a Variable_Bool to Inspector events: it is registered on the variable only while
 * enabled, and each value passed to OnEventRaised is logged and forwarded to events.
 */
using UnityEngine;

public class Listener_Bool : MonoBehaviour
{
    public Variable_Bool variableToListen;
    public UnityEvent_Bool events;

    private void OnEnable()
    {
        AddToList();
    }

    private void OnDisable()
    {
        RemoveFromList();
    }

    void AddToList()
    {
        variableToListen.AddListener(this);
    }

    void RemoveFromList()
    {
        variableToListen.RemoveListener(this);
    }

    public void OnEventRaised(bool _value)
    {
        Debug.Log("RAISED RAISED with value : " + _value);
        events.Invoke(_value);
    }
}
