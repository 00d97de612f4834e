/*
 * Drives the game-over prompt. Opening the canvas blocks play; if a video is available it shows a
 * revive offer whose fill drains over waitTimer seconds, otherwise only retry is shown. The player
 * ends the prompt by watching a video (GameOverYes on reward, GameOverNo otherwise) or by letting
 * the timer run out. gameOverCalled stops the timeout from firing GameOverNo after a choice was
 * made.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_GameOverRoutine : MonoBehaviour
{
    public bool gameOverCalled;
    public GameObject okButt, noButt,retryButt;
    public Image gameOverFill;
    public UnityEvent_Base gameOverNoInvoke,gameOverYesInvoke;
    public Variable_Int playerScore, playerLevel, nbOfLevelParts, gamesCounter;
    public Variable_Bool playerCanPlay;
    public int waitTimer = 5;

    public Holder_Haptic failHaptic;

    public void OnOpenCanvas()
    {
        gameOverCalled = false;

        // Play stays blocked until GameOverYes or GameOverNo sets it back to true.
        playerCanPlay.runtimeValue = false;

        StartGORoutine(true);
    }

    public void StartGORoutine(bool _rewardAvail)
    {
        if (SDK.instance.hasVideo)
        {
            StartCoroutine(Goroutine());
        }
        else
        {
            okButt.SetActive(false);
            noButt.SetActive(false);
            retryButt.SetActive(true);
        }
    }

    IEnumerator Goroutine()
    {
        failHaptic.PlayHaptic();
        okButt.SetActive(true);
        noButt.SetActive(false);
        retryButt.SetActive(false);
        gameOverFill.fillAmount = 1;
        // The decline button appears one second after the offer.
        yield return new WaitForSeconds(1);

        noButt.SetActive(true);
        float _totalTimer = waitTimer;

        float _baseTimer = 0;
        while (_baseTimer < _totalTimer)
        {
            // The fill falls linearly from 1 to 0: with waitTimer 5, it is 0.5 after 2.5 seconds.
            gameOverFill.fillAmount = Mathf.Lerp(0, 1, 1 - (_baseTimer / _totalTimer));
            _baseTimer += Time.deltaTime;
            yield return null;

        }


        // Only a timeout with no choice made declines automatically.
        if (!gameOverCalled)
        {
            GameOverNo();
        }
    }

    #region EventListeners

    public void ShowReward()
    {
        gameOverCalled = true;
        StartCoroutine(ReviveVideo());
    }

    IEnumerator ReviveVideo()
    {
        SDK.instance.ShowVideo();

        // Polls each frame until the SDK reports the video finished; CanGetReward then decides the
        // outcome.
        while (SDK.instance.VideoIsPlay)
        {

            yield return null;
        }

        if (SDK.instance.CanGetReward)
        {
            GameOverYes();
        }
        else
        {
            GameOverNo();
        }

        yield return null;

    }

    /// <summary>
    /// Callback path for a rewarded result: true revives, false declines.
    /// </summary>
    public void OnRewardedEnd(bool _state)
    {
        if (_state)
        {
            GameOverYes();
        }
        else
        {
            GameOverNo();
        }
    }

    void GameOverYes()
    {
        gameOverCalled = true;
        playerCanPlay.runtimeValue = true;
        gameOverYesInvoke.Invoke();
    }

    public void GameOverNo()
    {
        gameOverCalled = true;

        Debug.Log("Juicy Game Start Called from GameOver");

        playerCanPlay.runtimeValue = true;
        gameOverNoInvoke.Invoke();
    }

    #endregion
}
