// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Input): the mouse through WinForms; not the real library.
using System;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public static class Mouse
    {
        private static IntPtr windowHandle;

        /// <summary>The window whose client area mouse positions are relative to.</summary>
        public static IntPtr WindowHandle
        {
            set { windowHandle = value; }
        }

        /// <summary>The cursor position in client pixels of the WindowHandle control (screen pixels when there is none).</summary>
        public static MouseState GetState()
        {
            System.Drawing.Point position = Cursor.Position;
            Control control = windowHandle == IntPtr.Zero ? null : Control.FromHandle(windowHandle);
            if (control != null)
            {
                position = control.PointToClient(position);
            }
            return new MouseState(position.X, position.Y);
        }
    }

    public struct MouseState
    {
        internal MouseState(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }
}
