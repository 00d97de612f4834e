/*
 * Sub-canvas that lists one button per shape from Manager_Shape. When shapeListBool allows it,
 * opening stops play, resets the position and scrolling, and refreshes every button, marking the
 * most recent unlock. While the list is open, Update scrolls it from the shared touch delta of
 * Manager_PlayerInput.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ShapeList : UI_SubCanvas
{
    public Variable_Bool shapeListBool;

    public GameObject[] buttToHide;

    public Variable_Bool playerCanPlay;

    public UIEvent_ScrollableList scrollableList;
    public bool isScrollableActive;

    public bool isMoving;

    public Manager_Shape managerShape;
    public UI_Button_Shape buttShapePrefab;
    public RectTransform skinListRect;

    private List<UI_Button_Shape> listOfAllButts = new List<UI_Button_Shape>();

    public override void SetupSub()
    {
        base.SetupSub();
        for (int i = 0; i < managerShape.listOfAllShapes.Length; i++)
        {
            UI_Button_Shape newButt = Instantiate(buttShapePrefab, skinListRect);
            newButt.SetupButton(this, i, managerShape.listOfAllShapes[i]);
            listOfAllButts.Add(newButt);
        }
    }
    /// <summary>
    /// Returns the height of the opened panel, or 0 without opening anything when shapeListBool is
    /// false.
    /// </summary>
    public override float OpenSub()
    {
        if (!shapeListBool.runtimeValue)
        {
            return 0;
        }

        base.OpenSub();
        isScrollableActive = true;
        playerCanPlay.runtimeValue = false;
        SelfRectTransform.anchoredPosition = Vector2.zero;
        scrollableList.SetUpScrollable(0f);
        GetLatestUnlock();
        return SelfRectTransform.rect.height;
    }

    /// <summary>
    /// latestUnlock ends on the last unlocked button in list order, but it is cleared when the
    /// final button is unlocked: flags T,T,F,T,F mark index 3, while T,F,T mark none.
    /// </summary>
    public void GetLatestUnlock()
    {
        UI_Button_Shape latestUnlock = null;
        for (int i = 0; i < listOfAllButts.Count; i++)
        {
            if (listOfAllButts[i].relatedShape.relatedBool.runtimeValue)
            {
                latestUnlock = listOfAllButts[i];
            }
            if(i == listOfAllButts.Count-1)
            {
                if (listOfAllButts[i].relatedShape.relatedBool.runtimeValue)
                {
                    latestUnlock = null;
                }
            }
        }
        if(latestUnlock != null)
        {
            Debug.Log("LATEST IS " + latestUnlock.skinNumber);
        }
        for (int i = 0; i < listOfAllButts.Count; i++)
        {
            listOfAllButts[i].RefreshGraphics();
            listOfAllButts[i].NewState(latestUnlock == listOfAllButts[i]);
        }
    }

    public override void CloseSub()
    {
        base.CloseSub();
        isScrollableActive = false;
    }

    private void Update()
    {
        if (isScrollableActive)
        {
            // Scrolling starts once the clamped vertical delta exceeds 5 of its ±9 range, which is
            // over 15 pixels per frame on a 1080-wide screen. It then continues every frame until
            // the button is released.
            if (Mathf.Abs(Manager_PlayerInput.DeltaOn360Clamped().y) > 5
            || isMoving)
            {
                scrollableList.ScrollMenu(Manager_PlayerInput.DeltaOn360Clamped());
                isMoving = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                isMoving = false;
            }
        }
    }

    public void CloseButtonsToClose()
    {
        for (int i = 0; i < buttToHide.Length; i++)
        {
            buttToHide[i].SetActive(false);
        }
    }
}
