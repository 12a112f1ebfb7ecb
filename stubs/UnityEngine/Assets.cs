// Stand-in for Unity's assets and Resources (engine not available here): files under the repo's Resources/ folder; images are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, even one that does not exist; Unity returns null for an
        /// unknown shader.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { name = shader?.name ?? ""; }

        public Material(Material source)
        {
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
            name = source.name;
        }

        public Color color { get; set; } = Color.white;
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        readonly TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        Color[] Pixels => pixels ??= Enumerable.Repeat(new Color(1f, 1f, 1f, 1f), width * height).ToArray();

        /// The block's pixels, row by row from the bottom, as Unity orders them.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                Array.Copy(Pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != width * height)
            {
                throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data of the texture");
            }
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Does nothing here, since the pixels live only in managed memory; in Unity it uploads the
        /// changes to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps = true)
        {
        }

        /// A real PNG (8-bit RGB or RGBA, top row first) compressed with zlib.
        public byte[] EncodeToPNG()
        {
            int channels = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new MemoryStream();
            for (int row = height - 1; row >= 0; row--)
            {
                raw.WriteByte(0);
                for (int col = 0; col < width; col++)
                {
                    Color c = Pixels[row * width + col];
                    raw.WriteByte(Byte(c.r));
                    raw.WriteByte(Byte(c.g));
                    raw.WriteByte(Byte(c.b));
                    if (channels == 4)
                    {
                        raw.WriteByte(Byte(c.a));
                    }
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);
            Chunk(png, "IHDR", header);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true))
            {
                raw.Position = 0;
                raw.CopyTo(zs);
            }
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static byte Byte(float v) => (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[12 + data.Length];
            BigEndian(buf, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
            Array.Copy(data, 0, buf, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            BigEndian(buf, 8 + data.Length, ~crc);
            s.Write(buf);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored and not kept, while Unity's sprite stores it.
        /// </summary>
        internal static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] TextExt = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg" };
        static readonly string[] AudioExt = { ".wav", ".ogg", ".mp3" };
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// Loads synchronously and returns an operation that is already done, where Unity loads in
        /// the background and finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
            => new ResourceRequest { asset = Load<T>(path), isDone = true, progress = 1f };

        /// All assets of the type at the path: a folder's files (sub-folders too) or the one file.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            IEnumerable<string> files = Directory.Exists(dir)
                ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                : Find(path);
            return files.Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
        }

        /// <summary>
        /// Completes at once and unloads nothing; loaded assets stay in this class's cache.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };

        static IEnumerable<string> Find(string path)
        {
            string full = Path.Combine(EngineHost.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return Enumerable.Empty<string>();
            }
            string stem = Path.GetFileName(full);
            // A file matches by its name with or without its extension, so a path that includes
            // the extension still loads; Unity's Resources.Load finds nothing when the extension
            // is given.
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem)
                .OrderBy(f => f, StringComparer.Ordinal);
        }

        static Object Load(string path, Type type) => Find(path).Select(f => LoadFile(f, type)).FirstOrDefault(a => a != null);

        static Object LoadFile(string file, Type type)
        {
            if (cache.TryGetValue((file, type), out Object cached) && cached)
            {
                return cached;
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (TextExt.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (AudioExt.Contains(ext) && type.IsAssignableFrom(typeof(AudioClip)))
            {
                // An empty clip: no audio is decoded, unlike Unity.
                asset = new AudioClip();
            }
            else if (ImageExt.Contains(ext) && (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite)))
            {
                // Only the size is read, from a PNG header or else 1 by 1, and the pixels stay
                // plain white instead of the decoded image Unity would give.
                var tex = new Texture2D(ImageSize(file, 16), ImageSize(file, 20)) { name = name };
                asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
            }
            if (asset != null)
            {
                asset.name = name;
                cache[(file, type)] = asset;
            }
            return asset;
        }

        /// Width (offset 16) or height (offset 20) from a PNG header; 1 for other images.
        static int ImageSize(string file, int offset)
        {
            byte[] head = new byte[24];
            using (FileStream fs = File.OpenRead(file))
            {
                fs.ReadExactly(head, 0, Math.Min(24, (int)fs.Length));
            }
            bool png = head[1] == 'P' && head[2] == 'N' && head[3] == 'G';
            return png ? Math.Max(1, head[offset] << 24 | head[offset + 1] << 16 | head[offset + 2] << 8 | head[offset + 3]) : 1;
        }
    }
}
