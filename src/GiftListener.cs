/*
 * Abstract component base whose subclasses receive a redeem result: count, type and message.
 */
using UnityEngine;

public abstract class GiftListener : MonoBehaviour
{
    public abstract void onRedeemResult(int propNumber, string propType, string msg);
}
