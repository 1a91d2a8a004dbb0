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
        /// <summary>
        /// Always true unless other code assigns it, while Unity's Shader.isSupported is read-only
        /// and reports whether the graphics card can run the shader.
        /// </summary>
        public bool isSupported = true;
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
        public float GetFloat(string n) => properties.TryGetValue(n, out object v) && v is float f ? f : 0;
        public Color GetColor(string n) => n == "_Color" ? color : properties.TryGetValue(n, out object v) && v is Color c ? c : default;
        public Texture GetTexture(string n) => properties.TryGetValue(n, out object v) ? v as Texture : null;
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
        /// <summary>
        /// The pivot and pixelsPerUnit are ignored and not stored, while Unity keeps both on the
        /// sprite for its size and placement.
        /// </summary>
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { texture = t, rect = r };
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap) { width = w; height = h; format = f; pixels = new Color[w * h]; }
        /// <summary>Reads the active render texture's pixels: the stand-in draws none, so they are black.</summary>
        public void ReadPixels(Rect source, int dx, int dy, bool mip = false)
        {
            for (int y = 0; y < (int)source.height && y + dy < height; y++)
                for (int x = 0; x < (int)source.width && x + dx < width; x++)
                    pixels[(y + dy) * width + x + dx] = new Color(0, 0, 0, 1);
        }
        /// <summary>
        /// Does nothing here, while Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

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
    }

    public static class Graphics
    {
        /// <summary>
        /// All three overloads leave the destination unchanged, while Unity draws the source into
        /// it, through the material when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material sharedMaterial;
        /// <summary>Reading it makes this renderer's own copy, as the engine does.</summary>
        public Material material
        {
            get { if (mat == null) mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return mat; }
            set { mat = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class Light : Behaviour { public float intensity = 1f; }
    public class Terrain : Behaviour { }
}
