/*
 * Bakes the skinned mesh's current pose into one reused Mesh and assigns it to the MeshCollider
 * whenever UpdateCollider is called.
 */
using UnityEngine;

public class MeshColliderUpdate : MonoBehaviour
{
    SkinnedMeshRenderer meshRenderer;
    MeshCollider collider;
    Mesh bakedMesh;

    void FixedUpdate () {
    }

    private void Awake() {
        meshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();
        collider = gameObject.GetComponent<MeshCollider>();
    }
    public void UpdateCollider() {
        if (bakedMesh == null)
            bakedMesh = new Mesh();
        meshRenderer.BakeMesh(bakedMesh);
        // Clearing first makes the collider rebuild from the re-baked mesh.
        collider.sharedMesh = null;
        collider.sharedMesh = bakedMesh;
    }
}
