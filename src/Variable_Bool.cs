/*
 * A shared bool asset with listeners and save support. Setting RuntimeValue stores the value and
 * notifies every listener. VirtualAfterSerialize and ReadSaveString write the field directly, so
 * they reset or load without notifying. Its save piece is the variable name and t or f, joined by
 * a colon.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New_Bool", menuName = "Variables/Bool")]
public class Variable_Bool : Variables_Behaviour
{
    public bool InitValue;

    public bool runtimeValue;
    /// <summary>
    /// Setting this property notifies listeners even when the value is unchanged.
    /// </summary>
    public bool RuntimeValue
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

    void Raise()
    {
        // Iterates backwards so a listener that removes itself during the callback doesn't cause
        // another to be skipped.
        for (int a = listOfListener.Count - 1; a >= 0; a--)
        {
            listOfListener[a].OnEventRaised(runtimeValue);
        }
    }

    public List<Listener_Bool> listOfListener = new List<Listener_Bool>();
    public void AddListener(Listener_Bool _new)
    {
        listOfListener.Add(_new);
    }
    public void RemoveListener(Listener_Bool _old)
    {
        listOfListener.Remove(_old);
    }


    public void State(bool _state)
    {
        RuntimeValue = _state;
    }
    public void InverseBool()
    {
        RuntimeValue = !RuntimeValue;
    }

    public void ResetValue()
    {
        RuntimeValue = InitValue;
    }

    public void RaiseOnClick()
    {
        Raise();
    }

    public override string WriteSaveString()
    {
        string savName = variableName;
        // For example, a variable named "music" holding true saves as "music:t".
        string savValue = (runtimeValue ? 't' : 'f').ToString();

        return string.Join(":", new string[] { savName, savValue });
    }

    public override void ReadSaveString(string _saveString)
    {
        string[] info = _saveString.Split(new char[] { ':' });
        // Pieces meant for other variables are ignored; any value other than "t" loads as false.
        if (info[0] == variableName)
        {
            runtimeValue = info[1] == "t";
        }
    }
}
