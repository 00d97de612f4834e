/*
 * A listener list that can be raised as an event with no data. Listeners register and unregister
 * themselves, and Raise calls each one's RaiseOnCall.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New_Event", menuName = "Variables/Event")]
public class Variable_Event : ScriptableObject
{    
    public List<Listener_Event> _listOfEvent = new List<Listener_Event>();

    public void AddListener(Listener_Event _new)
    {
        _listOfEvent.Add(_new);
    }
    public void RemoveListener(Listener_Event _old)
    {
        _listOfEvent.Remove(_old);
    }

    public void Raise()
    {
        // Runs backwards so listeners removed during a callback don't shift the ones not yet
        // called.
        for (int a = _listOfEvent.Count - 1; a >= 0; a--)
        {
            _listOfEvent[a].RaiseOnCall();
        }
    }
}
