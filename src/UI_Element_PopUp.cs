/*
 * Opens and closes a vertical pop-up list by animating layout spacing between minR and maxR over
 * 0.2 s. SelectRoutine toggles according to isDeploy, which each routine updates only at its end.
 * arrayOfSprites and arrayOfSprites2 are indexed alongside arrayOfSubButts, so they need at least
 * as many entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Element_PopUp : MonoBehaviour
{
    public bool isDeploy;
    public int minR;
    public int maxR;
    public Button[] arrayOfSubButts;
    public Image[] arrayOfSprites;
    public Image[] arrayOfSprites2;
    public Button baseButt;
    public VerticalLayoutGroup vertGroup;

    public void SelectRoutine()
    {
        // isDeploy flips only after an animation ends, and the base button is disabled meanwhile,
        // so a click can't start a second routine.
        if (isDeploy)
        {
            StartCoroutine(ShrinkRoutine());
        }
        else
        {
            StartCoroutine(DeployRoutine());
        }
    }


    IEnumerator DeployRoutine()
    {
        Debug.Log("Starting deploy Routine");
        baseButt.interactable = false;
        // During the animation, sub-buttons are visible but not clickable; they become clickable
        // only at the end.
        SubButtState(false, true);
        float _baseTime = 0f;
        float _deployTime = 0.2f;
        while (_baseTime < _deployTime)
        {
            vertGroup.spacing = Mathf.Lerp(minR, maxR, _baseTime / _deployTime);
            _baseTime += Time.deltaTime;
            yield return null;
        }
        // The loop stops just short of the full time, so spacing is snapped to its exact final
        // value.
        vertGroup.spacing = maxR;
        isDeploy = true;
        SubButtState(true, true);
        baseButt.interactable = true;
    }
    IEnumerator ShrinkRoutine()
    {
        baseButt.interactable = false;
        SubButtState(false, true);
        float _baseTime = 0f;
        float _deployTime = 0.2f;
        while (_baseTime < _deployTime)
        {
            vertGroup.spacing = Mathf.Lerp(maxR, minR, _baseTime / _deployTime);
            _baseTime += Time.deltaTime;
            yield return null;
        }
        vertGroup.spacing = minR;
        isDeploy = false;
        // After shrinking, sub-buttons are both hidden and not clickable.
        SubButtState(false, false);
        baseButt.interactable = true;
    }
    /// <summary>
    /// Jumps straight to the closed state with no animation.
    /// </summary>
    public void InstantShrink()
    {
        SubButtState(false, false);
        vertGroup.spacing = minR;
        isDeploy = false;
        baseButt.interactable = true;
    }
    void SubButtState(bool _interState, bool _gloState)
    {
        for (int a = 0; a < arrayOfSubButts.Length; a++)
        {
            arrayOfSubButts[a].interactable = _interState;
            arrayOfSprites[a].enabled = _gloState;
            arrayOfSprites2[a].enabled = _gloState;
        }
    }
}
