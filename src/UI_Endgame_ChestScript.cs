/*
 * On the end screen, a chest ending shows the extra objects, converts leftover balls into coins,
 * plays the reveal animation and locks the button for 1.5 seconds; any other ending hides the
 * objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Endgame_ChestScript : MonoBehaviour
{
    public Button buttToDisable;
    public GameObject[] listOfObjects;
    public Variable_Int remainingBalls,collectedBalls, playerCoin;
    public ConvertIntToText convToText,convToTextCoinsConverted;

    public void CheckIfDisplayInfos()
    {
        if (PlayerClick.instance.isChestEnding.runtimeValue)
        {
            buttToDisable.interactable = false;
            for (int i = 0; i < listOfObjects.Length; i++)
            {
                listOfObjects[i].SetActive(true);
            }

            // Remaining balls count one coin each, plus collected balls per thousand, rounded: 3
            // remaining and 1600 collected give 3+2 = 5 coins.
            int _toConvert = remainingBalls.runtimeValue + Mathf.RoundToInt(collectedBalls.runtimeValue / 1000f);

            playerCoin.RuntimeValue += _toConvert;
            convToTextCoinsConverted.SetBall(_toConvert);
            GetComponent<Animator>().SetTrigger(Animator.StringToHash("Trigger"));
            StartCoroutine("TempoButton");
        }
        else
        {
            for (int i = 0; i < listOfObjects.Length; i++)
            {
                listOfObjects[i].SetActive(false);
            }
        }

    }

    public void AdaptTextx3(int _intx3)
    {
        // Displays three times the given amount, e.g. 7 shows 21; it changes no coins.
        convToText.SetBall(_intx3 * 3);
    }

    IEnumerator TempoButton()
    {
        yield return new WaitForSeconds(1.5f);
        buttToDisable.interactable = true;
    }

}
