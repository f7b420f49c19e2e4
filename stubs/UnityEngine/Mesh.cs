// Stand-in for Unity's Mesh and MeshFilter: vertices and one triangle list per sub-mesh, as far as the scripts and MeshCombineUtility use them.
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class Mesh : Object {
		readonly List<int[]> subMeshes = new List<int[]> { new int[0] };
		public Vector3[] vertices = new Vector3[0];

		public int subMeshCount {
			get { return subMeshes.Count; }
			set {
				while (subMeshes.Count < value) subMeshes.Add(new int[0]);
				if (value > 0 && subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value);
			}
		}
		public int[] GetTriangles(int subMesh) { return (int[])subMeshes[subMesh].Clone(); }
		public void SetTriangles(int[] triangles, int subMesh) { subMeshes[subMesh] = (int[])triangles.Clone(); }
	}

	public sealed class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
