/*
 * Checks two rendering helpers on hand-built scenes: CombineChildren, which merges an object's
 * child meshes into one mesh per material and hides the children, and SetRenderQueue, which gives
 * each of a renderer's materials its own queue. Part and Triangles build the children, and each
 * case starts from Run.New so the shared scene is empty.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RenderTests {
	static Material red = new Material(), blue = new Material();

	static GameObject Part(Transform parent, Vector3 at, Mesh mesh, params Material[] materials) {
		GameObject go = new GameObject("part");
		go.transform.parent = parent;
		go.transform.localPosition = at;
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().sharedMaterials = materials;
		return go;
	}

	/// <summary>
	/// Every mesh has the same four vertices (origin, right, up, forward) and each array becomes
	/// one submesh, so an index names the same corner in every part.
	/// </summary>
	static Mesh Triangles(params int[][] subMeshes) {
		Mesh m = new Mesh();
		m.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.forward };
		m.subMeshCount = subMeshes.Length;
		for (int i = 0; i < subMeshes.Length; i++) m.SetTriangles(subMeshes[i], i);
		return m;
	}

	[Fact]
	public void CombineChildrenMergesOneMeshPerMaterialAndHidesTheChildren() {
		Run.New();
		GameObject props = new GameObject("props");
		props.transform.position = new Vector3(10, 0, 0);
		GameObject a = Part(props.transform, new Vector3(0, 5, 0), Triangles(new[] { 0, 1, 2 }), red);
		GameObject b = Part(props.transform, new Vector3(0, 0, 5), Triangles(new[] { 0, 2, 3 }, new[] { 1, 2, 3 }), red, blue);
		props.AddComponent<CombineChildren>();
		Engine.Frame();
		Assert.False(a.renderer.enabled);
		Assert.False(b.renderer.enabled);
		MeshFilter[] combined = System.Array.ConvertAll(props.GetComponentsInChildren(typeof(MeshFilter)), c => (MeshFilter)c);
		MeshFilter redMesh = System.Array.Find(combined, f => f.name == "Combined mesh" && f.renderer.sharedMaterial == red);
		MeshFilter blueMesh = System.Array.Find(combined, f => f.name == "Combined mesh" && f.renderer.sharedMaterial == blue);
		// Red collects a's submesh and b's first one; b's indices 0, 2, 3 move past a's four
		// vertices to 4, 6, 7.
		Assert.Equal(new[] { 0, 1, 2, 4, 6, 7 }, redMesh.sharedMesh.GetTriangles(0));
		// Vertices are moved by each child's local position but not by the parent's x of 10: a's
		// right (1,0,0) plus (0,5,0) gives (1,5,0), and b's forward plus (0,0,5) gives (0,0,6).
		Assert.Equal(new Vector3(1, 5, 0), redMesh.sharedMesh.vertices[1]);
		Assert.Equal(new Vector3(0, 0, 6), redMesh.sharedMesh.vertices[7]);
		// Blue takes only b's second submesh, whose indices stay 1, 2, 3 with nothing ahead of
		// them.
		Assert.Equal(new[] { 1, 2, 3 }, blueMesh.sharedMesh.GetTriangles(0));

		// With one material the merged mesh goes on the object itself.
		Run.New();
		props = new GameObject("props");
		a = Part(props.transform, new Vector3(0, 5, 0), Triangles(new[] { 0, 1, 2 }), red);
		Part(props.transform, Vector3.zero, Triangles(new[] { 1, 2, 3 }), red);
		props.AddComponent<CombineChildren>();
		Engine.Frame();
		// The second part's 1, 2, 3 follow a's four vertices as 5, 6, 7; vertex 2 is up (0,1,0)
		// plus a's (0,5,0).
		Assert.Equal(new[] { 0, 1, 2, 5, 6, 7 }, props.GetComponent<MeshFilter>().sharedMesh.GetTriangles(0));
		Assert.Equal(new Vector3(0, 6, 0), props.GetComponent<MeshFilter>().sharedMesh.vertices[2]);
		Assert.True(props.renderer.enabled);
		Assert.Same(red, props.renderer.sharedMaterial);
		Assert.False(a.renderer.enabled);
	}

	[Fact]
	public void SetRenderQueueGivesEachMaterialItsQueue() {
		Run.New();
		GameObject go = new GameObject("glass");
		// Kept inactive while the private queue list is written, so the script starts up with
		// three queues for two materials.
		go.active = false;
		go.AddComponent<MeshRenderer>().sharedMaterials = new[] { red, blue };
		SetRenderQueue q = go.AddComponent<SetRenderQueue>();
		typeof(SetRenderQueue).GetField("m_queues", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(q, new[] { 3100, 2450, 1000 });
		go.active = true;
		// Only as many queues as there are materials are used, and they land on the renderer's own
		// copies, so the shared red keeps the default 2000.
		Assert.Equal(new[] { 3100, 2450 }, System.Array.ConvertAll(go.renderer.materials, m => m.renderQueue));
		Assert.Equal(2000, red.renderQueue);
	}
}
