/*
 * Shows and handles one skin button in a ball list. The skin's related counter drives everything:
 * at zero or below the skin is selectable, while a positive value is a remaining count shown as a
 * number and tinted along a gradient. A click selects the skin, spends one coin to lower the
 * count, or, for skins that cannot be bought with money, opens the ball list's pop-up. SetupButton
 * must run first, since every other method reads relatedSkin and currentBallList.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UI_Button_Skin : MonoBehaviour
{
    public int skinNumber;

    public Skin_Data relatedSkin;

    public Image selectedSprite, skinSprite;

    public TextMeshProUGUI counterText;

    public Image specialIcon;

    public UI_BallList currentBallList;

    public Color[] stateColors;
    public Gradient unloCkGrad;

    public GameObject[] objToEnableOnClick;
    int objRotation;


    public void SetupButton(UI_BallList _ballList, int _number, Skin_Data _data)
    {
        currentBallList = _ballList;
        skinNumber = _number;
        relatedSkin = _data;

        RefreshGraphics();
    }

    public void CheckSelected(int _current)
    {
        if (relatedSkin.relatedVar.runtimeValue <= 0)
        {
            // stateColors needs at least two entries: index 1 marks the chosen skin, index 0 all
            // the others.
            selectedSprite.color = _current == skinNumber ? stateColors[1] : stateColors[0];
        }
        else
        {
            // InverseLerp clamps to 0..1: a count of 1 gives 0, 10 gives about 0.47, and 20 or
            // more gives 1.
            selectedSprite.color = unloCkGrad.Evaluate(Mathf.InverseLerp(1, 20, relatedSkin.relatedVar.runtimeValue));
            counterText.text = string.Format("{0}", relatedSkin.relatedVar.runtimeValue);
        }
    }

    public void RefreshGraphics()
    {
        skinSprite.sprite = relatedSkin.skinSprite;

        // Selectable skins show only their sprite, with no counter or special icon.
        if (relatedSkin.relatedVar.runtimeValue <= 0)
        {
            counterText.enabled = false;
            skinSprite.enabled = true;
            specialIcon.enabled = false;
            return;
        }

        if (!relatedSkin.cantBuyWithMoney)
        {
            counterText.text = string.Format("{0}", relatedSkin.relatedVar.runtimeValue);
            skinSprite.enabled = false;
            selectedSprite.color = unloCkGrad.Evaluate(Mathf.InverseLerp(1, 20, relatedSkin.relatedVar.runtimeValue));
            specialIcon.enabled = false;
        }
        else
        {
            counterText.enabled = false;
            specialIcon.enabled = true;
            skinSprite.enabled = false;
        }
    }

    public void OnClickButton()
    {
        if (relatedSkin.relatedVar.runtimeValue <= 0)
        {
            currentBallList.playerSkinChoice.runtimeValue = skinNumber;
            PlayerClick.instance.RefreshCurrentBalls();

            currentBallList.CheckAllSelected();

            return;
        }

        if (!relatedSkin.cantBuyWithMoney)
        {
            // Each click costs one coin: a skin count of 3 with 5 coins becomes 2 and 4, and with
            // 0 coins nothing happens.
            if (currentBallList.playerCoinVar.runtimeValue >= 1)
            {
                // This writes the field directly, so the skin counter's listeners are not
                // notified, unlike the coin decrement below.
                relatedSkin.relatedVar.runtimeValue--;
                currentBallList.playerCoinVar.RuntimeValue--;

                currentBallList.AdaptPlayerCoinText();

                RefreshGraphics();
                PlayClickEffect();
            }
        }
        else
        {
            currentBallList.CallInstaPopUp();
        }
    }

    public void PlayClickEffect()
    {
        objToEnableOnClick[objRotation].GetComponent<Animator>().SetTrigger(Animator.StringToHash("Culiku"));
        objRotation++;
        // Cycles the effect objects round-robin: with three objects, clicks use 0, 1, 2, then 0
        // again.
        if (objRotation >= objToEnableOnClick.Length) 
        {
            objRotation = 0;
        }
    }
}
