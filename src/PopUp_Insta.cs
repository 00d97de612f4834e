/*
 * Controls a popup that sends the player to an Instagram link in exchange for a reward.
 * CheckIfShouldOpen decides visibility from a show flag, the player level and a pending reward.
 * SendToInstagram clears and saves that reward, opens the link, and closes the panel through an
 * animated coroutine that then refreshes the shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUp_Insta : MonoBehaviour
{
    public string instaURL;

    public Variable_Bool showVar;
    public Variable_Int playerLevel;
    public int startLevel;
    public int repeatLevel;
    public GameObject thisPanel;
    public Button closeButt;
    public Button instaButt;
    public Animator selfAnim;


    public Variable_Int rewardSkin;
    public Manager_Savable savable;

    public UI_BallList relatedShop;
    public Holder_UIScene shopScene;

    public bool endGamePopup = false;
    public void SendToInstagram()
    {
        // The reward is zeroed and saved before the link opens, so later checks see no pending
        // reward and keep the popup closed.
        rewardSkin.runtimeValue = 0;
        savable.Save();
        Application.OpenURL(instaURL);
        StartCoroutine(ClosePanelRoutine());
    }

    public IEnumerator ClosePanelRoutine()
    {
        closeButt.interactable = false;
        instaButt.interactable = false;
        selfAnim.SetTrigger("Close");
        yield return new WaitForSeconds(0.5f);
        thisPanel.SetActive(false);
        relatedShop.CheckAllGraphics();
        if (endGamePopup)
        {
            shopScene.OpenScene();
        }
    }

    public void InstaClose()
    {
        thisPanel.SetActive(false);
    }

    public void CheckIfShouldOpen(bool _forced)
    {
        if (!showVar.runtimeValue)
        {
            thisPanel.SetActive(false);
            return;
        }
        if (!_forced)
        {
            // With startLevel 5 and repeatLevel 3, levels 6, 9 and 12 qualify while level 3 does
            // not; repeatLevel must not be zero, because the modulo would throw.
            if (playerLevel.runtimeValue > startLevel &&
            playerLevel.runtimeValue % repeatLevel == 0 && rewardSkin.runtimeValue > 0)
            {
                thisPanel.SetActive(true);
                closeButt.interactable = true;
                instaButt.interactable = true;
            }
            else
            {
                thisPanel.SetActive(false);
            }
        }
        else
        {
            if (rewardSkin.runtimeValue > 0)
            {
                thisPanel.SetActive(true);
                closeButt.interactable = true;
                instaButt.interactable = true;
            }
            else
            {
                thisPanel.SetActive(false);
            }
        }
    }

}
