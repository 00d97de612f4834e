// Stand-in of the Unity engine (UnityEngine.RectTransform): a UI rectangle laid out inside its parent's rectangle.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            get
            {
                Vector2 size = Size(ParentScreenRect());
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Rect GetScreenRect()
        {
            Rect parentRect = ParentScreenRect();
            Vector2 size = Size(parentRect);
            Vector2 pivotPoint = PivotPoint(parentRect);
            return new Rect(pivotPoint.x - pivot.x * size.x, pivotPoint.y - pivot.y * size.y, size.x, size.y);
        }

        /// <summary>
        /// The world position here is the pivot point in screen pixels, taken from the parent
        /// rectangles alone, so parent rotation and scale are ignored, unlike Unity.
        /// </summary>
        internal override Vector3 GetPosition()
        {
            Vector2 pivotPoint = PivotPoint(ParentScreenRect());
            return new Vector3(pivotPoint.x, pivotPoint.y, localPosition.z);
        }

        internal override void SetPosition(Vector3 value)
        {
            Vector3 current = GetPosition();
            anchoredPosition += new Vector2(value.x - current.x, value.y - current.y);
        }

        Rect ParentScreenRect()
        {
            return parentTransform is RectTransform p ? p.GetScreenRect() : new Rect(0f, 0f, Screen.width, Screen.height);
        }

        Vector2 Size(Rect parentRect)
        {
            return new Vector2(
                sizeDelta.x + (anchorMax.x - anchorMin.x) * parentRect.width,
                sizeDelta.y + (anchorMax.y - anchorMin.y) * parentRect.height);
        }

        Vector2 PivotPoint(Rect parentRect)
        {
            return new Vector2(
                parentRect.x + (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x) * parentRect.width + anchoredPosition.x,
                parentRect.y + (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y) * parentRect.height + anchoredPosition.y);
        }
    }
}
