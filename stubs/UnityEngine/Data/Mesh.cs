// Stand-in of the Unity engine (UnityEngine.Mesh): a vertex array only.
namespace UnityEngine
{
    public class Mesh : Object
    {
        [SerializeField]
        private Vector3[] meshVertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
    }
}
