/*
 * Merges the meshes of this object and its children once at startup. Each enabled child renderer's
 * shared mesh is grouped by material, the source renderers are turned off, and each group is
 * merged through MeshCombineUtility.Combine. With one material the merged mesh goes on this
 * object's own filter and renderer; otherwise each material gets a new child.
 */
using System.Collections;
using System;
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	/// This option has a far reaching impact on look'n'feel, restructures the mesh and can have a bad impact on performance.
	/// Use with care or at best not at all!
	/// specifies whether uv, normals and tangents should be generated in triangle strips or not.
	public bool generateTriangleStrips = true;
	
	
	void Start ()
	{
		{
			
			Component[] filters  = GetComponentsInChildren(typeof(MeshFilter));
			// Child transforms are put into this object's local space, since the merged mesh sits
			// on this object or on an identity child.
			Matrix4x4 myTransform = transform.worldToLocalMatrix;
			Hashtable materialToMesh = new Hashtable();
			
			for (int i=0;i<filters.Length;i++)
			{
				MeshFilter filter = (MeshFilter)filters[i];
				Renderer curRenderer = filters[i].renderer;
				MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
				instance.mesh = filter.sharedMesh;
				if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
					instance.transform = myTransform * filter.transform.localToWorldMatrix;
					
					Material[] materials = curRenderer.sharedMaterials;
					for (int m=0;m<materials.Length;m++)
					{
						// Clamps the submesh index: three materials on a mesh with two submeshes
						// give indices 0, 1, 1.
						instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
						
						ArrayList objects =  (ArrayList)materialToMesh[materials[m]] as ArrayList;
						if (objects != null) {
							objects.Add (instance);
						}
						else {
							objects  = new ArrayList ();
							objects.Add (instance);
							materialToMesh.Add (materials[m], objects);
						}
						
					}
					
					// Hides the original so it is not drawn beside the merged mesh.
					curRenderer.enabled = false;
				}
			}
			
			foreach (DictionaryEntry de in materialToMesh) {
				ArrayList elements = (ArrayList)de.Value;
				MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
				
				// This counts the whole table, so every group takes the same branch.
				if (materialToMesh.Count == 1)
				{
					if( GetComponent(typeof(MeshFilter)) == null )
						gameObject.AddComponent(typeof(MeshFilter));
					if (!GetComponent("MeshRenderer"))
						gameObject.AddComponent("MeshRenderer");
					
					MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
					renderer.material = (Material)de.Key;
					renderer.enabled = true;
				}
				else
				{
					GameObject go = new GameObject("Combined mesh");
					go.transform.parent = transform;
					// An identity local transform keeps vertices that are already in this object's
					// space where they were.
					go.transform.localScale = Vector3.one;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localPosition = Vector3.zero;
					go.AddComponent(typeof(MeshFilter));
					go.AddComponent("MeshRenderer");
					go.renderer.material = (Material)de.Key;
					MeshFilter filter = (MeshFilter)go.GetComponent (typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				}
			}
		}
	}
}
