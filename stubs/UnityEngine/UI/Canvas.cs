// Stand-in of the Unity engine (UnityEngine.Canvas, CanvasGroup): a canvas shows its children while enabled.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public static bool IsShown(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;

        internal static bool AllowsInteraction(Transform start)
        {
            return Allows(start, group => group.interactable);
        }

        internal static bool AllowsRaycasts(Transform start)
        {
            return Allows(start, group => group.blocksRaycasts);
        }

        static bool Allows(Transform start, System.Func<CanvasGroup, bool> allows)
        {
            // This walk always runs to the root, unlike Unity, where a group with
            // ignoreParentGroups set stops the search at that group.
            for (Transform t = start; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !allows(group))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
