/*
 * At startup, merges the meshes of every enabled, mesh-bearing renderer returned by
 * GetComponentsInChildren into one mesh per shared material. A first pass groups mesh instances by
 * material in a hashtable. Each instance carries a transform into this object's local space, and
 * the pass disables the source renderers. A second pass combines each group with
 * MeshCombineUtility. With a single material the result goes on this object's own filter and
 * renderer; otherwise each material gets a new child object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]

public class CombineChildren : MonoBehaviour {
    public bool generateTriangleStrips = true;

    void  Start ()
    {
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        // Vertices are brought into this object's local space, so the combined mesh lines up when
        // it is drawn under this transform.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable();

        for (int i=0;i<filters.Length;i++) 
        {
            MeshFilter filter = (MeshFilter)filters[i];
            Renderer curRenderer = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = filter.sharedMesh;
            if (curRenderer!=null && curRenderer.enabled && instance.mesh!=null) { 
                // Applies the child's local-to-world matrix, then world-to-this-local: a child at
                // world x=5 under this object at x=2, with no rotation or scale, gets its vertices
                // shifted by +3.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;

                Material[] materials = curRenderer.sharedMaterials;
                for (int m=0;m<materials.Length;m++) { 
                    // Clamps the submesh: with three materials on a two-submesh mesh, material
                    // slot 2 reuses submesh 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    ArrayList objects = (ArrayList)materialToMesh[materials[m]];
                    if (objects != null) {
                        objects.Add(instance);
                    } else {
                        objects = new ArrayList ();
                        objects.Add(instance);
                        materialToMesh.Add(materials[m], objects);
                    }
                }

                // Hidden so the originals are not drawn alongside the combined copy.
                curRenderer.enabled = false;
            }
        }

        foreach (System.Collections.DictionaryEntry de in materialToMesh) 
        {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            // We have a maximum of one material, so just attach the mesh to our own game object
            if (materialToMesh.Count == 1) 
            {				
                // Make sure we have a mesh filter & renderer
                if (GetComponent(typeof(MeshFilter)) == null) 
                    gameObject.AddComponent(typeof(MeshFilter));
                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");
					
                MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                // Only one key exists in this branch, so its material goes on this object's
                // renderer.
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            }
            // We have multiple materials to take care of, build one mesh / gameobject for each material 
            // and parent it to this object
            else 
            {				
                GameObject go = new GameObject ("Combined mesh");
                // Parenting with an identity local transform keeps the already local-space
                // vertices in place.
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }
}
