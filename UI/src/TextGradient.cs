/*
 * Recolours a UI graphic's mesh with a four-corner gradient applied to each quad separately, so
 * every character of a Text gets the full gradient. ModifyMesh expands the mesh into a triangle
 * stream in a pooled list, colours it in place and then rebuilds the mesh from it. The list goes
 * back to the pool even if an exception occurs.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextGradient")]
[ExecuteInEditMode]
public class TextGradient : BaseMeshEffect
{
    [SerializeField] private VertexGradient vertexGradient;
    [System.Serializable]
    public struct VertexGradient
    {
        public Color32 topLeft;
        public Color32 topRight;
        public Color32 bottomLeft;
        public Color32 bottomRight;
    }
    public override void ModifyMesh(VertexHelper mesh)
    {
        if (!IsActive())
        {
            return;
        }

        if (mesh.currentVertCount > 0)
        {
            var vertexList = Common.ListPool<UIVertex>.Instance.Rent();

            try
            {
                mesh.GetUIVertexStream(vertexList);
                var count = mesh.currentIndexCount;

                // Each quad arrives as six vertices forming two triangles, in the order top-left,
                // top-right, bottom-right, then bottom-right, bottom-left, top-left. The loop
                // assumes this layout and a count that is a multiple of six. The count equals the
                // stream length because GetUIVertexStream emits one vertex per index.
                int i = 0;
                while (i < count)
                {
                    var vertex = vertexList[i];
                    vertex.color = vertexGradient.topLeft;
                    vertexList[i++] = vertex;
                    //主要是更改下面这6个顶点
                    vertex = vertexList[i];
                    vertex.color = vertexGradient.topRight;
                    vertexList[i++] = vertex;
                    vertex = vertexList[i];
                    vertex.color = vertexGradient.bottomRight;
                    vertexList[i++] = vertex;

                    vertex = vertexList[i];
                    vertex.color = vertexGradient.bottomRight;
                    vertexList[i++] = vertex;
                    vertex = vertexList[i];
                    vertex.color = vertexGradient.bottomLeft;
                    vertexList[i++] = vertex;
                    vertex = vertexList[i];
                    vertex.color = vertexGradient.topLeft;
                    vertexList[i++] = vertex;
                }

                mesh.Clear();
                mesh.AddUIVertexTriangleStream(vertexList);
            }
            finally
            {
                Common.ListPool<UIVertex>.Instance.Return(vertexList);
            }
        }
    }
}
