/*
 * Draws a flat quad of the given width that runs from the object's local position up by height,
 * and rebuilds it only when height changes. Update compares height with builtHeight each frame and
 * calls DrawMesh on a change; Start and the selection gizmo also reach DrawMesh. Vertices and UVs
 * are rebuilt on each draw, while triangles and colors are filled once and reused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hundred.Visual {
    [RequireComponent(typeof(MeshRenderer))][RequireComponent(typeof(MeshFilter))]
    public class StraightRopeVisual : MonoBehaviour {
        [SerializeField] private float height;
        /// <summary>
        /// This is the height last seen by Update; it starts at 0, so any nonzero height triggers
        /// one more rebuild on the first frame.
        /// </summary>
        [HideInInspector] private float builtHeight;
        [SerializeField] private float width;
        private MeshRenderer meshRenderer;
        private MeshFilter meshFilter;
        private Mesh mesh;
        private List<Vector3> vertices = new List<Vector3>();
        private List<int> triangles = new List<int>();
        private List<Color32> colors = new List<Color32>();
        private List<Vector2> uvs = new List<Vector2>();

        // Start is called before the first frame update
        void Start() {
            meshRenderer = GetComponent<MeshRenderer>();
            meshFilter = GetComponent<MeshFilter>();
            DrawMesh();
        }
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
            Vector3 from = this.transform.localPosition + new Vector3( 0, height, 0 );
            Vector3 to = this.transform.localPosition;

            // Both of these lists were just cleared, so this branch runs on every draw; the
            // triangle and color branches below run only once.
            if (vertices.Count < 4) {
                vertices.Add(new Vector3(-width * 0.5f, from.y, 0));
                vertices.Add(new Vector3(width * 0.5f, from.y, 0));
                vertices.Add(new Vector3(width * 0.5f, to.y, 0));
                vertices.Add(new Vector3(-width * 0.5f, to.y, 0));
            }
            if (uvs.Count < 4) {
                // V runs from -height at the from edge to 0 at the to edge, so with height 3 the
                // texture spans three units of V.
                uvs.Add(new Vector2(0, to.y - from.y));
                uvs.Add(new Vector2(1, to.y - from.y));
                uvs.Add(new Vector2(1, 0));
                uvs.Add(new Vector2(0, 0));
            }
            if (triangles.Count < 6) {
                // Two triangles cover corners 0 and 1 on the from edge and corners 2 and 3 on the
                // to edge.
                triangles.Add(0);
                triangles.Add(1);
                triangles.Add(2);
                triangles.Add(0);
                triangles.Add(2);
                triangles.Add(3);
            }
            if (colors.Count < 4) {
                for (int i = 0; i < 4; i++) {
                    colors.Add(Color.white);
                }
            }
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
            // Only height is compared, so changing width alone leaves the mesh as it was until
            // height changes.
            bool changed = height != builtHeight;
            builtHeight = height;
            if (changed) DrawMesh();
        }
        private void OnDrawGizmosSelected() {
            Vector3 p0 = this.transform.localPosition;
            Vector3 p1 = p0 + new Vector3( 0, height, 0 );
            // localPosition is added to p0 again here, as the mesh's vertices carry it too, so the
            // gizmos run upward along the mesh.
            Gizmos.DrawWireCube( this.transform.localPosition + p0, new Vector3( 1, 1, 1 ) );
            Gizmos.DrawWireCube( this.transform.localPosition + p1, new Vector3( 1, 1, 1 ) );
            Gizmos.DrawLine( this.transform.localPosition + p0, this.transform.localPosition + p1 );

            // Runs the height check while the object is selected, so inspector edits show in the
            // editor.
            Update();
        }
    }
}
