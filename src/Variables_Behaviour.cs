/*
 * Base for variable assets. Unity calls OnAfterDeserialize after loading the asset, and it runs
 * VirtualAfterSerialize so subclasses can reset their runtime values. The save hooks do nothing
 * unless overridden.
 */
using UnityEngine;


public class Variables_Behaviour : ScriptableObject, ISerializationCallbackReceiver
{
    public string variableName;

    public void OnAfterDeserialize()
    {
        VirtualAfterSerialize();
    }

    public void OnBeforeSerialize()
    {
        //Nothing here
    }

    public virtual void VirtualAfterSerialize()
    {
        //Nothing here
    }

    public virtual string WriteSaveString()
    {
        return "";
    }

    public virtual void ReadSaveString(string _saveString)
    {
        //Nothing here
    }
}
