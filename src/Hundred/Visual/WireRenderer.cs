/*
 * Builds the same arched, hue-colored strip as a dynamic mesh every frame, and when the object is
 * selected draws a gizmo polyline through the points list with a short perpendicular tick at the
 * start of each segment. The points only shape the gizmo; DrawMesh works from fixed constants, mul
 * and delay. Selecting the object also triggers a rebuild through Update, so edits show in the
 * editor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Visual {
    [RequireComponent(typeof(MeshRenderer))] [RequireComponent(typeof(MeshFilter))]
    public class WireRenderer : MonoBehaviour {
        /// <summary>
        /// Offsets from transform.position, read only by OnDrawGizmosSelected.
        /// </summary>
        [SerializeField] private List<Vector3> points;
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
        private void DrawMesh() {
            // The mesh is created on first use, so a gizmo call in the editor can draw it even
            // before Start.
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

            vertices.Add(new Vector3(start, center, 0));
            vertices.Add(new Vector3(start, center + stretch, 0));
            // 40 parts of 0.175 units cover the 7-unit length; two start vertices, 38 loop
            // vertices and two end vertices make 42 in all.
            float parts = 5 * sections;
            float step = length / parts;
            // vertices ( Triangles )
            float arg = 0;

            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos(arg), 0));
            uvs.Add(new Vector2(delay + 0 * step + Mathf.Cos(arg), 1));
            colors.Add(Color.red);
            colors.Add(Color.red);

            // triangles ( Snake's body )
            int first = 0;
            // arg runs from 0 to just under pi, so sin(arg) * mul rises to mul at i = 20 and falls
            // back again, arching the strip.
            for (int i = 2, count = (int)parts; i < count; i++) {
                // vertex
                arg = Mathf.PI * (i / (float)count);

                vertices.Add(new Vector3(
                    start + i * step,
                    center + stretch * (i % 2) + Mathf.Sin(arg) * mul,
                    0
                ));
                uvs.Add(new Vector2(delay + i * step + Mathf.Cos(arg), (i % 2)));
                colors.Add(Color.HSVToRGB(i / parts, 1, 1));

                // triangle
                if (i % 2 == 0) {
                    triangles.Add(first + i - 2 + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i + 0);
                } else {
                    // Odd i lists the same three indices in reverse, so all of the strip's
                    // triangles face one way.
                    triangles.Add(first + i + 0);
                    triangles.Add(first + i - 1 + 0);
                    triangles.Add(first + i - 2 + 0);
                }
            }

            // last vertices

            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            // vertices.Count is 41 at this add, which gives the top end vertex y = 0 after the
            // bottom one at y = -1.
            vertices.Add(new Vector3(start + length, center + stretch * (vertices.Count % 2), 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 0));
            uvs.Add(new Vector2(delay + parts * step - 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));
            colors.Add(Color.HSVToRGB(1, 1, 1));

            // first triangle
            first = vertices.Count;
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
        void Update()
        {
            DrawMesh();
        }

        private void OnDrawGizmosSelected() {
            if (points.Count > 1) {
                Vector3 lastPoint = points[0];                
                for (int i = 1; i < points.Count; i++) {
                    Gizmos.DrawLine( lastPoint + this.transform.position, points[i] + this.transform.position );
                    // This is the segment direction used for the tick; coincident points normalize
                    // to zero and give no tick.
                    Vector3 n = ( points[i] - lastPoint ).normalized;

                    // Rotating (x, y) to (-y, x) gives the in-plane perpendicular, so the tick is
                    // a unit-length line on each side of the segment start.
                    n.Set( -n.y, n.x, n.z );

                    Gizmos.DrawLine( lastPoint + this.transform.position, lastPoint + this.transform.position + n);
                    Gizmos.DrawLine( lastPoint + this.transform.position, lastPoint + this.transform.position - n );

                    lastPoint = points[i];
                }
            }

            // Calling Update here rebuilds the mesh while the object is selected in the editor.
            Update();            
        }
    }
}
