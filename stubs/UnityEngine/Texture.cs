// Stand-in for UnityEngine.Texture and Texture2D (Unity engine): sizes and pixel buffers; LoadImage reads a PNG/JPG size, pixels stay blank.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

        /// <summary>
        /// mipmap and linear are dropped here; in Unity they decide the mip chain and whether the
        /// texture is sampled in linear colour space.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            m_Pixels = new Color32[w * h];
        }

        // Takes the image's size from its PNG or JPG header; the pixels are blank (nothing is decoded).
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageHeader.TryReadSize(data, out w, out h))
            {
                Resize(8, 8);
                return false;
            }
            Resize(w, h);
            return true;
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        public Color[] GetPixels()
        {
            Color[] a = new Color[m_Pixels.Length];
            for (int i = 0; i < a.Length; i++)
                a[i] = m_Pixels[i];
            return a;
        }

        public void SetPixels32(Color32[] colors)
        {
            CheckLength(colors.Length);
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public void SetPixels(Color[] colors)
        {
            CheckLength(colors.Length);
            for (int i = 0; i < m_Pixels.Length; i++)
                m_Pixels[i] = colors[i];
        }

        void CheckLength(int n)
        {
            if (n < m_Pixels.Length)
                throw new ArgumentException("Array size must be at least width*height");
        }

        // Uploads to the graphics card in Unity; nothing is drawn here.
        public void Apply() { }

        /// <summary>
        /// Both arguments are ignored; in Unity, makeNoLongerReadable set to true makes later pixel
        /// reads such as GetPixels throw, while here they keep working.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    // Width and height from a PNG (IHDR) or JPEG (SOFn) header.
    static class ImageHeader
    {
        public static bool TryReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null)
                return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = BigEndian(d, 16, 4);
                h = BigEndian(d, 20, 4);
                return w > 0 && h > 0;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
                return false;
            int i = 2;
            while (i + 9 < d.Length)
            {
                if (d[i] != 0xFF)
                    return false;
                byte m = d[i + 1];
                if (m == 0xFF)
                {
                    i++;
                    continue;
                }
                bool sof = m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC;
                if (sof)
                {
                    h = BigEndian(d, i + 5, 2);
                    w = BigEndian(d, i + 7, 2);
                    return w > 0 && h > 0;
                }
                i += 2 + BigEndian(d, i + 2, 2);
            }
            return false;
        }

        static int BigEndian(byte[] d, int at, int n)
        {
            int v = 0;
            for (int k = 0; k < n; k++)
                v = (v << 8) | d[at + k];
            return v;
        }
    }
}
