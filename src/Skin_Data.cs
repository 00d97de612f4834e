/*
 * Serializable per-skin record: counter variable, sprite, ball prefabs, money-purchase flag and a
 * visibility bool.
 */
using UnityEngine;

[System.Serializable]
public class Skin_Data
{
    public Variable_Int relatedVar;
    public Sprite skinSprite;
    public GameObject ballObject, nextObject;
    public bool cantBuyWithMoney;
    public Variable_Bool onlyShowVar;

}
