/*
 * Bridges a Variable_String to Inspector events: it is registered on the variable only while
 * enabled, and each value passed to OnEventRaised goes to events.
 */
using UnityEngine;

public class Listener_String : MonoBehaviour
{
    public Variable_String variableToListen;
    public UnityEvent_String events;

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

    public void OnEventRaised(string _value)
    {
        events.Invoke(_value);
    }
}
