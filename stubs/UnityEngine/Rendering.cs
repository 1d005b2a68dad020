// Stand-in for the Unity engine (not Unity's code): renderers, meshes, sprites, textures and
// cameras hold their settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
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
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
    }

    /// <summary>A particle effect: it only keeps whether it is playing.</summary>
    public class ParticleSystem : Component
    {
        bool mPlaying;

        public bool isPlaying { get { return mPlaying; } }
        public bool isStopped { get { return !mPlaying; } }
        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
    }
}
