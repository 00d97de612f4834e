/*
 * Picks the player's shape from an ordered list of shape assets by a saved index, and unlocks the
 * shape that follows that index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Manager_Shape", menuName = "Manager/Manager_Shape")]
public class Manager_Shape : ScriptableObject {

    public Shape_Data[] listOfAllShapes;
    public Variable_Int playerLastShape;

    public Shape_Data GetPlayerShape()
    {
        if (listOfAllShapes.Length > playerLastShape.runtimeValue)
        {
            return listOfAllShapes[playerLastShape.runtimeValue];
        }
        else
        {
            // An index past the end is written back as 0 and the first shape is used, so the list
            // must not be empty.
            playerLastShape.RuntimeValue = 0;
            return listOfAllShapes[0];
        }
    }

    public void UnlockNextShape()
    {
        Debug.Log("LE UNLOCK EST APPELE");
        // Unlocking is relative to the last chosen shape: with index 2 of 5 shapes, shape 3 is
        // unlocked, and at the last shape nothing happens.
        int index = playerLastShape.runtimeValue + 1;
        if(index < listOfAllShapes.Length)
        {
            Debug.Log("LE UNLOCK SEMIVALIDE");
            Shape_Data newShapeData = listOfAllShapes[index];
            if (!newShapeData.relatedBool.RuntimeValue)
            {
                newShapeData.relatedBool.RuntimeValue = true;
            }
        }
    }
}
