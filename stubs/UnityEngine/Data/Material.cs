// Stand-in of the Unity engine (UnityEngine.Material): a named colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
