/*
 * Gives static access to a loading-screen animator, which is found once among the main canvas
 * children, including inactive ones, and then cached. Closing runs a coroutine on
 * InGame_CoroutineHolder, since static code cannot start one itself; the coroutine triggers Close,
 * waits one second and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_LoadingScreen : MonoBehaviour
{
    static Animator loadingScreenAnimator;
    static Animator LoadingScreenAnimator
    {
        get
        {
            if (loadingScreenAnimator == null)
            {
                loadingScreenAnimator = UI_SubCanvas.MainRectTransform.GetComponentInChildren<UI_LoadingScreen>(true).GetComponent<Animator>();
            }
            return loadingScreenAnimator;
        }
    }

    public static void InstantOpenLoading()
    {
        LoadingScreenAnimator.gameObject.SetActive(true);
    }

    public static void CloseLoading()
    {
        InGame_CoroutineHolder.Current.StartCoroutine(CloseRoutine());
    }

    static IEnumerator CloseRoutine()
    {
        LoadingScreenAnimator.SetTrigger("Close");
        yield return new WaitForSeconds(1f);
        loadingScreenAnimator.gameObject.SetActive(false);
    }

    public static void OpenLoading()
    {
        // The object is activated before the trigger is set, so the animator is running when Open
        // is set.
        LoadingScreenAnimator.gameObject.SetActive(true);
        loadingScreenAnimator.SetTrigger("Open");
    }
}
