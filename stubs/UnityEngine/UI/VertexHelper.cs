// Stand-in for Unity's VertexHelper and UIVertex (UnityEngine.UI): the vertices a graphic fills.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector2 uv0;
        public Vector2 uv1;
    }

    /// <summary>
    /// Vertices only; Unity's VertexHelper also keeps triangle indices.
    /// </summary>
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();

        public int currentVertCount => verts.Count;

        public void Clear() => verts.Clear();
        public void AddVert(UIVertex v) => verts.Add(v);
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
    }
}
