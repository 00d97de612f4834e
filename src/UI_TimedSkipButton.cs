/*
 * Hides its skip button on enable and, on request, plays a rewarded video to skip the current
 * level. A granted reward tells PlayerClick to skip and makes Phase_Manager end the game on its
 * next CreateRoutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_TimedSkipButton : MonoBehaviour
{
    public Variable_Bool cohort_Skip;
    public GameObject buttonToEnable;

    private void OnEnable()
    {
        buttonToEnable.SetActive(false);
    }
    public void CallCheckIfRewarded()
    {
    }

    public void ShowReward()
    {
        // Ignored while PlayerClick.shouldFall is true.
        if (!PlayerClick.instance.shouldFall)
        {
            StartCoroutine(SkipLevel());
        }
    }

    IEnumerator SkipLevel()
    {
        SDK.instance.ShowVideo();

        // Waits frame by frame for the video to end; without a reward nothing changes.
        while (SDK.instance.VideoIsPlay)
        {

            yield return null;
        }

        if (SDK.instance.CanGetReward)
        {
            buttonToEnable.SetActive(false);
            PlayerClick.instance.CallSkipLevel();
            Phase_Manager.instance.SetSkipTrue();
        }

        yield return null;
    }

    public void OnRewardedEnd(bool _state)
    {
        if (_state)
        {
            buttonToEnable.SetActive(false);
            PlayerClick.instance.CallSkipLevel();
            Phase_Manager.instance.SetSkipTrue();
        }
    }
}
