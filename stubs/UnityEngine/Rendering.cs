// Stand-in for the Unity engine (not Unity's code): renderers, meshes, sprites, textures and
// cameras hold their settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds;
        public Mesh sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return new Bounds(transform.position, Vector3.zero);
                Vector3 size = new Vector3(sprite.textureRect.width / sprite.pixelsPerUnit, sprite.textureRect.height / sprite.pixelsPerUnit, 0);
                // The box is centred on the transform's position and scaled only by lossyScale.
                // Unity's world bounds take the sprite's pivot and the transform's rotation into
                // account, but here neither changes the result.
                return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect textureRect;
        public float pixelsPerUnit = 100;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
        Vector3[] mVertices = new Vector3[0], mNormals = new Vector3[0];

        /// <summary>Each read returns a new copy, as Unity's does.</summary>
        public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])mNormals.Clone(); } set { mNormals = (Vector3[])value.Clone(); } }
    }

    public class Material : Object { }

    public class AnimationClip : Object { }

    public class RenderTexture : Texture
    {
        bool mCreated;

        public bool IsCreated() { return mCreated; }
        public bool Create() { return mCreated = true; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh mInstance;

        /// <summary>The first read makes this filter its own copy of the shared mesh, as Unity does.</summary>
        public Mesh mesh
        {
            get
            {
                if (mInstance == null || mInstance != sharedMesh)
                {
                    Mesh copy = new Mesh { bounds = sharedMesh != null ? sharedMesh.bounds : default(Bounds) };
                    if (sharedMesh != null) { copy.vertices = sharedMesh.vertices; copy.normals = sharedMesh.normals; }
                    sharedMesh = mInstance = copy;
                }
                return mInstance;
            }
            set { sharedMesh = mInstance = value; }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public RenderTexture targetTexture;
    }

    /// <summary>A particle effect: it only keeps whether it is playing.</summary>
    public class ParticleSystem : Component
    {
        bool mPlaying;

        public bool isPlaying { get { return mPlaying; } }
        public bool isStopped { get { return !mPlaying; } }
        /// <summary>
        /// A stub system keeps playing until Stop is called, while a Unity system that does not
        /// loop stops by itself once its particles are gone.
        /// </summary>
        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
    }
}
