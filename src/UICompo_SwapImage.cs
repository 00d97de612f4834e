/*
 * Sets the image to imageOnTrue or imageOnFalse, according to the watched bool, whenever SwapImage
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICompo_SwapImage : MonoBehaviour
{
    public Variable_Bool varToListen;
    public Sprite imageOnTrue, imageOnFalse;
    public Image selfImage;

    public bool isHapticButt = true;

    public void SwapImage()
    {
        selfImage.sprite = varToListen.runtimeValue ? imageOnTrue : imageOnFalse;
    }
}
