// Stand-in for UnityEngine.Texture2D: real pixels in memory, mip levels on demand, PNG through BigGustave.
using System;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private Color[] pixels;
        private readonly bool hasAlpha;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            hasAlpha = textureFormat != TextureFormat.RGB24;
            Resize(width, height);
            Array.Fill(pixels, Color.white);
        }

        private void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
                pixels[y * width + x] = color;
        }

        public Color[] GetPixels()
        {
            return GetPixels(0);
        }

        public Color[] GetPixels(int miplevel)
        {
            Color[] level = (Color[])pixels.Clone();
            int w = width;
            int h = height;
            for (int l = 0; l < miplevel; l++)
            {
                int nw = Math.Max(1, w / 2);
                int nh = Math.Max(1, h / 2);
                Color[] next = new Color[nw * nh];
                for (int y = 0; y < nh; y++)
                {
                    int y0 = Math.Min(2 * y, h - 1) * w;
                    int y1 = Math.Min(2 * y + 1, h - 1) * w;
                    for (int x = 0; x < nw; x++)
                    {
                        int x0 = Math.Min(2 * x, w - 1);
                        int x1 = Math.Min(2 * x + 1, w - 1);
                        next[y * nw + x] = (level[y0 + x0] + level[y0 + x1] + level[y1 + x0] + level[y1 + x1]) * 0.25f;
                    }
                }
                level = next;
                w = nw;
                h = nh;
            }
            return level;
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        /// <summary>
        /// Does nothing: pixels are read straight from the array, whereas Unity uploads the changes
        /// to the GPU here.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Fills the area with black instead of copying the active render target as Unity does.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, hasAlpha);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    png.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), hasAlpha ? ToByte(c.a) : (byte)255, false), x, y);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                png.Save(stream);
                return stream.ToArray();
            }
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        /// <summary>
        /// hasAlpha stays as the constructor set it, whereas Unity may change the texture format
        /// after loading an image.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            Png png;
            try
            {
                png = Png.Open(data);
            }
            catch (Exception)
            {
                return false;
            }
            Resize(png.Width, png.Height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, y);
                    pixels[(height - 1 - y) * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            }
            return true;
        }
    }
}
