/*
 * Shows exactly one of two objects: displayIfTrue when displayBuyNoAd's runtime value is true,
 * otherwise displayIfFalse. DisplayButtons must be called again after the flag changes.
 */
using UnityEngine;

public class UICheckIfDisplayNext : MonoBehaviour {

    public Variable_Bool displayBuyNoAd;
    public GameObject displayIfTrue;
    public GameObject displayIfFalse;

    public void DisplayButtons()
    {
        if (displayBuyNoAd.runtimeValue)
        {
            displayIfTrue.SetActive(true);
            displayIfFalse.SetActive(false);
        }
        else
        {
            displayIfTrue.SetActive(false);
            displayIfFalse.SetActive(true);
        }
    }
}
