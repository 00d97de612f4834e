/*
 * Runs the sequence of level parts in a game. CreateRoutine either clears and rebuilds the scene
 * through Raycaster and PlayerClick, or ends the game once gamesCounter reaches numberOfLevelParts
 * or a skip was requested; ending adds the ball bonus and starts the delayed end. GameTransition
 * reports the finished part, advances the counter and total score, and one second later calls
 * CreateRoutine again. The static instance lets other components reach this manager, and isRunning
 * stops a second CreateRoutine while one is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Phase_Manager : MonoBehaviour
{
    public GameObject skip;
    //The manager of all the new generation of levels
    [Header("References")]
    public static Phase_Manager instance;

    public Variable_Int gamesCounter, numberOfLevelParts;
    public Animator animatorToClose;
    public bool isRunning;
    public UnityEvent_Base sceneReloadEvent, endGameEvent;
    public Variable_Int currentScore, totalScore, remainingBalls,playerCoin;

    public Manager_Savable savable;

    bool skipLevel;

    private void Awake()
    {
        // Destroy on the old reference removes only that earlier component, not its GameObject;
        // the newest Awake always becomes instance.
        if (instance != null)
        {
            Destroy(instance);
        }

        instance = this;
    }

    public void SetSkipTrue()
    {
        skipLevel = true;
    }

    #region New Phase Manager With Stacks

    public IEnumerator CreateRoutine()
    {
        if (isRunning) yield break;

        isRunning = true;
        // On the first part, the player's ball counter is refilled to its full allowance.
        if (gamesCounter.runtimeValue == 0)
        {
            PlayerClick.instance.currentBallCounter.RuntimeValue = PlayerClick.instance.numberOfBallsForPlayer;
        }

        // For example, with 3 parts, counters 0, 1 and 2 build scenes and counter 3 ends the game.
        if (gamesCounter.runtimeValue < numberOfLevelParts.runtimeValue && !skipLevel)
        {
            Debug.Log("PhaseManager : Creating New Scene");

            // The cleanup coroutine is awaited, so the old scene is gone before the next one is
            // built.
            if (Raycaster.instance)
                yield return Raycaster.instance.StartCoroutine(Raycaster.instance.CleanUpScene());
            if (PlayerClick.instance)
                PlayerClick.instance.CleanUpScene();

            yield return null;
            if (gamesCounter.runtimeValue != 0)
            {
                Raycaster.instance.CallJuicyGameStart();
            }

            // An interstitial chance is offered only after the first part, and never while the
            // player level is still zero.
            if (Raycaster.instance.playerLevel.RuntimeValue != 0 && gamesCounter.runtimeValue != 0)
            {
                Juicy.JalvaTix.NotifyInterstitialOpportunity();
            }
            sceneReloadEvent.Invoke();

            if (Raycaster.instance)
                yield return Raycaster.instance.StartCoroutine(Raycaster.instance.CreateScene());
            if (PlayerClick.instance)
                PlayerClick.instance.CreateScene();
        }
        else
        {
            skipLevel = false;
            // Each remaining ball is worth 1000 points, so 4 balls add 4000; the write goes
            // through the setter, so listeners see it.
            currentScore.RuntimeValue += remainingBalls.runtimeValue * 1000;
            StartCoroutine(EndGameEventDelay());
        }

        isRunning = false;
    }

    IEnumerator EndGameEventDelay()
    {
        yield return new WaitForSeconds(2f);

        animatorToClose.SetTrigger(Animator.StringToHash("Close"));

        yield return null;
        playerCoin.RuntimeValue++;
        savable.Save();
        endGameEvent.Invoke();
    }

    public void CreateNewScene()
    {
        StartCoroutine(CreateRoutine());
    }

    public void GameTransition()
    {
        // The reported level index uses the counter before it is incremented: level 2 with 3 parts
        // and counter 1 gives 2*3+2 = 8.
        Juicy.JalvaTix.NotifyGameEnd(currentScore.runtimeValue, true, (Raycaster.instance.playerLevel.runtimeValue * numberOfLevelParts.runtimeValue + (gamesCounter.runtimeValue + 1)));

        gamesCounter.RuntimeValue++;
        totalScore.RuntimeValue += currentScore.runtimeValue;

        StartCoroutine(TransitionRoutine());

        // The skip button appears only once two parts are done and a video is ready; after the
        // first part, IsVideo is called on the SDK instead.
        if (gamesCounter.RuntimeValue == 2 && SDK.instance.hasVideo)
        {
            skip.SetActive(true);
        }

        else
        {
            skip.SetActive(false);

            if (gamesCounter.RuntimeValue == 1)
            {
                SDK.instance.IsVideo();
            }
        }
    }

    IEnumerator TransitionRoutine()
    {
        yield return new WaitForSeconds(1f);

        StartCoroutine(CreateRoutine());
    }

    public void EndGameScoreAndLevel()
    {
        Raycaster.instance.playerLevel.RuntimeValue ++;
        Debug.Log("ADDED ONE LEVEL ON PLAYERLEVEL");
        Juicy.JalvaTix.NotifyInterstitialOpportunity();
        savable.Save();
        GameCenterScript.ReportScoreToLeaderboard(totalScore.runtimeValue);
    }


    #endregion

}
