/*
 * Asset that describes a menu layout: opening it closes sub-canvases, either all of them or a
 * listed set, then opens each named menu through UI_SubCanvas lookups.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Holder_UIScene_New", menuName = "Holder/Holder_UIScene")]
public class Holder_UIScene : ScriptableObject
{
    public string sceneName;
    public string[] listOfMenuToOpen;
    public string[] specificCloses;
    public bool closeOther = true;

    public void OpenScene()
    {
        if (closeOther)
        {
            UI_SubCanvas.CloseEvery();
        }

        if(specificCloses != null)
        {
            if(specificCloses.Length > 0)
            {
                for (int i = 0; i < specificCloses.Length; i++)
                {
                    UI_SubCanvas.GetCanvas(specificCloses[i]).CloseSub();
                }
            }
        }
        
        // Opening runs after all closes, so a name present in both lists ends up open;
        // listOfMenuToOpen, unlike specificCloses, is not null-checked.
        for (int i = 0; i < listOfMenuToOpen.Length; i++)
        {
            UI_SubCanvas.GetCanvas(listOfMenuToOpen[i]).OpenSub();
        }
    }

    public void CloseAllScenes()
    {
        UI_SubCanvas.CloseEvery();
    }

    public void CloseScene()
    {
        UI_SubCanvas.GetCanvas(sceneName).CloseSub();
    }
}
