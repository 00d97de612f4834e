/*
 * Scrolls a tall content rect inside a mask and keeps an optional scrollbar handle in step.
 * SetUpScrollable must run first: it measures the travel range, places content and handle at a
 * start offset, and records the mask's vertical bounds. IsInScrollRange checks input against those
 * bounds. ScrollMenu eases the content toward a clamped target on each call.
 */
using UnityEngine;

public class UIEvent_ScrollableList : MonoBehaviour
{
    public RectTransform maskParent;
    public RectTransform movingChild;
    public RectTransform backSlide;
    public RectTransform handleSlide;
    public float scrollSpeed;



    float moveAmp;
    float handleAmp;

    float topLimit;
    float botLimit;
    float endGoal;
    public void SetUpScrollable(float _optionalStart = 0f)
    {
        // This is how far the content can travel: content 1200 tall in an 800 mask gives 400. Zero
        // or less means the content fits and scrolling is off.
        moveAmp = movingChild.rect.height - maskParent.rect.height;
        if (backSlide != null)
        {
            // This is the handle's travel within its track; for example, a 500 track with a 200
            // handle gives 300.
            handleAmp = backSlide.rect.height - handleSlide.rect.height;           
        }

        movingChild.anchoredPosition = new Vector2(
            movingChild.anchoredPosition.x,
            _optionalStart);
        endGoal = _optionalStart;

        // These bounds lie half the mask height above and below the mask's position.
        topLimit = maskParent.position.y + maskParent.rect.height / 2;
        botLimit = maskParent.position.y - maskParent.rect.height / 2;

        if (backSlide != null)
        {
            // The handle moves down in proportion to the scroll: an offset of 200 of 400 with 300
            // handle travel puts it at -150.
            handleSlide.anchoredPosition = new Vector2(
                    handleSlide.anchoredPosition.x,
                (-endGoal / moveAmp) * handleAmp);
        }
        
        if (moveAmp <= 0f && backSlide != null)
        {
            backSlide.gameObject.SetActive(false);
        }
    }


    public bool IsInScrollRange(Vector2 _inputPos)
    {
        if (_inputPos.y < topLimit && _inputPos.y > botLimit)
        {
            return true;
        }
        else
            return false;
    }

    public void ScrollMenu(Vector2 _delta)
    {
        if (moveAmp <= 0f)    
            return;

        // The target is clamped to 0..moveAmp; a delta of 5 at speed 2 lowers it by 10.
        endGoal -= _delta.y * scrollSpeed;

        if (endGoal > moveAmp)
        {
            endGoal = moveAmp;
        }
        else if (endGoal < 0f)
        {
            endGoal = 0f;
        }

        // Moves a fraction of the remaining distance each call, at a rate set by the frame time.
        float final = Mathf.Lerp(movingChild.anchoredPosition.y, endGoal, Time.deltaTime * 10f);
        float diff = final - endGoal;
        // Within 0.1 of the target, nothing moves, so the content can rest just short of it.
        if (diff > -.1f && diff < .1f)
        {
            return;
        }

        if (handleSlide != null)
        {
            handleSlide.anchoredPosition = new Vector2(
                handleSlide.anchoredPosition.x,
                (-final / moveAmp) * handleAmp);
        }

        movingChild.anchoredPosition = new Vector2(
            movingChild.anchoredPosition.x,
            final);
    }
}
