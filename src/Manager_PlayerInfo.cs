/*
 * Saves and restores a set of shared variables as one '|'-joined string. WriteSaveString asks each
 * variable for its own piece in array order. ReadSaveString offers every piece to every variable,
 * and each variable decides whether the piece is its own.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Manager_PlayerInfo", menuName = "Manager/Manager_PlayerInfo")]
public class Manager_PlayerInfo : Manager_Behaviour
{
    public Variables_Behaviour[] varToSave;
    public override void ReadSaveString(string _saveString)
    {
        string[] allVar = _saveString.Split(new char[] { '|' });
        for (int a = 0; a < allVar.Length; a++)
        {
            for (int b = 0; b < varToSave.Length; b++)
            {
                // The nested loop means pieces need not be in any order; for Variable_Bool, a
                // piece is applied only when its name matches.
                varToSave[b].ReadSaveString(allVar[a]);
            }
        }
             
    }

    public override string WriteSaveString()
    {
        string[] finalArray = new string[varToSave.Length];

        for (int a = 0; a < varToSave.Length; a++)
        {
            finalArray[a] = varToSave[a].WriteSaveString();
        }

        return string.Join("|", finalArray);
    }
}
