// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Rectangle and Point): plain integer geometry; not the real library.
namespace Microsoft.Xna.Framework
{
    /// <summary>An integer rectangle: X, Y is the top-left corner.</summary>
    public struct Rectangle
    {
        // X and Y are only read inside this assembly (Center, the stand-ins).
        internal int X;
        internal int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>The middle of the rectangle, rounded down as in XNA.</summary>
        public Point Center
        {
            get { return new Point(X + Width / 2, Y + Height / 2); }
        }
    }

    /// <summary>An integer point.</summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
