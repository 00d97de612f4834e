// Stand-in of the Unity engine's TextMesh Pro (TMPro.TextMeshProUGUI): UI text as plain data.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}
