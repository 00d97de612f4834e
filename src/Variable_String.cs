/*
 * A string value asset that notifies its Listener_String list whenever RuntimeValue is set, and
 * saves itself as name and value joined by a colon. VirtualAfterSerialize loads runtimeValue from
 * InitValue without notifying anyone. ResetValue does the same load but also notifies the
 * listeners.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "New_String", menuName = "Variables/String")]
public class Variable_String : Variables_Behaviour
{
    public string InitValue;
    /// <summary>
    /// Writing this field directly changes the value without notifying listeners; only the property
    /// calls Raise.
    /// </summary>
    public string runtimeValue;
    public string RuntimeValue
    {
        get { return runtimeValue; }
        set
        {
            runtimeValue = value;
            Raise();

        }
    }

    public override void VirtualAfterSerialize()
    {
        runtimeValue = InitValue;
    }
    public List<Listener_String> listOfListener = new List<Listener_String>();
    
    void Raise()
    {
        // Walking the list backwards lets a listener remove itself during its callback without
        // another listener being skipped.
        for (int i = listOfListener.Count - 1; i >= 0; i--)
        {
            listOfListener[i].OnEventRaised(runtimeValue);
        }
    }
    public void AddListener(Listener_String _new)
    {
        listOfListener.Add(_new);
    }
    public void RemoveListener(Listener_String _old)
    {
        listOfListener.Remove(_old);
    }
    public void AddValue(string _valueToAdd)
    {
        // Appends to the current value, so "ab" plus "c" gives "abc", and notifies once.
        RuntimeValue += _valueToAdd;
    }
    public void SetValue(string _valueToSet)
    {
        RuntimeValue = _valueToSet;

    }

    public void ResetValue()
    {
        RuntimeValue = InitValue;
    }

    public void RaiseOnClick()
    {
        Raise();
    }

    /// <summary>
    /// Saved as "name:value". The value may itself hold ':'.
    /// </summary>
    public override string WriteSaveString()
    {
        string _headerToWrite = variableName;
        string _valueTowrite = runtimeValue.ToString();
        return string.Join(":", new[] { _headerToWrite, _valueTowrite });
    }
    public override void ReadSaveString(string _saveString)
    {
        // Splitting into at most two parts keeps later colons, so "title:a:b" reads as name
        // "title" and value "a:b". A string whose name part differs is ignored.
        string[] currentVariable = _saveString.Split(new[] { ':' }, 2);
        if (currentVariable[0] == variableName)
        {
            if (currentVariable[1] != null)
            {
                RuntimeValue = currentVariable[1];
            }
            else
            {
                Debug.Log("Error trying to parse var " + variableName);
            }
        }
    }
}
