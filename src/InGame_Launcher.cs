/*
 * Runs the startup sequence once from Start. It shows the loading screen, loads saved data, and
 * fires three startup event phases one frame apart. It then builds the first scene and opens the
 * menu, and closes the loading screen three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGame_Launcher : MonoBehaviour
{
    [Header("References")]
    public Phase_Manager StartGame;
    public Holder_UIScene menuScene;
    public Manager_Savable managerSavable;

    [Header("StartingRoutine")]
    public UnityEvent_Base startRoutinePhase1, startRoutinePhase2, startRoutinePhase3;

    private void Start()
    {
        StartCoroutine(startRoutine());
    }

    IEnumerator startRoutine()
    {
        UI_LoadingScreen.InstantOpenLoading();

        // Loading first means every startup phase and the first scene run after the saved values
        // are in place.
        managerSavable.Load();
        yield return null;

        startRoutinePhase1.Invoke();
        yield return null;

        startRoutinePhase2.Invoke();
        yield return null;

        startRoutinePhase3.Invoke();
        yield return null;

        StartGame.CreateNewScene();
        yield return null;

        menuScene.OpenScene();

        yield return new WaitForSeconds(3f);

        UI_LoadingScreen.CloseLoading();
    }

}
