/*
 * Color variable asset whose runtime value is reset to InitValue after each deserialization; its
 * setter notifies no listeners.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New_Color", menuName = "Variables/Color")]
public class Variable_Color : Variables_Behaviour
{
    public Color InitValue;

    public Color runtimeValue;
    public Color RuntimeValue
    {
        get => runtimeValue;
        set => runtimeValue = value;
    }

    public override void VirtualAfterSerialize()
    {
        runtimeValue = InitValue;
    }
}
