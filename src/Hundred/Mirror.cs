/*
 * Shows a movable window onto a texture: a flat quad of width by height centred on the object,
 * whose UV rectangle is moved each frame by two Value inputs. Start builds the mesh, and builds it
 * again when restart is ticked. Update only rewrites the four UVs. It relies on the vertex order
 * set in Start: 0 bottom-left, 1 bottom-right, 2 top-left, 3 top-right.
 */
using System.Collections.Generic;
using Hundred.Elbenia;
using UnityEngine;

namespace Hundred
{
  [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
  public class Mirror : MonoBehaviour
  {
    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private Mesh mesh;
    [SerializeField]
    private float width;
    [SerializeField]
    private float height;
    [SerializeField]
    private float u;
    [SerializeField]
    private float v;
    [SerializeField]
    private float minU;
    [SerializeField]
    private float minV;
    [SerializeField]
    private float maxU = 1;
    [SerializeField]
    private float maxV = 1;
    [SerializeField]
    private float w = 0.25f;
    [SerializeField]
    private float h = 0.25f;
    
    [SerializeField]
    private Value x;
    [SerializeField]
    private Value y;

    [SerializeField]
    private bool restart;

    [SerializeField]
    private bool update;
    
    private List<Vector3> vertices = new List<Vector3>();
    private List<int> triangles = new List<int>();
    private List<Color32> colors = new List<Color32>();
    private List<Vector2> uvs = new List<Vector2>();
    
    
    private void Start()
    {
      meshRenderer = GetComponent<MeshRenderer>();
      meshFilter = GetComponent<MeshFilter>();

      // The mesh is created once and marked dynamic because Update replaces its UVs every frame;
      // later Start calls reuse it and only refill its buffers.
      if (mesh == null)
      {
        this.meshRenderer = this.GetComponent<MeshRenderer>();
        this.meshFilter = this.GetComponent<MeshFilter>();

        this.mesh = new Mesh();
        this.mesh.MarkDynamic();
        this.meshFilter.mesh = this.mesh;
      }

      vertices.Clear();
      uvs.Clear();
      colors.Clear();
      triangles.Clear();
      
      vertices.Add(new Vector3(-width * 0.5f, -height * 0.5f, 0f));
      vertices.Add(new Vector3(width * 0.5f, -height * 0.5f, 0f));
      vertices.Add(new Vector3(-width * 0.5f, height * 0.5f, 0f));
      vertices.Add(new Vector3(width * 0.5f, height * 0.5f, 0f));
      
      // Two triangles over that vertex order, both wound clockwise as seen from the negative z
      // side.
      this.triangles = new List<int> { 2, 1, 0, 3, 1, 2 };
      this.uvs = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
      colors.Add(Color.white);
      colors.Add(Color.white);
      colors.Add(Color.white);
      colors.Add(Color.white);
      
      mesh.SetVertices(vertices);
      mesh.SetTriangles(triangles, 0);
      mesh.SetColors(colors);
      mesh.SetUVs(0, uvs);
      // Passing false keeps a CPU copy of the mesh, so the per-frame SetUVs in Update can still
      // write to it.
      mesh.UploadMeshData(false);
    }

    private void OnDrawGizmosSelected()
    {
    }

    private void Update()
    {
      if (restart)
      {
        Start();
        restart = false;
      }
      // Each input is mapped onto its range; e.g. x.Get() 0.5 with minU 0 and maxU 1 gives u 0.5,
      // and with w 0.25 the U span becomes 0.25 to 0.75.
      u = minU + (maxU - minU) * x.Get();
      v = minV + (maxV - minV) * y.Get();
      
      // The half-sizes w and h set the sampled window around (u, v), listed in the same corner
      // order as the vertices.
      this.uvs = new List<Vector2>
      {
        new Vector2(-w + u, -h + v),
        new Vector2(w + u, -h + v),
        new Vector2(-w + u, h + v),
        new Vector2(w + u, h + v)
      };
      mesh.SetUVs(0, uvs);
      mesh.UploadMeshData(false);
    }
  }
}
