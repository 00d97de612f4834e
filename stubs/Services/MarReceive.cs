// Stand-in of the channel SDK's receiver, asked on the back key: this channel has no exit dialog.
using UnityEngine;

public class MarReceive
{
    private static MarReceive instance;

    public static MarReceive GetInstance()
    {
        if (instance == null)
        {
            instance = new MarReceive();
        }
        return instance;
    }

    public bool isSupportExit()
    {
        return false;
    }

    public void Exit()
    {
        Debug.Log("MarReceive : Exit");
        Application.Quit();
    }
}
