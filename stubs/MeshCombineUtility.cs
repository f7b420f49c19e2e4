// Stand-in for the Standard Assets' MeshCombineUtility: combines meshes into one, each brought in by its own matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility {

	public struct MeshInstance {
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>
	/// One mesh with every instance's vertices moved by its matrix, and the triangles of its chosen sub-mesh, renumbered
	/// to follow the vertices before them. Strips would draw the same triangles, so the list form is kept either way.
	/// </summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips) {
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance c in combines) {
			if (c.mesh == null) continue;
			int first = vertices.Count;
			foreach (int t in c.mesh.GetTriangles(c.subMeshIndex)) triangles.Add(first + t);
			foreach (Vector3 v in c.mesh.vertices) vertices.Add(c.transform.MultiplyPoint(v));
		}
		Mesh combined = new Mesh();
		combined.name = "Combined Mesh";
		combined.vertices = vertices.ToArray();
		combined.SetTriangles(triangles.ToArray(), 0);
		return combined;
	}
}
