// Part of the plain stand-in for the Unity engine: Camera, materials, renderers, meshes, sprites, textures, GUI, ParticleSystem and Canvas (state only, nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                {
                    if (!g.CompareTag("MainCamera") || !Findable(g)) continue;
                    var cam = g.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float aspect
        {
            get { return (rect.width * Screen.width) / (rect.height * Screen.height); }
        }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        void HalfExtents(out float hx, out float hy)
        {
            hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            hx = hy * aspect;
        }

        // x, y in 0..1 across the camera's rect, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            HalfExtents(out float hx, out float hy);
            float d = orthographic || local.z == 0f ? 1f : local.z;
            return new Vector3(0.5f + 0.5f * local.x / (hx * d), 0.5f + 0.5f * local.y / (hy * d), local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            var p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
        }

        internal override Object CloneAsset() { return new Material(this); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool m_Instanced;

        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Material != null)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Instanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_Instanced = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        internal override Object CloneAsset() { return new Mesh { name = name, vertices = (Vector3[])vertices.Clone() }; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Unlike Unity, whose mesh getter gives the filter its own copy of the shared mesh on
        /// first read, this stub returns sharedMesh itself and creates an empty Mesh only when it
        /// is null.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// Only rect and the texture's name are kept; unlike Unity's sprite, this one holds no
        /// texture or pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, name = texture != null ? texture.name : "" };
        }

        internal static Sprite FromFile(string file, string name)
        {
            var tex = Texture2D.FromFile(file, name);
            return Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Pixels are kept in memory (allocated on first use).
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mipChain arguments are ignored here, unlike Unity, which uses them to
        /// choose the pixel storage and whether mipmaps exist.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            base.width = width;
            base.height = height;
        }

        Color[] Pixels { get { return pixels ?? (pixels = new Color[Math.Max(0, width * height)]); } }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
        /// <summary>
        /// Empty in this stub; Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// ReadPixels leaves the pixels untouched here, while Unity copies them from the active
        /// render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }

        internal override Object CloneAsset()
        {
            var t = (Texture2D)base.CloneAsset();
            t.pixels = pixels == null ? null : (Color[])pixels.Clone();
            return t;
        }

        // Reads only the size from a PNG or JPEG header.
        internal static Texture2D FromFile(string file, string name)
        {
            int w = 0, h = 0;
            var b = File.ReadAllBytes(file);
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
            }
            else
            {
                for (int i = 2; i + 9 < b.Length;)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (b[i + 5] << 8) | b[i + 6];
                        w = (b[i + 7] << 8) | b[i + 8];
                        break;
                    }
                    i += 2 + ((b[i + 2] << 8) | b[i + 3]);
                }
            }
            return new Texture2D(w, h) { name = name };
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class ParticleSystem : Component { }

    public class Canvas : Behaviour { }
}
