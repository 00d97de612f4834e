/*
 * Shows gameObjectToShow only when the shared bool equals ShowWhenBoolIs.
 */
using UnityEngine;

public class UI_ShowStateVar : MonoBehaviour
{
    public Variable_Bool stateVar;
    public GameObject gameObjectToShow;
    public bool ShowWhenBoolIs;

    public void CheckShow()
    {
        gameObjectToShow.SetActive(stateVar.runtimeValue == ShowWhenBoolIs);
    }
}
