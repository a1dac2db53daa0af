/*
 * Builds a procedural triangle-strip mesh and rebuilds it every frame, and in the editor whenever
 * the object is selected. DrawMesh creates the mesh on first use, refills the serialized vertex,
 * UV, color and triangle lists from fixed constants plus mul and delay, and uploads them. The
 * strip runs 7 units along x as pairs of bottom and top vertices, and a half sine with peak height
 * mul arches it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Visual{
    [RequireComponent(typeof(MeshRenderer))] [RequireComponent(typeof(MeshFilter))]
    public class LinerVisual : MonoBehaviour {
        [SerializeField] private Vector3 from;
        [SerializeField] private Vector3 to;
        private MeshRenderer meshRenderer;
        private MeshFilter meshFilter;
        private Mesh mesh;
        [Range(0, 10)] [SerializeField] private float delay;
        [SerializeField] private List<Vector3> vertices = new List<Vector3>();
        [SerializeField] private List<int> triangles = new List<int>();
        [SerializeField] private List<Color32> colors = new List<Color32>();
        [SerializeField] private List<Vector2> uvs = new List<Vector2>();
        [SerializeField] private float mul = 2;

        // Start is called before the first frame update
        void Start() {
            meshRenderer = GetComponent<MeshRenderer>();
            meshFilter = GetComponent<MeshFilter>();
            DrawMesh();
        }
        /// <summary>
        /// The mesh is created here rather than only in Start, so OnDrawGizmosSelected can build it
        /// in the editor before Start has run.
        /// </summary>
        private void DrawMesh() {
            if (mesh == null) {
                meshRenderer = GetComponent<MeshRenderer>();
                meshFilter = GetComponent<MeshFilter>();
                mesh = new Mesh();
                mesh.MarkDynamic();
                meshFilter.mesh = mesh;
            }
            vertices.Clear();
            uvs.Clear();
            colors.Clear();
            triangles.Clear();
            // Fixed shape: x spans -3.5 to 3.5 in parts = 40 steps of 0.175, with the bottom edge
            // at y = -1 and the top edge one unit above it.
            float length = 7;
            float start = -length * 0.5f;
            float center = -1;
            float stretch = 1;
            float sections = 8;

            vertices.Add(new Vector3(start, center, 0));
            vertices.Add(new Vector3(start, center + stretch, 0));
            float parts = 5 * sections;
            float step = length / parts;
            // vertices ( Triangles )
            float arg = 0;

            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos( arg ), 0));
            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos( arg ), 1));
            colors.Add(Color.red);
            colors.Add(Color.red);

            // triangles ( Snake's body )
            int first = 0;
            // Vertices 2 to 39 alternate bottom (even i) and top (odd i); at i = 20 the sine term
            // is 1, so that pair is lifted by the full mul.
            for (int i = 2, count = (int)parts; i < count; i++) {
                // vertex
                arg = Mathf.PI * ( i / (float)count );

                vertices.Add(new Vector3(
                    start + i * step,
                    center + stretch * (i % 2) + Mathf.Sin( arg ) * mul,
                    0
                ));
                uvs.Add(new Vector2(delay + i * step + Mathf.Cos( arg ), (i % 2)));
                colors.Add(Color.HSVToRGB(i / parts, 1, 1));

                // triangle
                if (i % 2 == 0) {
                    triangles.Add(first + i - 2 + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i + 0);
                }
                else {
                    // Odd i reverses the index order, so every triangle in the strip keeps the
                    // same winding as the even ones.
                    triangles.Add(first + i + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i - 2 + 0);
                }
            }

            // last vertices

            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            // Count is 40 for the previous add and 41 here, so the end pair also lands bottom then
            // top, both at x = 3.5.
            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));
            
            // first triangle
            first = vertices.Count;
            // first is 42 here, so the two closing triangles are 38,39,40 and 41,40,39, joining
            // the last loop pair to the end pair.
            triangles.Add(first - 4);
            triangles.Add(first - 3);
            triangles.Add(first - 2);
            // second triangle
            triangles.Add(first - 1);
            triangles.Add(first - 2);
            triangles.Add(first - 3);
            // apply
            mesh.SetVertices(vertices);
            mesh.SetTriangles(triangles, 0);
            mesh.SetColors(colors);
            mesh.SetUVs(0, uvs);
            // Passing false keeps the mesh readable, so it can be refilled on the next call.
            mesh.UploadMeshData(false);
        }

        // Update is called once per frame
        void Update()
        {
            DrawMesh();
        }

        private void OnDrawGizmosSelected() {
            Update();
        }
    }
}
