/*
 * Saves and restores the state of a fixed set of managers as one PlayerPrefs string under the key
 * "STO". Each manager adds an entry "name>data", and the entries are joined with '['. Loading
 * splits on those two separators and passes each data part to the manager whose managerName
 * matches the part before '>'.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Manager_Savable", menuName = "Manager/Manager_Savable")]
public class Manager_Savable : ScriptableObject
{
    public bool canSave;
    public Manager_Behaviour[] listOfSavedManagers;

    public void Save()
    {
        string allString = CreateGlobalSaveString();
        Debug.Log(allString);
        PlayerPrefs.SetString("STO", allString);
        PlayerPrefs.Save();
        Debug.Log("SAVED");
    }
    void InjectSave(string _stringInject)
    {
        // Overwrites the stored string directly, without asking any manager for data.
        PlayerPrefs.SetString("STO", _stringInject);
        PlayerPrefs.Save();
    }
    string CreateGlobalSaveString()
    {
        List<string> listToString = new List<string>();

        for (int i = 0; i < listOfSavedManagers.Length; i++)
        {
            listToString.Add(listOfSavedManagers[i].managerName + ">" + listOfSavedManagers[i].WriteSaveString());
        }
        
        // For example, managers A and B writing "1" and "2" give "A>1[B>2", so a manager's data
        // must not contain '[' or '>' for loading to split it back apart.
        return string.Join("[", listToString.ToArray());
    }
    public void Load() 
    {
        // With no saved key, Load leaves every manager untouched.
        if (PlayerPrefs.HasKey("STO"))
        {
            InjectIntoManager(PlayerPrefs.GetString("STO"));
            Debug.Log("LOADED");
        }
    }
    void InjectIntoManager(string _toInject)
    {
        Debug.Log(_toInject);
        string[] splittedLines = _toInject.Split('[');
        for (int j = 0; j < splittedLines.Length; j++)
        {
            string[] splittedData = splittedLines[j].Split('>');
            for (int i = 0; i < listOfSavedManagers.Length; i++)
            {
                // Entries whose name matches no listed manager are skipped, and the first manager
                // with a matching name takes the data.
                if (splittedData[0] == listOfSavedManagers[i].managerName)
                {
                    listOfSavedManagers[i].ReadSaveString(splittedData[1]);
                    break;
                }
            }
        }
    }
}
