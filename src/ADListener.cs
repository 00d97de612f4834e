/*
 * Abstract component whose subclasses receive a rewarded-video callback carrying a string code.
 */
using UnityEngine;

public abstract class ADListener : MonoBehaviour
{
    public abstract void RewardVideo(string code);
}
