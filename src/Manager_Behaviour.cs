/*
 * Named ScriptableObject base whose save hooks write nothing and read nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

public class Manager_Behaviour : ScriptableObject
{
    public string managerName;

    public virtual string WriteSaveString()
    {
        return "";
    }

    public virtual void ReadSaveString(string _saveString)
    {
        //Nothing here
    }
}
