// Stand-in for Unity's rendering: cameras, materials, shaders, textures, renderers and lights. No
// pixels are drawn. Written from the game's calls; not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported = true;
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var kv in source.properties) properties[kv.Key] = kv.Value; }
        public void SetFloat(string n, float v) => properties[n] = v;
        public void SetColor(string n, Color v) { properties[n] = v; if (n == "_Color") color = v; }
        public void SetTexture(string n, Texture v) => properties[n] = v;
        public void SetInt(string n, int v) => properties[n] = (float)v;
        public void SetVector(string n, Vector4 v) => properties[n] = v;
        public float GetFloat(string n) => properties.TryGetValue(n, out object v) && v is float f ? f : 0;
        public Color GetColor(string n) => n == "_Color" ? color : properties.TryGetValue(n, out object v) && v is Color c ? c : default;
        public Texture GetTexture(string n) => properties.TryGetValue(n, out object v) ? v as Texture : null;
        public bool HasProperty(string n) => properties.ContainsKey(n);
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { texture = t, rect = r };
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap) { width = w; height = h; format = f; pixels = new Color[w * h]; }
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;
        /// <summary>Reads the active render texture's pixels: the stand-in draws none, so they are black.</summary>
        public void ReadPixels(Rect source, int dx, int dy, bool mip = false)
        {
            for (int y = 0; y < (int)source.height && y + dy < height; y++)
                for (int x = 0; x < (int)source.width && x + dx < width; x++)
                    pixels[(y + dy) * width + x + dx] = new Color(0, 0, 0, 1);
        }
        public void Apply() { }
        public bool LoadImage(byte[] data) => false;

        /// <summary>A valid PNG of the texture's size (8-bit RGB, or RGBA for formats with alpha).</summary>
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b));
                    if (alpha) raw.WriteByte(ToByte(c.a));
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width); BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", ihdr);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte ToByte(float f) => (byte)Mathf.Clamp(Mathf.RoundToInt(f * 255), 0, 255);
        static void BigEndian(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTexture(int w, int h, int depth) { width = w; height = h; this.depth = depth; }
        public static RenderTexture GetTemporary(int w, int h) => new RenderTexture(w, h, 0);
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];
        /// <summary>Reading it makes this renderer's own copy, as the engine does.</summary>
        public Material material
        {
            get { if (mat == null) mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return mat; }
            set { mat = value; }
        }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5; public void Clear() { } }
    public class LineRenderer : Renderer { }
    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
        public LightType type = LightType.Point;
    }

    public class TerrainData : Object { public Vector3 size = new Vector3(1000, 600, 1000); }
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain;
        public TerrainData terrainData = new TerrainData();
        public float SampleHeight(Vector3 p) => transform.position.y;
    }
}
