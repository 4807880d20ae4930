/*
 * Merges the child meshes of crane parts into one combined mesh per described part, which cuts the
 * number of renderers. CombineCranes counts cranes as Jobsite children that have LVCraneData and
 * combines each ID from zero up. CombineCrane finds the crane root through its lift-level object
 * and walks every Description, skipping the names in ignoreList. CombineMeshes bakes the direct
 * child meshes into world space and hides or destroys the sources. It then adds a new child that
 * carries the first renderer's material and a MeshCollider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

namespace GalraTix
{
    public class CraneMeshCombine : MonoBehaviour
    {
        /// <summary>
        /// Descriptions must equal one of these entries exactly to be skipped, because Contains on
        /// the array compares whole strings.
        /// </summary>
        static string[] ignoreList = new string[] {"Sheave", "Cab", "Boom Cylinder", "Tire"};
        public static void CombineCranes()
        {
            // GetCraneCount searches the scene again on every loop check. Crane IDs combined are 0
            // up to count minus 1.
            for (int i = 0; i < GetCraneCount(); i++)
            {
                CombineCrane(i);
            }
        }

        public static void CombineCrane(int craneID)
        {
            // The crane root is the parent of that crane's MachinesAndVehicles level object.
            var crane = Utilities.GetLevelObjOnCrane(craneID, (int)LiftLevel.MachinesAndVehicles).transform.parent;

            var descriptions = crane.GetComponentsInChildren<Description>();
            
            foreach(var desc in descriptions)
            {
                if (ignoreList.Contains(desc.description)) { continue; }

                CombineMeshes(desc.transform);
            }
        }

        private static void CombineMeshes(Transform crane)
        {
            //For each transform with a mesh renderer on it add it to meshTransforms

            List<Transform> meshTransforms = new List<Transform>();

            foreach (Transform t in crane)
            {
                if (t == crane) { continue; }

                if (t.GetComponent<MeshRenderer>())
                {
                    meshTransforms.Add(t);
                }
            }

            // With fewer than two renderer children there is nothing to merge, so the part is left
            // as it is.
            if (meshTransforms.Count < 2) { return; }

            //For each mesh transform add their mesh filter to meshfilters

            List<MeshFilter> meshFilters = new List<MeshFilter>();
            List<CombineInstance> combineInstances = new List<CombineInstance>();

            foreach (Transform t in meshTransforms)
            {
                // Children with their own Description also appear in CombineCrane's list, and are
                // combined there as parts of their own.
                if(t.GetComponent<Description>())
                {
                    continue;
                }

                if (t.TryGetComponent<MeshFilter>(out MeshFilter mf))
                {
                    meshFilters.Add(mf);

                    CombineInstance ci = new CombineInstance();

                    ci.mesh = mf.sharedMesh;
                    // The world matrix bakes each source's placement into the vertices, which is
                    // why the new object is put at the world origin.
                    ci.transform = mf.transform.localToWorldMatrix;

                    // Sources under a part whose description contains Boom are only deactivated.
                    // All other sources are destroyed.
                    if(t.parent.TryGetComponent(out Description d) && d.description.Contains("Boom"))
                    {
                        mf.gameObject.SetActive(false);
                    }
                    else
                    {
                        Destroy(mf.gameObject);
                    }
                    
                    combineInstances.Add(ci);

                }
            }

            //Create New Mesh
            //Setup Combined Instances

            Mesh combinedMesh = new Mesh();
            combinedMesh.name = "New Mesh";

            GameObject newObject = new GameObject("New Object");

            // The new object is parented to the described part, which is the parent of the mesh
            // children.
            newObject.transform.SetParent(meshTransforms[0].transform.parent);
            newObject.transform.position = Vector3.zero;

            MeshFilter newMeshFilter = newObject.AddComponent<MeshFilter>();
            MeshRenderer newMeshRenderer = newObject.AddComponent<MeshRenderer>();

            // Copy The Material From The First Array Index
            Material camoMat = meshTransforms.First(x => x.GetComponent<MeshRenderer>()).GetComponent<MeshRenderer>().sharedMaterial;

            newMeshRenderer.sharedMaterial = camoMat;

            combinedMesh.CombineMeshes(combineInstances.ToArray());

            // "Set Combined_Mesh Meshfilter Mesh To Game_Obj"
            newMeshFilter.sharedMesh = combinedMesh;

            // The collider is added after sharedMesh is assigned, so when it is added it picks up
            // the combined mesh from the MeshFilter.
            if(!newObject.TryGetComponent(out MeshCollider col))
            {
                newObject.AddComponent<MeshCollider>();
            }
        }

        static int GetCraneCount()
        {
            // Only direct children of the first Jobsite found are counted.
            var jobsite = FindObjectOfType<Jobsite>();
            int count = 0;

            foreach(Transform child in jobsite.transform)
            {
                if(child.GetComponent<LVCraneData>())
                {
                    count++;
                }
            }
            return count;
        }
    }
}
