/*
 * Resizes a box collider every frame to the mesh bounds, with the y and z sizes swapped.
 */
using UnityEngine;

public class FindMeshBound : MonoBehaviour
{
    public MeshFilter MyMeshFilter;
    public Mesh MyMesh;
    public BoxCollider MyCollider;

    private void Update()
    {
        MyCollider.size = GetSizeCarCollider(MyMeshFilter);
    }
    /// <summary>
    /// E.g. a bounds size of (2, 1, 4) becomes (2, 4, 1).
    /// </summary>
    public Vector3 GetSizeCarCollider(MeshFilter meshFilter)
    {
        Vector3 firstSize = meshFilter.mesh.bounds.size;

        float temp = firstSize.z;
        firstSize.z = firstSize.y;
        firstSize.y = temp;

        return firstSize;
    }
}
