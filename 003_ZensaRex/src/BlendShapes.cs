/*
 * Deforms a per-instance copy of a mesh each frame by adding weighted offsets from a
 * BlendShapeData asset. Weights can be driven by the local height of child transforms.
 * InitialiseMeshData caches the base and working vertex and normal arrays, then calls
 * InitializeLinks. InitializeLinks pairs each transform named animPrefix plus a shape name with
 * that shape's index and allocates a zeroed weight array. Each Update first copies linked
 * transform heights into blends, then ComputeBlends rebuilds the mesh from the cached base.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
public class BlendShapes : MonoBehaviour {
    public class BlendWeightLink {
        public Transform sourceTransform;
        public int dstWeightIndex;
    }

    public BlendShapeData blendShapeData;

    private BlendShapeData _previousBlendShapesData;

    [HideInInspector]
    public float[] blends;

    private Mesh workingMesh;

    public Transform BlendShapeAnimNodes;

    [System.NonSerialized]
    [HideInInspector]
    public bool debug = false;
    [System.NonSerialized]
    [HideInInspector]
    public int numberOfVertsModified = 0;

    private List<BlendWeightLink> blendWeightLinks;

    private Vector3[] workingVertices;
    private Vector3[] workingNormals;
    private Vector3[] baseVertices;
    private Vector3[] baseNormals;

    public float blendshapeAnimNodesScale = 100.0f;
	
    /// <summary>
    /// InitializeLinks runs twice here, once inside InitialiseMeshData and again directly; the
    /// second run rebuilds the list and zeroes blends again.
    /// </summary>
    void Awake () {
        InitialiseMeshData();
        InitializeLinks();
    }

    public void InitialiseMeshData() {
        if (blendShapeData) {
            enabled = true;
            _previousBlendShapesData = blendShapeData;
            
            Component skin = gameObject.GetComponent(typeof(SkinnedMeshRenderer));
            MeshFilter workingMeshFilter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
            if (skin != null) {
                // Accessing MeshFilter.mesh makes an instance copy of the skinned mesh; assigning
                // it back to the renderer lets both deform this copy instead of the shared asset.
                workingMeshFilter.sharedMesh = (skin as SkinnedMeshRenderer).sharedMesh;
                workingMesh = workingMeshFilter.mesh;
                (skin as SkinnedMeshRenderer).sharedMesh = workingMesh;
            } else {
                workingMesh = workingMeshFilter.mesh;
            }

            // Mesh.vertices and Mesh.normals return new arrays on each read, so the base and
            // working arrays are separate; the base ones stay untouched as the reset source.
            baseVertices = workingMesh.vertices;
            workingVertices = workingMesh.vertices;
            baseNormals = workingMesh.normals;
            workingNormals = workingMesh.normals;
        }
        else if (!blendShapeData) {
            // Turning the component off keeps Update from calling ComputeBlends while there is no
            // shape data.
            this.enabled = false;
        }
        
        InitializeLinks();
    }

	/// <summary>
	/// Weights of zero or below are skipped, and blends must have one entry per shape. Offsets are
	/// summed, so base (0,1,0) with delta (0,0.5,0) at weight 0.4 gives (0,1.2,0). A second shape
	/// touching the same vertex adds on top.
	/// </summary>
	public void ComputeBlends() {
        // Brute force and ugly approach but saves on building a list
        // every frame to normalize a sparse array of blends and their shape id's

        // Reset mesh back to base mesh and pull in to case weights set to zero
        System.Array.Copy(baseVertices, workingVertices, baseVertices.Length);
        System.Array.Copy(baseNormals, workingNormals, baseNormals.Length);
        numberOfVertsModified = 0;
        for (int blendIndex = 0; blendIndex < blendShapeData.blendShapes.Length; ++blendIndex) {
            float blendWeight = blends[blendIndex];
            if (blends[blendIndex] > 0) {
                    BlendShapeData.BlendShape workingShape = blendShapeData.blendShapes[blendIndex];
                    int numVerts = workingShape.vertices.Length;
                    for (int vertIndex = 0; vertIndex < numVerts; ++vertIndex) {
                        // ids maps each sparse entry of the shape to a mesh vertex index; normals
                        // and ids must be at least as long as vertices.
                        int shapeVertId = workingShape.ids[vertIndex];
                        // Blend on top of the working mesh vertices.
                        workingVertices[shapeVertId] = workingVertices[shapeVertId] + (workingShape.vertices[vertIndex] * blendWeight);
                        workingNormals[shapeVertId] = workingNormals[shapeVertId] + (workingShape.normals[vertIndex] * blendWeight);
                    }
                    // This counts applied entries, so a vertex moved by two shapes counts twice.
                    numberOfVertsModified += numVerts;
            }
        }
        workingMesh.vertices = workingVertices;
        workingMesh.normals = workingNormals;
    }

    void Update () {
        UpdateLinks();
        ComputeBlends();
    }

    private void UpdateLinks()
    {
        // With debug set, link updates are skipped and blends keep whatever values were written
        // directly.
        if (blendWeightLinks != null && !debug && blendWeightLinks.Count > 0)
        {
            foreach (var link in blendWeightLinks)
            {
                // For example, a local y of 0.01 at the default scale of 100 gives a weight of 1.
                blends[link.dstWeightIndex] = link.sourceTransform.localPosition.y * blendshapeAnimNodesScale;
            }
        }
    }

    private void InitializeLinks()
    {
        if (blendShapeData)
        {
            // Without a root for the anim nodes, the method returns before it creates the list or
            // reallocates blends.
            if (BlendShapeAnimNodes == null)
            {
                return;
            }

            blendWeightLinks = new List<BlendWeightLink>();

            // Inactive children and the root itself are included.
            Transform[] sourceArray = BlendShapeAnimNodes.GetComponentsInChildren<Transform>(true);
            string animPrefix = blendShapeData.animPrefix;

            foreach (var sourceBone in sourceArray)
            {
                if(!sourceBone.name.StartsWith(animPrefix))
                    continue;
                    
                // With the prefix animNode_, a node named animNode_Smile yields Smile and matches
                // a shape regardless of case; if two nodes match one shape, the later one in the
                // list sets its weight last.
                string blendShapeName = sourceBone.name.Substring(animPrefix.Length);

                for (int i = 0; i < blendShapeData.blendShapes.Length; i++)
                {
                    if (blendShapeName.Equals(blendShapeData.blendShapes[i].name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        var link = new BlendWeightLink();
                        link.sourceTransform = sourceBone;
                        link.dstWeightIndex = i;
                        blendWeightLinks.Add(link);
                    }
                }
            }

            blends = new float[blendShapeData.blendShapes.Length];
        }
    }
}
