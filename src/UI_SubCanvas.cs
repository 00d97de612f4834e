/*
 * Manages a named UI panel that opens and closes either by toggling its canvas at once or by
 * sliding it in horizontally from one side. Each instance registers under canvasName in a static
 * dictionary that GetCanvas reads. Open panels are tracked in a static list that CloseEvery walks.
 * Start registers the panel, sizes it to the main canvas, parks sliding panels offscreen and
 * closes it. OpenSub and CloseSub then either switch the masks, animators and canvas directly or
 * set a slide target for SlideRoutine, which moves the panel and applies the final visibility when
 * it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_SubCanvas : MonoBehaviour
{
    public static string mainCanvasName = "Manager_UI_Canvas";
    public static string loadingScreenName = "LoadingScreen";
    /// <summary>
    /// OpenSub adds to this list and CloseSub removes from it; Add does not check for duplicates,
    /// so opening a panel twice lists it twice, and one CloseSub removes only one entry.
    /// </summary>
    public static List<UI_SubCanvas> currentlyActiveSub = new List<UI_SubCanvas>();
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each canvasName must be unique among registered
    /// panels.
    /// </summary>
    public static Dictionary<string, UI_SubCanvas> globalSubCanvasDict = new Dictionary<string, UI_SubCanvas>();
    public Canvas parentCanvas;
    public UnityEvent openEvent;
    private RectTransform selfRectTransform;
    public RectTransform SelfRectTransform
    {
        get
        {
            if (selfRectTransform == null)
            {
                selfRectTransform = GetComponent<RectTransform>();
            }

            return selfRectTransform;
        }
    }

    private RectTransform parentRectTransform;
    public RectTransform ParentRectTransform
    {
        get
        {
            if (parentRectTransform == null)
            {
                parentRectTransform = parentCanvas.GetComponent<RectTransform>();
            }

            return parentRectTransform;
        }
    }
    private CanvasGroup selfCanvasGroup;
    public CanvasGroup SelfCanvasGroup
    {
        get
        {
            if (selfCanvasGroup == null)
            {
                // A CanvasGroup is added on first access rather than looked up; SlideRoutine uses
                // it to block input while the panel moves.
                selfCanvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            return selfCanvasGroup;
        }
    }
    
    private static RectTransform mainRectTransform;
    public static RectTransform MainRectTransform
    {
        get
        {
            if (mainRectTransform == null)
            {
                // Found by object name on first use and cached statically for every panel.
                mainRectTransform = GameObject.Find(mainCanvasName).GetComponent<RectTransform>();
            }

            return mainRectTransform;
        }
    }
    private static Animator loadingScreen;
    public static Animator LoadingScreen
    {
        get
        {
            if (loadingScreen == null)
            {
                loadingScreen = GameObject.Find(loadingScreenName).GetComponent<Animator>();
            }

            return loadingScreen;
        }
    }

    public string canvasName;
    public bool animatorStayActive = false;
    RectMask2D[] selfRectMasks;
    Animator[] selfAnimators;
    public enum ClassicOpen
    {
        None,
        LeftRight,
        RightLeft
    }
    public ClassicOpen typeOfOpen;
    public bool inversedClose;
    private bool isSliding;
    /// <summary>
    /// Target state of the current or last slide; SlideRoutine applies it to the canvas and masks
    /// when the slide ends.
    /// </summary>
    private bool aimedVisibility = true;
    /// <summary>
    /// Target x of the panel's anchoredPosition that SlideRoutine moves toward.
    /// </summary>
    private float openSlideGoal;
    /// <summary>
    /// Offscreen x set in SetupSub: the negative panel width for LeftRight, the positive width for
    /// RightLeft.
    /// </summary>
    private float sidePos;
    private float openCurrentTime;
    public float openTimeBase = 1;
    #region classicsystem

    private void Awake()
    {
        // Clearing in Awake, before the Start calls that register panels, drops entries that a
        // previous scene left in the static dictionary.
        globalSubCanvasDict.Clear();
    }
    private void Start()
    {
        // AddToDict must come first because it caches the masks and animators that CloseSub uses,
        // and the resize has to happen before SetupSub reads the rect width.
        AddToDict();
        ResizeToCurrentScreenSize();
        SetupSub();
        CloseAtStart();
    }

    private void CloseAtStart()
    {
        ClassicOpen cO = typeOfOpen;
        // The type is set to None for the moment so the first close hides the panel at once
        // instead of sliding it, then it is restored.
        typeOfOpen = ClassicOpen.None;
        if (parentCanvas.enabled)
        {
            CloseSub();
        }
        typeOfOpen = cO;
    }
    public virtual void SetupSub()
    {
        switch (typeOfOpen)
        {
            case ClassicOpen.LeftRight:
                ParentRectTransform.anchoredPosition =
                    new Vector2(-ParentRectTransform.rect.width, ParentRectTransform.anchoredPosition.y);
                // For example, with a width of 800 the panel starts at x = -800 and sidePos is
                // -800.
                openSlideGoal = -ParentRectTransform.rect.width;
                sidePos = openSlideGoal;
                break;
            case ClassicOpen.RightLeft:
                ParentRectTransform.anchoredPosition =
                    new Vector2(ParentRectTransform.rect.width, ParentRectTransform.anchoredPosition.y);
                openSlideGoal = ParentRectTransform.rect.width;
                sidePos = openSlideGoal;
                break;

        }
    }
    public virtual float OpenSub()
    {
        parentCanvas.enabled = true;

        currentlyActiveSub.Add(this);
        if (typeOfOpen != ClassicOpen.None)
        {
            RequestSlide(true);
        }
        else
        {
            RectMaskState(true);
            AnimatorsState(true);
            if (!animatorStayActive)
            {
                // Rebind resets each animator to its default state so its animation replays on
                // every open.
                for (int i = 0; i < selfAnimators.Length; i++)
                {
                    selfAnimators[i].Rebind();
                }
            }
        }

        openEvent.Invoke();

        // Always returns 0.
        return 0;
    }
    private void GetSelfRectMask()
    {
        selfRectMasks = GetComponentsInChildren<RectMask2D>();
    }
    private void GetSelfAnimators()
    {
        selfAnimators = GetComponentsInChildren<Animator>();
    }
    private void RectMaskState(bool _state)
    {
        for (int i = 0; i < selfRectMasks.Length; i++)
        {
            selfRectMasks[i].enabled = _state;
        }
    }
    private void AnimatorsState(bool _state)
    {
        if (!animatorStayActive)
        {
            for (int i = 0; i < selfAnimators.Length; i++)
            {
                selfAnimators[i].enabled = _state;
            }
        }
    }
    public virtual void CloseSub()
    {
        currentlyActiveSub.Remove(this);
        if (typeOfOpen != ClassicOpen.None)
        {
            RequestSlide(false);
        }
        else
        {
            parentCanvas.enabled = false;
            RectMaskState(false);
            AnimatorsState(false);
        }
    }

    static public void CloseEvery()
    {
        // A copy is iterated because CloseSub removes entries from currentlyActiveSub during the
        // loop.
        List<UI_SubCanvas> currAll = new List<UI_SubCanvas>(currentlyActiveSub);
        for (int i = 0; i < currAll.Count; i++)
        {
            currAll[i].CloseSub();
        }
    }

    public virtual void ClearVar() { }

    public void AddToDict()
    {
        globalSubCanvasDict.Add(canvasName, this);
        GetSelfRectMask();
        GetSelfAnimators();
    }
    public static UI_SubCanvas GetCanvas(string _canvasName)
    {
        UI_SubCanvas Holder = null;
        if (globalSubCanvasDict.TryGetValue(_canvasName, out Holder))
        {
            return Holder;
        }
        else
        {
            // When the name is not registered, a message is logged and null is returned.
            Debug.Log("Error finding canvas " + _canvasName);

            return Holder;
        }
    }

    public void ResizeToCurrentScreenSize()
    {
        float currX = 0;
        float currY = 0;

        currX = MainRectTransform.sizeDelta.x;
        currY = MainRectTransform.sizeDelta.y;

        // Centred anchors make sizeDelta equal the panel's real size, so the panel matches the
        // main canvas.
        ParentRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        ParentRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        ParentRectTransform.sizeDelta = new Vector2(currX, currY);
    }
    #endregion

    #region slidesystem
    void RequestSlide(bool _open)
    {
        if (_open)
        {
            openSlideGoal = 0;
        }
        else
        {
            // inversedClose sends the panel back out the side it came from (sidePos); otherwise it
            // leaves by the opposite side (-sidePos). With LeftRight and a width of 800, a normal
            // close heads for +800 and an inversed one for -800.
            if (inversedClose)
            {
                openSlideGoal = sidePos;
            }
            else
            {
                openSlideGoal = -sidePos;
            }
        }
        openCurrentTime = 0;
        aimedVisibility = _open;
        if (_open)
        {
            for (int i = 0; i < selfAnimators.Length; i++)
            {
                selfAnimators[i].Rebind();
            }
        }
        AnimatorsState(aimedVisibility);
        // A slide already running picks up the new goal and the reset timer, so only one coroutine
        // ever moves the panel.
        if (!isSliding)
        {
            StartCoroutine(SlideRoutine());
        }
    }
    IEnumerator SlideRoutine()
    {
        isSliding = true;
        SelfCanvasGroup.interactable = false;
        if (aimedVisibility)
        {
            RectMaskState(true);
        }
        while (ParentRectTransform.anchoredPosition.x != openSlideGoal)
        {
            // Each frame lerps from the current position with t = elapsed / openTimeBase, which
            // gives an easing motion that reaches the goal by openTimeBase seconds at the latest.
            float currX = Mathf.Lerp(ParentRectTransform.anchoredPosition.x, openSlideGoal, openCurrentTime / openTimeBase);

            ParentRectTransform.anchoredPosition = new Vector2(currX, ParentRectTransform.anchoredPosition.y);

            yield return null;
            openCurrentTime += Time.deltaTime;
            float diff = ParentRectTransform.anchoredPosition.x - openSlideGoal;
            // Cancels the sign flip in the closing snap below when the close is inversed.
            int valNeg = (inversedClose) ? (-1) : 1;
            // Within one unit of the goal, the panel snaps and the loop stops.
            if (diff < 1 && diff > -1)
            {
                if (aimedVisibility)
                {
                    ParentRectTransform.anchoredPosition = new Vector2(openSlideGoal, ParentRectTransform.anchoredPosition.y);
                }
                else
                {
                    // In both close modes this lands on sidePos. For LeftRight with a width of
                    // 800, a normal close slides toward +800 and then jumps to -800, ready to open
                    // from the left again.
                    ParentRectTransform.anchoredPosition = new Vector2(-openSlideGoal * valNeg, ParentRectTransform.anchoredPosition.y);
                }

                break;
            }
        }
        isSliding = false;
        SelfCanvasGroup.interactable = true;
        // The canvas is switched only after the slide, so a closing panel stays visible while it
        // moves out.
        parentCanvas.enabled = aimedVisibility;
        if (!aimedVisibility)
        {
            RectMaskState(false);
        }
    }
    #endregion
}
