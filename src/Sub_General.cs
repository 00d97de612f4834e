/*
 * Opens the sub-canvas at anchored position zero and returns its rect height to the caller.
 */
using UnityEngine;

public class Sub_General : UI_SubCanvas
{
    public override float OpenSub()
    {
        base.OpenSub();

        SelfRectTransform.anchoredPosition = Vector2.zero;

        return SelfRectTransform.rect.height;
    }
}
