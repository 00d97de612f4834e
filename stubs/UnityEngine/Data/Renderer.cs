// Stand-in of the Unity engine (UnityEngine.Renderer, MeshRenderer): which material an object shows.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer
    {
    }
}
