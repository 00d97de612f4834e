// Stand-in of the Unity engine (UnityEngine.UI.GraphicRaycaster, UnityEngine.EventSystems): finds the shown UI graphics under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas root = null;
            for (Transform t = transform; t != null && root == null; t = t.parent)
            {
                root = t.GetComponent<Canvas>();
            }
            if (root == null)
            {
                return;
            }
            Graphic[] graphics = root.GetComponentsInChildren<Graphic>(true);
            for (int i = graphics.Length - 1; i >= 0; i--)
            {
                Graphic graphic = graphics[i];
                if (!graphic.enabled || !graphic.raycastTarget || !Canvas.IsShown(graphic.gameObject))
                {
                    continue;
                }
                if (!CanvasGroup.AllowsRaycasts(graphic.transform))
                {
                    continue;
                }
                RectTransform rectTransform = graphic.transform as RectTransform;
                if (rectTransform != null && rectTransform.GetScreenRect().Contains(eventData.position))
                {
                    // Each hit is an empty RaycastResult here, unlike Unity, which fills in the
                    // hit object, depth and distance and sorts the results.
                    resultAppendList.Add(new RaycastResult());
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
    }
}
