// Stand-in of the Unity engine (UnityEngine.Mesh): vertex and triangle arrays only.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        [SerializeField]
        private Vector3[] meshVertices = new Vector3[0];
        [SerializeField]
        private int[] meshTriangles = new int[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])meshTriangles.Clone(); }
            set { meshTriangles = value == null ? new int[0] : (int[])value.Clone(); }
        }
    }
}
