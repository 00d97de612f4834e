/*
 * Int variable asset shared between components. It is reset to InitValue on deserialization,
 * notifies each Listener_Int when written through RuntimeValue, and saves itself as a name:value
 * string.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New_Int", menuName = "Variables/Int")]
public class Variable_Int : Variables_Behaviour
{
    public int InitValue;

    public int runtimeValue;
    public int RuntimeValue
    {
        get => runtimeValue;
        set
        {
            runtimeValue = value;
            Raise();
        }
    }

    public List<Listener_Int> listOfListener = new List<Listener_Int>();

    public override void VirtualAfterSerialize()
    {
        runtimeValue = InitValue;
    }

    #region LOGIC

    void Raise()
    {
        // Reverse order lets a listener unregister itself inside OnEventRaised without the loop
        // skipping another listener.
        for (int i = listOfListener.Count - 1; i >= 0; i--)
        {
            listOfListener[i].OnEventRaised(runtimeValue);
        }
    }

    /// <summary>
    /// Duplicates are allowed, so a listener added twice hears each change twice.
    /// </summary>
    public void AddListener(Listener_Int _new)
    {
        listOfListener.Add(_new);
    }

    public void RemoveListener(Listener_Int _old)
    {
        listOfListener.Remove(_old);
    }

    /// <summary>
    /// Goes through RuntimeValue, so listeners are notified: 5 plus 3 stores 8 and raises 8.
    /// </summary>
    public void AddValue(int _valueToAdd)
    {
        RuntimeValue += _valueToAdd;
    }

    public void SetValue(int _valueToSet)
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

    #endregion

    public override string WriteSaveString()
    {
        string _name = variableName;
        string _val = runtimeValue.ToString();

        // For example, variableName "coins" with value 42 gives "coins:42".
        return string.Join(":", _name, _val);
    }

    public override void ReadSaveString(string _saveString)
    {
        // The first part must match variableName, so entries for other variables are ignored;
        // "coins:-5" sets -5 and notifies listeners, while "coins:abc" only logs.
        string[] _splited = _saveString.Split(char.Parse(":"));

        if (_splited[0] == variableName)
        {
            int _parsedInt = 0;

            if (int.TryParse(_splited[1], out _parsedInt))
            {
                RuntimeValue = _parsedInt;
            }
            else
            {
                Debug.Log("Error trying to parse var " + variableName);
            }
        }
    }
}
