/*
 * Float variable asset: it is reset to InitValue on deserialization, and each write through
 * RuntimeValue notifies every registered Listener_Float.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New_Float", menuName = "Variables/Float")]
public class Variable_Float : Variables_Behaviour
{
    public float InitValue;

    public float runtimeValue;
    public float RuntimeValue
    {
        get => runtimeValue;
        set
        {
            runtimeValue = value;
            Raise();
        }
    }

    public List<Listener_Float> listOfListener = new List<Listener_Float>();

    public override void VirtualAfterSerialize()
    {
        runtimeValue = InitValue;
    }

    #region LOGIC

    void Raise()
    {
        // Walking backwards lets a listener remove itself during its callback without the loop
        // skipping the one before it.
        for (int i = listOfListener.Count - 1; i >= 0; i--)
        {
            listOfListener[i].OnEventRaised(runtimeValue);
        }
    }

    /// <summary>
    /// There is no duplicate check: a listener added twice is notified twice, and each Remove call
    /// drops one occurrence.
    /// </summary>
    public void AddListener(Listener_Float _new)
    {
        listOfListener.Add(_new);
    }

    public void RemoveListener(Listener_Float _old)
    {
        listOfListener.Remove(_old);
    }

    public void AddValue(float _valueToAdd)
    {
        RuntimeValue += _valueToAdd;
    }

    public void SetValue(float _valueToSet)
    {
        RuntimeValue = _valueToSet;
    }

    public void ResetValue()
    {
        RuntimeValue = InitValue;
    }

    /// <summary>
    /// Notifies listeners with the current value without changing it; assigning runtimeValue
    /// directly skips notification.
    /// </summary>
    public void RaiseOnClick()
    {
        Raise();
    }

    #endregion
}
