/*
 * Registers with a Variable_Event while enabled and unregisters when disabled, and RaiseOnCall
 * forwards to the configured UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Listener_Event : MonoBehaviour
{
    public Variable_Event eventToListen;
    public UnityEvent eventToCall;

    private void OnEnable()
    {
        eventToListen.AddListener(this);
    }

    private void OnDisable()
    {
        eventToListen.RemoveListener(this);
    }

    public void RaiseOnCall()
    {
        eventToCall.Invoke();
    }
}
