// Stand-in of the Unity engine (UnityEngine.Renderer, MeshRenderer, MeshFilter): which material and mesh an object shows.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        [System.NonSerialized]
        private Material ownMaterial;

        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(sharedMaterial, ownMaterial))
                {
                    ownMaterial = new Material(sharedMaterial);
                    ownMaterial.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = ownMaterial;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
