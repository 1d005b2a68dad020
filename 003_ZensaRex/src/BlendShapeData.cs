/*
 * Asset describing sparse blend shapes for a base mesh: each shape lists per-vertex position and
 * normal offsets, the mesh vertex indices they apply to, and a name matched by animPrefix.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BlendShapeData : ScriptableObject {
        [System.Serializable]
        public class BlendShape {
            public string name;
            public Vector3[] vertices;
            public Vector3[] normals;
            public int[] ids;
        }
        public Mesh baseMesh;
        public BlendShape[] blendShapes = new BlendShape[0];

        public string animPrefix = "animNode_";

}
