// Stand-in for the Unity engine: camera, mesh, renderer, collider, canvas and texture components.
// Written from what the project calls; it is not Unity's code. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera looking along its transform's forward (Z) axis. WorldToScreenPoint and
    /// ScreenToWorldPoint are exact inverses; z is the depth in front of the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first live camera whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return GameObject.s_scene.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        float focalLength
        {
            get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width * 0.5f + v.x * focalLength / v.z, Screen.height * 0.5f + v.y * focalLength / v.z, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 v = new Vector3((position.x - Screen.width * 0.5f) * position.z / focalLength, (position.y - Screen.height * 0.5f) * position.z / focalLength, position.z);
            return transform.position + transform.rotation * v;
        }
    }

    public class Canvas : Behaviour { }

    public class Mesh : Object
    {
        /// <summary>A unit mesh unless set.</summary>
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }

        /// <summary>2000, the queue of opaque geometry, unless set.</summary>
        public int renderQueue { get; set; } = 2000;
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class BoxCollider : Component
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public bool isTrigger { get; set; }
    }

    public class MeshCollider : Component { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        static readonly byte[] s_pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>
        /// Reads the size from a PNG header and gives it to the texture; false for other bytes.
        /// No pixels are decoded.
        /// </summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(s_pngSignature))
                return false;
            tex.Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }

        static int BigEndian(byte[] data, int offset)
        {
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }
    }
}
