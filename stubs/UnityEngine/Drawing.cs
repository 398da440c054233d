// Stand-in for the Unity engine's drawing and sound parts (not on these machines). There is no renderer:
// these hold what the scripts set, sounds are logged, and textures are pixel buffers that can be written
// as real PNG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public sealed class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color;
    }

    public sealed class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>
        /// Any parameter name is stored and read back, with 0 for one never set; Unity warns when
        /// the controller has no parameter of that name.
        /// </summary>
        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Host.Write("play " + (clip == null ? "(no clip)" : clip.name));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Write("play " + clip.name);
        }
    }

    public sealed class Font : Object
    {
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public abstract int height { get; }
    }

    /// <summary>
    /// An RGBA pixel buffer. Nothing is drawn, so pixels read from the screen are black.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private int textureWidth;
        private int textureHeight;
        private byte[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        /// <summary>
        /// The format and mipmap flag are ignored: the buffer is always four bytes per pixel with
        /// opaque alpha, even for RGB24, where Unity keeps no alpha.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        public override int width
        {
            get { return textureWidth; }
        }

        public override int height
        {
            get { return textureHeight; }
        }

        private void Resize(int width, int height)
        {
            textureWidth = width;
            textureHeight = height;
            pixels = new byte[width * height * 4];
            for (int i = 3; i < pixels.Length; i += 4)
            {
                pixels[i] = 255;
            }
        }

        /// <summary>
        /// Unity copies screen pixels into the texture here; this stub copies nothing, so the
        /// buffer keeps the black, opaque pixels Resize gave it.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Takes the size from a PNG's header; the picture itself stays blank.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            // Only the PNG signature is checked, so JPEG data, which Unity also loads, returns
            // false here and leaves the texture unchanged.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            Resize(ReadInt(data, 16), ReadInt(data, 20));
            return true;
        }

        private static int ReadInt(byte[] data, int at)
        {
            return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
        }

        /// <summary>
        /// An 8-bit RGBA PNG of the pixel buffer, rows from the top.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteInt(header, textureWidth);
            WriteInt(header, textureHeight);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int row = textureHeight - 1; row >= 0; row--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, row * textureWidth * 4, textureWidth * 4);
                }
            }
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(Stream s, int value)
        {
            s.WriteByte((byte)(value >> 24));
            s.WriteByte((byte)(value >> 16));
            s.WriteByte((byte)(value >> 8));
            s.WriteByte((byte)value);
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] typed = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                typed[i] = (byte)type[i];
            }
            Array.Copy(data, 0, typed, 4, data.Length);
            WriteInt(s, data.Length);
            s.Write(typed, 0, typed.Length);
            WriteInt(s, (int)Crc(typed));
        }

        private static uint Crc(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// The UI namespace exists for the scripts that import it; none of them uses its widgets.
    /// </summary>
    public class Text : Behaviour
    {
    }
}
