// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Graphics): device size and viewport math, no rendering; not the real library.
using System;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>The device that draws into a window; here it only knows the window's size.</summary>
    public class GraphicsDevice
    {
        private readonly IntPtr windowHandle;

        public GraphicsDevice(IntPtr windowHandle)
        {
            this.windowHandle = windowHandle;
        }

        /// <summary>The client area of the window the device draws into, read anew each time (1x1 without a window).</summary>
        public Viewport Viewport
        {
            get
            {
                Control control = windowHandle == IntPtr.Zero ? null : Control.FromHandle(windowHandle);
                if (control == null)
                {
                    return new Viewport(0, 0, 1, 1);
                }
                return new Viewport(0, 0, control.ClientSize.Width, control.ClientSize.Height);
            }
        }
    }

    /// <summary>The screen rectangle drawn into, with depth from MinDepth to MaxDepth.</summary>
    public struct Viewport
    {
        internal Viewport(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            MinDepth = 0f;
            MaxDepth = 1f;
        }

        public int X { get; }

        public int Y { get; }

        public int Width { get; }

        public int Height { get; }

        public float MinDepth { get; }

        public float MaxDepth { get; }

        public float AspectRatio
        {
            get { return Width == 0 || Height == 0 ? 0f : (float)Width / Height; }
        }

        /// <summary>
        /// Maps a screen point (pixels, Y down, Z = depth between MinDepth and MaxDepth) back to the
        /// world: the inverse of world * view * projection applied to the point's clip coordinates,
        /// divided by w.
        /// </summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            double[] inverse = Matrix.Invert(Matrix.Multiply(Matrix.Multiply(world.ToArray(), view.ToArray()), projection.ToArray()));
            double x = (source.X - X) / (double)Width * 2.0 - 1.0;
            double y = -((source.Y - Y) / (double)Height * 2.0 - 1.0);
            double z = (source.Z - MinDepth) / (double)(MaxDepth - MinDepth);
            double rx = x * inverse[0] + y * inverse[4] + z * inverse[8] + inverse[12];
            double ry = x * inverse[1] + y * inverse[5] + z * inverse[9] + inverse[13];
            double rz = x * inverse[2] + y * inverse[6] + z * inverse[10] + inverse[14];
            double rw = x * inverse[3] + y * inverse[7] + z * inverse[11] + inverse[15];
            return new Vector3((float)(rx / rw), (float)(ry / rw), (float)(rz / rw));
        }

        /// <summary>
        /// Plumbing for the game library's stand-in (the inverse of Unproject): the screen point
        /// (pixels, Y down, Z = depth) of a world point.
        /// </summary>
        internal Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            double[] m = Matrix.Multiply(Matrix.Multiply(world.ToArray(), view.ToArray()), projection.ToArray());
            double cx = source.X * m[0] + source.Y * m[4] + source.Z * m[8] + m[12];
            double cy = source.X * m[1] + source.Y * m[5] + source.Z * m[9] + m[13];
            double cz = source.X * m[2] + source.Y * m[6] + source.Z * m[10] + m[14];
            double cw = source.X * m[3] + source.Y * m[7] + source.Z * m[11] + m[15];
            cx /= cw;
            cy /= cw;
            cz /= cw;
            return new Vector3(
                (float)((cx + 1.0) * 0.5 * Width + X),
                (float)((-cy + 1.0) * 0.5 * Height + Y),
                (float)(cz * (MaxDepth - MinDepth) + MinDepth));
        }
    }

    public enum GraphicsProfile
    {
        Reach
    }

    /// <summary>Batches 2D drawing; drawing is the renderer's part, so Begin and End do nothing.</summary>
    public class SpriteBatch
    {
        public void Begin(SpriteSortMode sortMode, BlendState blendState)
        {
        }

        public void End()
        {
        }
    }

    public enum SpriteSortMode
    {
        Immediate
    }

    public class BlendState
    {
        private static readonly BlendState alphaBlend = new BlendState();

        private BlendState()
        {
        }

        public static BlendState AlphaBlend
        {
            get { return alphaBlend; }
        }
    }
}
