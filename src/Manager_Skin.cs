/*
 * Holds the skin catalogue and the player's chosen skin index. It also performs a one-time price
 * conversion that multiplies buyable skins' values by four and then saves.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Manager_Skin", menuName = "Manager/Manager_Skin")]
public class Manager_Skin : ScriptableObject
{
    public Skin_Data[] listOfAllSkins;
    public Variable_Int playerSkinChoice;
    public Variable_Bool shouldConvertVar;
    public Variable_Bool hasBeenx4costed;
    public Manager_Savable savable;

    public Skin_Data GetPlayerSkin()
    {
        // An index past the end of the list falls back to skin 0 and writes 0 back through
        // RuntimeValue, so the stored choice is corrected as well.
        if (listOfAllSkins.Length > playerSkinChoice.runtimeValue)
        {
            return listOfAllSkins[playerSkinChoice.runtimeValue];
        }
        else
        {
            playerSkinChoice.RuntimeValue = 0;
            return listOfAllSkins[0];
        }
    }

    public void x4Cost()
    {
        // Runs only when conversion is requested and hasn't happened yet. hasBeenx4costed is set
        // and saved afterwards so later calls return early.
        if (!shouldConvertVar.runtimeValue || hasBeenx4costed.runtimeValue)
            return;

        for (int a = 0; a < listOfAllSkins.Length; a++)
        {
            // Zero values and skins flagged cantBuyWithMoney keep their value; for example, 250
            // becomes 1000.
            if (listOfAllSkins[a].relatedVar.runtimeValue != 0 && !listOfAllSkins[a].cantBuyWithMoney)
            {
                listOfAllSkins[a].relatedVar.RuntimeValue *= 4;
            }
        }

        hasBeenx4costed.runtimeValue = true;
        savable.Save();

    }
}
