// Stand-in for Unity's asset types (UnityEngine): Texture, Texture2D, RenderTexture, Sprite, Material, Shader, TextAsset.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// Keeps the bytes it loads (size read from the PNG or JPEG header) and a pixel buffer for Get/SetPixels.
    public sealed class Texture2D : Texture
    {
        byte[] encoded;
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; }

        /// <summary>
        /// Only the width and height are read from the data, and the pixel buffer is dropped, so
        /// GetPixel afterwards gives zeroed colors; Unity decodes the image into its pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageSize(data, out w, out h))
            {
                return false;
            }
            encoded = data;
            pixels = null;
            width = w;
            height = h;
            return true;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return result;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public Color GetPixel(int x, int y) => Pixels()[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        /// <summary>
        /// No filtering here: the coordinates are truncated to one pixel, where Unity blends the
        /// four nearest pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * width), (int)(v * height));

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                Pixels()[y * width + x] = color;
                encoded = null;
            }
        }

        /// <summary>
        /// Empty here: Unity uploads changed pixels to the GPU, while GetPixel in this stub reads
        /// the buffer directly.
        /// </summary>
        public void Apply()
        {
        }

        /// GPU formats do not matter here: the pixels stay as they are.
        public void Compress(bool highQuality)
        {
        }

        Color[] Pixels() => pixels ??= new Color[width * height];

        /// The loaded bytes, or a PNG of the pixel buffer.
        public byte[] EncodeToPNG() => encoded ?? Png();
        /// <summary>
        /// Gives PNG bytes (or the loaded bytes), not JPEG as Unity does.
        /// </summary>
        public byte[] EncodeToJPG() => EncodeToPNG();

        byte[] Png()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = Pixels()[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a })
                    {
                        raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255));
                    }
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true))
            {
                raw.WriteTo(zs);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width, height, 0x08060000, 0), 13);
            Chunk(png, "IDAT", z.ToArray(), (int)z.Length);
            Chunk(png, "IEND", new byte[0], 0);
            return png.ToArray();
        }

        static byte[] BigEndian(params int[] values)
        {
            var b = new byte[values.Length * 4];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = (byte)(values[i / 4] >> (24 - 8 * (i % 4)));
            }
            return b;
        }

        static void Chunk(Stream s, string type, byte[] data, int length)
        {
            byte[] body = new byte[4 + length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            Array.Copy(data, 0, body, 4, length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
                }
            }
            s.Write(BigEndian(length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }

        /// Reads the size from a PNG IHDR or a JPEG SOFn marker.
        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d is null || d.Length < 24)
            {
                return false;
            }
            if (d[0] == 137 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            for (int i = 2; d[0] == 0xFF && d[1] == 0xD8 && i + 9 < d.Length; i += 2 + (d[i + 2] << 8 | d[i + 3]))
            {
                if (d[i] != 0xFF)
                {
                    return false;
                }
                int m = d[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = d[i + 5] << 8 | d[i + 6];
                    w = d[i + 7] << 8 | d[i + 8];
                    return true;
                }
            }
            return false;
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Empty here, as nothing is allocated; in Unity it frees the texture's GPU memory.
        /// </summary>
        public void Release()
        {
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// Pivot in pixels, as Unity reports it.
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), name = texture?.name ?? "" };
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a new Shader of that name, even for an unknown one, where Unity gives null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        /// No shader runs here: the value is accepted and nothing draws.
        public void SetFloat(string name, float value)
        {
        }
    }

    /// Text and bytes read from a .txt/.json/.bytes file or bundle entry.
    public sealed class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? ""))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
    }
}
