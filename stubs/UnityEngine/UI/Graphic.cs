// Stand-in of the Unity engine (UnityEngine.UI.Graphic, Image, Text, RectMask2D, VerticalLayoutGroup): UI elements as plain data.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        [SerializeField]
        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RectMask2D : Behaviour
    {
    }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;
    }
}
