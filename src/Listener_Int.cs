/*
 * Bridges a Variable_Int to Inspector events: enabling adds it to the variable's listener list,
 * disabling removes it, and each Raise passes the new value to events.
 */
using UnityEngine;

public class Listener_Int : MonoBehaviour
{
    public Variable_Int variableToListen;
    public UnityEvent_Int events;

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

    public void OnEventRaised(int _value)
    {
        events.Invoke(_value);
    }
}
