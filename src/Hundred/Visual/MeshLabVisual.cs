/*
 * Generates a colored, arched strip mesh that is rebuilt on every Update and, in the editor,
 * whenever the object is selected. DrawMesh clears its serialized lists and lays out 42 vertices
 * in bottom and top pairs along x from -3.5 to 3.5. It lifts them by mul times a half sine and
 * writes them into one dynamic mesh owned by this component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Visual {
    [RequireComponent(typeof(MeshRenderer))][RequireComponent(typeof(MeshFilter))]
    public class MeshLabVisual : MonoBehaviour {
        [SerializeField] private Vector3 from;
        [SerializeField] private Vector3 to;
        private MeshRenderer meshRenderer;
        private MeshFilter meshFilter;
        private Mesh mesh;
        [Range(0, 10)][SerializeField] private float delay;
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
        private void DrawMesh() {
            // Lazy creation covers calls from OnDrawGizmosSelected in edit mode, where Start may
            // not have run.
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
            float length = 7;
            float start = -length * 0.5f;
            float center = -1;
            float stretch = 1;
            float sections = 8;

            // The strip starts with a bottom vertex at y = -1 and a top vertex at y = 0, both at x
            // = -3.5.
            vertices.Add(new Vector3(start, center, 0));
            vertices.Add(new Vector3(start, center + stretch, 0));
            float parts = 5 * sections;
            float step = length / parts;
            // vertices ( Triangles )
            float arg = 0;

            // U is delay plus the distance along x plus the cosine of the arc angle, so the first
            // pair gets delay + 1 and the last gets delay + 7 - 1 = delay + 6; changing delay
            // slides the texture along the strip.
            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos(arg), 0));
            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos(arg), 1));
            colors.Add(Color.red);
            colors.Add(Color.red);

            // triangles ( Snake's body )
            int first = 0;
            for (int i = 2, count = (int)parts; i < count; i++) {
                // vertex
                arg = Mathf.PI * (i / (float)count);

                vertices.Add(new Vector3(
                    start + i * step,
                    center + stretch * (i % 2) + Mathf.Sin(arg) * mul,
                    0
                ));
                uvs.Add(new Vector2(delay + i * step + Mathf.Cos(arg), (i % 2)));
                // Hue runs as i / 40 along the strip, so the colors pass through the spectrum
                // between the red start pair and the hue-1 end pair.
                colors.Add(Color.HSVToRGB(i / parts, 1, 1));

                // triangle
                if (i % 2 == 0) {
                    // Even i makes the triangle (i-2, i-1, i); for i = 2 that is vertices 0, 1 and
                    // 2.
                    triangles.Add(first + i - 2 + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i + 0);
                } else {
                    triangles.Add(first + i + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i - 2 + 0);
                }
            }

            // last vertices

            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));

            // first triangle
            first = vertices.Count;
            // first is 42 here, so these two triangles are 38,39,40 and 41,40,39, closing the
            // strip onto the end pair.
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
            mesh.UploadMeshData(false);
        }

        // Update is called once per frame
        void Update() {
            DrawMesh();
        }

        private void OnDrawGizmosSelected() {
            Update();
        }
    }
}
