// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Graphics.Texture2D): pixels in memory, image files through System.Drawing; not the real library.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>A 2D image held as rows of Color pixels, top row first.</summary>
    public class Texture2D : IDisposable
    {
        // Internal so that XEL.GraphicsExtensions.Copy can duplicate a texture.
        internal readonly GraphicsDevice Device;
        internal readonly Color[] Pixels;

        /// <summary>A blank (transparent black) texture.</summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentOutOfRangeException(width <= 0 ? "width" : "height");
            }
            Device = graphicsDevice;
            Width = width;
            Height = height;
            Pixels = new Color[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>Loads a PNG, JPEG or BMP image.</summary>
        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream)
        {
            using (Image image = Image.FromStream(stream))
            using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.CompositingMode = CompositingMode.SourceCopy;
                    g.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
                }
                Texture2D texture = new Texture2D(graphicsDevice, bitmap.Width, bitmap.Height);
                int[] argb = new int[bitmap.Width * bitmap.Height];
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int row = 0; row < bitmap.Height; row++)
                    {
                        Marshal.Copy(data.Scan0 + row * data.Stride, argb, row * bitmap.Width, bitmap.Width);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                for (int i = 0; i < argb.Length; i++)
                {
                    uint v = (uint)argb[i];
                    // 0xAARRGGBB to XNA's 0xAABBGGRR.
                    texture.Pixels[i].PackedValue = (v & 0xFF00FF00u) | ((v >> 16) & 0xFFu) | ((v & 0xFFu) << 16);
                }
                return texture;
            }
        }

        /// <summary>Writes the pixels as a PNG image of width x height, scaled when that differs from the texture's size.</summary>
        public void SaveAsPng(Stream stream, int width, int height)
        {
            int[] argb = new int[Pixels.Length];
            for (int i = 0; i < Pixels.Length; i++)
            {
                uint v = Pixels[i].PackedValue;
                argb[i] = (int)((v & 0xFF00FF00u) | ((v >> 16) & 0xFFu) | ((v & 0xFFu) << 16));
            }
            using (Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
            {
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int row = 0; row < Height; row++)
                    {
                        Marshal.Copy(argb, row * Width, data.Scan0 + row * data.Stride, Width);
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                if (width == Width && height == Height)
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return;
                }
                using (Bitmap scaled = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(scaled))
                    {
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, width, height));
                    }
                    scaled.Save(stream, ImageFormat.Png);
                }
            }
        }

        /// <summary>Replaces all pixels, row by row from the top; the data is Color or packed uint values.</summary>
        public void SetData<T>(T[] data) where T : struct
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (data.Length != Pixels.Length)
            {
                throw new ArgumentException("The data must hold one element per pixel.", "data");
            }
            if (data is Color[] colors)
            {
                Array.Copy(colors, Pixels, Pixels.Length);
            }
            else if (data is uint[] packed)
            {
                for (int i = 0; i < Pixels.Length; i++)
                {
                    Pixels[i].PackedValue = packed[i];
                }
            }
            else
            {
                // Other element types, such as byte with four per pixel, are refused in this stub,
                // while XNA accepts them for a Color texture.
                throw new NotSupportedException("Only Color and uint pixel data are supported.");
            }
        }

        /// <summary>The pixels are managed memory: there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
