/*
 * Builds a flat ribbon mesh along the inherited node list and assigns it to the MeshFilter,
 * rebuilding only while the refresh flag is set. OnEnable caches the components and calls
 * MarkAsDirty, and Update then runs DrawMesh once and clears the flag. DrawMesh emits two vertices
 * per node on either side of the path, joins each consecutive pair with two triangles, and scales
 * U so the full path spans the length field.
 */
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class PolylineLineRenderer : Polyliner.Polyline {

	private MeshRenderer meshRenderer;
	private MeshFilter meshFilter;
	private Mesh mesh;

	/// <summary>
	/// Update consumes this flag, so setting it from outside forces exactly one rebuild on the next
	/// frame.
	/// </summary>
	public bool refresh = true;

	[SerializeField]
	private float width = 0.5f;

	[SerializeField]
	private float length = 0.5f;

	[SerializeField]
	private float mul = 0.5f;


	//Just for Serializing
	[SerializeField]
	private List<Vector3> vertices = new List<Vector3>();
	[SerializeField]
	private List<int> triangles = new List<int>();

	/// <summary>
	/// Not serialized, unlike vertices and triangles; both are refilled on every rebuild.
	/// </summary>
	private List<Color32> colors = new List<Color32>();
	private List<Vector2> uvs = new List<Vector2>();

	private void Start () {
		OnEnable();
	}

	private void OnEnable() {
		meshRenderer = GetComponent<MeshRenderer>();
		meshFilter = GetComponent<MeshFilter>();
		MarkAsDirty();
	}

	private void Update() {
		if (refresh) {
			DrawMesh();
			refresh = false;
		}
	}

	public void MarkAsDirty() {
		refresh = true;
	}

	private void DrawMesh() {
		// The mesh is created lazily on the first draw, so DrawMesh also works when called from
		// the gizmo hook.
		if (mesh == null) {
			meshRenderer = GetComponent<MeshRenderer>();
			meshFilter = GetComponent<MeshFilter>();

			mesh = new Mesh();
			mesh.MarkDynamic();
			meshFilter.mesh = mesh;
		}

		// The lists are cleared because a rebuild refills them from scratch.
		vertices.Clear();
		uvs.Clear();
		colors.Clear();
		triangles.Clear();
		
		float position = 0;
		int c = 0;

		Vector3 node;
		// At least two nodes are required, since nodes[1] is read unconditionally.
		Vector3 prevNode = nodes[0];
		Vector3 offset = (nodes[1] - prevNode).normalized * width;
		// Rotates the direction a quarter turn in the XY plane: direction (1,0,0) with width 0.5
		// gives offset (0,0.5,0), so the end vertices sit 0.25 above and below the node.
		offset.Set(-offset.y, offset.x, offset.z);

		colors.Add(Color.white);
		colors.Add(Color.white);

		vertices.Add(prevNode + offset * 0.5f);
		vertices.Add(prevNode - offset * 0.5f);

		uvs.Add(new Vector2(position * mul, 0));
		uvs.Add(new Vector2(position * mul, 1));

		// Covers interior nodes only, from index 1 to Count-2; the last node is handled after the
		// loop.
		for (int i = 1, count = nodes.Count - 1; i < count; i++) {
			node = nodes[i];

			offset = (node - prevNode).normalized * width;

			offset.Set(-offset.y, offset.x, offset.z);

			Vector3 prevSegment	= nodes[i-1];
			Vector3 currSegment	= nodes[i];
			Vector3 nextSegment	= nodes[i+1];

			Vector3 dir0 = (currSegment - prevSegment).normalized;
			Vector3 perp0 = new Vector3(-dir0.y, dir0.x, dir0.z);
			Vector3 dir1 = (nextSegment - currSegment).normalized;
			Vector3 perp1 = new Vector3(-dir1.y, dir1.x, dir1.z);

			// Offsets along the normalized sum of the incoming and outgoing perpendiculars. For a
			// left turn from +X to +Y this is (-0.707,0.707,0).
			vertices.Add(currSegment + (perp0 + perp1).normalized * 0.5f * width);
			vertices.Add(currSegment - (perp0 + perp1).normalized * 0.5f * width);

			// position accumulates arc length and becomes the raw U coordinate.
			position += Vector3.Distance(node, prevNode);

			colors.Add(Color.white);
			colors.Add(Color.white);

			uvs.Add(new Vector2(position, 0));
			uvs.Add(new Vector2(position, 1));

			prevNode = node;

			// With c vertices, c-4 and c-3 are the previous pair and c-2 and c-1 the new pair, so
			// the two triangles fill the quad between them.
			if (i > 0) {
				c = vertices.Count;
				triangles.Add(c - 4);
				triangles.Add(c - 2);
				triangles.Add(c - 3);

				triangles.Add(c - 3);
				triangles.Add(c - 2);
				triangles.Add(c - 1);
			}
		}

		node = nodes[nodes.Count - 1];

		offset = (node - prevNode).normalized * width;
		offset.Set(-offset.y, offset.x, offset.z);

		colors.Add(Color.white);
		colors.Add(Color.white);

		vertices.Add(node + offset * 0.5f);
		vertices.Add(node - offset * 0.5f);

		position += Vector3.Distance(node, prevNode);

		uvs.Add(new Vector2(position, 0));
		uvs.Add(new Vector2(position, 1));

		c = vertices.Count;
		triangles.Add(c - 4);
		triangles.Add(c - 2);
		triangles.Add(c - 3);

		triangles.Add(c - 3);
		triangles.Add(c - 2);
		triangles.Add(c - 1);

		// With length 0.5 and a path of 10 units, the ratio is 0.05 and the last U becomes 0.5.
		float ratio = length / position;

		for (int i = 0, count = uvs.Count; i < count; i++) {
			Vector2 uv = uvs[i];
			uvs[i] = new Vector2(uv.x * ratio, uv.y);
		}

		mesh.SetVertices(vertices);
		mesh.SetTriangles(triangles, 0);
		mesh.SetColors(colors);
		mesh.SetUVs(0, uvs);
		mesh.UploadMeshData(false);
	}

	/// <summary>
	/// Debug gizmos for corner A-B-C showing the segment perpendiculars, their average, and where
	/// the offset lines cross, shifted into world space by transform.position.
	/// </summary>
	private void Intersections(Vector3 A, Vector3 B, Vector3 C) {
		Gizmos.color = Color.red;
		Vector3 dir0 = (B - A).normalized;
		Vector3 perp0 = new Vector3(-dir0.y, dir0.x, dir0.z);
		Gizmos.DrawSphere(A + dir0,		0.2f);
		Gizmos.DrawSphere(A + perp0,	0.2f);
		Gizmos.DrawSphere(A - perp0,	0.2f);

		Gizmos.DrawSphere(B + perp0,	0.1f);
		Gizmos.DrawSphere(B - perp0,	0.1f);

		Gizmos.color = Color.blue;
		Vector3 dir1 = (C - B).normalized;
		Vector3 perp1 = new Vector3(-dir1.y, dir1.x, dir1.z);

		Gizmos.DrawSphere(B + dir1,		0.2f);
		Gizmos.DrawSphere(B + perp1,	0.2f);
		Gizmos.DrawSphere(B - perp1,	0.2f);

		Gizmos.color = Color.green;
		Gizmos.DrawSphere(B + (perp0 + perp1) * 0.5f,	0.2f);
		Gizmos.DrawSphere(B - (perp0 + perp1) * 0.5f,	0.2f);

		Vector3 res;
		bool intersects;

		intersects = Utils.MathUtil.LineIntersect(out res, A + perp0, dir0 * 1000, B + perp1, dir1 * 1000);
		
		if (intersects) {
			Gizmos.color = Color.black;
			Gizmos.DrawSphere(res + transform.position, 0.2f);
		}

		intersects = Utils.MathUtil.LineIntersect(out res, A - perp0, dir0 * 1000, B - perp1, dir1 * 1000);
		
		if(intersects) {
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(res + transform.position, 0.2f);	
		}
	}

	/// <summary>
	/// Rebuilds the mesh on every gizmo draw while the object is selected.
	/// </summary>
	private void OnDrawGizmosSelected() {
		DrawMesh();
	}

}
